<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="_Default" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">
    <asp:Label ID="Label1" runat="server" Text="Your files, safe in the cloud" />
</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <h2><asp:Label ID="Label2" runat="server" Text="What you can do" /></h2>
    <ul>
        <li><asp:Label ID="Label3" runat="server" Text="Log in with the account your administrator gave you." /></li>
        <li><asp:Label ID="Label4" runat="server" Text="Choose your area: its starter files are copied into your storage." /></li>
        <li><asp:Label ID="Label5" runat="server" Text="Upload files from any computer." /></li>
        <li><asp:Label ID="Label6" runat="server" Text="Download them wherever you are." /></li>
        <li><asp:Label ID="Label7" runat="server" Text="Delete what you no longer need." /></li>
        <li><asp:Label ID="Label8" runat="server" Text="Pick the theme you like." /></li>
    </ul>
    <h2><asp:Label ID="Label9" runat="server" Text="For administrators" /></h2>
    <p><asp:Label ID="Label10" runat="server" Text="Set the company name, web site and logo." /></p>
    <p><asp:Label ID="Label11" runat="server" Text="Add users, change their role, disable or delete them." /></p>
</asp:Content>
