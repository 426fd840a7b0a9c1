/*
 * Page code-behind that, on load, reads the signed-in user's "Area" value by identity name and
 * redirects to Choice.aspx when that value is "Undefined".
 */
using System;
using System.Web;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public class Files : LocalizedPage
    {
        protected Microsoft.CloudSaver.Web.Components.FileBrowser FileBrowser1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string area = CloudUtils.GetValue(Page.User.Identity.Name, "Area");
            // A null Area, like any value other than "Undefined", leaves the page to render
            // normally.
            if (area != null)
            {
                if (area == "Undefined")
                    Response.Redirect("~/Choice.aspx");
            }

        }
    }

}
