/*
 * Shows the logged-in user's net positions for the day in a grid with a totals footer. On the
 * first request, Page_Load sets the popup-or-frame flag, fills the header, logo and disclaimer
 * link, marks the today button in the menu as selected, and calls LoadPortfolio; the refresh
 * button calls LoadPortfolio again on a postback. LoadPortfolio fetches the net position table
 * only when Reports.GenerateRMSQSRequest returns "Y", then binds the grid. As each data row binds,
 * its labels are parsed, rounded to two places, colored and added into page fields, and the footer
 * row reads those fields, so the data rows must bind before the footer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LORVETRO;
using LORVETRO.TradingBL;
using LORVETRO.MWResourceManager; 
using LORVETRO.GenericBL;

public partial class Reports_TodaysPortfolio : BasePage
{ 
    /// <summary>
    /// Running totals, added to for each data row in GridView1_RowDataBound and read when the
    /// footer row binds; they start at zero on every request because a new page object is built
    /// each time.
    /// </summary>
    double totalQty = 0, totalCrntMktVal = 0, totalInvstCost = 0, totalGL = 0 ,totalpercentUnrealGLVal=0 ;
    User objUser;
    protected void Page_Load(object sender, EventArgs e)
    {
            if(!Page.IsPostBack)
            {
                // If either query string key is present, whatever its value, popup mode is
                // selected; the hidden field carries the mode to the client.
                if (Request.QueryString["MenuId"] != null || Request.QueryString["FromSL"] != null)
                {
                    PopUpOrFrame.Value = "POPUP";
                }
                else
                {
                    PopUpOrFrame.Value = "FRAME";
                }

            PortfolioHeaderLabel.Text = ConfigManager.MY_PORTFOLIO;
            ClientLogoImage.ImageUrl = IMAGESFolder + "clientlogoP.gif";

            lnkDisclaimer.Text = ConfigManager.PORTFOLIO_DISCLAIMER_TITLE;
            lnkDisclaimer.NavigateUrl = ConfigManager.PORTFOLIO_DISCLAIMER;
            // The menu must contain buttons with these three IDs, because the CssClass assignments
            // below use the FindControl results without a null check.
            Button lnkHolding = (Button)PFMenu.FindControl("lnkHoldingPortfolio");
            Button lnkToday = (Button)PFMenu.FindControl("lnkTodaysPortfolio");
            Button lnkCombined = (Button)PFMenu.FindControl("lnkCombinedPortfolio");

            lnkHolding.CssClass = "btn";
            lnkToday.CssClass = "Selectedbtn";
            lnkCombined.CssClass = "btn";

            LoadPortfolio();
        }
    }

    /// <summary>
    /// Stays null when the request call does not return "Y", and LoadPortfolio then takes its
    /// no-data branch.
    /// </summary>
    DataTable dtNetPosition;
    private void LoadPortfolio()
    {
        // The session must hold a logged-in user, because its members are read right away.
        objUser = LORVETRO.SessionManager.GetLoggedinUser;
        try
        {
            //Entering some data for ActionID equal to 2 as it used this for GetNetPosition
            if (Reports.GenerateRMSQSRequest(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId,
                    objUser.UserCode, objUser.GroupCode, 2, objUser.UserInfo.RMSMsmqpath, objUser.ManagerVersion, "") == "Y")
            {
                // Reached only when GenerateRMSQSRequest returns exactly "Y"; any other result
                // leaves the table unset.
                dtNetPosition = Reports.GetNetPosition(objUser.UserInfo.OMConString, "0", "0",
                                                objUser.UserId, objUser.GroupId, false, "", "",
                                                objUser.UserInfo.OFConString, "");
            }
        }
        catch (Exception ex)
        {
            //Exception is being written in the fucntion itself so only Exception is propagted as LORVETRO Exception
            throw new Exception("TodaysPortfolio",ex);
        }

        // A null table and an empty table are handled the same way, with the grid bound to
        // nothing and the no-data text.
        if (dtNetPosition!=null && dtNetPosition.Rows.Count > 0)
        {
            GridView1.DataSource = dtNetPosition;
            // DataBind raises GridView1_RowDataBound for each row, and that handler fills the
            // totals.
            GridView1.DataBind();
        }
        else
        {
            GridView1.DataSource = null;
            GridView1.DataBind();
            NoDataLabel.Text = "No Stocks Available";
        }
        // Passes the grid's client ID to the page's setonScroll script, so the div's scroll
        // handler can act on the rendered grid.
        Div.Attributes.Add("onscroll", "setonScroll	(this,'" + GridView1.ClientID + "');");

    }

    #region GRID VIEW
    protected string strNPRowCount = string.Empty;
    
    #region ROW DATABOUND
    protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            #region ROW
            #region LastTradedPrice
            //LastTradedPrice
            Label LastTradedPriceLabel;
            LastTradedPriceLabel = (Label)e.Row.FindControl("LastTradedPriceLabel");

            // Only this label keeps its text when the value is empty or NaN; for example "12.3456"
            // becomes "12.35".
            if (!String.IsNullOrEmpty(LastTradedPriceLabel.Text) && !(Double.IsNaN(Convert.ToDouble(LastTradedPriceLabel.Text))))
            {
                LastTradedPriceLabel.Text = Convert.ToDouble(LastTradedPriceLabel.Text).ToString("0.00");
            }
            #endregion 

            //AverageBuyPriceLabel
            #region AverageBuyPriceLabel
            Label AverageBuyPriceLabel;
            AverageBuyPriceLabel = (Label)e.Row.FindControl("AverageBuyPriceLabel");
            //Declare Double to store values
            double AverageBuyPrice = 0;
            // An empty or NaN value leaves the amount at 0, so the label shows "0.00".
            if (!String.IsNullOrEmpty(AverageBuyPriceLabel.Text) && !(Double.IsNaN(Convert.ToDouble(AverageBuyPriceLabel.Text))))
            {
                AverageBuyPrice = Convert.ToDouble(AverageBuyPriceLabel.Text);
            }
            // Rounds before the text is written, so the shown value and the value added to any
            // total match; for example 1.125 becomes 1.13.
            ChangeDecimalPlaces(AverageBuyPriceLabel, ref AverageBuyPrice);
            AverageBuyPriceLabel.Text = AverageBuyPrice.ToString("0.00");
            #endregion 

            //PercentUnrealizedLabel
            #region PercentUnrealizedLabel

            
            Label PercentUnrealGLLabel;
            PercentUnrealGLLabel = (Label)e.Row.FindControl("PercentUnrealizedLabel");
            //Declare Double to store values
            double percentUnrealGLVal = 0;
            if (!String.IsNullOrEmpty(PercentUnrealGLLabel.Text) && !(Double.IsNaN(Convert.ToDouble(PercentUnrealGLLabel.Text))))
            {
                percentUnrealGLVal = Convert.ToDouble(PercentUnrealGLLabel.Text);
            }
            ChangeDecimalPlaces(PercentUnrealGLLabel, ref percentUnrealGLVal);
            PercentUnrealGLLabel.Text = percentUnrealGLVal.ToString("0.00");
            totalpercentUnrealGLVal = totalpercentUnrealGLVal + percentUnrealGLVal;
            #endregion 

            //ActualChange
            #region ActualChange
            Label ActualChangeLabel;
            ActualChangeLabel = (Label)e.Row.FindControl("ActualChangeLabel");
            //Declare Double to store values
            double ActualChange = 0;
            if (!String.IsNullOrEmpty(ActualChangeLabel.Text) && !(Double.IsNaN(Convert.ToDouble(ActualChangeLabel.Text))))
            {
                ActualChange = Convert.ToDouble(ActualChangeLabel.Text);
            }
            ChangeDecimalPlaces(ActualChangeLabel, ref ActualChange);
            // Colors by the rounded value, so -0.004 rounds to zero and keeps the label's existing
            // color.
            ChangeColor(ActualChangeLabel, ActualChange);

            ActualChangeLabel.Text = ActualChange.ToString("0.00");

            #endregion
            #region Unrealized Gain Loss
            Label UnrealGL;
            UnrealGL = (Label)e.Row.FindControl("UnrealizedGainLossLabel");
            //Declare Double to store values
            double GLVal = 0;
            if (!String.IsNullOrEmpty(UnrealGL.Text) && !(Double.IsNaN(Convert.ToDouble(UnrealGL.Text))))
            {
                GLVal = Convert.ToDouble(UnrealGL.Text);
            }
            ChangeDecimalPlaces(UnrealGL, ref GLVal);
            ChangeColor(UnrealGL, GLVal);
            // The total is the sum of the rounded row values, so the footer equals the sum of the
            // figures the user sees.
            totalGL = totalGL + GLVal;
            UnrealGL.Text = GLVal.ToString("0.00");
            #endregion
            #region QUANTITY
            Label QuantityLabel;
            //Get Qty label
            QuantityLabel = (Label)e.Row.FindControl("QuantityLabel");
            //Declare Double to store values
            double Qty = 0;
            if (!String.IsNullOrEmpty(QuantityLabel.Text) && !(Double.IsNaN(Convert.ToDouble(QuantityLabel.Text))))
            {
                Qty = Convert.ToDouble(QuantityLabel.Text);
            }
            // Quantity is neither rounded nor reformatted, and the footer prints its sum with
            // default formatting.
            totalQty += Qty;
            #endregion

            #region Current Market Value
            //CurrentMarketValueLabel
            Label CrntMktValueLabel;
            CrntMktValueLabel = (Label)e.Row.FindControl("CurrentMarketValueLabel");
            //Declare Double to store values
            double CrntMktVal = 0;
            if (!String.IsNullOrEmpty(CrntMktValueLabel.Text) && !(Double.IsNaN(Convert.ToDouble(CrntMktValueLabel.Text))))
            {
                CrntMktVal = Convert.ToDouble(CrntMktValueLabel.Text);
            }
            ChangeDecimalPlaces(CrntMktValueLabel, ref CrntMktVal);
            // Feeds the footer's market value line and its percentage calculation.
            totalCrntMktVal = totalCrntMktVal + CrntMktVal;
            CrntMktValueLabel.Text = CrntMktVal.ToString("0.00");
            #endregion 

            #region Investment Cost
            Label InvestmentCostLabel;
            InvestmentCostLabel = (Label)e.Row.FindControl("InvestmentCostLabel");
            //Declare Double to store values
            double InvestmentCost = 0;
            if (!String.IsNullOrEmpty(InvestmentCostLabel.Text) && !(Double.IsNaN(Convert.ToDouble(InvestmentCostLabel.Text))))
            {
                InvestmentCost = Convert.ToDouble(InvestmentCostLabel.Text);
            }
            ChangeDecimalPlaces(InvestmentCostLabel, ref InvestmentCost);
            // Feeds the footer's cost line and the divisor of its percentage.
            totalInvstCost = totalInvstCost + InvestmentCost;
            InvestmentCostLabel.Text = InvestmentCost.ToString("0.00");
            #endregion

            #region Image
            Image ImageLabel;
            ImageLabel = (Image)e.Row.FindControl("ImageLabel");
            // Chooses the arrow from the rounded change, so a change that rounds to zero shows the
            // equal image.
            ChangeImage(ImageLabel, ActualChange);
            #endregion
            #endregion
        }

        // Relies on the totals added up by the data rows bound before it in the same DataBind.
        if (e.Row.RowType == DataControlRowType.Footer)
        {
            #region FOOTER
            e.Row.Cells[0].Text = "Total";
            e.Row.Cells[0].CssClass = "fs14 ff txtbd";

            // The cell indexes follow the grid's column layout: 0 holds the caption, 2 the
            // quantity, 4 market value above cost, 5 gain or loss above percentage.
            e.Row.Cells[2].Text = totalQty.ToString();
            e.Row.Cells[2].CssClass = "fs14 ff txtRt";

            e.Row.Cells[4].CssClass = "fs14 ff txtRt";
            e.Row.Cells[4].Text = "<b>" + totalCrntMktVal.ToString("0.00") + "</b>" + "<br/>" + totalInvstCost.ToString("0.00");
           
            double GLPercentage = 0;
            // Tests the two-decimal text, not the raw value, so a cost that rounds to zero (such
            // as 0.004) skips the division and the percentage stays 0. For example, market 110 and
            // cost 100 give (110 - 100) / 100 * 100 = 10, shown as "10.00 %".
            if (totalInvstCost.ToString("0.00")!="0.00")
            {
                GLPercentage=((totalCrntMktVal - totalInvstCost)/totalInvstCost)*100;
            }
            // The bold figure is the summed row gains, while the percentage comes from market
            // value minus cost, so the two figures are computed from different sources.
            e.Row.Cells[5].Text = "<b>" + totalGL.ToString("0.00") + "</b>" +
                 "<br/>" + GLPercentage.ToString("0.00") + " %";
            e.Row.Cells[5].CssClass = "fs14 ff txtRt ";
            // A zero footer total shows green, whereas ChangeColor leaves a zero row value
            // uncolored.
            if (totalGL < 0)
                e.Row.Cells[5].ForeColor = System.Drawing.Color.Red;
            else
                e.Row.Cells[5].ForeColor = System.Drawing.Color.Green;
            #endregion
        }
    }
    #endregion
    #endregion

    #region EVENTS
    #region REFRESH IMAGE BUTTON CLICK
    /// <summary>
    /// Exceptions from LoadPortfolio are logged and not rethrown here, unlike on first load, so the
    /// postback finishes without the grid being rebound.
    /// </summary>
    protected void RefreshImageButton_Click(object sender, EventArgs e)
    {
        try
        {
            LoadPortfolio();
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PortfolioNavigator.ascx", "lnkTodaysPortfolio_Click", ex.ToString());
        }
    }
    #endregion
    #endregion

    #region Private Function

    #region Changing Color
    /// <summary>
    /// Negative values turn red and positive values green; zero leaves whatever color the label
    /// already had.
    /// </summary>
    public void ChangeColor(Label LabelToChange, double Value)
    {
        if (Value < 0)
        {
            LabelToChange.ForeColor = System.Drawing.Color.Red;
        }
        else if (Value > 0)
        {
            LabelToChange.ForeColor = System.Drawing.Color.Green;
        }
    }

    #endregion

    #region CHANGE IMAGE
    //CHANGE IMAGE 
    public void ChangeImage(Image ImageToChange, double Value)
    {
        // Each of the three cases makes the image visible; only the picture changes with the sign.
        if (Value < 0)
        {
            ImageToChange.ImageUrl = IMAGESFolder + "downarrow.gif";
            ImageToChange.Visible = true;
        }
        else if (Value > 0)
        {
            ImageToChange.Visible = true;
            ImageToChange.ImageUrl = IMAGESFolder + "uparrow.gif";
        }
        else
        {

            ImageToChange.Visible = true;
            ImageToChange.ImageUrl = IMAGESFolder + "Aeq.gif";
        }

    }
    #endregion

    #region Rounding Off to decimal places
    /// <summary>
    /// Rounds to two places, with midpoints away from zero in both directions: 1.125 gives 1.13 and
    /// -1.125 gives -1.13. The label argument is not used.
    /// </summary>
    public void ChangeDecimalPlaces(Label LabelToChange, ref double Value)
    {
        Value = Math.Round(Value, 2, MidpointRounding.AwayFromZero);
    }

    #endregion

    #endregion

}
