/*
 * Checks the main window around start: its tabs, the settings a first start writes, how options
 * and the mount folder survive a restart, the shutdown logged on close, and column sorting. Each
 * body runs through Ui.Run on a Tool wrapping a Form1. Ini reads DISM_Tool.ini afresh from the
 * current directory on every call, so the asserts see what is on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DISM_Tool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHoldsItsTabsWithDebugHidden() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // The expected captions have no Debug tab, matching the EnableDebugTab value of 0
                // that a first start writes.
                var tabs = tool.Form.TabControl1.TabPages.Cast<TabPage>().Select(t => t.Text).ToList();
                Assert.Equal(new[] { "Mount/Unmount", "Capture", "Apply", "Export", "Packages", "Provisioned Packages", "Drivers", "Features", "Capabilities", "Misc", "DiskPart", "Registry", "About" }, tabs);
                Assert.True(tool.Form.Visible);
            }
        });
    
        /// <summary>
        /// A new IniFile is loaded on every call, so no value the form holds in memory can hide a
        /// write that never reached the file.
        /// </summary>
        private static string Ini(string section, string key)
        {
            var ini = new IniFile();
            ini.Load("DISM_Tool.ini", false);
            return ini.GetKeyValue(section, key);
        }

        [Fact]
        public void FirstStartWritesTheSettingsAndShowsTheDefaultMountFolder() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // The default is MountTemp under the user's temp folder, and it must be both shown
                // in the box and stored under MOUNT:MountPath.
                var mountFolder = Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp + "\\MountTemp";
                Assert.Equal(mountFolder, tool.Form.tbMountFolder.Text);
                Assert.Equal(mountFolder, Ini("MOUNT", "MountPath"));
                Assert.Equal("1", Ini("DRIVERS", "ThirdPartyOnly"));
                Assert.Equal("0", Ini("DEBUG", "EnableDebugTab"));
                Assert.Contains("\\pagefile.sys", File.ReadAllLines("File_Exclusions.ini"));
                Assert.True(tool.Form.chkboxThirdPartyOnly.Checked);
            }
        });

        [Fact]
        public void TickedOptionsAreSavedAndShownAtTheNextStart() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                Func<Form1, CheckBox[]> boxes = f => new[]
                {
                    f.chkboxEnableLogging_Capture, f.chkboxCheckIntegrity_Capture, f.chkboxVerifyImage_Capture,
                    f.chkboxEnableLogging_Apply, f.chkboxCheckIntegrity_Apply, f.chkboxVerifyImage_Apply, f.chkboxCheckIntegrity_Export
                };
                foreach (var box in boxes(tool.Form)) box.Checked = true;
                tool.Form.chkboxThirdPartyOnly.Checked = false;
                // Ticking alone stores each value, with no save step. Keys are given as
                // SECTION:Key and split at the colon; the seven ticked boxes must read 1 and the
                // cleared third-party box 0.
                Assert.Equal(new[] { "1", "1", "1", "1", "1", "1", "1", "0" },
                    new[] { "CAPTURE:EnableLogging", "CAPTURE:CheckIntegrity", "CAPTURE:VerifyImage", "APPLY:EnableLogging", "APPLY:CheckIntegrity", "APPLY:VerifyImage", "EXPORT:CheckIntegrity", "DRIVERS:ThirdPartyOnly" }
                    .Select(k => Ini(k.Split(':')[0], k.Split(':')[1])));

                tool.Restart();
                // After Restart the boxes must come back from the ini; a box that is not read at
                // start fails with its own name.
                Assert.All(boxes(tool.Form), box => Assert.True(box.Checked, box.Name));
                Assert.False(tool.Form.chkboxThirdPartyOnly.Checked);
            }
        });

        [Fact]
        public void ChosenMountFolderPersistsAndRestoreDefaultWritesTheDefault() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var chosen = Directory.CreateDirectory(Path.Combine(tool.Folder, "mount")).FullName;
                // The queued folder answers the select-folder press, and after the restart the box
                // shows it again from the settings.
                Ui.Answers.Enqueue(chosen);
                tool.Press(tool.Form.btnSelectMountFolder);
                tool.Restart();
                Assert.Equal(chosen, tool.Form.tbMountFolder.Text);

                tool.Press(tool.Form.btnRestoreDefaultMountFolder);
                var mountFolder = Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp + "\\MountTemp";
                Assert.Equal(mountFolder, tool.Form.tbMountFolder.Text);
                Assert.Equal(mountFolder, Ini("MOUNT", "MountPath"));
            }
        });

        [Fact]
        public void ClosingTheWindowShutsDismDown() => Ui.Run(() =>
        {
            // No using here: the window itself is closed, and the last line of dism.log in the
            // startup folder must then end with Shutdown.
            var tool = new Tool();
            tool.Form.Close();
            var log = File.ReadAllLines(Path.Combine(Application.StartupPath, "dism.log"));
            Assert.EndsWith("Shutdown", log.Last());
        });

        [Fact]
        public void ColumnClickSortsNumbersAndDatesAndASecondClickReverses() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                tool.Form.TabControl1.SelectedTab = tool.Form.TabPage_Packages;
                var list = tool.Form.lvwPackages;
                var earlier = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(new DateTime(2020, 12, 1, 9, 0, 0));
                var later = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(new DateTime(2021, 2, 1, 9, 0, 0));
                list.Items.Add(new ListViewItem(new[] { "10", "Installed", later }));
                list.Items.Add(new ListViewItem(new[] { "9", "Installed", earlier }));
                list.Items.Add(new ListViewItem(new[] { "100", "Installed", later }));
                Func<int, string[]> column = c => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray();

                // As text the column would sort 10, 100, 9; as numbers it sorts 9, 10, 100, and a
                // second click on the same column reverses that to 100, 10, 9.
                tool.Call("lvw_ColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "9", "10", "100" }, column(0));
                tool.Call("lvw_ColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "100", "10", "9" }, column(0));
                tool.Call("lvw_ColumnClick", list, new ColumnClickEventArgs(2));
                // In the date column the 1 December 2020 row must come first, ahead of both rows
                // dated 1 February 2021.
                Assert.Equal(earlier, column(2)[0]);
                Assert.Equal("Package Name", list.Columns[0].Text);
            }
        });
    }
}
