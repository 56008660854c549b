/*
 * Runs diskpart scripts through a shell process and reads the printed tables and lines into
 * DiskPart objects. Commands gather in _DiskPartScript; WriteScript saves them to a temporary file
 * and adds a /s argument. Run types _CommandToRun and _Arguments into the shell and keeps its
 * output in _StdOutput and _StdError for the parsers. Every query therefore goes AddScriptCommand,
 * ClearArguments, WriteScript, Run, parse, as GetAttributes and GetDiskNoFromPartition do.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        private readonly List<string> _Arguments = new List<string>();

        public void ClearArguments()
        {
            _Arguments.Clear();
        }

        public void AddArgument(string argument)
        {
            _Arguments.Add(argument);
        }

        public void AddScriptCommand(string command)
        {
            _DiskPartScript.Add(command);
        }

        // Writes the script for diskpart's /s and empties it for the next one
        public void WriteScript()
        {
            // The temporary file is made once and then reused, so each later script overwrites the
            // one before.
            if (string.IsNullOrEmpty(_DiskPartScript_File))
                _DiskPartScript_File = Path.GetTempFileName();
            File.WriteAllLines(_DiskPartScript_File, _DiskPartScript);
            _DiskPartScript.Clear();
            // Quoted for paths with spaces; because this only appends, callers clear the arguments
            // first or the command line gets a second /s.
            AddArgument("/s \"" + _DiskPartScript_File + "\"");
        }

        // Runs the command line in cmd.exe and keeps what it prints
        public ProcessExitCode Run()
        {
            try
            {
                using (Process process = Process.Start(_ProcessStartInfo))
                {
                    // Both streams are read asynchronously before anything is written, so neither
                    // pipe can fill up and stall the process while the other is awaited.
                    var output = process.StandardOutput.ReadToEndAsync();
                    var error = process.StandardError.ReadToEndAsync();
                    process.StandardInput.WriteLine(_CommandToRun + " " + string.Join(" ", _Arguments));
                    process.StandardInput.WriteLine("exit");
                    process.WaitForExit();
                    _StdOutput = output.Result;
                    _StdError = error.Result;
                }
                // Ok only means the process ran; the exit code is not read, so success must be
                // judged from the output, e.g. with TestOutput.
                return ProcessExitCode.Ok;
            }
            catch (Exception ex)
            {
                Append_tb(tbDebug, "Run - " + _CommandToRun);
                Append_tb(tbDebug, ex.Message);
                return ProcessExitCode.ErrorRun;
            }
        }

        public bool TestOutput(string pattern)
        {
            return _StdOutput != null && Regex.IsMatch(_StdOutput, pattern);
        }

        public bool TestError(string pattern)
        {
            return _StdError != null && Regex.IsMatch(_StdError, pattern);
        }

        // Reads the LIST VOLUME or LIST DISK table in _StdOutput: columns by the line of dashes under the header
        public ProcessExitCode ParseListCommand(ref List<DiskPart> list, MediaTypeToShow type)
        {
            list = new List<DiskPart>();
            string[] lines = _StdOutput.Replace("\r", "").Split('\n');
            // The first line of dashes under the header; it needs a header line above it, so not
            // found (-1) and index 0 both end in ErrorParse.
            int dashes = Array.FindIndex(lines, l => l.Trim().StartsWith("---"));
            if (dashes < 1)
                return ProcessExitCode.ErrorParse;
            // Each run of dashes starts a column at its index, e.g. "  ----------  ---  ---" gives
            // starts 2, 14 and 19; the spaces between runs fall into the column to their left.
            var columns = Regex.Matches(lines[dashes], "-+").Cast<Match>().Select(m => m.Index).ToList();
            // Header names are cut from the line above at the same positions, so each cell is then
            // found by its header text, e.g. "Ltr" or "Size".
            string[] headers = columns.Select((start, i) => Cell(lines[dashes - 1], columns, i)).ToArray();
            try
            {
                for (int row = dashes + 1; row < lines.Length && lines[row].Trim().Length > 0; row++)
                {
                    var cells = new Dictionary<string, string>();
                    for (int i = 0; i < columns.Count; i++)
                        cells[headers[i]] = Cell(lines[row], columns, i);
                    var diskPart = new DiskPart();
                    // The first column holds e.g. "Volume 3" or "Disk 0"; its last space-separated
                    // word is the number, and a non-number throws FormatException.
                    diskPart.Number = int.Parse(cells[headers[0]].Split(' ').Last());
                    diskPart.Status = VolumeStatusExtension.Parse(cells["Status"]);
                    diskPart.FullSize = cells["Size"];
                    if (diskPart.FullSize.Length == 0)
                        return ProcessExitCode.ErrorUnitSizeNull;
                    if (type == MediaTypeToShow.VOLUME)
                    {
                        // A letter cell "C" becomes "C:", an empty one the single space that
                        // DiskPart uses for no letter.
                        diskPart.DriveLetter = cells["Ltr"].Length > 0 ? cells["Ltr"] + ":" : " ";
                        diskPart.Label = cells["Label"];
                        diskPart.FileSystem = FileSystemExtension.Parse(cells["Fs"]);
                        diskPart.MediaType = MediaTypeExtension.Parse(cells["Type"]);
                        diskPart.Info = cells["Info"];
                        diskPart.MountState = diskPart.Status == VolumeStatusExtension.Status.Offline | diskPart.DriveLetter == " " ? MountStateExtension.MountState.Unmounted : MountStateExtension.MountState.Mounted;
                    }
                    else
                    {
                        diskPart.FullFreeSpace = cells["Free"];
                        diskPart.Dynamic = cells["Dyn"];
                        diskPart.GPTType = GPTTypeExtension.Parse(cells["Gpt"]);
                    }
                    list.Add(diskPart);
                }
            }
            catch (Exception ex) when (ex is KeyNotFoundException | ex is FormatException)
            {
                Append_tb(tbDebug, "ParseListCommand");
                Append_tb(tbDebug, ex.Message);
                return ProcessExitCode.ErrorParse;
            }
            return list.Count == 0 ? ProcessExitCode.ErrorNullVolumes : ProcessExitCode.Ok;
        }

        private static string Cell(string line, List<int> columns, int i)
        {
            // Column i runs from its start to the next column's start, the last one to the end of
            // the line. With starts 2, 14, 19 and a 17-character line, column 1 is characters 14
            // to 16 and column 2 is empty because 19 is past the end.
            int start = columns[i];
            int end = i + 1 < columns.Count ? columns[i + 1] : line.Length;
            return start >= line.Length ? "" : line.Substring(start, Math.Min(end, line.Length) - start).Trim();
        }

        // Runs ATTRIBUTES VOLUME or ATTRIBUTES DISK for each item
        public ProcessExitCode GetAttributes(ref List<DiskPart> list, MediaTypeToShow type)
        {
            foreach (DiskPart diskPart in list)
            {
                // The enum name is written into the command, e.g. SELECT VOLUME 3 then ATTRIBUTES
                // VOLUME.
                AddScriptCommand("SELECT " + type + " " + diskPart.Number);
                AddScriptCommand("ATTRIBUTES " + type);
                ClearArguments();
                WriteScript();
                if (Run() != ProcessExitCode.Ok)
                    return ProcessExitCode.ErrorRun;
                diskPart.Attributes = AttributesExtension.Attributes.None;
                // Matches each "name : Yes" line, e.g. "Hidden : Yes" gives Hidden, and skips "No"
                // lines. With Multiline, ^ and $ work per line, and the \s* before $ takes up the
                // \r of a Windows line end.
                foreach (Match match in Regex.Matches(_StdOutput, @"^(.+?)\s*:\s*Yes\s*$", RegexOptions.Multiline))
                    diskPart.Attributes |= AttributesExtension.Parse(match.Groups[1].Value.Trim());
            }
            return ProcessExitCode.Ok;
        }

        // The number of the disk a volume is on: DETAIL VOLUME marks it with *
        public string GetDiskNoFromPartition(string driveLetter)
        {
            AddScriptCommand("SELECT VOLUME " + driveLetter);
            AddScriptCommand("DETAIL VOLUME");
            ClearArguments();
            WriteScript();
            if (Run() != ProcessExitCode.Ok)
                return "";
            // Matches the line marked with *, e.g. "* Disk 1    Online" gives "1"; a failed run or
            // no match gives an empty string.
            Match match = Regex.Match(_StdOutput, @"^\*\s*Disk\s+(\d+)", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : "";
        }
    }
}
