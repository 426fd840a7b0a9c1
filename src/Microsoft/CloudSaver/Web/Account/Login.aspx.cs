/*
 * Prepares the login flow for per-user storage. User names are lowercased before authentication,
 * and a successful login sets up that user's storage area.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.CloudSaver.Web.Infrastructure;
namespace Microsoft.CloudSaver.Web.Account
{
    public partial class Login : LocalizedPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void loginForm_LoggedIn(object sender, EventArgs e)
        {
            CloudUtils.SetupPersonalFolder(loginForm.UserName);
        }

        protected void loginForm_LoggingIn(object sender, LoginCancelEventArgs e)
        {
            // This runs before the credentials are checked, so the name that is authenticated is
            // already lowercase. That same name is later used as the blob container and settings
            // partition.
            loginForm.UserName = loginForm.UserName.ToLower();
        }
    }
}
