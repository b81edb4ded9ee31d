#!/bin/bash
# Builds and starts the site (start.sh), then tests Today's Portfolio over HTTP on trades that each
# test enters for the user that src/Web.config signs in (user 1, group 1).
cd "$(dirname "$0")/.."
bash start.sh > /dev/null || exit 1
URL=http://127.0.0.1:8080/TodaysPortfolio.aspx
LOG=$(sed -n 's/.*key="LogFile" value="\([^"]*\)".*/\1/p' src/Web.config)
T=$(mktemp -d)
pass=0 fail=0

sql() { PGPASSWORD=lorvetro psql -h 127.0.0.1 -U lorvetro -qtA -c "$1" lorvetro; }
# Replaces all trades with the given rows: user, group, symbol, side, quantity, price, date.
trades() { sql "TRUNCATE trades"; for t in "$@"; do sql "INSERT INTO trades (user_id, group_id, symbol, side, quantity, price, trade_date) VALUES ($t)"; done; }
# The page as one line a table row.
keep() { tr -d '\n\t' | sed 's/<tr>/\n<tr>/g' > "$T/page"; }
open() { rm -f "$T/jar"; curl -s -b "$T/jar" -c "$T/jar" "$URL$1" | keep; }
# Posts the page's hidden fields back with the refresh image button's coordinates.
refresh() {
    local fields=()
    while read -r f; do fields+=(--data-urlencode "$f"); done < <(grep -o '<input type="hidden" [^>]*>' "$T/page" |
        sed -E 's/.*name="([^"]*)".*value="([^"]*)".*/\1=\2/')
    curl -s -b "$T/jar" -c "$T/jar" "${fields[@]}" -d RefreshImageButton.x=4 -d RefreshImageButton.y=4 "$URL" | keep
}
expect() { grep -qE -- "$1" "$T/page" || { echo "  missing: $1"; ok=0; }; }
refuse() { ! grep -qE -- "$1" "$T/page" || { echo "  unexpected: $1"; ok=0; }; }
run() {
    ok=1; "$1"
    if [ $ok = 1 ]; then pass=$((pass + 1)); echo "ok   $1"; else fail=$((fail + 1)); echo "FAIL $1"; fi
}

sql "TRUNCATE prices; INSERT INTO prices VALUES ('AAA', 120, 115), ('BBB', 45, 47), ('CCC', 10, 10), ('XXX', 20.013, 20), ('YYY', 20.013, 20)"
AAA=("1,1,'AAA','B',10,100,CURRENT_DATE" "1,1,'AAA','B',10,110,CURRENT_DATE" "1,1,'AAA','S',5,130,CURRENT_DATE")
BBB="1,1,'BBB','B',4,50,CURRENT_DATE"

open_framed() {
    trades "${AAA[@]}" "$BBB" "1,1,'CCC','B',1,10,CURRENT_DATE" "2,1,'DDD','B',7,3,CURRENT_DATE" "1,1,'EEE','B',9,3,CURRENT_DATE - 1"
    local requests=$(sql "SELECT count(*) FROM rms_request WHERE action_id = 2")
    open
    expect 'id="PopUpOrFrame"[^>]*value="FRAME"'
    expect 'PortfolioHeaderLabel"[^>]*>My Portfolio<'
    expect 'id="ClientLogoImage" src="/Images/clientlogoP.gif"'
    expect 'id="lnkDisclaimer" href="Disclaimer.htm"[^>]*>Disclaimer<'
    expect 'lnkHoldingPortfolio" class="btn".*lnkTodaysPortfolio" class="Selectedbtn".*lnkCombinedPortfolio" class="btn"'
    expect '<td>AAA</td>.*>120.00<.*uparrow.gif.*color:Green;">5.00<.*>15<.*>105.00<.*>1800.00<.*>1575.00<.*color:Green;">225.00<.*>14.29<'
    expect '<td>BBB</td>.*>45.00<.*downarrow.gif.*color:Red;">-2.00<.*>4<.*>50.00<.*>180.00<.*>200.00<.*color:Red;">-20.00<.*>-10.00<'
    expect '<td>CCC</td>.*Aeq.gif.*ActualChangeLabel_2">0.00<.*UnrealizedGainLossLabel_2" class="txtbd">0.00<'
    expect '>Total<.*>20<.*<b>1990.00</b><br/>1785.00<.*color:Green;"><b>205.00</b><br/>11.48 %'
    refuse 'DDD|EEE|No Stocks Available'
    [ "$(sql "SELECT count(*) FROM rms_request WHERE action_id = 2")" -gt "$requests" ] || { echo "  no request for action 2"; ok=0; }
}

open_popup() {
    open "?MenuId=3"
    expect 'id="PopUpOrFrame"[^>]*value="POPUP"'
    open "?FromSL=1"
    expect 'id="PopUpOrFrame"[^>]*value="POPUP"'
}

no_positions() {
    trades "2,1,'AAA','B',1,100,CURRENT_DATE"
    open
    expect 'NoDataLabel"[^>]*>No Stocks Available<'
    refuse 'id="GridView1"'
}

disclaimer() {
    open
    local href=$(grep -o 'id="lnkDisclaimer" href="[^"]*"' "$T/page" | sed 's/.*href="//; s/"$//')
    curl -sf "http://127.0.0.1:8080/$href" | keep
    expect '<h1>Disclaimer</h1>'
}

# Rows shown as 20.01, 10.01 and 10.01 (20.013, 10.006, 10.007) add up to the footer as shown.
footer_sums_shown_figures() {
    trades "1,1,'XXX','B',1,10.006,CURRENT_DATE" "1,1,'YYY','B',1,10.006,CURRENT_DATE"
    open
    expect '>Total<.*<b>40.02</b><br/>20.02<.*<b>20.02</b>'
}

# A trade entered after the first load shows after refresh, with the totals counted once.
refresh_reloads() {
    trades "$BBB"
    open
    expect 'color:Red;"><b>-20.00</b>'
    trades "${AAA[@]}" "$BBB"
    refresh
    expect '<td>AAA</td>'
    expect '>Total<.*>19<.*<b>1980.00</b><br/>1775.00<.*color:Green;"><b>205.00</b>'
}

# After a refresh the page shows what that load found and only that.
refresh_shows_only_what_it_found() {
    trades
    open
    trades "$BBB"
    refresh
    expect '<td>BBB</td>'
    refuse 'No Stocks Available'
    trades
    refresh
    expect 'No Stocks Available'
    refuse 'id="GridView1"'
}

# A refresh whose read fails answers with the rows it had and logs the failure.
refresh_failure_is_logged() {
    trades "$BBB"
    open
    local logged=$(grep -c lnkTodaysPortfolio_Click "$LOG" 2>/dev/null)
    sql "ALTER TABLE trades RENAME TO trades_renamed"
    refresh
    sql "ALTER TABLE trades_renamed RENAME TO trades"
    expect '<td>BBB</td>'
    [ "$(grep -c lnkTodaysPortfolio_Click "$LOG")" -gt "${logged:-0}" ] || { echo "  nothing logged"; ok=0; }
}

run open_framed
run open_popup
run no_positions
run disclaimer
run footer_sums_shown_figures
run refresh_reloads
run refresh_shows_only_what_it_found
run refresh_failure_is_logged
rm -rf "$T"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
