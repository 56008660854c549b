// Stand-in for the Visual Basic runtime (Microsoft.VisualBasic.dll): the members that DISM Tool's
// VB-converted code calls. Debian's Mono ships no runnable Microsoft.VisualBasic.dll, and NuGet's
// netstandard build lacks Strings.Space, Interaction, Information, Versioned, Conversion and FileIO.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DesignerGeneratedAttribute : Attribute { }

    public static class Conversions
    {
        public static string ToString(object value)
        {
            if (value == null) return "";
            // A date of 1 January 0001 gives both date and time here; the Visual Basic runtime
            // gives only the time for it.
            if (value is DateTime date)
                return date.TimeOfDay.Ticks == 0 ? date.ToShortDateString() : date.ToShortDateString() + " " + date.ToLongTimeString();
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public static int ToInteger(object value) => Convert.ToInt32(value is string ? ToDouble(value) : value);

        public static long ToLong(object value) => Convert.ToInt64(value is string ? ToDouble(value) : value);

        public static double ToDouble(object value) => value == null ? 0 : Convert.ToDouble(value, CultureInfo.CurrentCulture);
    }

    public static class Operators
    {
        public static int CompareString(string left, string right, bool textCompare)
        {
            int result = string.Compare(left ?? "", right ?? "", textCompare ? StringComparison.CurrentCultureIgnoreCase : StringComparison.Ordinal);
            return Math.Sign(result);
        }

        public static bool ConditionalCompareObjectEqual(object left, object right, bool textCompare)
        {
            if (left is string || right is string || left == null || right == null)
                return CompareString(Conversions.ToString(left), Conversions.ToString(right), textCompare) == 0;
            return Convert.ToDouble(left) == Convert.ToDouble(right);
        }
    }

    public static class Versioned
    {
        public static bool IsNumeric(object expression) => expression != null && double.TryParse(Conversions.ToString(expression), NumberStyles.Any, CultureInfo.CurrentCulture, out _);
    }
}

namespace Microsoft.VisualBasic
{
    public static class Strings
    {
        public static string Space(int number) => new string(' ', number);
    }

    public static class Information
    {
        public static bool IsDate(object expression) => expression is DateTime || DateTime.TryParse(expression as string, out _);
    }

    public static class Conversion
    {
        private static readonly Regex LeadingNumber = new Regex(@"^[+-]?(\d+\.?\d*|\.\d+)(E[+-]?\d+)?", RegexOptions.IgnoreCase);

        public static double Val(string text)
        {
            // Val returns 0 for &H and &O text here, where the Visual Basic runtime reads it as
            // hexadecimal or octal, for example 255 for "&HFF".
            var match = LeadingNumber.Match(Regex.Replace(text ?? "", @"[ \t\r\n]", ""));
            return match.Success ? double.Parse(match.Value, CultureInfo.InvariantCulture) : 0;
        }
    }

    public static class Interaction
    {
        /// <summary>
        /// The box has no title and returns DialogResult; Visual Basic's MsgBox shows the
        /// application's title and returns MsgBoxResult.
        /// </summary>
        public static DialogResult MsgBox(object prompt) => MessageBox.Show(CompilerServices.Conversions.ToString(prompt));

        public static string InputBox(string prompt, string title = "", string defaultResponse = "", int xPos = -1, int yPos = -1)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ClientSize = new System.Drawing.Size(360, 110) })
            {
                var label = new Label { Text = prompt, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(250, 50) };
                var textBox = new TextBox { Text = defaultResponse, Location = new System.Drawing.Point(10, 75), Size = new System.Drawing.Size(340, 20) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(275, 10) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 40) };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (xPos >= 0 && yPos >= 0)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new System.Drawing.Point(xPos, yPos);
                }
                else
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                }
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : "";
            }
        }
    }
}

namespace Microsoft.VisualBasic.FileIO
{
    public static class FileSystem
    {
        public static void WriteAllText(string file, string text, bool append)
        {
            if (append) File.AppendAllText(file, text); else File.WriteAllText(file, text);
        }
    }

    public static class SpecialDirectories
    {
        public static string Temp => Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
    }
}

namespace Microsoft.VisualBasic.MyServices
{
    public class SpecialDirectoriesProxy
    {
        public string Temp => FileIO.SpecialDirectories.Temp;
    }

    public class FileSystemProxy
    {
        public SpecialDirectoriesProxy SpecialDirectories { get; } = new SpecialDirectoriesProxy();
    }
}

namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
        public MyServices.FileSystemProxy FileSystem { get; } = new MyServices.FileSystemProxy();
    }
}
