/*
 * Home page with an empty load handler; theme and culture come from its base page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.CloudSaver.Web.Infrastructure;

public partial class _Default : LocalizedPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
