// Stand-in for the Windows Azure SDK 1.x storage client (Microsoft.WindowsAzure, Microsoft.WindowsAzure.StorageClient),
// which no registry serves. The connection string names the endpoints and the folder (DataFolder) that holds the data:
// blobs in blobs/<container>/ (public/<container>/ once made public, which nginx serves under BlobEndpoint), their
// content types in types/<container>/, table rows as XML files in tables/<table>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using System.Xml.Serialization;
using Microsoft.WindowsAzure.StorageClient;

namespace Microsoft.WindowsAzure
{
    public class StorageCredentials
    {
        internal string Folder { get; set; }
    }

    public class CloudStorageAccount
    {
        private static Action<string, Func<string, bool>> publisher;

        public Uri BlobEndpoint { get; private set; }
        public Uri TableEndpoint { get; private set; }
        public StorageCredentials Credentials { get; private set; }

        public static void SetConfigurationSettingPublisher(Action<string, Func<string, bool>> configurationSettingPublisher)
        {
            publisher = configurationSettingPublisher;
        }

        public static CloudStorageAccount FromConfigurationSetting(string settingName)
        {
            CloudStorageAccount account = null;
            publisher(settingName, value =>
            {
                var parts = value.Split(';').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
                account = new CloudStorageAccount
                {
                    BlobEndpoint = new Uri(parts["BlobEndpoint"].TrimEnd('/') + "/"),
                    TableEndpoint = new Uri(parts["TableEndpoint"]),
                    Credentials = new StorageCredentials { Folder = Path.Combine(HttpRuntime.AppDomainAppPath, parts["DataFolder"]) }
                };
                return true;
            });
            return account;
        }

        public CloudBlobClient CreateCloudBlobClient()
        {
            return new CloudBlobClient(this);
        }

        public CloudTableClient CreateCloudTableClient()
        {
            return new CloudTableClient(Credentials.Folder);
        }
    }
}

namespace Microsoft.WindowsAzure.StorageClient
{
    public enum StorageErrorCode { ResourceNotFound }

    public class StorageClientException : Exception
    {
        public StorageClientException(StorageErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public StorageErrorCode ErrorCode { get; private set; }
    }

    public enum BlobContainerPublicAccessType { Off, Container, Blob }

    public class BlobContainerPermissions
    {
        public BlobContainerPublicAccessType PublicAccess { get; set; }
    }

    public class CloudBlobClient
    {
        internal CloudBlobClient(CloudStorageAccount account)
        {
            Account = account;
        }

        internal CloudStorageAccount Account { get; private set; }

        public CloudBlobContainer GetContainerReference(string containerAddress)
        {
            return new CloudBlobContainer(this, containerAddress);
        }

        /// <summary>
        /// This accepts only an absolute address under BlobEndpoint, splitting it at the first "/"
        /// into container and blob name, while the SDK also takes a relative address.
        /// </summary>
        public CloudBlob GetBlobReference(string blobAddress)
        {
            var path = Uri.UnescapeDataString(Account.BlobEndpoint.MakeRelativeUri(new Uri(blobAddress)).ToString()).Split(new[] { '/' }, 2);
            return GetContainerReference(path[0]).GetBlobReference(path[1]);
        }
    }

    public class CloudBlobContainer
    {
        private readonly CloudBlobClient client;

        internal CloudBlobContainer(CloudBlobClient client, string name)
        {
            this.client = client;
            Name = name;
        }

        public string Name { get; private set; }

        internal string Folder(string kind)
        {
            return Path.Combine(client.Account.Credentials.Folder, kind, Name);
        }

        internal string Folder()
        {
            return Directory.Exists(Folder("public")) ? Folder("public") : Folder("blobs");
        }

        public bool CreateIfNotExist()
        {
            var folder = Folder();
            if (Directory.Exists(folder))
                return false;
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Folder("types"));
            return true;
        }

        /// <summary>
        /// This stub only moves the folder, and it treats Container and Blob access alike, whereas
        /// Azure lets only Container access list the blobs anonymously.
        /// </summary>
        public void SetPermissions(BlobContainerPermissions permissions)
        {
            var current = Folder();
            var target = Folder(permissions.PublicAccess == BlobContainerPublicAccessType.Off ? "blobs" : "public");
            if (current != target)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                Directory.Move(current, target);
            }
        }

        public CloudBlob GetBlobReference(string blobAddressUri)
        {
            return new CloudBlob(this, blobAddressUri, new Uri(client.Account.BlobEndpoint, Name + "/" + blobAddressUri));
        }

        public IEnumerable<CloudBlob> ListBlobs()
        {
            return new DirectoryInfo(Folder()).GetFiles().OrderBy(p => p.Name).Select(p => GetBlobReference(p.Name));
        }
    }

    public class BlobProperties
    {
        public string ContentType { get; set; }
        public long Length { get; set; }
    }

    public class BlobAttributes
    {
        public BlobAttributes()
        {
            Properties = new BlobProperties();
        }

        public BlobProperties Properties { get; private set; }
    }

    public class CloudBlob
    {
        private readonly CloudBlobContainer container;
        private readonly string name;

        internal CloudBlob(CloudBlobContainer container, string name, Uri uri)
        {
            this.container = container;
            this.name = name;
            Uri = uri;
            Attributes = new BlobAttributes();
        }

        public Uri Uri { get; private set; }
        public BlobAttributes Attributes { get; private set; }
        public BlobProperties Properties { get { return Attributes.Properties; } }

        private string ContentFile { get { return Path.Combine(container.Folder(), name); } }
        private string TypeFile { get { return Path.Combine(container.Folder("types"), name); } }

        public void UploadByteArray(byte[] content)
        {
            File.WriteAllBytes(ContentFile, content);
            File.WriteAllText(TypeFile, Properties.ContentType ?? "application/octet-stream");
            Properties.Length = content.Length;
        }

        public void UploadFile(string fileName)
        {
            UploadByteArray(File.ReadAllBytes(fileName));
        }

        public void DownloadToFile(string fileName)
        {
            FetchAttributes();
            File.Copy(ContentFile, fileName, true);
        }

        public bool DeleteIfExists()
        {
            if (!File.Exists(ContentFile))
                return false;
            File.Delete(ContentFile);
            File.Delete(TypeFile);
            return true;
        }

        public void FetchAttributes()
        {
            var file = new FileInfo(ContentFile);
            if (!file.Exists)
                throw new StorageClientException(StorageErrorCode.ResourceNotFound, "The specified blob does not exist.");
            Properties.Length = file.Length;
            Properties.ContentType = File.Exists(TypeFile) ? File.ReadAllText(TypeFile) : "application/octet-stream";
        }
    }

    public class CloudTableClient
    {
        private readonly string folder;

        internal CloudTableClient(string folder)
        {
            this.folder = folder;
        }

        public bool CreateTableIfNotExist(string tableName)
        {
            var table = new DirectoryInfo(Path.Combine(folder, "tables", tableName));
            if (table.Exists)
                return false;
            table.Create();
            return true;
        }
    }

    public abstract class TableServiceEntity
    {
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class TableServiceContext
    {
        private readonly string folder;
        private static readonly object files = new object();
        private readonly List<KeyValuePair<string, object>> changes = new List<KeyValuePair<string, object>>();
        private readonly ConditionalWeakTable<object, string> tracked = new ConditionalWeakTable<object, string>();

        /// <summary>
        /// baseAddress is ignored here: rows are read and written as files under the account's
        /// folder instead of being sent to the table endpoint.
        /// </summary>
        public TableServiceContext(string baseAddress, StorageCredentials credentials)
        {
            folder = Path.Combine(credentials.Folder, "tables");
        }

        /// <summary>
        /// All of the set's row files are read and deserialized at once, when this is called, with
        /// no filtering. The SDK's query runs on the service only when it is enumerated.
        /// </summary>
        public IQueryable<T> CreateQuery<T>(string entitySetName)
        {
            var serializer = new XmlSerializer(typeof(T));
            var rows = new List<T>();
            lock (files)
                foreach (var file in new DirectoryInfo(Path.Combine(folder, entitySetName)).GetFiles())
                    using (var stream = file.OpenRead())
                    {
                        var row = (T)serializer.Deserialize(stream);
                        tracked.Add(row, entitySetName);
                        rows.Add(row);
                    }
            return rows.AsQueryable();
        }

        /// <summary>
        /// An added entity whose keys already name a row overwrites that file at SaveChanges, while
        /// Azure refuses such an insert with a conflict.
        /// </summary>
        public void AddObject(string entitySetName, object entity)
        {
            lock (changes)
                changes.Add(new KeyValuePair<string, object>(entitySetName, entity));
        }

        public void UpdateObject(object entity)
        {
            string entitySetName;
            if (!tracked.TryGetValue(entity, out entitySetName))
                throw new InvalidOperationException("The context is not currently tracking the entity.");
            AddObject(entitySetName, entity);
        }

        public void SaveChanges()
        {
            lock (files)
            lock (changes)
            {
                foreach (var change in changes)
                {
                    var entity = (TableServiceEntity)change.Value;
                    // The stub sets Timestamp from the local clock, whereas in Azure the service
                    // sets it.
                    entity.Timestamp = DateTime.UtcNow;
                    var file = Path.Combine(folder, change.Key, Uri.EscapeDataString(entity.PartitionKey) + "," + Uri.EscapeDataString(entity.RowKey));
                    using (var stream = File.Create(file))
                        new XmlSerializer(entity.GetType()).Serialize(stream, entity);
                }
                changes.Clear();
            }
        }
    }
}
