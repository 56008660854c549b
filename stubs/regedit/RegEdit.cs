// Stand-in for Windows' Registry Editor: opens at the key that
// HKCU\Software\Microsoft\Windows\CurrentVersion\Applets\Regedit LastKey names (as regedit does) and
// shows that key, its values and subkeys from Mono's registry, in a window and on standard output.
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

internal static class RegEdit
{
    [STAThread]
    private static void Main()
    {
        string lastKey = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Applets\Regedit", "LastKey", "") as string ?? "";
        string path = lastKey.StartsWith(@"Computer\") ? lastKey.Substring(@"Computer\".Length) : lastKey;
        var parts = path.Split(new[] { '\\' }, 2);
        // Only these three roots are resolved here, so a LastKey under HKEY_CLASSES_ROOT or
        // HKEY_CURRENT_CONFIG shows as missing, whereas Registry Editor opens those hives too.
        var roots = new[] { Registry.LocalMachine, Registry.Users, Registry.CurrentUser };
        var root = roots.FirstOrDefault(r => r.Name == parts[0]);
        var text = new StringBuilder(lastKey + Environment.NewLine);
        using (var key = root == null ? null : parts.Length > 1 ? root.OpenSubKey(parts[1]) : root)
        {
            if (key == null)
                text.AppendLine("(the key does not exist)");
            else
            {
                foreach (var name in key.GetValueNames())
                    text.AppendLine("  " + (name.Length == 0 ? "(Default)" : name) + " = " + key.GetValue(name));
                foreach (var name in key.GetSubKeyNames())
                    text.AppendLine("  [" + name + "]");
            }
        }
        Console.Write(text);
        var box = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = text.ToString() };
        var form = new Form { Text = "Registry Editor", ClientSize = new System.Drawing.Size(600, 400) };
        form.Controls.Add(box);
        Application.Run(form);
    }
}
