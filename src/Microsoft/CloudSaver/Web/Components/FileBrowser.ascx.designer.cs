namespace Microsoft.CloudSaver.Web.Components
{
    public partial class FileBrowser
    {
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.DropDownList dropThemes;
        protected global::System.Web.UI.WebControls.ImageButton cmdChangeTheme;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TreeView folderTree;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.FileUpload fileUploader;
        protected global::System.Web.UI.WebControls.Button cmdLoad;
        protected global::System.Web.UI.UpdatePanel gridPanel;
        protected global::System.Web.UI.WebControls.GridView blobsGrid;
    }
}
