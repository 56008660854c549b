// Stand-in for System.Management (WMI), in an assembly of another name so that Mono does not bind its own
// copy, whose ManagementObjectSearcher.Get() throws NotImplementedException. It answers the one query DISM
// Tool makes, Win32_OperatingSystem, from the running system.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(object value) { Value = value; }

        public object Value { get; }
    }

    public class PropertyDataCollection : Dictionary<string, PropertyData> { }

    public class ManagementObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    public class ManagementObjectCollection : ReadOnlyCollection<ManagementObject>
    {
        internal ManagementObjectCollection(IList<ManagementObject> list) : base(list) { }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectCollection Get()
        {
            // Any query other than SELECT * FROM Win32_OperatingSystem throws
            // NotSupportedException here, whereas the real ManagementObjectSearcher runs any WQL
            // query.
            if (!query.Trim().Equals("SELECT * FROM Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("The WMI stand-in answers only SELECT * FROM Win32_OperatingSystem: " + query);
            var os = new ManagementObject();
            var release = File.Exists("/etc/os-release") ? File.ReadAllLines("/etc/os-release").FirstOrDefault(l => l.StartsWith("PRETTY_NAME=")) : null;
            var version = Environment.OSVersion.Version;
            os.Properties["Caption"] = new PropertyData(release?.Substring("PRETTY_NAME=".Length).Trim('"') ?? Environment.OSVersion.VersionString);
            os.Properties["Version"] = new PropertyData(version.Major + "." + version.Minor + "." + Math.Max(version.Build, 0));
            os.Properties["ServicePackMajorVersion"] = new PropertyData(0);
            return new ManagementObjectCollection(new[] { os });
        }
    }
}
