/*
 * Models one row of diskpart's LIST DISK or LIST VOLUME output and turns its text cells into
 * enums. Each *Extension class holds an enum and, for all but MountState, a fixed text-to-value
 * table read by a static Parse. The parsers for status, file system and media type throw on text
 * they do not know, while the attributes parser falls back to None. Form1's list parser fills
 * these properties, and its attribute reader ORs several parsed lines into one flag set.
 */
using System;
using System.Collections.Generic;

namespace DISM_Tool
{
    // A disk or volume as diskpart's LIST DISK / LIST VOLUME shows it.
    public class DiskPart
    {
        public int Number { get; set; }
        /// <summary>
        /// A single space, not an empty string, means no letter; Form1's parser sets the same value
        /// and tests for it to decide the mount state.
        /// </summary>
        public string DriveLetter { get; set; } = " ";
        public string Label { get; set; } = "";
        internal FileSystemExtension.FileSystem FileSystem { get; set; }
        internal MediaTypeExtension.MediaType MediaType { get; set; }
        public string FullSize { get; set; } = "";
        public string FullFreeSpace { get; set; } = "";
        internal VolumeStatusExtension.Status Status { get; set; }
        public string Info { get; set; } = "";
        internal MountStateExtension.MountState MountState { get; set; }
        internal AttributesExtension.Attributes Attributes { get; set; }
        public string Dynamic { get; set; } = "";
        internal GPTTypeExtension.GPTType GPTType { get; set; }

        public bool IsRemovable()
        {
            return MediaType == MediaTypeExtension.MediaType.Removable;
        }
    }

    internal sealed class VolumeStatusExtension
    {
        public enum Status
        {
            Healthy,
            NoMedia,
            Online,
            Offline,
            Failed,
            Missing,
        }

        /// <summary>
        /// Keys are the exact, case-sensitive words of diskpart's Status column; the two-word "No
        /// Media" maps to NoMedia.
        /// </summary>
        private static readonly Dictionary<string, Status> status = new Dictionary<string, Status>()
        {
            { "Healthy", Status.Healthy },
            { "No Media", Status.NoMedia },
            { "Online", Status.Online },
            { "Offline", Status.Offline },
            { "Failed", Status.Failed },
            { "Missing", Status.Missing }
        };

        /// <summary>
        /// Throws KeyNotFoundException for any other text, an empty cell included; ParseListCommand
        /// catches that and returns ErrorParse.
        /// </summary>
        public static Status Parse(string text)
        {
            return status[text];
        }
    }

    internal sealed class FileSystemExtension
    {
        public enum FileSystem
        {
            Blank,
            NTFS,
            FAT,
            FAT32,
            exFAT,
            ReFS,
            RAW,
            CDFS,
            UDF,
        }

        /// <summary>
        /// Compared ignoring case, so "ntfs" and "NTFS" both give NTFS; the empty key lets a volume
        /// whose Fs cell is blank parse as Blank.
        /// </summary>
        private static readonly Dictionary<string, FileSystem> fileSystem = new Dictionary<string, FileSystem>(StringComparer.OrdinalIgnoreCase)
        {
            { "", FileSystem.Blank },
            { "NTFS", FileSystem.NTFS },
            { "FAT", FileSystem.FAT },
            { "FAT32", FileSystem.FAT32 },
            { "exFAT", FileSystem.exFAT },
            { "ReFS", FileSystem.ReFS },
            { "RAW", FileSystem.RAW },
            { "CDFS", FileSystem.CDFS },
            { "UDF", FileSystem.UDF }
        };

        public static FileSystem Parse(string text)
        {
            // Throws KeyNotFoundException for an unlisted file system name.
            return fileSystem[text];
        }
    }

    internal sealed class MediaTypeExtension
    {
        public enum MediaType
        {
            Partition,
            Removable,
            DVDROM,
            CDROM,
            Simple,
        }

        /// <summary>
        /// Case-sensitive, and the optical types keep diskpart's hyphen: "DVD-ROM" gives DVDROM,
        /// while "DVD-Rom" makes Parse throw.
        /// </summary>
        private static readonly Dictionary<string, MediaType> mediaType = new Dictionary<string, MediaType>()
        {
            { "Partition", MediaType.Partition },
            { "Removable", MediaType.Removable },
            { "DVD-ROM", MediaType.DVDROM },
            { "CD-ROM", MediaType.CDROM },
            { "Simple", MediaType.Simple }
        };

        public static MediaType Parse(string text)
        {
            return mediaType[text];
        }
    }

    internal sealed class MountStateExtension
    {
        public enum MountState
        {
            Mounted,
            Unmounted,
        }
    }

    internal sealed class AttributesExtension
    {
        /// <summary>
        /// Each value is its own bit, so several combine: ReadOnly | Hidden is 1 + 64 = 65, and
        /// None (0) is the start value that GetAttributes ORs into.
        /// </summary>
        [Flags]
        public enum Attributes
        {
            None = 0,
            ReadOnly = 1,
            Boot = 2,
            Pagefile = 4,
            Hibernation = 8,
            Crashdump = 16,
            Clustered = 32,
            Hidden = 64,
            NoDefaultDriveLetter = 128,
            ShadowCopy = 256,
        }

        // The lines of diskpart's ATTRIBUTES DISK and ATTRIBUTES VOLUME
        private static readonly Dictionary<string, Attributes> attributes = new Dictionary<string, Attributes>()
        {
            { "Read-only", Attributes.ReadOnly },
            { "Boot Disk", Attributes.Boot },
            { "Pagefile Disk", Attributes.Pagefile },
            { "Hibernation File Disk", Attributes.Hibernation },
            { "Crashdump Disk", Attributes.Crashdump },
            { "Clustered Disk", Attributes.Clustered },
            { "Hidden", Attributes.Hidden },
            { "No Default Drive Letter", Attributes.NoDefaultDriveLetter },
            { "Shadow Copy", Attributes.ShadowCopy }
        };

        public static Attributes Parse(string text)
        {
            // Unknown text gives None, which leaves an OR-ed flag set unchanged, so output lines
            // that are not attribute names do no harm; unlike the other Parse methods this one
            // does not throw for them.
            return attributes.TryGetValue(text, out Attributes attribute) ? attribute : Attributes.None;
        }
    }
}
