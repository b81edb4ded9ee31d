<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TodaysPortfolio.aspx.cs" Inherits="Reports_TodaysPortfolio" %>
<%@ Register Src="PortfolioNavigator.ascx" TagName="PortfolioNavigator" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Today's Portfolio</title>
    <link href="Styles/Portfolio.css" rel="stylesheet" type="text/css" />
    <script src="Scripts/Portfolio.js" type="text/javascript"></script>
</head>
<body class="ff">
    <form id="form1" runat="server">
        <asp:HiddenField ID="PopUpOrFrame" runat="server" />
        <asp:Image ID="ClientLogoImage" runat="server" />
        <asp:Label ID="PortfolioHeaderLabel" runat="server" CssClass="fs14 txtbd" />
        <uc:PortfolioNavigator ID="PFMenu" runat="server" />
        <asp:ImageButton ID="RefreshImageButton" runat="server" ImageUrl="~/Images/refresh.gif" AlternateText="Refresh" OnClick="RefreshImageButton_Click" />
        <div id="Div" runat="server" class="scroll">
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Symbol">
                        <ItemTemplate><%# Eval("Symbol") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Last Traded Price<br/>Change" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <asp:Label ID="LastTradedPriceLabel" runat="server" Text='<%# Eval("LastTradedPrice") %>' /><br />
                            <asp:Image ID="ImageLabel" runat="server" />
                            <asp:Label ID="ActualChangeLabel" runat="server" Text='<%# Eval("ActualChange") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Quantity" ItemStyle-CssClass="txtRt">
                        <ItemTemplate><asp:Label ID="QuantityLabel" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Average Buy Price" ItemStyle-CssClass="txtRt">
                        <ItemTemplate><asp:Label ID="AverageBuyPriceLabel" runat="server" Text='<%# Eval("AverageBuyPrice") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Market Value<br/>Investment Cost" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <asp:Label ID="CurrentMarketValueLabel" runat="server" CssClass="txtbd" Text='<%# Eval("CurrentMarketValue") %>' /><br />
                            <asp:Label ID="InvestmentCostLabel" runat="server" Text='<%# Eval("InvestmentCost") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Unrealised Gain/Loss<br/>%" ItemStyle-CssClass="txtRt">
                        <ItemTemplate>
                            <asp:Label ID="UnrealizedGainLossLabel" runat="server" CssClass="txtbd" Text='<%# Eval("UnrealizedGainLoss") %>' /><br />
                            <asp:Label ID="PercentUnrealizedLabel" runat="server" Text='<%# Eval("PercentUnrealized") %>' /> %
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <asp:Label ID="NoDataLabel" runat="server" CssClass="fs14" EnableViewState="false" />
        <asp:HyperLink ID="lnkDisclaimer" runat="server" Target="_blank" />
    </form>
</body>
</html>
