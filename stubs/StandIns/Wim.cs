// Stand-in for Microsoft.Wim (the managed wrapper of Windows' wimgapi.dll): the members DISM Tool
// calls, each handing its work to Debian's wimlib-imagex (package wimtools), so the WIMs are real.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using WindowsStandIns;

namespace Microsoft.Wim
{
    public enum WimFileAccess { Read, Write }

    public enum WimCreationDisposition { CreateAlways, OpenAlways, OpenExisting }

    public enum WimCreateFileOptions { None, Verify }

    public enum WimCaptureImageOptions { None, Verify }

    public enum WimApplyImageOptions { None, Verify }

    public enum WimExportImageOptions { None }

    public enum WimCompressionType { None, Xpress, Lzx }

    public enum WimMessageType { Progress, Process, Warning, Error }

    public enum WimMessageResult { Success, Skip, Abort }

    public delegate WimMessageResult WimMessageCallback(WimMessageType messageType, object message, object userData);

    public class WimMessageProgress
    {
        internal WimMessageProgress(int percentComplete) { PercentComplete = percentComplete; }

        public int PercentComplete { get; }
    }

    public class WimMessageProcess
    {
        internal WimMessageProcess(string path) { Path = path; }

        public string Path { get; }

        public bool Process { get; set; } = true;
    }

    /// <summary>
    /// Warning and Error messages are never sent here, since Send is called only with Progress and
    /// Process; WIMGAPI does send them.
    /// </summary>
    public class WimMessageWarning
    {
        public string Path { get; }

        public int Win32ErrorCode { get; }
    }

    public class WimMessageError
    {
        public string Path { get; }

        public int Win32ErrorCode { get; }
    }

    public class WimInfo
    {
        public WimCompressionType CompressionType { get; internal set; }
    }

    public sealed class WimHandle : IDisposable
    {
        internal string Path;
        internal WimCompressionType Compression;
        internal bool Check;
        internal int Index;
        internal WimHandle File;
        internal readonly List<WimMessageCallback> Callbacks = new List<WimMessageCallback>();

        /// <summary>
        /// Close does nothing here, while Microsoft.Wim releases the wimgapi handle.
        /// </summary>
        public void Close() { }

        public void Dispose() => Close();
    }

    public static class WimgApi
    {
        private static string logFile;

        public static WimHandle CreateFile(string path, WimFileAccess desiredAccess, WimCreationDisposition creationDisposition, WimCreateFileOptions options, WimCompressionType compressionType)
        {
            path = WimTools.LocalPath(path);
            if (creationDisposition == WimCreationDisposition.OpenExisting && !System.IO.File.Exists(path))
                throw new FileNotFoundException("The system cannot find the file specified.", path);
            if (!Directory.Exists(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path))))
                throw new Win32Exception(3, "The system cannot find the path specified.");
            // No file is opened or created here, unlike WIMCreateFile: CreateAlways only deletes
            // an existing WIM, and the file first appears when CaptureImage or ExportImage writes
            // it.
            if (creationDisposition == WimCreationDisposition.CreateAlways)
                System.IO.File.Delete(path);
            return new WimHandle { Path = path, Compression = compressionType, Check = options == WimCreateFileOptions.Verify };
        }

        public static WimInfo GetAttributes(WimHandle wimHandle)
        {
            string compression = WimTools.Info(wimHandle.Path)[0]["Compression"];
            var type = compression.Equals("LZX", StringComparison.OrdinalIgnoreCase) ? WimCompressionType.Lzx
                : compression.Equals("XPRESS", StringComparison.OrdinalIgnoreCase) ? WimCompressionType.Xpress : WimCompressionType.None;
            return new WimInfo { CompressionType = type };
        }

        // wimlib keeps its temporary data beside the WIM; the path is not needed.
        public static void SetTemporaryPath(WimHandle wimHandle, string path) { }

        public static void RegisterMessageCallback(WimHandle wimHandle, WimMessageCallback messageCallback) => wimHandle.Callbacks.Add(messageCallback);

        public static void UnregisterMessageCallback(WimHandle wimHandle, WimMessageCallback messageCallback) => wimHandle.Callbacks.Remove(messageCallback);

        public static void RegisterLogFile(string logFile) => WimgApi.logFile = WimTools.LocalPath(logFile);

        /// <summary>
        /// The argument is ignored, and whichever log file is registered is dropped.
        /// </summary>
        public static void UnregisterLogFile(string logFile) => WimgApi.logFile = null;

        public static WimHandle LoadImage(WimHandle wimHandle, int index)
        {
            int count = ImageCount(wimHandle.Path);
            if (index < 1 || index > count)
                throw new Win32Exception(87, "The parameter is incorrect.");
            return new WimHandle { Path = wimHandle.Path, Index = index, File = wimHandle };
        }

        public static WimHandle CaptureImage(WimHandle wimHandle, string path, WimCaptureImageOptions options)
        {
            string source = WimTools.LocalPath(path).TrimEnd('/');
            var excluded = new List<string>();
            var included = new List<string>();
            if (!Walk(wimHandle, source, source, excluded, included))
                throw new Win32Exception(1235, "The request was aborted.");
            string config = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(config, new[] { "[ExclusionList]" }.Concat(excluded));
            bool append = System.IO.File.Exists(wimHandle.Path);
            var args = new List<string> { append ? "append" : "capture", source, wimHandle.Path, "Image " + DateTime.Now.Ticks, "--config=" + config };
            if (!append) args.Add(CompressOption(wimHandle));
            if (wimHandle.Check) args.Add("--check");
            try
            {
                Log("Capture " + source + " into " + wimHandle.Path);
                // Each included entry gets a second Process message here as progress goes on,
                // after the one Walk already sent, whereas WIMGAPI sends one per file.
                Run(wimHandle, args, included, append ? null : wimHandle.Path);
            }
            catch (OperationCanceledException)
            {
                throw new Win32Exception(1235, "The request was aborted.");
            }
            finally
            {
                System.IO.File.Delete(config);
            }
            return new WimHandle { Path = wimHandle.Path, Index = ImageCount(wimHandle.Path), File = wimHandle };
        }

        // Sends a Process message for each file and folder; those answered Process = false are excluded.
        private static bool Walk(WimHandle wimHandle, string root, string folder, List<string> excluded, List<string> included)
        {
            foreach (var entry in Directory.GetFileSystemEntries(folder).OrderBy(e => e, StringComparer.Ordinal))
            {
                var message = new WimMessageProcess(entry.Replace('/', '\\'));
                if (Send(wimHandle, WimMessageType.Process, message) == WimMessageResult.Abort) return false;
                if (!message.Process)
                {
                    excluded.Add(entry.Substring(root.Length));
                    continue;
                }
                included.Add(message.Path);
                if (Directory.Exists(entry) && !Walk(wimHandle, root, entry, excluded, included))
                    return false;
            }
            return true;
        }

        public static void SetImageInformation(WimHandle wimHandle, XmlDocument imageInfoXml)
        {
            var image = imageInfoXml.SelectSingleNode("//IMAGE");
            // Only non-empty leaf elements become properties, so an emptied value is skipped and
            // the WIM keeps its old value, unlike WIMSetImageInformation, which stores the whole
            // XML given.
            int index = wimHandle.Index > 0 ? wimHandle.Index : int.Parse(image.Attributes["INDEX"].Value);
            var args = new List<string> { "info", wimHandle.Path, index.ToString(CultureInfo.InvariantCulture) };
            foreach (XmlNode leaf in image.SelectNodes(".//*[not(*)]"))
            {
                if (leaf.InnerText.Trim().Length == 0) continue;
                var name = leaf.Name;
                for (var parent = leaf.ParentNode; parent != image; parent = parent.ParentNode) name = parent.Name + "/" + name;
                args.Add("--image-property");
                args.Add(name + "=" + leaf.InnerText.Trim());
            }
            WimTools.Run(args);
        }

        public static void ApplyImage(WimHandle imageHandle, string path, WimApplyImageOptions options)
        {
            var args = new List<string> { "apply", imageHandle.Path, imageHandle.Index.ToString(CultureInfo.InvariantCulture), WimTools.LocalPath(path) };
            if (imageHandle.File.Check) args.Add("--check");
            Log("Apply image " + imageHandle.Index + " of " + imageHandle.Path + " to " + path);
            Run(imageHandle.File, args, Files(imageHandle, WimTools.LocalPath(path).TrimEnd('/')), null);
        }

        public static void ExportImage(WimHandle imageHandle, WimHandle wimHandle, WimExportImageOptions options)
        {
            var args = new List<string> { "export", imageHandle.Path, imageHandle.Index.ToString(CultureInfo.InvariantCulture), wimHandle.Path };
            bool append = System.IO.File.Exists(wimHandle.Path);
            if (!append) args.Add(CompressOption(wimHandle));
            if (wimHandle.Check) args.Add("--check");
            Log("Export image " + imageHandle.Index + " of " + imageHandle.Path + " to " + wimHandle.Path);
            Run(wimHandle, args, Files(imageHandle, ""), append ? null : wimHandle.Path);
        }

        public static void SplitFile(WimHandle wimHandle, string partPath, long partSize)
        {
            Log("Split " + wimHandle.Path);
            WimTools.Run(new[] { "split", wimHandle.Path, WimTools.LocalPath(partPath), (partSize / 1048576.0).ToString("0.######", CultureInfo.InvariantCulture) });
        }

        private static int ImageCount(string wim) => int.Parse(WimTools.Info(wim)[0]["Image Count"]);

        // A new WIM's compression, from CreateFile
        private static string CompressOption(WimHandle wimHandle) => "--compress=" + new[] { "none", "XPRESS", "LZX" }[(int)wimHandle.Compression];

        // The image's files and folders as `wimlib-imagex dir` lists them, under a folder, in Windows' form
        private static List<string> Files(WimHandle imageHandle, string folder) =>
            WimTools.Run(new[] { "dir", imageHandle.Path, imageHandle.Index.ToString(CultureInfo.InvariantCulture) })
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(file => file != "/").Select(file => (folder + file).Replace('/', '\\')).ToList();

        // Runs wimlib-imagex with WIMGAPI's messages: Progress as the work goes on, and Process for each file and folder,
        // paced by the progress (at p %, the files up to p % of the list). An Abort answer to either ends the work
        // and removes the WIM that it was making.
        private static void Run(WimHandle wimHandle, List<string> args, List<string> files, string newWim)
        {
            int sent = 0;
            try
            {
                WimTools.Run(args, percent =>
                {
                    if (Send(wimHandle, WimMessageType.Progress, new WimMessageProgress(percent)) == WimMessageResult.Abort) return false;
                    for (; sent < files.Count * percent / 100; sent++)
                        if (Send(wimHandle, WimMessageType.Process, new WimMessageProcess(files[sent])) == WimMessageResult.Abort) return false;
                    return true;
                });
            }
            catch (OperationCanceledException)
            {
                if (newWim != null) System.IO.File.Delete(newWim);
                throw;
            }
        }

        private static WimMessageResult Send(WimHandle wimHandle, WimMessageType type, object message)
        {
            var result = WimMessageResult.Success;
            // userData is always null here, since RegisterMessageCallback takes none, unlike
            // Microsoft.Wim, which passes back the object given at registration.
            foreach (var callback in wimHandle.Callbacks.ToArray())
                if (callback(type, message, null) == WimMessageResult.Abort) result = WimMessageResult.Abort;
            return result;
        }

        private static void Log(string line)
        {
            if (logFile != null) System.IO.File.AppendAllText(logFile, DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
        }
    }
}
