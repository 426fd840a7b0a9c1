<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Admin.Default" %>
<%@ Register TagPrefix="cs" TagName="Settings" Src="~/Components/Settings.ascx" %>
<%@ Register TagPrefix="cs" TagName="Users" Src="~/Components/Users.ascx" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">Administration</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <cs:Settings ID="Settings1" runat="server" />
    <cs:Users ID="Users1" runat="server" />
</asp:Content>
