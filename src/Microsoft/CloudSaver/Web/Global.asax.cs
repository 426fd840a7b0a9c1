/*
 * Application hooks in which only session start does work. Each new session makes sure the public
 * container, the default logo, the settings table, and the roles and admin account exist.
 */
using System;
using System.Web;
using System.Web.Routing;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public class Global : System.Web.HttpApplication
    {

        void Application_Start(object sender, EventArgs e)
        {
        }

        void RegisterRoutes(RouteCollection routeCollection)
        {

        }

        void Application_End(object sender, EventArgs e)
        {
        }
        void Application_Error(object sender, EventArgs e)
        {
        }

        void Session_Start(object sender, EventArgs e)
        {
            // The order matters because CreateDefaultCredentials writes a setting through
            // SetValue. That write needs the Settings table, which CreateCloudTables creates just
            // before it.
            CloudUtils.CreateBlobContainers();
            CloudUtils.SetupDefaultBlobs();
            CloudUtils.CreateCloudTables();
            CloudUtils.CreateDefaultCredentials();
        }

        void Session_End(object sender, EventArgs e)
        {
        }
    }
}
