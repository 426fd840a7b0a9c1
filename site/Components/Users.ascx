<%@ Control Language="C#" Inherits="Microsoft.CloudSaver.Web.Components.Users" %>
<h2><asp:Label ID="Label5" runat="server" Text="Users" /></h2>
<asp:GridView ID="usersGrid" runat="server" AutoGenerateColumns="false" OnRowDataBound="usersGrid_RowDataBound" OnRowCommand="usersGrid_RowCommand" DataKeyNames="Username">
    <Columns>
        <asp:HyperLinkField Text="Edit" DataNavigateUrlFields="Username" DataNavigateUrlFormatString="~/Admin/EditUser.aspx?UserID={0}" />
        <asp:BoundField DataField="Username" HeaderText="Name" />
        <asp:BoundField DataField="Email" HeaderText="Email" />
        <asp:CheckBoxField DataField="Approved" HeaderText="Enabled" />
        <asp:BoundField DataField="Created" HeaderText="Created" />
        <asp:ButtonField Text="Delete" CommandName="Remove" />
    </Columns>
</asp:GridView>
<h2><asp:Label ID="Label6" runat="server" Text="New user" /></h2>
<p>
    <asp:Label ID="Label2" runat="server" Text="Name:" /> <asp:TextBox ID="txtUsername" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUsername" ValidationGroup="users" Text="*" ErrorMessage="The name is required." />
    <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtUsername" ValidationGroup="users" Text="*" ErrorMessage="This name is taken or reserved." OnServerValidate="CustomValidator1_ServerValidate" />
</p>
<p>
    <asp:Label ID="Label3" runat="server" Text="Email:" /> <asp:TextBox ID="txtEmail" runat="server" />
    <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txtEmail" ValidationGroup="users" Text="*" ErrorMessage="This email is already used." OnServerValidate="CustomValidator2_ServerValidate" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtEmail" ValidationGroup="users" Text="*" ErrorMessage="The email is required." />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationGroup="users" Text="*" ErrorMessage="The email is not valid." ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
</p>
<p>
    <asp:Label ID="Label4" runat="server" Text="Password:" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtPassword" ValidationGroup="users" Text="*" ErrorMessage="The password is required." />
</p>
<asp:RadioButtonList ID="optRoles" runat="server" RepeatDirection="Horizontal">
    <asp:ListItem>Admin</asp:ListItem>
    <asp:ListItem Selected="True">User</asp:ListItem>
</asp:RadioButtonList>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="users" />
<asp:Button ID="cmdInsert" runat="server" Text="Add" ValidationGroup="users" OnClick="cmdInsert_Click" />
