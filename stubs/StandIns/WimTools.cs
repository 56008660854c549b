// Runs Debian's wimlib-imagex (package wimtools) for the Microsoft.Wim and Microsoft.Dism stand-ins,
// which do their WIM work through it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WindowsStandIns
{
    internal static class WimTools
    {
        // The work's own progress ("Archiving file data: … (p%)", "Extracting …"), not that of the integrity passes
        private static readonly Regex Percent = new Regex(@"file data: .*\((\d+)%\)");

        // Windows paths: a backslash is a separator.
        internal static string LocalPath(string path) => path?.Replace('\\', '/');

        // Runs wimlib-imagex; onPercent gets each percentage higher than the last, and answers false to stop the work.
        internal static string Run(IEnumerable<string> args, Func<int, bool> onPercent = null, string input = null)
        {
            var info = new ProcessStartInfo("wimlib-imagex", string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = input != null
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    process.StandardInput.Close();
                }
                var output = new StringBuilder();
                var line = new StringBuilder();
                int last = 0, c;
                while ((c = process.StandardOutput.Read()) >= 0)
                {
                    output.Append((char)c);
                    if (c != '\r' && c != '\n') { line.Append((char)c); continue; }
                    var match = Percent.Match(line.ToString());
                    line.Clear();
                    if (!match.Success || onPercent == null) continue;
                    int percent = int.Parse(match.Groups[1].Value);
                    if (percent <= last) continue;
                    last = percent;
                    if (!onPercent(percent))
                    {
                        try { process.Kill(); } catch (InvalidOperationException) { } // it may have finished meanwhile
                        process.WaitForExit();
                        throw new OperationCanceledException("The request was aborted.");
                    }
                }
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(error.Result.Trim().Length > 0 ? error.Result.Trim() : "wimlib-imagex failed: " + info.Arguments);
                return output.ToString();
            }
        }

        private static string Quote(string arg) => "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        // The "Name: value" blocks of `wimlib-imagex info`: the header first, then one per image.
        internal static List<Dictionary<string, string>> Info(string wim)
        {
            var blocks = new List<Dictionary<string, string>> { new Dictionary<string, string>() };
            foreach (var text in Run(new[] { "info", LocalPath(wim) }).Split('\n'))
            {
                int colon = text.IndexOf(':');
                if (colon <= 0 || text.StartsWith(" ")) continue;
                string key = text.Substring(0, colon).Trim(), value = text.Substring(colon + 1).Trim();
                if (key == "Index") blocks.Add(new Dictionary<string, string>());
                blocks[blocks.Count - 1][key] = value;
            }
            return blocks;
        }
    }
}
