/*
 * Base page that applies a per-user theme before init and a culture from the LANG cookie.
 * Signed-in users get their stored Theme setting or "default"; anonymous users keep whatever theme
 * is configured.
 */
using System;
using System.Web.UI;
using System.Threading;
using System.Globalization;
using System.Web;

namespace Microsoft.CloudSaver.Web.Infrastructure
{
    public class LocalizedPage : Page
    {
        protected void Page_PreInit(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(User.Identity.Name))
            {                 
                string skin = CloudUtils.GetValue(User.Identity.Name, "Theme");
                if (skin != null)
                {
                    Page.Theme = skin;
                }
                else
                {
                    Page.Theme = "default";
                }
            }
        }

        protected override void InitializeCulture()
        {            
            try
            {
                HttpCookie langCookie = Request.Cookies["LANG"];
                // A missing cookie or unknown culture name throws, and the empty catch keeps the
                // thread's current culture.
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(langCookie.Value);
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(langCookie.Value);               
            }
            catch (Exception)
            { 
            }
        }
    }
}
