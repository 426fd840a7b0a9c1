<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Files" %>
<%@ Register TagPrefix="cs" TagName="FileBrowser" Src="~/Components/FileBrowser.ascx" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">Files</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <cs:FileBrowser ID="FileBrowser1" runat="server" />
</asp:Content>
