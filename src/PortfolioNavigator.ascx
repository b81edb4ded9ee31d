<%@ Control Language="C#" %>
<asp:Button ID="lnkHoldingPortfolio" runat="server" Text="Holding Portfolio" />
<asp:Button ID="lnkTodaysPortfolio" runat="server" Text="Today's Portfolio" />
<asp:Button ID="lnkCombinedPortfolio" runat="server" Text="Combined Portfolio" />
