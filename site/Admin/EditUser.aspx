<%@ Page Language="C#" MasterPageFile="~/Master.Master" Inherits="Microsoft.CloudSaver.Web.Admin.EditUser" %>
<asp:Content ContentPlaceHolderID="TitlePlaceHolder" runat="server">
    <asp:Label ID="lblHead" runat="server" Text="User {0}" />
</asp:Content>
<asp:Content ContentPlaceHolderID="SheetContentPlaceHolder" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <p><asp:Label ID="Label2" runat="server" Text="New password:" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
            <p><asp:Label ID="Label3" runat="server" Text="Enabled:" /> <asp:CheckBox ID="chkEnabled" runat="server" /></p>
            <p>
                <asp:Label ID="Label4" runat="server" Text="Email:" /> <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ErrorMessage="The email is not valid." ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
            </p>
            <asp:Label ID="Label5" runat="server" Text="Role:" />
            <asp:RadioButtonList ID="optRoles" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem>Admin</asp:ListItem>
                <asp:ListItem>User</asp:ListItem>
            </asp:RadioButtonList>
            <asp:ImageButton ID="cmdDone" runat="server" ImageUrl="~/Objects/Images/button.png" AlternateText="Done" ToolTip="Done" OnClick="cmdDone_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
