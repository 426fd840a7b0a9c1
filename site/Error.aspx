<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Error" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">
    <asp:Label ID="Label2" runat="server" Text="Something went wrong" />
</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <h2><asp:Label ID="exName" runat="server" /></h2>
    <pre><asp:Label ID="exBody" runat="server" /></pre>
</asp:Content>
