/*
 * Admin page hosting the settings and users controls; theme and culture come from its base page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web.Admin
{
    public partial class Default : LocalizedPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
