/*
 * Lets a signed-in user pick one of two content areas, stores the choice as a per-user setting and
 * queues a background job that copies that area's listed files into blobs saved under the user's
 * name. Users who already have an area go straight to the file list. The job reads an XML listing,
 * downloads each listed URL into a local Downloads folder unless already present, then saves its
 * bytes; any failure is only traced.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.CloudSaver.Web.Infrastructure;
using System.Xml;
using System.Xml.Linq;
using System.Net;
using Microsoft.WindowsAzure.ServiceRuntime;
using System.IO;
using System.Threading;

namespace Microsoft.CloudSaver.Web
{
    public partial class Choice : Page
    {
        /// <summary>
        /// Set in Page_Load, which runs before the click handlers, and read later by DownloadFrom
        /// on a pool thread.
        /// </summary>
        private string userName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any stored area other than "Undefined" skips the choice; this also runs before the
            // click handlers on a postback.
            string userPkg = CloudUtils.GetValue(userName = User.Identity.Name, "Area");
            if (userPkg != null && userPkg != "Undefined")
                Response.Redirect("~/Files.aspx");
        }

        protected void cmdITPro_Click(object sender, ImageClickEventArgs e)
        {
            CloudUtils.SetValue(User.Identity.Name, "Area", "ITPro");
            // The job runs in the background, so the redirect does not wait for the download.
            ThreadPool.QueueUserWorkItem(DownloadFrom, "http://contentstore.example/itpro?restype=container&comp=list");            
            Response.Redirect("~/Files.aspx");
        }
        protected void cmdDev_Click(object sender, ImageClickEventArgs e)
        {
            CloudUtils.SetValue(User.Identity.Name, "Area", "Dev");
            ThreadPool.QueueUserWorkItem(DownloadFrom, "http://contentstore.example/dev?restype=container&comp=list");
            Response.Redirect("~/Files.aspx");
        }

        private void DownloadFrom(object url)
        {
            try
            {
                XDocument doc;
                // A listing containing a DTD throws here and ends in the catch below.
                using (XmlReader reader = XmlReader.Create(url.ToString(), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                    doc = XDocument.Load(reader);
                LocalResource tempStorage = RoleEnvironment.GetLocalResource("TempStorage");

                DirectoryInfo folder = new DirectoryInfo(Path.Combine(tempStorage.RootPath, "Downloads"));
                WebClient cl = new WebClient();

                if (!folder.Exists)
                    folder.Create();
                string folderPath = folder.FullName;
                if (!folderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    folderPath += Path.DirectorySeparatorChar;
                doc.Descendants("Url").Select(p => new Uri(p.Value)).ToList().ForEach(p =>
                {
                    // Entries whose resolved path falls outside the Downloads folder are skipped.
                    string name = Path.GetFullPath(Path.Combine(folder.FullName, p.Name()));
                    if (!name.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
                        return;
                    // Files already on disk are reused, but each is still saved again for this
                    // user.
                    if (!File.Exists(name))
                        cl.DownloadFile(p.AbsoluteUri, name);
                    CloudUtils.SaveBlob(userName, "application/octet-stream", File.ReadAllBytes(name), p.Name());                
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }
    }
}
