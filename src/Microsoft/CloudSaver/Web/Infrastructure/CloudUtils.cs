/*
 * Static gateway to one storage account. It holds per-user blob containers named by the lowercased
 * user name, a public $root container for the company logo, and a Settings table keyed by
 * partition and name. The static constructor registers a configuration publisher before reading
 * the connection setting, because FromConfigurationSetting resolves the setting through that
 * publisher. Settings reads turn any error into null, and writes update an existing row or insert
 * a new one. Downloads are copied into a per-user folder in local temp storage under random
 * numeric names, and that folder is emptied by SetupPersonalFolder.
 */
using System.Data.Services.Client;
using System.Web;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Web.Security;
using System.Drawing;
namespace Microsoft.CloudSaver.Web.Infrastructure
{
    public static class CloudUtils
    {
        /// <summary>
        /// Set once in the static constructor and shared by every call. All blob clients and table
        /// contexts are built from it.
        /// </summary>
        private static CloudStorageAccount account;

        static CloudUtils()
        {
            // Must run before FromConfigurationSetting, which obtains the value through the
            // registered publisher.
            SetupPublisher();

            account = CloudStorageAccount.FromConfigurationSetting("DataConnectionString");
        }

        /// <summary>
        /// A new context is built for every operation, so tracked entities never carry over between
        /// calls.
        /// </summary>
        private static TableContext NewContext()
        {
            return new TableContext(account.TableEndpoint.ToString(), account.Credentials);
        }

        internal static string GetValue(string name)
        {
            return GetValue("cloudsaver", name);
        }
        /// <summary>
        /// Partitions are lowercased, so a user's partition matches whatever case the caller
        /// passes. Any failure, including a missing row that makes First throw, returns null.
        /// </summary>
        internal static string GetValue(string partition, string name)
        {
            try
            {
                return (from p in NewContext().Settings
                        where p.PartitionKey == partition.ToLower() &&
                              p.RowKey == name
                        select p).First().Value;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Works as an upsert: if the lookup throws, for example because the row is absent, a new
        /// entity is added instead. The single SaveChanges commits whichever path ran.
        /// </summary>
        internal static void SetValue(string partition, string name, string value)
        {
            var context = NewContext();
            try
            {
                var setting = (from p in context.Settings
                               where p.PartitionKey == partition.ToLower() &&
                                     p.RowKey == name
                               select p).First();
                setting.Value = value;
                context.UpdateObject(setting);
            }
            catch (Exception)
            {
                context.AddObject(TableContext.SettingsTable, new SettingsItem { PartitionKey = partition.ToLower(), Name = name, Value = value });
            }
            context.SaveChanges();
        }

        internal static void SetValue(string name, string value)
        {
            SetValue("cloudsaver", name, value);
        }

        internal static void SaveBlob(string container, HttpPostedFile file, byte[] content)
        {
            // Uses the posted file's content type and the file name sent by the client.
            SaveBlob(container, file.ContentType, content, file.FileName);
        }

        internal static void SaveBlob(string container, string mimeType, byte[] content, string fileName)
        {
            var client = account.CreateCloudBlobClient();
            var blobContainer = client.GetContainerReference(container.ToLower());
            // Only the last path segment is kept. For example, a posted name of C:\docs\report.pdf
            // becomes the blob report.pdf, and an existing blob of that name is overwritten.
            var cloudfile = blobContainer.GetBlobReference(new FileInfo(fileName).Name);
            cloudfile.Attributes.Properties.ContentType = mimeType;
            cloudfile.UploadByteArray(content);
        }

        /// <summary>
        /// Extension method that uses FetchAttributes as an existence probe. Only ResourceNotFound
        /// means absent; every other storage error is rethrown.
        /// </summary>
        internal static bool Exists(this CloudBlob blob)
        {
			try 
	        {	        
		        blob.FetchAttributes();
                return true;
	        }
	        catch (StorageClientException ex)
	        {
                if (ex.ErrorCode == StorageErrorCode.ResourceNotFound)
                    return false;
                else
                    throw;
	        }
        }

        internal static void RemoveBlob(string container, string name)
        {
            var client = account.CreateCloudBlobClient();
            var blobContainer = client.GetContainerReference(container.ToLower());
            var cloudfile = blobContainer.GetBlobReference(name);
            // Removing a blob that is already gone is a no-op.
            cloudfile.DeleteIfExists();
        }

        internal static string GetLocalFileReference(string container, string name)
        {
            // SetupPersonalFolder makes sure the user's temp folder exists. It also deletes every
            // file already in that folder, so each download clears earlier temporary copies.
            SetupPersonalFolder(container);
            var storage = RoleEnvironment.GetLocalResource("TempStorage");

            var client = account.CreateCloudBlobClient();
            var blobContainer = client.GetContainerReference(container.ToLower());
            var cloudfile = blobContainer.GetBlobReference(name);
            int number;
            // The shared Random is not thread-safe, so concurrent downloads draw their numbers
            // under this lock.
            lock (fileNumbers)
                number = fileNumbers.Next(Int32.MaxValue);
            var tempname = Path.Combine(storage.RootPath, container.ToLower(), number.ToString());
            cloudfile.DownloadToFile(tempname);
            return tempname;
        }

        /// <summary>
        /// A lazy iterator: storage is only queried while the caller enumerates. Each item costs
        /// one extra FetchAttributes call to obtain its length and content type.
        /// </summary>
        internal static IEnumerable<object> ListBlobs(string container)
        {
            var client = account.CreateCloudBlobClient();
            var blobs = client.GetContainerReference(container.ToLower()).ListBlobs();

            foreach (var item in blobs)
            {
                var cb = client.GetBlobReference(item.Uri.AbsoluteUri);
                cb.FetchAttributes();
                // The size rounds up by adding one after integer division. For example, 0 bytes
                // gives 1KB, 1024 bytes gives 2KB and 1500 bytes gives 2KB.
                yield return new { Name = cb.Uri.Name(), Size = (cb.Properties.Length / 1024 + 1).ToString() + "KB", Type = cb.Properties.ContentType, Uri = cb.Uri.ToString() };
           }
        }

        /// <summary>
        /// Returns the text after the last slash, or after the last backslash when there is no
        /// slash. For example, c/docs/a.txt gives a.txt.
        /// </summary>
        internal static string Name(this Uri self)
        {
            if (self.ToString().Contains('/'))
                return self.ToString().Substring(self.ToString().LastIndexOf("/") + 1);
            else
                return self.ToString().Substring(self.ToString().LastIndexOf("\\") + 1);
        }

        /// <summary>
        /// Only builds the address and never checks storage. The logo is readable because
        /// CreateBlobContainers grants blob-level public access when it creates $root.
        /// </summary>
        internal static string GetCompanyLogoUrl()
        {
            var client = account.CreateCloudBlobClient();
            var container = client.GetContainerReference("$root");
            var blob = container.GetBlobReference("companyLogo.png");
            return blob.Uri.ToString();
        }
        /// <summary>
        /// Returns false if the stream is not a readable image or is wider than 230 or taller than
        /// 60 pixels; for example, 240 by 50 is rejected. The upload writes the separately passed
        /// bytes, not the stream just measured.
        /// </summary>
        internal static bool CheckAndUploadCompanyLogo(HttpPostedFile file, byte[] content)
        {
            try
            {
                using (Image logo = Image.FromStream(file.InputStream))
                    if (logo.Width > 230 || logo.Height > 60)
                        return false;
            }
            catch
            {
                return false;
            }

            var client = account.CreateCloudBlobClient();
            var container = client.GetContainerReference("$root");
            var blob = container.GetBlobReference("companyLogo.png");
            blob.UploadByteArray(content);
            return true;
        }

        /// <summary>
        /// The admin account is created only when the Admin role is itself new and no user named
        /// admin exists. It then joins Admin and gets an Area setting. The User role is ensured on
        /// its own.
        /// </summary>
        internal static void CreateDefaultCredentials()
        {
            if(!Roles.RoleExists("User"))
            {
                Roles.CreateRole("User");
            }

            if(!Roles.RoleExists("Admin"))
            {
                Roles.CreateRole("Admin");

                if(Membership.FindUsersByName("admin").Count == 0)
                {
                    Membership.CreateUser("admin", RoleEnvironment.GetConfigurationSettingValue("AdminPassword"), "admin@mail.example");
                    Roles.AddUsersToRole(new[] { "admin" }, "Admin");
                    SetValue("admin", "Area", "Undefined");
                }
            }
        }

        internal static void CreateBlobContainers()
        {
            var client = account.CreateCloudBlobClient();
            var container = client.GetContainerReference("$root");
            // Permissions are set only when this call creates the container, so an existing $root
            // keeps its current access.
            if (container.CreateIfNotExist())
            {
                container.SetPermissions(new BlobContainerPermissions { PublicAccess = BlobContainerPublicAccessType.Blob });
            }
        }

        internal static void CreateCloudTables()
        {
            var client = account.CreateCloudTableClient();

            // Default company settings are written only when the table is newly created, so later
            // edits are never overwritten here.
            if (client.CreateTableIfNotExist(TableContext.SettingsTable))
            {
                SetValue("CompanyName", "La mia azienda");
                SetValue("CompanyUrl", "http://www.company.example");
            }
        }

        /// <summary>
        /// Called at login and before each download. It ensures the user's container and local temp
        /// folder exist, empties that folder, then writes Theme and Area defaults only when reading
        /// them returns null.
        /// </summary>
        internal static void SetupPersonalFolder(string container)
        {
            var storage = RoleEnvironment.GetLocalResource("TempStorage");
            var client = account.CreateCloudBlobClient();
            var blobContainer = client.GetContainerReference(container.ToLower());
            blobContainer.CreateIfNotExist();

            var tempfolder = new DirectoryInfo(Path.Combine(storage.RootPath, container.ToLower()));
            if(!tempfolder.Exists)
                tempfolder.Create();

            tempfolder.EnumerateFiles().ToList().ForEach(p => File.Delete(p.FullName));

            if (GetValue(container, "Theme") == null)
                SetValue(container, "Theme", "default");

            if (GetValue(container, "Area") == null)
                SetValue(container, "Area", "Undefined");
        }

        internal static void SetupDefaultBlobs()
        {
            var client = account.CreateCloudBlobClient();
            var container = client.GetContainerReference("$root");
            var blob = container.GetBlobReference("companyLogo.png");

            if (!blob.Exists())
            {
                // The bundled image is uploaded only when no logo exists, so an uploaded logo is
                // kept. MapPath needs HttpContext.Current, so this method must run inside a
                // request.
                blob.UploadFile(HttpContext.Current.Server.MapPath("~/Objects/Images/companyLogo.png"));
            }
        }

        private static void SetupPublisher()
        {
            CloudStorageAccount.SetConfigurationSettingPublisher(PublishConfigurationSetting);
        }

        /// <summary>
        /// Supplies the setting's current value, then pushes it again whenever a role configuration
        /// change touches that setting. If the setter rejects the new value, the instance requests
        /// a recycle.
        /// </summary>
        private static void PublishConfigurationSetting(string configName, Func<string, bool> configSetter)
        {
            configSetter(RoleEnvironment.GetConfigurationSettingValue(configName));

            RoleEnvironment.Changed += (sender, arg) =>
            {
                if (arg.Changes.OfType<RoleEnvironmentConfigurationSettingChange>().Any(change => change.ConfigurationSettingName == configName))
                {
                    if (!configSetter(RoleEnvironment.GetConfigurationSettingValue(configName)))
                        RoleEnvironment.RequestRecycle();
                }
            };
        }

        /// <summary>
        /// Shared by all downloads and accessed only under the lock in GetLocalFileReference.
        /// </summary>
        private static Random fileNumbers = new Random();
    }
}
