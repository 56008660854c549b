// Stand-in for Windows' cmd.exe with the programs DISM Tool runs through it: diskpart (over a disk table
// in a text file, named by the DISKPART_TABLE variable, else disks.txt beside this program), reg load /
// unload (over Mono's registry) and label. Windows' disk management is not on these machines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

internal static class Cmd
{
    private static int Main(string[] args)
    {
        if (args.Length > 1 && args[0].Equals("/c", StringComparison.OrdinalIgnoreCase))
            return Execute(string.Join(" ", args.Skip(1)));
        int code = 0;
        string line;
        while ((line = Console.In.ReadLine()) != null && !line.Trim().Equals("exit", StringComparison.OrdinalIgnoreCase))
            if (line.Trim().Length > 0) code = Execute(line);
        return code;
    }

    // Splits a command line as cmd does: quotes group, ^ escapes the next character.
    private static List<string> Words(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (c == '"') { quoted = !quoted; any = true; }
            else if (c == '^' && !quoted && i + 1 < line.Length) { word.Append(line[++i]); any = true; }
            else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    private static int Execute(string line)
    {
        var words = Words(line);
        // Only diskpart, reg and label are known here; any other command, including cmd's built-in
        // ones such as echo or dir, gets the not-recognized error.
        switch (words[0].ToLowerInvariant())
        {
            case "diskpart":
                if (words.Count == 3 && words[1].Equals("/s", StringComparison.OrdinalIgnoreCase))
                    return new DiskPart().RunScript(File.ReadAllLines(words[2].Replace('\\', '/')));
                Console.Error.WriteLine("DiskPart stand-in: only diskpart /s <script> is supported.");
                return 1;
            case "reg":
                return Reg(words.Skip(1).ToList());
            case "label":
                // With no argument this stub fails and with a bare drive letter it clears the
                // label, whereas label prompts for a new label in both cases, for the current
                // drive when none is given.
                if (words.Count < 2) return Error("The syntax of the command is incorrect.");
                return new DiskPart().Label(words[1], string.Join(" ", words.Skip(2)));
            default:
                return Error("'" + words[0] + "' is not recognized as an internal or external command,\r\noperable program or batch file.");
        }
    }

    private static int Error(string message)
    {
        Console.Error.WriteLine(message);
        return 1;
    }

    // reg load KEY FILE / reg unload KEY, KEY under HKLM\ or HKU\
    private static int Reg(List<string> words)
    {
        if (words.Count < 2) return Error("ERROR: Invalid syntax.");
        var parts = words[1].Split(new[] { '\\' }, 2);
        var root = parts[0].ToUpperInvariant() == "HKLM" ? Registry.LocalMachine : parts[0].ToUpperInvariant() == "HKU" ? Registry.Users : null;
        if (root == null || parts.Length < 2 || parts[1].Length == 0) return Error("ERROR: Invalid key name.");
        switch (words[0].ToLowerInvariant())
        {
            case "load":
                if (words.Count < 3) return Error("ERROR: Invalid syntax.");
                string file = words[2].Replace('\\', '/');
                if (!File.Exists(file)) return Error("ERROR: The system cannot find the file specified.");
                using (var existing = root.OpenSubKey(parts[1]))
                    if (existing != null) return Error("ERROR: The process cannot access the file because it is being used by another process.");
                // Only the key and a HiveFile value naming the file are created; the hive's
                // contents are not read, unlike reg load, which mounts the file's keys and values
                // under the key.
                using (var key = root.CreateSubKey(parts[1]))
                    key.SetValue("HiveFile", Path.GetFullPath(file));
                break;
            case "unload":
                using (var existing = root.OpenSubKey(parts[1]))
                    if (existing == null) return Error("ERROR: The parameter is incorrect.");
                // Deleting the tree discards whatever was written under the key, whereas reg
                // unload saves the loaded keys back into the hive file.
                root.DeleteSubKeyTree(parts[1]);
                break;
            default:
                return Error("ERROR: Invalid syntax.");
        }
        Console.WriteLine("The operation completed successfully.");
        return 0;
    }
}

// diskpart over the disk table
internal class DiskPart
{
    private class Disk { public int Number; public string Status = "Online", Dynamic = "", Gpt = ""; public long Size, Free; public List<string> Attributes = new List<string>(); }

    private class Volume { public int Number, Disk; public string Letter = "", Label = "", Fs = "", Type = "Partition", Status = "Healthy", Info = ""; public long Size; public bool Offline; public List<string> Attributes = new List<string>(); }

    private readonly string table = Environment.GetEnvironmentVariable("DISKPART_TABLE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "disks.txt");
    private readonly List<Disk> disks = new List<Disk>();
    private readonly List<Volume> volumes = new List<Volume>();
    private Disk disk;
    private Volume volume;

    public DiskPart()
    {
        foreach (var line in File.ReadAllLines(table).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
        {
            var f = line.Split('|');
            if (f[0] == "disk")
                disks.Add(new Disk { Number = int.Parse(f[1]), Status = f[2], Size = long.Parse(f[3]), Free = long.Parse(f[4]), Dynamic = f[5], Gpt = f[6], Attributes = List(f[7]) });
            else
                volumes.Add(new Volume { Number = int.Parse(f[1]), Letter = f[2], Label = f[3], Fs = f[4], Type = f[5], Size = long.Parse(f[6]), Status = f[7], Info = f[8], Disk = int.Parse(f[9]), Attributes = List(f[10]), Offline = f[11] == "Offline" });
        }
    }

    private static List<string> List(string text) => text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

    private void Save()
    {
        var lines = File.ReadAllLines(table).Where(l => l.StartsWith("#")).ToList();
        lines.AddRange(disks.Select(d => string.Join("|", "disk", d.Number, d.Status, d.Size, d.Free, d.Dynamic, d.Gpt, string.Join(",", d.Attributes))));
        lines.AddRange(volumes.Select(v => string.Join("|", "volume", v.Number, v.Letter, v.Label, v.Fs, v.Type, v.Size, v.Status, v.Info, v.Disk, string.Join(",", v.Attributes), v.Offline ? "Offline" : "")));
        File.WriteAllLines(table, lines);
    }

    private static string Size(long mb) => mb == 0 ? "0 B" : mb < 10240 ? mb + " MB" : mb / 1024 + " GB";

    public int Label(string letter, string label)
    {
        var target = volumes.FirstOrDefault(v => v.Letter.Length > 0 && v.Letter + ":" == letter.ToUpperInvariant());
        if (target == null)
        {
            Console.Error.WriteLine("The system cannot find the drive specified.");
            return 1;
        }
        target.Label = label;
        Save();
        return 0;
    }

    public int RunScript(IEnumerable<string> script)
    {
        Console.WriteLine();
        Console.WriteLine("Microsoft DiskPart (stand-in)");
        Console.WriteLine();
        foreach (var line in script)
        {
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].Equals("REM", StringComparison.OrdinalIgnoreCase)) continue;
            Console.WriteLine();
            if (!Command(words.Select(w => w.ToUpperInvariant()).ToArray(), line.Trim()))
            {
                Save();
                return 1;
            }
        }
        Save();
        Console.WriteLine();
        Console.WriteLine("Leaving DiskPart...");
        return 0;
    }

    private static string Option(string line, string name)
    {
        var match = Regex.Match(line, name + "=(\"[^\"]*\"|\\S+)", RegexOptions.IgnoreCase);
        return match.Success ? match.Groups[1].Value.Trim('"') : null;
    }

    private bool Fail(string message)
    {
        Console.WriteLine(message);
        return false;
    }

    private bool Command(string[] w, string line)
    {
        string verb = w[0] + (w.Length > 1 ? " " + w[1] : "");
        if ((verb.StartsWith("DETAIL") || verb == "ATTRIBUTES VOLUME" || verb == "REMOVE ALL" || w[0] == "FORMAT" || w[0] == "ASSIGN" || w[0] == "SHRINK" || w[0] == "ACTIVE" || verb == "SET ID" || verb == "GPT ATTRIBUTES") && volume == null)
            return Fail("There is no volume selected.\r\nPlease select a volume and try again.");
        if ((verb == "ATTRIBUTES DISK" || w[0] == "CLEAN" || w[0] == "CONVERT" || w[0] == "CREATE") && disk == null)
            return Fail("There is no disk selected to perform this operation.\r\nSelect a disk and try the operation again.");
        switch (verb)
        {
            case "LIST DISK":
                DiskTable(disks, d => d == disk);
                return true;
            case "LIST VOLUME":
                Table(new[] { "Volume ###", "Ltr", "Label", "Fs", "Type", "Size", "Status", "Info" }, new[] { 10, 3, 11, 5, 10, 7, 9, 8 },
                    volumes.Select(v => (v == volume ? "* " : "  ") + Row(new[] { "Volume " + v.Number, v.Offline ? "" : v.Letter, v.Label.Length > 11 ? v.Label.Substring(0, 11) : v.Label, v.Fs, v.Type, Size(v.Size), v.Offline ? "Offline" : v.Status, v.Info }, new[] { 10, 3, 11, 5, 10, -7, 9, 8 })));
                return true;
            case "SELECT DISK":
                disk = w.Length > 2 ? disks.FirstOrDefault(d => d.Number.ToString() == w[2]) : null;
                if (disk == null) return Fail("The disk you specified is not valid.");
                Console.WriteLine("Disk " + disk.Number + " is now the selected disk.");
                return true;
            case "SELECT VOLUME":
                string which = w.Length > 2 ? w[2].TrimEnd(':') : "";
                volume = volumes.FirstOrDefault(v => v.Number.ToString() == which || (v.Letter.Length > 0 && !v.Offline && v.Letter == which));
                if (volume == null) return Fail("The volume you selected is not valid or does not exist.");
                Console.WriteLine("Volume " + volume.Number + " is the selected volume.");
                return true;
            case "DETAIL VOLUME":
                DiskTable(disks.Where(d => d.Number == volume.Disk), d => true);
                VolumeAttributes();
                Console.WriteLine("Offline                : " + (volume.Offline ? "Yes" : "No"));
                Console.WriteLine();
                Console.WriteLine("Volume Capacity        : " + Size(volume.Size));
                return true;
            case "ATTRIBUTES DISK":
            case "ATTRIBUTES VOLUME":
                var attributes = verb == "ATTRIBUTES DISK" ? disk.Attributes : volume.Attributes;
                string kind = verb == "ATTRIBUTES DISK" ? "Disk" : "Volume";
                if (w.Length > 3 && w[3] == "READONLY" && (w[2] == "SET" || w[2] == "CLEAR"))
                {
                    attributes.Remove("ReadOnly");
                    if (w[2] == "SET") attributes.Add("ReadOnly");
                    Console.WriteLine(kind + " attributes " + (w[2] == "SET" ? "set" : "cleared") + " successfully.");
                }
                else if (w.Length > 2)
                    return Fail("The arguments specified for this command are not valid.");
                else if (kind == "Disk")
                {
                    Console.WriteLine("Current Read-only State : " + YesNo(attributes, "ReadOnly"));
                    foreach (var pair in new[] { "Read-only  :ReadOnly", "Boot Disk  :Boot", "Pagefile Disk  :Pagefile", "Hibernation File Disk  :Hibernation", "Crashdump Disk  :Crashdump", "Clustered Disk  :Clustered" })
                        Console.WriteLine(pair.Split(':')[0] + ": " + YesNo(attributes, pair.Split(':')[1]));
                }
                else
                    VolumeAttributes();
                return true;
            case "REMOVE ALL":
                volume.Offline = true;
                volume.Letter = "";
                Console.WriteLine("DiskPart successfully dismounted and offlined the volume.");
                return true;
            case "CLEAN":
                volumes.RemoveAll(v => v.Disk == disk.Number);
                disk.Free = disk.Size;
                disk.Gpt = "";
                volume = null;
                Console.WriteLine("DiskPart succeeded in cleaning the disk.");
                return true;
            case "CONVERT GPT":
                // Any selected disk is converted, even one with partitions on it, whereas diskpart
                // refuses to convert a disk that is not empty.
                disk.Gpt = "*";
                Console.WriteLine("DiskPart successfully converted the selected disk to GPT format.");
                return true;
            case "CREATE PARTITION":
                long size = long.TryParse(Option(line, "SIZE"), out var wanted) ? wanted : disk.Free;
                if (size <= 0 || size > disk.Free) return Fail("There is not enough usable space for this operation.");
                disk.Free -= size;
                if (w.Length > 2 && w[2] != "MSR")
                {
                    volume = new Volume { Number = volumes.Select(v => v.Number + 1).DefaultIfEmpty(0).Max(), Disk = disk.Number, Size = size, Info = w[2] == "EFI" ? "Hidden" : "" };
                    volumes.Add(volume);
                }
                Console.WriteLine("DiskPart succeeded in creating the specified partition.");
                return true;
            default:
                return Other(w, line, verb);
        }
    }

    private bool Other(string[] w, string line, string verb)
    {
        switch (w[0])
        {
            case "FORMAT":
                string fs = Option(line, "FS");
                // Without FS= this stub fails, while diskpart formats with the volume's default
                // file system; nothing is written to disk here, and only the table entry's Fs and
                // Label change.
                if (fs == null) return Fail("The arguments specified for this command are not valid.");
                volume.Fs = fs.ToUpperInvariant() == "EXFAT" ? "exFAT" : fs.ToUpperInvariant();
                volume.Label = Option(line, "LABEL") ?? "";
                Console.WriteLine("  100 percent completed");
                Console.WriteLine();
                Console.WriteLine("DiskPart successfully formatted the volume.");
                return true;
            case "SHRINK":
                // Only MINIMUM= is read and DESIRED= is ignored; without a size this stub fails,
                // whereas diskpart shrinks by the largest amount it can reclaim.
                long by = long.TryParse(Option(line, "MINIMUM"), out var minimum) ? minimum : 0;
                if (by <= 0 || by >= volume.Size) return Fail("The specified shrink size is too big and will cause the volume to be smaller than the minimum volume size.");
                volume.Size -= by;
                disks.First(d => d.Number == volume.Disk).Free += by;
                Console.WriteLine("DiskPart successfully shrunk the volume by: " + Size(by));
                return true;
            case "ASSIGN":
                string letter = (Option(line, "LETTER") ?? "").ToUpperInvariant();
                // Without LETTER= this stub fails, while diskpart assigns the next free drive
                // letter.
                if (letter.Length != 1 || volumes.Any(v => v.Letter == letter && !v.Offline)) return Fail("The specified drive letter is not free to be assigned.");
                volume.Letter = letter;
                volume.Offline = false;
                Console.WriteLine("DiskPart successfully assigned the drive letter or mount point.");
                return true;
            case "ACTIVE":
                // The volume is marked whatever the disk's partition style, whereas diskpart
                // rejects ACTIVE on a GPT disk.
                volume.Info = "System";
                Console.WriteLine("DiskPart marked the current partition as active.");
                return true;
        }
        if (verb.StartsWith("SET ID="))
        {
            Console.WriteLine("DiskPart successfully set the partition ID.");
            return true;
        }
        if (verb.StartsWith("GPT ATTRIBUTES="))
        {
            Console.WriteLine("DiskPart successfully assigned the attributes to the selected GPT partition.");
            return true;
        }
        return Fail("The arguments specified for this command are not valid.\r\nFor more information on the command type: HELP " + w[0]);
    }

    // LIST DISK's table; marked disks get a *
    private static void DiskTable(IEnumerable<Disk> rows, Func<Disk, bool> marked) =>
        Table(new[] { "Disk ###", "Status", "Size", "Free", "Dyn", "Gpt" }, new[] { 8, 13, 7, 7, 3, 3 },
            rows.Select(d => (marked(d) ? "* " : "  ") + Row(new[] { "Disk " + d.Number, d.Status, Size(d.Size), Size(d.Free), d.Dynamic, d.Gpt }, new[] { 8, 13, -7, -7, 3, 3 })));

    private void VolumeAttributes()
    {
        foreach (var pair in new[] { "Read-only              :ReadOnly", "Hidden                 :Hidden", "No Default Drive Letter:NoDefaultDriveLetter", "Shadow Copy            :ShadowCopy" })
            Console.WriteLine(pair.Split(':')[0] + ": " + YesNo(volume.Attributes, pair.Split(':')[1]));
    }

    private static string YesNo(List<string> attributes, string name) => attributes.Contains(name) ? "Yes" : "No";

    // A diskpart table: a header, a line of dashes under each column, then the rows
    private static void Table(string[] headers, int[] widths, IEnumerable<string> rows)
    {
        Console.WriteLine("  " + Row(headers, widths));
        Console.WriteLine("  " + string.Join("  ", widths.Select(n => new string('-', Math.Abs(n)))));
        foreach (var row in rows) Console.WriteLine(row.TrimEnd());
        Console.WriteLine();
    }

    // A negative width right-aligns the cell
    private static string Row(string[] cells, int[] widths) =>
        string.Join("  ", cells.Select((c, i) => widths[i] < 0 ? c.PadLeft(-widths[i]) : c.PadRight(widths[i])));
}
