<%@ Control Language="C#" Inherits="Microsoft.CloudSaver.Web.Components.Settings" %>
<h2><asp:Label ID="Label5" runat="server" Text="Company" /></h2>
<asp:UpdatePanel ID="settingsPanel" runat="server">
    <Triggers>
        <asp:PostBackTrigger ControlID="cmdSave" />
    </Triggers>
    <ContentTemplate>
        <p><asp:Label ID="Label3" runat="server" Text="Name:" /> <asp:TextBox ID="txtCompany" runat="server" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Web site:" /> <asp:TextBox ID="txtUrl" runat="server" /></p>
        <p><asp:Label ID="Label1" runat="server" Text="Logo:" /> <asp:Image ID="imgFromBlob" runat="server" AlternateText="Company logo" OnLoad="imgFromBlob_Load" /></p>
        <p>
            <asp:Label ID="Label2" runat="server" Text="New logo (an image of at most 230x60 pixels):" />
            <asp:FileUpload ID="upload" runat="server" />
            <asp:CustomValidator ID="logoValidator" runat="server" ValidationGroup="settings" ErrorMessage="The logo must be an image of at most 230x60 pixels." OnServerValidate="logoValidator_ServerValidate" />
        </p>
        <asp:Panel ID="confimationPanel" runat="server">
            <asp:HyperLink ID="lblOk" runat="server" Visible="false" NavigateUrl="~/Admin/Admin.aspx" Text="Saved." />
        </asp:Panel>
        <asp:Button ID="cmdSave" runat="server" Text="Save" ValidationGroup="settings" OnClick="cmdSave_Click" />
        <asp:UpdateProgress ID="updateProgress" runat="server" AssociatedUpdatePanelID="settingsPanel">
            <ProgressTemplate>Saving...</ProgressTemplate>
        </asp:UpdateProgress>
    </ContentTemplate>
</asp:UpdatePanel>
