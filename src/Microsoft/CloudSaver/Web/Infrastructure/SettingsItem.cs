/*
 * Table row for one named setting: every item shares one partition, and setting Name also sets
 * RowKey, so names act as unique keys.
 */
using Microsoft.WindowsAzure.StorageClient;

namespace Microsoft.CloudSaver.Web.Infrastructure
{
    public class SettingsItem : TableServiceEntity
    {
        private string name;
        private string value;

        public SettingsItem()
        {
            this.PartitionKey = "CloudSaver";
        }

        public string Name
        {
            get { return name; }
            set { name = this.RowKey = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
