/*
 * Shared master page layout: on each load it registers theme-specific stylesheet links for older
 * browsers, and when the role defines an HTTPS endpoint it redirects plain-HTTP requests to HTTPS.
 * Per-control load handlers fill the logo, year and company link from stored settings, and the SSL
 * button uses the same redirect.
 */
using System;
using System.Web;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.CloudSaver.Web.Infrastructure;

public partial class MasterPage : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Normalizes the application root to end in a slash, e.g. "/app" becomes "/app/", so the
        // stylesheet paths below join correctly.
        string path = Request.ApplicationPath;
        if (path.Length == 0)
            path = "/";
        else
            if (!path.EndsWith("/"))
                path += "/";
        
        // Falls back to the stylesheet theme when no page theme is set.
        string skin = Page.Theme;
        if (skin == null || skin.Length == 0)
            skin = Page.StyleSheetTheme;
        string clientScript = "<!--[if IE 6]><link rel='stylesheet' href='" + path + "App_themes/" + skin + "/style.css.ie6' type='text/css' /><![endif]--><!--[if IE 7]><link rel='stylesheet' href='" + path + "app_themes/" + skin + "/style.css.ie7' type='text/css' /><![endif]-->";
        Page.ClientScript.RegisterClientScriptBlock(typeof(string), "iespecific", clientScript);

        // Only roles exposing an endpoint named httpsEndpoint enforce HTTPS; otherwise plain HTTP
        // is served.
        if (RoleEnvironment.CurrentRoleInstance.InstanceEndpoints.ContainsKey("httpsEndpoint"))
        {
            if (!Request.IsSecureConnection)
            {
                GoToSSL();
            }
            sslPanel.Visible = !Request.IsSecureConnection;
        }
    }
    protected void imgFromBlob_Load(object sender, EventArgs e)
    {        
        imgFromBlob.ImageUrl = CloudUtils.GetCompanyLogoUrl();        
    }
    protected void lblYear_Load(object sender, EventArgs e)
    {
        // Set on the first load only; postbacks keep the text through view state.
        if(!IsPostBack)
            lblYear.Text = DateTime.Now.Year.ToString();
    }
    protected void lnkCompany_Load(object sender, EventArgs e)
    {
        lnkCompany.NavigateUrl = CloudUtils.GetValue("CompanyUrl");
        lnkCompany.Text = CloudUtils.GetValue("CompanyName");
    }
    protected void loginStatus_PreRender(object sender, EventArgs e)
    {
        loginStatus.LogoutText = "<span class=\"l\"></span><span class=\"r\"></span><span class=\"t\">Logout</span>";
        loginStatus.LoginText = "<span class=\"l\"></span><span class=\"r\"></span><span class=\"t\">Login</span>";
    }
    protected void cmdSSL_Click(object sender, EventArgs e)
    {
        GoToSSL();
    }

    private void GoToSSL()
    {
        // Keeps host, path and query but drops the port, e.g. a request on port 8080 for
        // /a.aspx?x=1 goes to the default HTTPS port with the same path and query.
        Uri sslUrl = new Uri(new Uri("https://" + Request.Url.Host), Request.Url.PathAndQuery);
        Response.Redirect(sslUrl.ToString());
    }
}
