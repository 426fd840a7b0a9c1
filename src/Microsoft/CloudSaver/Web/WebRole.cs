/*
 * Role entry point that restarts the instance whenever role configuration settings change, instead
 * of letting running code pick up the new values. Changes that touch no configuration setting are
 * not cancelled.
 */
using System.Data.Services.Client;
using System.Linq;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.StorageClient;
using Microsoft.CloudSaver.Web.Infrastructure;

namespace Microsoft.CloudSaver.Web
{
    public class WebRole : RoleEntryPoint
    {
        public override bool OnStart()
        {
            // Subscribed before base startup so that later change notifications are intercepted.
            RoleEnvironment.Changing += RoleEnvironmentChanging;
            return base.OnStart();
        }

        void RoleEnvironmentChanging(object sender, RoleEnvironmentChangingEventArgs e)
        {
            // If a configuration setting is changing
            if (e.Changes.Any(change => change is RoleEnvironmentConfigurationSettingChange))
            {
                // Set e.Cancel to true to restart this role instance
                e.Cancel = true;
            }
        }
    }
}
