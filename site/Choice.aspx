<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Choice" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">
    <asp:Label ID="Label1" runat="server" Text="Choose your area" />
</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <p><asp:Label ID="Label2" runat="server" Text="IT professionals:" />
    <asp:ImageButton ID="cmdITPro" runat="server" ImageUrl="~/Objects/Images/button.png" AlternateText="ITPro" ToolTip="ITPro" OnClick="cmdITPro_Click" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="Developers:" />
    <asp:ImageButton ID="cmdDev" runat="server" ImageUrl="~/Objects/Images/button.png" AlternateText="Dev" ToolTip="Dev" OnClick="cmdDev_Click" /></p>
</asp:Content>
