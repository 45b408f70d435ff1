// Stand-in for the vSphere SDK's connection helper (connect, disConnect, getConnection,
// getServiceUtil) over the stand-in host of VimService.cs; it reaches no server. A login without a
// user name is refused, as a host refuses it.
using System;
using System.Collections.Generic;

namespace VimApi
{
    public class ServiceConnection
    {
        public VimService _service;
        public ServiceContent _sic;
    }

    public class ConnectionHelper
    {
        readonly string hostName;
        readonly string userName;
        ServiceConnection connection;

        /// <summary>
        /// The password is dropped, so connect accepts any password where a real host refuses a
        /// wrong one. Of the URL, only the host name is kept.
        /// </summary>
        public ConnectionHelper(string url, string userName, string password)
        {
            this.hostName = new Uri(url).Host;
            this.userName = userName;
        }

        public bool connect()
        {
            if (string.IsNullOrEmpty(userName))
                return false;
            connection = new ServiceConnection
            {
                _service = new VimService(),
                _sic = new ServiceContent { perfManager = new ManagedObjectReference { type = "PerformanceManager", Value = "PerfMgr" } },
            };
            return true;
        }

        public void disConnect()
        {
            connection = null;
        }

        public ServiceConnection getConnection()
        {
            return connection;
        }

        public ServiceUtil getServiceUtil()
        {
            return new ServiceUtil(hostName);
        }
    }

    public class ServiceUtil
    {
        readonly Dictionary<string, object> properties;

        internal ServiceUtil(string hostName)
        {
            properties = new Dictionary<string, object>
            {
                { "hardware.systemInfo.vendor", "Stand-in Vendor" },
                { "config.product.apiType", "HostAgent" },
                { "summary.config.name", hostName },
                { "summary.config.port", 443 },
                { "summary.hardware.cpuMhz", 2500 },
                { "summary.hardware.cpuModel", "Stand-in CPU" },
                { "summary.hardware.memorySize", 68719476736L },
                { "summary.hardware.model", "Stand-in Model" },
                { "summary.hardware.numCpuCores", (short)8 },
                { "summary.hardware.numCpuPkgs", (short)2 },
                { "summary.hardware.numCpuThreads", (short)16 },
                { "summary.hardware.numHBAs", 2 },
                { "summary.hardware.numNics", 4 },
                { "config.dateTimeInfo.timeZone.description", "UTC" },
                { "config.dateTimeInfo.timeZone.gmtOffset", 0 },
            };
        }

        public ManagedObjectReference GetFirstDecendentMoRef(ManagedObjectReference root, string type)
        {
            return type == "HostSystem" ? new ManagedObjectReference { type = type, Value = "host-1" } : null;
        }

        public ObjectContent[] GetObjectProperties(ManagedObjectReference collector, ManagedObjectReference mor, string[] properties)
        {
            List<DynamicProperty> found = new List<DynamicProperty>();
            foreach (string path in properties)
            {
                if (this.properties.ContainsKey(path))
                    found.Add(new DynamicProperty { name = path, val = this.properties[path] });
            }
            return new[] { new ObjectContent { obj = mor, propSet = found.ToArray() } };
        }

        public object GetDynamicProperty(ManagedObjectReference mor, string propertyName)
        {
            return propertyName == "perfCounter" ? VimService.PerfCounters() : null;
        }
    }
}
