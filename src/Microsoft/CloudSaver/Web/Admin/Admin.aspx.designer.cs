namespace Microsoft.CloudSaver.Web.Admin
{
    public partial class Default
    {
        protected global::Microsoft.CloudSaver.Web.Components.Settings Settings1;
        protected global::Microsoft.CloudSaver.Web.Components.Users Users1;
    }
}
