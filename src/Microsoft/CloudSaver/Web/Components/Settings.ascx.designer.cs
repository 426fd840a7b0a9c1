namespace Microsoft.CloudSaver.Web.Components
{
    public partial class Settings
    {
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.UpdatePanel settingsPanel;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtCompany;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtUrl;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.FileUpload upload;
        protected global::System.Web.UI.WebControls.CustomValidator logoValidator;
        protected global::System.Web.UI.WebControls.Panel confimationPanel;
        protected global::System.Web.UI.WebControls.HyperLink lblOk;
        protected global::System.Web.UI.WebControls.Image imgFromBlob;
        protected global::System.Web.UI.WebControls.Button cmdSave;
        protected global::System.Web.UI.UpdateProgress updateProgress;
    }
}
