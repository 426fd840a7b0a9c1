namespace Microsoft.CloudSaver.Web.Account
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Login loginForm;
    }
}
