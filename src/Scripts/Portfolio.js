// Keeps the grid's header row at the top of the scrolling div that holds the grid.
function setonScroll(div, gridId) {
    var cells = document.getElementById(gridId).rows[0].cells;
    for (var i = 0; i < cells.length; i++) {
        cells[i].style.position = "relative";
        cells[i].style.top = div.scrollTop + "px";
    }
}
