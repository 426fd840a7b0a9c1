<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Account.Login" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">
    <asp:Label ID="Label1" runat="server" Text="Login" />
</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <asp:Login ID="loginForm" runat="server" OnLoggingIn="loginForm_LoggingIn" OnLoggedIn="loginForm_LoggedIn" />
</asp:Content>
