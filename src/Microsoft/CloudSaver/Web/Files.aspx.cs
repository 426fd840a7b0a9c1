using System;
using System.Web;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public class Files : CloudSaver.Web.Infrastructure.LocalizedPage
    {
        protected Microsoft.CloudSaver.Web.Components.FileBrowser FileBrowser1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The area is looked up by the signed-in user's name under the key "Area".
            string area = CloudUtils.GetValue(Page.User.Identity.Name, "Area");
            if (area != null)
            {
                // Only the literal "Undefined" redirects; a null area or any other value leaves
                // the user on this page.
                if (area == "Undefined")
                    Response.Redirect("~/Choice.aspx");
            }

        }
    }

}
