// Stand-in for Microsoft.Dism (the managed wrapper of Windows' DismApi.dll): Windows' image servicing is
// not on these machines, so these members work on image folders (a folder that holds Windows\) and hand
// WIM work to Debian's wimlib-imagex. The online image is the folder that the SystemDrive variable names.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Win32;
using WindowsStandIns;

namespace Microsoft.Dism
{
    public enum DismLogLevel { LogErrors, LogErrorsWarnings, LogErrorsWarningsInfo }

    public enum DismImageType { Unsupported = -1, Wim, Vhd }

    public enum DismImageBootable { Yes, No, Unknown }

    public enum DismImageHealthState { Healthy, Repairable, NonRepairable }

    public enum DismMountImageOptions { None }

    public enum DismMountMode { ReadWrite, ReadOnly }

    public enum DismMountStatus { Ok, NeedsRemount, Invalid }

    public enum DismPackageFeatureState { NotPresent, Staged, Installed }

    public enum DismReleaseType { CriticalUpdate, Driver, FeaturePack, Hotfix, SecurityUpdate, SoftwareUpdate, Update, UpdateRollup, LanguagePack, Foundation, ServicePack, Product, LocalPack, Other, OnDemandPack }

    public enum DismProcessorArchitecture { None = -1, Intel = 0, ARM = 5, IA64 = 6, AMD64 = 9, Neutral = 11, ARM64 = 12 }

    public enum DismDriverSignature { Unknown, Unsigned, Signed }

    public delegate void DismProgressCallback(DismProgress progress);

    public class DismProgress
    {
        internal DismProgress(int current, int total) { Current = current; Total = total; }

        public int Current { get; }

        public int Total { get; }
    }

    public class DismException : Exception
    {
        public DismException(string message) : base(message) { }
    }

    public class DismRebootRequiredException : DismException
    {
        public DismRebootRequiredException(string message) : base(message) { }
    }

    /// <summary>
    /// In this stub a session holds only a folder path and Dispose does nothing; in Microsoft.Dism
    /// a session wraps a native DISM session handle that Dispose or CloseSession releases.
    /// </summary>
    public sealed class DismSession : IDisposable
    {
        internal DismSession(string path) { Path = path; }

        internal string Path { get; }

        internal string Windows(params string[] parts) => System.IO.Path.Combine(new[] { Path, "Windows" }.Concat(parts).ToArray());

        public void Dispose() { }
    }

    public class DismWimCustomizedInfo
    {
        public DateTime CreatedTime { get; internal set; }
        public DateTime ModifiedTime { get; internal set; }
        public int FileCount { get; internal set; }
        public int DirectoryCount { get; internal set; }
    }

    public class DismImageInfo
    {
        public int ImageIndex { get; internal set; }
        public string ImageName { get; internal set; }
        public string ImageDescription { get; internal set; }
        public ulong ImageSize { get; internal set; }
        public DismImageType ImageType { get; internal set; }
        public string ProductName { get; internal set; }
        public Version ProductVersion { get; internal set; }
        public string InstallationType { get; internal set; }
        public CultureInfo DefaultLanguage { get; internal set; }
        public DismProcessorArchitecture Architecture { get; internal set; }
        public DismImageBootable Bootable { get; internal set; }
        public DismWimCustomizedInfo CustomizedInfo { get; internal set; }
    }

    public class DismMountedImageInfo
    {
        public string ImageFilePath { get; internal set; }
        public int ImageIndex { get; internal set; }
        public string MountPath { get; internal set; }
        public DismMountMode MountMode { get; internal set; }
        public DismMountStatus MountStatus { get; internal set; }
    }

    public class DismPackage
    {
        public string PackageName { get; internal set; }
        public DismPackageFeatureState PackageState { get; internal set; }
        public DateTime InstallTime { get; internal set; }
    }

    public class DismPackageInfo
    {
        public bool Applicable { get; internal set; }
        public string Company { get; internal set; }
        public DateTime InstallTime { get; internal set; }
        public string Description { get; internal set; }
        public string InstallClient { get; internal set; }
        public string InstallPackageName { get; internal set; }
        public string ProductName { get; internal set; }
        public string ProductVersion { get; internal set; }
        public DismReleaseType ReleaseType { get; internal set; }
    }

    public class DismAppxPackage
    {
        public string PackageName { get; internal set; }
        public string DisplayName { get; internal set; }
        public DismProcessorArchitecture Architecture { get; internal set; }
        public string InstallLocation { get; internal set; }
        public Version Version { get; internal set; }
    }

    public class DismFeature
    {
        public string FeatureName { get; internal set; }
        public DismPackageFeatureState State { get; internal set; }
    }

    public class DismFeatureInfo
    {
        public string Description { get; internal set; }
    }

    public class DismDriverPackage
    {
        public string PublishedName { get; internal set; }
        public string OriginalFileName { get; internal set; }
        public string ClassName { get; internal set; }
        public string ClassDescription { get; internal set; }
        public string ClassGuid { get; internal set; }
        public string ProviderName { get; internal set; }
        public string CatalogFile { get; internal set; }
        public Version Version { get; internal set; }
        public DateTime Date { get; internal set; }
        public bool BootCritical { get; internal set; }
        public DismDriverSignature DriverSignature { get; internal set; }
    }

    public class DismDriver
    {
        public string HardwareDescription { get; internal set; }
        public string HardwareId { get; internal set; }
        public string ManufacturerName { get; internal set; }
        public string ServerName { get; internal set; }
    }

    public class DismCapability
    {
        public string Name { get; internal set; }
        public DismPackageFeatureState State { get; internal set; }
    }

    public class DismCapabilityInfo
    {
        public string Name { get; internal set; }
        public string DisplayName { get; internal set; }
        public string Description { get; internal set; }
        public long DownloadSize { get; internal set; }
        public long InstallSize { get; internal set; }
        public DismPackageFeatureState State { get; internal set; }
    }

    public class DismImageInfoCollection : ReadOnlyCollection<DismImageInfo> { internal DismImageInfoCollection(IList<DismImageInfo> list) : base(list) { } }

    public class DismMountedImageInfoCollection : ReadOnlyCollection<DismMountedImageInfo> { internal DismMountedImageInfoCollection(IList<DismMountedImageInfo> list) : base(list) { } }

    public class DismPackageCollection : ReadOnlyCollection<DismPackage> { internal DismPackageCollection(IList<DismPackage> list) : base(list) { } }

    public class DismAppxPackageCollection : ReadOnlyCollection<DismAppxPackage> { internal DismAppxPackageCollection(IList<DismAppxPackage> list) : base(list) { } }

    public class DismFeatureCollection : ReadOnlyCollection<DismFeature> { internal DismFeatureCollection(IList<DismFeature> list) : base(list) { } }

    public class DismDriverPackageCollection : ReadOnlyCollection<DismDriverPackage> { internal DismDriverPackageCollection(IList<DismDriverPackage> list) : base(list) { } }

    public class DismDriverCollection : ReadOnlyCollection<DismDriver> { internal DismDriverCollection(IList<DismDriver> list) : base(list) { } }

    public class DismCapabilityCollection : ReadOnlyCollection<DismCapability> { internal DismCapabilityCollection(IList<DismCapability> list) : base(list) { } }

    public static class DismApi
    {
        private const string MountsKey = @"SOFTWARE\Microsoft\WIMMount\Mounted Images";
        private const string OriginalMark = "; OriginalFileName=";
        private static string logPath;
        private static string lastError = "";

        /// <summary>
        /// The log level is only written into the log and every call is logged whatever the level,
        /// while DISM uses the level to choose which messages it writes.
        /// </summary>
        public static void Initialize(DismLogLevel logLevel, string logFilePath)
        {
            logPath = WimTools.LocalPath(logFilePath);
            Log("Initialize, log level " + logLevel);
        }

        public static void Shutdown()
        {
            Log("Shutdown");
            logPath = null;
        }

        public static string GetLastErrorMessage() => lastError;

        private static void Log(string line)
        {
            if (logPath != null) File.AppendAllText(logPath, DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
        }

        private static DismException Fail(string message)
        {
            lastError = message;
            Log("Error: " + message);
            return new DismException(message);
        }

        // ===== Sessions =====

        public static DismSession OpenOfflineSession(string imagePath)
        {
            Log("OpenOfflineSession " + imagePath);
            string path = WimTools.LocalPath(imagePath ?? "");
            if (!Directory.Exists(Path.Combine(path, "Windows")))
                throw Fail("The specified image path does not hold a Windows image: " + imagePath);
            return new DismSession(path);
        }

        /// <summary>
        /// This stub opens the folder that SystemDrive names as an ordinary offline image;
        /// Microsoft.Dism opens a session on the running Windows itself.
        /// </summary>
        public static DismSession OpenOnlineSession()
        {
            var systemDrive = Environment.GetEnvironmentVariable("SystemDrive");
            if (string.IsNullOrEmpty(systemDrive))
                throw Fail("The running Windows installation cannot be found: SystemDrive is not set.");
            return OpenOfflineSession(systemDrive);
        }

        /// <summary>
        /// Only logs here; the real call closes the session.
        /// </summary>
        public static void CloseSession(DismSession session) => Log("CloseSession " + session.Path);

        private static string Existing(string file, string what)
        {
            if (!File.Exists(file)) throw Fail("The " + what + " " + Path.GetFileName(file) + " is not present in the image.");
            return file;
        }

        // key=value files: features and capabilities.
        private static Dictionary<string, string> Properties(string file) => File.ReadAllLines(file)
            .Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());

        private static void SetState(string file, string state) =>
            File.WriteAllLines(file, File.ReadAllLines(file).Where(l => !l.StartsWith("State=")).Concat(new[] { "State=" + state }));

        private static string Get(Dictionary<string, string> properties, string key) => properties.TryGetValue(key, out var value) ? value : "";

        // ===== Packages =====

        public static DismPackageCollection GetPackages(DismSession session)
        {
            Log("GetPackages " + session.Path);
            var folder = session.Windows("servicing", "Packages");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.mum") : new string[0];
            return new DismPackageCollection(files.Select(f => new DismPackage
            {
                PackageName = Path.GetFileNameWithoutExtension(f), PackageState = DismPackageFeatureState.Installed, InstallTime = File.GetLastWriteTime(f)
            }).ToList());
        }

        public static DismPackageInfo GetPackageInfoByName(DismSession session, string packageName)
        {
            Log("GetPackageInfoByName " + packageName);
            var file = Existing(session.Windows("servicing", "Packages", packageName + ".mum"), "package");
            var info = new DismPackageInfo { Applicable = true, InstallTime = File.GetLastWriteTime(file), InstallPackageName = file, ProductName = packageName, ReleaseType = DismReleaseType.Other };
            try
            {
                var attributes = XDocument.Load(file).Descendants().SelectMany(e => e.Attributes()).ToList();
                string Attribute(string name) => attributes.FirstOrDefault(a => a.Name.LocalName == name)?.Value;
                info.Description = Attribute("description");
                info.Company = Attribute("company");
                info.ProductName = Attribute("displayName") ?? packageName;
                info.ProductVersion = Attribute("version");
                if (Enum.TryParse((Attribute("releaseType") ?? "").Replace(" ", ""), true, out DismReleaseType releaseType)) info.ReleaseType = releaseType;
            }
            catch (System.Xml.XmlException) { }
            return info;
        }

        /// <summary>
        /// Only copies the file into servicing\Packages as &lt;name&gt;.mum, and ignoreCheck,
        /// preventPending and the callback are unused, while the real call installs a .cab or .msu
        /// package into the image.
        /// </summary>
        public static void AddPackage(DismSession session, string packagePath, bool ignoreCheck, bool preventPending, DismProgressCallback progressCallback)
        {
            Log("AddPackage " + packagePath);
            string path = WimTools.LocalPath(packagePath);
            if (!File.Exists(path)) throw Fail("The system cannot find the file specified: " + packagePath);
            string folder = session.Windows("servicing", "Packages");
            Directory.CreateDirectory(folder);
            File.Copy(path, Path.Combine(folder, Path.GetFileNameWithoutExtension(path) + ".mum"), true);
        }

        public static void RemovePackageByName(DismSession session, string packageName, DismProgressCallback progressCallback)
        {
            Log("RemovePackageByName " + packageName);
            File.Delete(Existing(session.Windows("servicing", "Packages", packageName + ".mum"), "package"));
        }

        // ===== Provisioned appx packages: Program Files\WindowsApps\<Name>_<Version>_<Architecture>__<PublisherId> =====

        public static DismAppxPackageCollection GetProvisionedAppxPackages(DismSession session)
        {
            Log("GetProvisionedAppxPackages " + session.Path);
            var folder = Path.Combine(session.Path, "Program Files", "WindowsApps");
            var list = new List<DismAppxPackage>();
            foreach (var dir in Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0])
            {
                var parts = Path.GetFileName(dir).Split('_');
                if (parts.Length < 3 || !Version.TryParse(parts[1], out var version)) continue;
                list.Add(new DismAppxPackage { PackageName = Path.GetFileName(dir), DisplayName = parts[0], Version = version, Architecture = Architecture(parts[2]), InstallLocation = dir });
            }
            return new DismAppxPackageCollection(list);
        }

        public static void RemoveProvisionedAppxPackage(DismSession session, string packageName)
        {
            Log("RemoveProvisionedAppxPackage " + packageName);
            var dir = Path.Combine(session.Path, "Program Files", "WindowsApps", packageName);
            if (!Directory.Exists(dir)) throw Fail("The provisioned package " + packageName + " is not present in the image.");
            Directory.Delete(dir, true);
        }

        private static DismProcessorArchitecture Architecture(string text)
        {
            switch (text.ToLowerInvariant())
            {
                case "x86": return DismProcessorArchitecture.Intel;
                case "x64": case "amd64": case "x86_64": return DismProcessorArchitecture.AMD64;
                case "arm": return DismProcessorArchitecture.ARM;
                case "arm64": return DismProcessorArchitecture.ARM64;
                case "ia64": return DismProcessorArchitecture.IA64;
                case "neutral": return DismProcessorArchitecture.Neutral;
                default: return DismProcessorArchitecture.None;
            }
        }

        // ===== Features: Windows\servicing\Features\<Name> =====

        public static DismFeatureCollection GetFeatures(DismSession session)
        {
            Log("GetFeatures " + session.Path);
            var folder = session.Windows("servicing", "Features");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            return new DismFeatureCollection(files.Select(f => new DismFeature
            {
                FeatureName = Path.GetFileName(f), State = Get(Properties(f), "State") == "Enabled" ? DismPackageFeatureState.Installed : DismPackageFeatureState.Staged
            }).ToList());
        }

        public static DismFeatureInfo GetFeatureInfo(DismSession session, string featureName)
        {
            Log("GetFeatureInfo " + featureName);
            return new DismFeatureInfo { Description = Get(Properties(Existing(session.Windows("servicing", "Features", featureName), "feature")), "Description") };
        }

        /// <summary>
        /// Only rewrites the State line of the feature file; packagePath, limitAccess, enableAll,
        /// sourcePaths and the callback are ignored, whereas DISM enables the feature itself, with
        /// enableAll its parent features too, and can take the payload from the sources.
        /// </summary>
        public static void EnableFeatureByPackagePath(DismSession session, string featureName, string packagePath, bool limitAccess, bool enableAll, List<string> sourcePaths, DismProgressCallback progressCallback)
        {
            Log("EnableFeature " + featureName);
            SetState(Existing(session.Windows("servicing", "Features", featureName), "feature"), "Enabled");
        }

        public static void DisableFeature(DismSession session, string featureName, string packageName, bool removePayload, DismProgressCallback progressCallback)
        {
            Log("DisableFeature " + featureName);
            SetState(Existing(session.Windows("servicing", "Features", featureName), "feature"), "Disabled");
        }

        // ===== Capabilities: Windows\servicing\Capabilities\<Name> =====

        public static DismCapabilityCollection GetCapabilities(DismSession session)
        {
            Log("GetCapabilities " + session.Path);
            var folder = session.Windows("servicing", "Capabilities");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            return new DismCapabilityCollection(files.Select(f => new DismCapability { Name = Path.GetFileName(f), State = CapabilityState(Properties(f)) }).ToList());
        }

        private static DismPackageFeatureState CapabilityState(Dictionary<string, string> properties) =>
            Get(properties, "State") == "Installed" ? DismPackageFeatureState.Installed : DismPackageFeatureState.NotPresent;

        public static DismCapabilityInfo GetCapabilityInfo(DismSession session, string capabilityName)
        {
            Log("GetCapabilityInfo " + capabilityName);
            var properties = Properties(Existing(session.Windows("servicing", "Capabilities", capabilityName), "capability"));
            long.TryParse(Get(properties, "DownloadSize"), out var downloadSize);
            long.TryParse(Get(properties, "InstallSize"), out var installSize);
            return new DismCapabilityInfo
            {
                Name = capabilityName, DisplayName = Get(properties, "DisplayName"), Description = Get(properties, "Description"),
                DownloadSize = downloadSize, InstallSize = installSize, State = CapabilityState(properties)
            };
        }

        /// <summary>
        /// As with features, only the State line changes and the sources are ignored, while DISM
        /// installs the capability's payload.
        /// </summary>
        public static void AddCapability(DismSession session, string capabilityName, bool limitAccess, List<string> sourcePaths, DismProgressCallback progressCallback)
        {
            Log("AddCapability " + capabilityName);
            SetState(Existing(session.Windows("servicing", "Capabilities", capabilityName), "capability"), "Installed");
        }

        public static void RemoveCapability(DismSession session, string capabilityName, DismProgressCallback progressCallback)
        {
            Log("RemoveCapability " + capabilityName);
            SetState(Existing(session.Windows("servicing", "Capabilities", capabilityName), "capability"), "NotPresent");
        }

        // ===== Drivers: Windows\INF\*.inf, third-party ones published as oemN.inf =====

        public static DismDriverPackageCollection GetDrivers(DismSession session, bool allDrivers)
        {
            Log("GetDrivers " + session.Path);
            var folder = session.Windows("INF");
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.inf") : new string[0];
            return new DismDriverPackageCollection(files.Where(f => allDrivers || IsOem(f)).Select(f =>
            {
                var inf = Inf(f);
                var version = inf.Section("Version");
                var className = Get(version, "Class");
                var driverVer = Get(version, "DriverVer").Split(',');
                DateTime.TryParse(driverVer[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);
                Version.TryParse(driverVer.Length > 1 ? driverVer[1].Trim() : "", out var driverVersion);
                var catalog = Get(version, "CatalogFile");
                return new DismDriverPackage
                {
                    PublishedName = Path.GetFileName(f), OriginalFileName = inf.OriginalFileName ?? Path.GetFileName(f),
                    ClassName = className, ClassDescription = className, ClassGuid = Get(version, "ClassGuid"),
                    ProviderName = Get(version, "Provider"), CatalogFile = catalog, Date = date,
                    Version = driverVersion ?? new Version(0, 0), DriverSignature = catalog.Length > 0 ? DismDriverSignature.Signed : DismDriverSignature.Unsigned
                };
            }).ToList());
        }

        private static bool IsOem(string file) => Regex.IsMatch(Path.GetFileName(file), @"^oem\d+\.inf$", RegexOptions.IgnoreCase);

        public static DismDriverCollection GetDriverInfo(DismSession session, string driverPath)
        {
            Log("GetDriverInfo " + driverPath);
            string path = WimTools.LocalPath(driverPath);
            if (!File.Exists(path))
                path = Directory.GetFiles(session.Windows("INF"), "*.inf").FirstOrDefault(f => Path.GetFileName(f) == driverPath || Inf(f).OriginalFileName == driverPath)
                    ?? throw Fail("The driver package " + driverPath + " is not present in the image.");
            var inf = Inf(path);
            var list = new List<DismDriver>();
            foreach (var manufacturer in inf.Section("Manufacturer"))
            {
                var models = manufacturer.Value.Split(',').Select(s => s.Trim()).ToList();
                var sections = models.Skip(1).Select(d => models[0] + "." + d).Concat(new[] { models[0] });
                foreach (var model in sections.SelectMany(s => inf.Section(s)))
                    list.Add(new DismDriver
                    {
                        ManufacturerName = manufacturer.Key, HardwareDescription = model.Key,
                        HardwareId = model.Value.Split(',').Skip(1).FirstOrDefault()?.Trim() ?? "", ServerName = inf.Service
                    });
            }
            return new DismDriverCollection(list);
        }

        /// <summary>
        /// Writes just the INF text, with the OriginalMark line first, as the next free oemN.inf;
        /// forceUnsigned is ignored and the package's other files are not copied, whereas DISM
        /// stages the whole driver package in the image.
        /// </summary>
        public static void AddDriver(DismSession session, string driverPath, bool forceUnsigned)
        {
            Log("AddDriver " + driverPath);
            string path = WimTools.LocalPath(driverPath);
            if (!File.Exists(path)) throw Fail("The system cannot find the file specified: " + driverPath);
            string folder = session.Windows("INF");
            Directory.CreateDirectory(folder);
            int n = 0;
            while (File.Exists(Path.Combine(folder, "oem" + n + ".inf"))) n++;
            File.WriteAllText(Path.Combine(folder, "oem" + n + ".inf"), OriginalMark + Path.GetFileName(path) + Environment.NewLine + File.ReadAllText(path));
        }

        public static void AddDriversEx(DismSession session, string driverDirectory, bool forceUnsigned, bool recursive)
        {
            Log("AddDriversEx " + driverDirectory);
            string folder = WimTools.LocalPath(driverDirectory);
            var infs = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.inf", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly) : new string[0];
            if (infs.Length == 0) throw Fail("No driver packages were found in " + driverDirectory);
            foreach (var inf in infs) AddDriver(session, inf, forceUnsigned);
        }

        public static void RemoveDriver(DismSession session, string driverPath)
        {
            Log("RemoveDriver " + driverPath);
            var file = session.Windows("INF", Path.GetFileName(WimTools.LocalPath(driverPath)));
            if (!IsOem(file) || !File.Exists(file)) throw Fail("The driver package " + driverPath + " is not a third-party driver in the image.");
            File.Delete(file);
        }

        private sealed class InfFile
        {
            internal readonly Dictionary<string, List<KeyValuePair<string, string>>> Sections = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);
            internal string OriginalFileName;
            internal string Service = "";

            internal List<KeyValuePair<string, string>> Section(string name) => Sections.TryGetValue(name, out var lines) ? lines : new List<KeyValuePair<string, string>>();
        }

        private static string Get(List<KeyValuePair<string, string>> section, string key) => section.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value ?? "";

        // An INF's sections as key = value lines, %tokens% resolved from [Strings].
        private static InfFile Inf(string file)
        {
            var inf = new InfFile();
            var current = new List<KeyValuePair<string, string>>();
            foreach (var raw in File.ReadAllLines(file))
            {
                if (raw.StartsWith(OriginalMark)) inf.OriginalFileName = raw.Substring(OriginalMark.Length).Trim();
                var line = raw.Split(';')[0].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inf.Sections[line.Trim('[', ']')] = current = new List<KeyValuePair<string, string>>();
                else if (line.Contains("="))
                    current.Add(new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim()));
            }
            var strings = inf.Section("Strings");
            string Resolve(string text) => Regex.Replace(text, "%([^%]+)%", m => Get(strings, m.Groups[1].Value).Trim('"')).Trim('"');
            foreach (var name in inf.Sections.Keys.ToList())
                inf.Sections[name] = inf.Sections[name].Select(p => new KeyValuePair<string, string>(Resolve(p.Key), Resolve(p.Value))).ToList();
            var service = inf.Sections.Values.SelectMany(s => s).FirstOrDefault(p => p.Key.Equals("AddService", StringComparison.OrdinalIgnoreCase));
            inf.Service = service.Value?.Split(',')[0].Trim() ?? "";
            return inf;
        }

        // ===== Health: the component store is Windows\WinSxS =====

        public static DismImageHealthState CheckImageHealth(DismSession session, bool scanImage, DismProgressCallback progressCallback)
        {
            Log((scanImage ? "ScanHealth " : "CheckHealth ") + session.Path);
            if (Directory.Exists(session.Windows("WinSxS"))) return DismImageHealthState.Healthy;
            return Directory.Exists(session.Windows("servicing")) ? DismImageHealthState.Repairable : DismImageHealthState.NonRepairable;
        }

        /// <summary>
        /// Copies the whole WinSxS folder of the first source that has one and ignores limitAccess,
        /// while DISM repairs only damaged components and can use Windows Update when limitAccess
        /// is false.
        /// </summary>
        public static void RestoreImageHealth(DismSession session, bool limitAccess, List<string> sourcePaths, DismProgressCallback progressCallback)
        {
            Log("RestoreHealth " + session.Path);
            var source = (sourcePaths ?? new List<string>()).Select(s => Path.Combine(WimTools.LocalPath(s), "Windows", "WinSxS")).FirstOrDefault(Directory.Exists)
                ?? throw Fail("The source files could not be found.");
            Copy(source, session.Windows("WinSxS"));
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        // ===== Images: WIM files through wimlib-imagex; mounts recorded in the registry =====

        public static DismImageInfoCollection GetImageInfo(string imageFilePath)
        {
            // VHD files are refused here, though DISM reads image information from VHD files too.
            Log("GetImageInfo " + imageFilePath);
            if (imageFilePath.EndsWith(".vhd", StringComparison.OrdinalIgnoreCase))
                throw Fail("A VHD image cannot be read here: " + imageFilePath);
            List<Dictionary<string, string>> blocks;
            try { blocks = WimTools.Info(imageFilePath); }
            catch (InvalidOperationException ex) { throw Fail(ex.Message); }
            int.TryParse(Get(blocks[0], "Boot Index"), out var bootIndex);
            return new DismImageInfoCollection(blocks.Skip(1).Select(b =>
            {
                int Number(string key) => int.TryParse(Get(b, key), out var n) ? n : 0;
                var language = Get(b, "Default Language");
                return new DismImageInfo
                {
                    ImageIndex = Number("Index"), ImageName = Get(b, "Name"), ImageDescription = Get(b, "Description"), ImageType = DismImageType.Wim,
                    ImageSize = ulong.Parse(Get(b, "Total Bytes")), ProductName = Get(b, "Product Name"), InstallationType = Get(b, "Installation Type"),
                    ProductVersion = new Version(Number("Major Version"), Number("Minor Version"), Number("Build"), Number("Service Pack Build")),
                    DefaultLanguage = language.Length > 0 ? new CultureInfo(language) : null, Architecture = Architecture(Get(b, "Architecture")),
                    Bootable = bootIndex == Number("Index") ? DismImageBootable.Yes : DismImageBootable.No,
                    CustomizedInfo = new DismWimCustomizedInfo
                    {
                        CreatedTime = WimTime(Get(b, "Creation Time")), ModifiedTime = WimTime(Get(b, "Last Modification Time")),
                        FileCount = Number("File Count"), DirectoryCount = Number("Directory Count")
                    }
                };
            }).ToList());
        }

        private static DateTime WimTime(string text) =>
            DateTime.TryParseExact(Regex.Replace(text, @"\s+", " "), "ddd MMM d HH:mm:ss yyyy 'UTC'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var time) ? time : DateTime.MinValue;

        /// <summary>
        /// This stub extracts the image into the folder with wimlib-imagex apply instead of
        /// mounting it as DISM does, so the folder holds plain copies; readOnly is only recorded,
        /// and options and userData are ignored.
        /// </summary>
        public static void MountImage(string imageFilePath, string mountPath, int imageIndex, bool readOnly, DismMountImageOptions options, DismProgressCallback progressCallback, object userData)
        {
            Log("MountImage " + imageFilePath + " index " + imageIndex + " to " + mountPath);
            string image = Path.GetFullPath(WimTools.LocalPath(imageFilePath)), folder = WimTools.LocalPath(mountPath);
            if (HoldsFiles(folder))
                throw Fail("The directory is not empty: " + mountPath);
            WimWork(new[] { "apply", image, imageIndex.ToString(CultureInfo.InvariantCulture), folder }, progressCallback);
            using (var key = Registry.LocalMachine.CreateSubKey(MountsKey + @"\" + Guid.NewGuid().ToString("N")))
            {
                key.SetValue("ImagePath", image);
                key.SetValue("ImageIndex", imageIndex);
                key.SetValue("MountPath", folder);
                key.SetValue("ReadOnly", readOnly ? 1 : 0);
            }
        }

        private static bool HoldsFiles(string folder) => Directory.Exists(folder) && Directory.EnumerateFileSystemEntries(folder).Any();

        public static void CommitImage(DismSession session, bool discardChanges, DismProgressCallback progressCallback)
        {
            Log("CommitImage " + session.Path);
            if (!discardChanges) Commit(Mount(session.Path), progressCallback);
        }

        public static void UnmountImage(string mountPath, bool commitChanges, DismProgressCallback progressCallback, object userData)
        {
            Log("UnmountImage " + mountPath + (commitChanges ? " commit" : " discard"));
            var mount = Mount(WimTools.LocalPath(mountPath));
            if (commitChanges) Commit(mount, progressCallback);
            foreach (var entry in new DirectoryInfo(mount.MountPath).EnumerateFileSystemInfos())
                if (entry is DirectoryInfo dir) dir.Delete(true); else entry.Delete();
            Registry.LocalMachine.DeleteSubKeyTree(MountsKey + @"\" + mount.Key);
            progressCallback?.Invoke(new DismProgress(100, 100));
        }

        public static DismMountedImageInfoCollection GetMountedImages()
        {
            Log("GetMountedImages");
            return new DismMountedImageInfoCollection(Mounts().Select(m => new DismMountedImageInfo
            {
                ImageFilePath = m.ImagePath, ImageIndex = m.ImageIndex, MountPath = m.MountPath,
                MountMode = m.ReadOnly ? DismMountMode.ReadOnly : DismMountMode.ReadWrite,
                MountStatus = HoldsFiles(m.MountPath) ? DismMountStatus.Ok : DismMountStatus.Invalid
            }).ToList());
        }

        /// <summary>
        /// Only drops registry records whose folder is gone, while DISM also deletes the resources
        /// left by corrupted mounts.
        /// </summary>
        public static void CleanupMountpoints()
        {
            Log("CleanupMountpoints");
            foreach (var mount in Mounts().Where(m => !Directory.Exists(m.MountPath)))
                Registry.LocalMachine.DeleteSubKeyTree(MountsKey + @"\" + mount.Key);
        }

        private sealed class MountRecord
        {
            internal string Key, ImagePath, MountPath;
            internal int ImageIndex;
            internal bool ReadOnly;
        }

        private static List<MountRecord> Mounts()
        {
            using (var mounts = Registry.LocalMachine.CreateSubKey(MountsKey))
                return mounts.GetSubKeyNames().Select(name =>
                {
                    using (var key = mounts.OpenSubKey(name))
                        return new MountRecord
                        {
                            Key = name, ImagePath = (string)key.GetValue("ImagePath"), MountPath = (string)key.GetValue("MountPath"),
                            ImageIndex = Convert.ToInt32(key.GetValue("ImageIndex")), ReadOnly = Convert.ToInt32(key.GetValue("ReadOnly")) != 0
                        };
                }).ToList();
        }

        private static MountRecord Mount(string mountPath) =>
            Mounts().FirstOrDefault(m => m.MountPath.TrimEnd('/') == mountPath.TrimEnd('/'))
            ?? throw Fail("The specified path does not hold a mounted image: " + mountPath);

        private static void Commit(MountRecord mount, DismProgressCallback progressCallback)
        {
            if (mount.ReadOnly) throw Fail("The image is mounted read-only; its changes cannot be committed.");
            WimWork(new[] { "update", mount.ImagePath, mount.ImageIndex.ToString(CultureInfo.InvariantCulture) }, progressCallback,
                "delete --force --recursive /\nadd \"" + mount.MountPath + "\" /\n");
        }

        private static void WimWork(string[] args, DismProgressCallback progressCallback, string input = null)
        {
            try
            {
                WimTools.Run(args, percent => { progressCallback?.Invoke(new DismProgress(percent, 100)); return true; }, input);
            }
            catch (InvalidOperationException ex)
            {
                throw Fail(ex.Message);
            }
        }
    }
}
