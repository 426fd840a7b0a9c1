/*
 * Handles language and theme changes. A lang query value is stored in the LANG cookie. A posted
 * form field whose key contains dropThemes is saved as the user's Theme setting. Both cases
 * redirect to the referring page, or to Default.aspx when there is no referrer.
 */
using System;
using System.Linq;
using System.Web;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public class Language : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string lang = context.Request.QueryString["lang"];
            try
            {
                if (!string.IsNullOrEmpty(lang))
                {
                    context.Response.SetCookie(new HttpCookie("LANG", lang));
                    context.Response.Redirect(ReturnUrl(context));
                }
            }
            catch { }


            // Matches by substring because server controls post under prefixed unique IDs that end
            // in the control's own ID.
            string themeKey = context.Request.Form.AllKeys.Where(p => p.Contains("dropThemes")).FirstOrDefault();

            if(themeKey != null)
            {
                string theme = context.Request.Form[themeKey];

                try
                {
                    if (!string.IsNullOrEmpty(theme))
                    {
                        CloudUtils.SetValue(context.User.Identity.Name, "Theme", theme);
                        context.Response.Redirect(ReturnUrl(context));
                    }
                }
                catch { }
            }
        }

        private static string ReturnUrl(HttpContext context)
        {
            // The referrer is used so the user lands back on the page where the change was made.
            return context.Request.UrlReferrer == null ? "~/Default.aspx" : context.Request.UrlReferrer.ToString();
        }

        /// <summary>
        /// The handler keeps no per-request state, so one instance can serve every request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
