/*
 * Shows the last server error's type and message, HTML-encoded; the stack trace is added only for
 * requests from the local machine.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public partial class Error : LocalizedPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Exception errorData = Server.GetLastError();
            // Direct visits with no pending error leave the labels as designed.
            if (errorData != null)
            {
                exName.Text = HttpUtility.HtmlEncode(string.Format("{0} - {1}", errorData.GetType().Name, errorData.Message));
                if (Request.IsLocal)
                    exBody.Text = HttpUtility.HtmlEncode(errorData.StackTrace);
            }
        }
    }
}
