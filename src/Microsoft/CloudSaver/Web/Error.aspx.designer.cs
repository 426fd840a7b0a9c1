namespace Microsoft.CloudSaver.Web
{
    public partial class Error
    {
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label exName;
        protected global::System.Web.UI.WebControls.Label exBody;
    }
}
