/*
 * Table service context that exposes the Settings table as a LINQ-queryable set of SettingsItem
 * entities. CloudUtils creates one context per settings operation.
 */
using System.Data.Services.Client;
using System.Linq;
using Microsoft.WindowsAzure.StorageClient;

namespace Microsoft.CloudSaver.Web.Infrastructure
{
    public class TableContext : TableServiceContext
    {
        public static string SettingsTable { get { return "Settings"; } }

        public TableContext(string conn, Microsoft.WindowsAzure.StorageCredentials cred) : base(conn, cred) { }

        public IQueryable<SettingsItem> Settings { get { return CreateQuery<SettingsItem>(SettingsTable); } }
    }
}
