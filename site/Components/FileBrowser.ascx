<%@ Control Language="C#" Inherits="Microsoft.CloudSaver.Web.Components.FileBrowser" %>
<p>
    <asp:Label ID="Label4" runat="server" Text="Theme:" />
    <asp:DropDownList ID="dropThemes" runat="server" OnLoad="dropThemes_Load">
        <asp:ListItem>default</asp:ListItem>
        <asp:ListItem>dark</asp:ListItem>
    </asp:DropDownList>
    <asp:ImageButton ID="cmdChangeTheme" runat="server" ImageUrl="~/Objects/Images/button.png" AlternateText="Change theme" ToolTip="Change theme" PostBackUrl="~/Language.ashx" />
</p>
<asp:Label ID="Label1" runat="server" Text="Folders" />
<asp:TreeView ID="folderTree" runat="server" />
<p>
    <asp:Label ID="Label2" runat="server" Text="Upload a file:" />
    <asp:FileUpload ID="fileUploader" runat="server" />
    <asp:Button ID="cmdLoad" runat="server" Text="Upload" OnClick="cmdLoad_Click" />
</p>
<asp:Label ID="Label3" runat="server" Text="Your files" />
<asp:UpdatePanel ID="gridPanel" runat="server">
    <ContentTemplate>
        <asp:GridView ID="blobsGrid" runat="server" AutoGenerateColumns="false" EmptyDataText="No files yet." OnRowCommand="blobsGrid_RowCommand">
            <Columns>
                <asp:BoundField DataField="Name" HeaderText="Name" />
                <asp:BoundField DataField="Size" HeaderText="Size" />
                <asp:BoundField DataField="Type" HeaderText="Type" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:ImageButton ID="cmdDownload" runat="server" CommandName="SaveAs" CommandArgument="<%# Container.DataItemIndex %>" ImageUrl="~/Objects/Images/button.png" AlternateText="Download" ToolTip="Download" OnLoad="Download_Load" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:ButtonField CommandName="Del" Text="Delete" />
            </Columns>
        </asp:GridView>
    </ContentTemplate>
</asp:UpdatePanel>
