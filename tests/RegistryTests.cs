/*
 * Tests the Registry tab's hive buttons against a copy of the sample image: each hive loads under
 * a Temp_ key, the buttons and the matching loaded flag follow, and Unload All removes every one.
 * Whether a hive is loaded is checked by opening its key right after ForgetTempKeys, since reg
 * load and unload change the registry from another process. The constructor deletes any Temp_ keys
 * left over, so each test starts with none loaded. Registry Editor is checked through regedit.exe
 * from stubs/bin, whose printed lines show the key it opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DISM_Tool.Tests
{
    public class RegistryTests
    {
        public RegistryTests()
        {
            // The cache goes first, so the deletes work on the registry as it is on disk;
            // throwOnMissingSubKey false makes an absent key harmless.
            Ui.ForgetTempKeys();
            foreach (var key in new[] { "Temp_Software", "Temp_System" }) Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Registry.Users.DeleteSubKeyTree("Temp_DefaultUser", false);
        }

        private static Tool Mounted()
        {
            var tool = new Tool();
            // Copies the sample image into mount under the tool's folder and sets TempMountPath
            // directly, so the hive buttons have hive files without running a mount.
            tool.Set("TempMountPath", ServicingTests.Image(Path.Combine(tool.Folder, "mount")));
            tool.Form.TabControl1.SelectedTab = tool.Form.TabPage_Registry;
            return tool;
        }

        private static bool Loaded(RegistryKey root, string key)
        {
            Ui.ForgetTempKeys();
            // Any key opened succeeds; null means not loaded.
            using (var opened = root.OpenSubKey(key)) return opened != null;
        }

        /// <summary>
        /// Flags in this order: load, unload, open in Registry Editor, unload all.
        /// </summary>
        private static bool[] Buttons(Button load, Button unload, Button regEdit, Button unloadAll) => new[] { load.Enabled, unload.Enabled, regEdit.Enabled, unloadAll.Enabled };

        [Fact]
        public void LoadAndUnloadEachHiveAndUnloadAll() => Ui.Run(() =>
        {
            using (var tool = Mounted())
            {
                var f = tool.Form;
                var hives = new[]
                {
                    (Registry.LocalMachine, "Temp_Software", f.btnRegLoadSoftware, f.btnRegUnloadSoftware, f.btnOpenRegEditSoftware, "SoftwareRegistryLoaded"),
                    (Registry.LocalMachine, "Temp_System", f.btnRegLoadSystem, f.btnRegUnloadSystem, f.btnOpenRegEditSystem, "SystemRegistryLoaded"),
                    (Registry.Users, "Temp_DefaultUser", f.btnRegLoadDefaultUser, f.btnRegUnloadDefaultUser, f.btnOpenRegEditDefaultUser, "DefaultUserRegistryLoaded")
                };
                // One hive at a time: after load only its load button is off and its flag true;
                // after unload, with no other hive loaded, load is back on and the other three are
                // off.
                foreach (var (root, key, load, unload, regEdit, flag) in hives)
                {
                    tool.Press(load);
                    Assert.True(Loaded(root, key));
                    Assert.Equal(new[] { false, true, true, true }, Buttons(load, unload, regEdit, f.btnRegUnloadAll));
                    Assert.True(tool.Get<bool>(flag));
                    tool.Press(unload);
                    Assert.False(Loaded(root, key));
                    Assert.Equal(new[] { true, false, false, false }, Buttons(load, unload, regEdit, f.btnRegUnloadAll));
                    Assert.False(tool.Get<bool>(flag));
                }

                // All three loaded together, then a single Unload All must remove every key and
                // enable every load button again.
                foreach (var hive in hives) tool.Press(hive.Item3);
                tool.Press(f.btnRegUnloadAll);
                Assert.All(hives, hive => Assert.False(Loaded(hive.Item1, hive.Item2)));
                Assert.All(hives, hive => Assert.True(hive.Item3.Enabled));
            }
        });

        [Fact]
        public void AMissingHiveFileFailsAndLeavesTheButtons() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // The tool folder holds no hive files, so reg reports the missing file in a
                // message box and the buttons keep their state before loading.
                tool.Set("TempMountPath", tool.Folder);
                tool.Press(tool.Form.btnRegLoadSoftware);
                Assert.Contains("The system cannot find the file specified", Ui.LastMessage());
                Assert.False(Loaded(Registry.LocalMachine, "Temp_Software"));
                Assert.True(tool.Form.btnRegLoadSoftware.Enabled);
                Assert.False(tool.Form.btnRegUnloadSoftware.Enabled);
            }
        });

        [Fact]
        public void UnmountIsRefusedWhileAHiveIsLoadedAndARestartFindsIt() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // A real mount through the Mount tab, so the unmount below has an image to act on.
                ServicingTests.Mount(tool, Path.Combine(tool.Folder, "image.wim"));
                tool.Press(tool.Form.btnRegLoadSystem);
                tool.Press(tool.Form.btnUnmountImage);
                // Refused: the tool switches to the Registry tab and DismApi still lists exactly
                // one mounted image.
                Assert.StartsWith("You still have registry hives loaded", Ui.LastMessage());
                Assert.Same(tool.Form.TabPage_Registry, tool.Form.TabControl1.SelectedTab);
                Assert.Single(Microsoft.Dism.DismApi.GetMountedImages());

                // A fresh Form1 must notice the System hive still loaded and start with only its
                // unload button active.
                tool.Restart();
                Assert.False(tool.Form.btnRegLoadSystem.Enabled);
                Assert.True(tool.Form.btnRegUnloadSystem.Enabled);
                tool.Press(tool.Form.btnRegUnloadSystem);
                // Queued before the unmount, whose commit question takes it: No discards changes.
                Ui.Choices.Enqueue(DialogResult.No);
                tool.Click(tool.Form.btnUnmountImage, () => tool.Form.tbMount.Text.Contains("unmounted"));
            }
        });

        // The key that Registry Editor shows, and its first value: what another one started now prints
        private static string[] Shown()
        {
            // Reads the key line and the value line, then kills the process instead of waiting for
            // it to end, and waits so it is gone before the next one starts.
            using (var regedit = Process.Start(new ProcessStartInfo { FileName = "regedit.exe", UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var shown = new[] { regedit.StandardOutput.ReadLine(), regedit.StandardOutput.ReadLine() };
                regedit.Kill();
                regedit.WaitForExit();
                return shown;
            }
        }

        private static void CloseRegEdit()
        {
            // Processes are matched by their /proc command line rather than by process name; those
            // without a cmdline file are skipped.
            foreach (var process in Process.GetProcesses().Where(p => File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("regedit.exe")))
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        [Fact]
        public void OpenRegEditShowsTheKeyAskedForAndUnloadWarnsWhileItRuns() => Ui.Run(() =>
        {
            using (var tool = Mounted())
            {
                var f = tool.Form;
                foreach (var (load, open, key, hive) in new[] { (f.btnRegLoadSoftware, f.btnOpenRegEditSoftware, @"HKEY_LOCAL_MACHINE\Temp_Software", "SOFTWARE"), (f.btnRegLoadSystem, f.btnOpenRegEditSystem, @"HKEY_LOCAL_MACHINE\Temp_System", "SYSTEM"), (f.btnRegLoadDefaultUser, f.btnOpenRegEditDefaultUser, @"HKEY_USERS\Temp_DefaultUser", "NTUSER.DAT") })
                {
                    // Each round starts with no Registry Editor running, so the one opened by the
                    // button is the only one.
                    CloseRegEdit();
                    tool.Press(load);
                    tool.Press(open);
                    var shown = Shown();
                    // For example Computer\HKEY_USERS\Temp_DefaultUser, then a line ending in
                    // /NTUSER.DAT, the hive file under the mount.
                    Assert.Equal(@"Computer\" + key, shown[0]);
                    Assert.EndsWith("/" + hive, shown[1]);
                }
                // The editor opened by the tool's last button is still running, since Shown killed
                // only its own; up to 20 s is allowed for CheckIfRunning to see it.
                Ui.Until(() => (bool)tool.Call("CheckIfRunning", "regedit"), 20);
                tool.Press(f.btnRegUnloadDefaultUser);
                Assert.Equal("You need to close RegEdit before clicking Reg Unload button", Ui.LastMessage());
                CloseRegEdit();
            }
        });
    }
}
