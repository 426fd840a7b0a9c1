namespace Microsoft.CloudSaver.Web
{
    public partial class Choice
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.ImageButton cmdITPro;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.ImageButton cmdDev;
    }
}
