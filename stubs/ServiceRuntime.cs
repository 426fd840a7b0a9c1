// Stand-in for the Windows Azure SDK 1.x service runtime (Microsoft.WindowsAzure.ServiceRuntime), which no registry
// serves. The role's settings, local resource folders ("LocalResource:<name>") and endpoint names ("InstanceEndpoints")
// are the site's appSettings; RoleHost, an HTTP module, plays the Azure host: it starts the role's entry point once.
// Nothing raises Changed or Changing: a change to Web.config restarts the whole site instead.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public static class RoleEnvironment
    {
#pragma warning disable 67
        public static event EventHandler<RoleEnvironmentChangedEventArgs> Changed;
        public static event EventHandler<RoleEnvironmentChangingEventArgs> Changing;
#pragma warning restore 67

        public static RoleInstance CurrentRoleInstance
        {
            get { return new RoleInstance(GetConfigurationSettingValue("InstanceEndpoints").Split(',')); }
        }

        /// <summary>
        /// A setting missing from appSettings gives null here, unlike the Azure runtime, which
        /// throws a RoleEnvironmentException for an undefined setting.
        /// </summary>
        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            return ConfigurationManager.AppSettings[configurationSettingName];
        }

        public static LocalResource GetLocalResource(string localResourceName)
        {
            var path = Path.Combine(HttpRuntime.AppDomainAppPath, GetConfigurationSettingValue("LocalResource:" + localResourceName));
            Directory.CreateDirectory(path);
            return new LocalResource { RootPath = path + Path.DirectorySeparatorChar };
        }

        public static void RequestRecycle()
        {
            // This unloads only the site's AppDomain, while in Azure the whole role instance is
            // recycled.
            HttpRuntime.UnloadAppDomain();
        }
    }

    public class RoleInstance
    {
        public RoleInstance(IEnumerable<string> endpointNames)
        {
            InstanceEndpoints = endpointNames.Select(p => p.Trim()).ToDictionary(p => p, p => new RoleInstanceEndpoint());
        }

        public IDictionary<string, RoleInstanceEndpoint> InstanceEndpoints { get; private set; }
    }

    /// <summary>
    /// This endpoint is empty here, unlike the SDK's, which carries an IPEndpoint and a protocol.
    /// </summary>
    public class RoleInstanceEndpoint { }

    public class LocalResource
    {
        public string RootPath { get; set; }
    }

    public abstract class RoleEntryPoint
    {
        public virtual bool OnStart()
        {
            return true;
        }
    }

    public abstract class RoleEnvironmentChange { }

    public class RoleEnvironmentConfigurationSettingChange : RoleEnvironmentChange
    {
        public string ConfigurationSettingName { get; set; }
    }

    public class RoleEnvironmentChangedEventArgs : EventArgs
    {
        public ReadOnlyCollection<RoleEnvironmentChange> Changes { get; set; }
    }

    public class RoleEnvironmentChangingEventArgs : CancelEventArgs
    {
        public ReadOnlyCollection<RoleEnvironmentChange> Changes { get; set; }
    }

    public class RoleHost : IHttpModule
    {
        private static bool started;

        public void Init(HttpApplication context)
        {
            lock (typeof(RoleHost))
            {
                if (started)
                    return;
                started = true;
            }
            var entryPoint = Directory.GetFiles(HttpRuntime.BinDirectory, "*.dll").Select(Assembly.LoadFrom)
                .SelectMany(p => p.GetTypes()).First(p => p.IsSubclassOf(typeof(RoleEntryPoint)) && !p.IsAbstract);
            ((RoleEntryPoint)Activator.CreateInstance(entryPoint)).OnStart();
        }

        public void Dispose() { }
    }
}
