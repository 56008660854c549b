using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DISM_Tool.Tests
{
    public class DiskPartTests
    {
        private readonly string table;

        public DiskPartTests()
        {
            table = Path.Combine(Ui.NewFolder(), "disks.txt");
            File.Copy(Path.Combine(Ui.Root, "stubs", "cmd", "disks.txt"), table);
            Ui.SetVariable("DISKPART_TABLE", table);
        }

        // Does something that refreshes the disk list, and waits for the new list
        private static void Refresh(Tool tool, Action action)
        {
            var items = tool.Form.lvwDiskInfo.Items;
            var before = items.Count > 0 ? items[0] : null;
            action();
            Ui.Until(() => items.Count > 0 && items[0] != before && tool.Form.btnListVolume.Enabled && tool.Form.btnListDisk.Enabled);
        }

        // Some columns have a key, the others only their text
        private static int Index(Tool tool, string column) =>
            tool.Form.lvwDiskInfo.Columns.Cast<ColumnHeader>().First(c => c.Name == column || c.Text == column).Index;

        private static string Cell(Tool tool, int row, string column) => tool.Form.lvwDiskInfo.Items[row].SubItems[Index(tool, column)].Text;

        private static int Row(Tool tool, string column, string text) =>
            tool.Form.lvwDiskInfo.Items.Cast<ListViewItem>().First(i => i.SubItems[Index(tool, column)].Text == text).Index;

        private static void Select(Tool tool, string column, string text)
        {
            tool.Form.lvwDiskInfo.SelectedItems.Clear();
            tool.Form.lvwDiskInfo.Items[Row(tool, column, text)].Selected = true;
        }

        private static Tool Volumes()
        {
            var tool = new Tool();
            tool.Form.TabControl1.SelectedTab = tool.Form.TabPage_DiskPart;
            Refresh(tool, () => tool.Press(tool.Form.btnListVolume));
            return tool;
        }

        [Fact]
        public void ListVolumesRemovableOnlyAndMappedToDisks() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Assert.Equal(5, tool.Form.lvwDiskInfo.Items.Count);
                Assert.Equal(new[] { "D:", "NoMedia", "DVDROM", "Blank" }, new[] { "Letter", "Status", "Type", "FileSystem" }.Select(c => Cell(tool, 0, c)));
                Assert.Equal(new[] { " ", "System", "Unmounted", "Hidden" }, new[] { "Letter", "Label", "MountState", "Attributes" }.Select(c => Cell(tool, 1, c)));
                Assert.Equal(new[] { "C:", "NTFS", "238 GB", "Boot", "Mounted" }, new[] { "Letter", "FileSystem", "Size", "Info", "MountState" }.Select(c => Cell(tool, 2, c)));

                // While a refresh runs, the options cannot start another
                Refresh(tool, () =>
                {
                    tool.Form.chkboxRemovableOnly.Checked = true;
                    Ui.Until(() => !tool.Form.btnListVolume.Enabled);
                    Assert.False(tool.Form.chkboxRemovableOnly.Enabled || tool.Form.chkboxMapDriveLetterToDiskNumber.Enabled);
                });
                Assert.True(tool.Form.chkboxRemovableOnly.Enabled && tool.Form.chkboxMapDriveLetterToDiskNumber.Enabled);
                Assert.Equal("F:", Cell(tool, 0, "Letter"));
                Assert.Equal(1, tool.Form.lvwDiskInfo.Items.Count);

                Refresh(tool, () => tool.Form.chkboxMapDriveLetterToDiskNumber.Checked = true);
                Assert.Equal("2", Cell(tool, 0, "Disk #"));
                Refresh(tool, () => tool.Form.chkboxRemovableOnly.Checked = false);
                Assert.Equal("0", Cell(tool, Row(tool, "Letter", "C:"), "Disk #"));
                Assert.Equal("", Cell(tool, Row(tool, "Letter", "D:"), "Disk #"));
            }
        });

        [Fact]
        public void ListDisks() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Refresh(tool, () => tool.Press(tool.Form.btnListDisk));
                Assert.Equal(3, tool.Form.lvwDiskInfo.Items.Count);
                Assert.Equal(new[] { "0", "Online", "238 GB", "0 B", "Set", "Boot, Pagefile, Crashdump" }, new[] { "Disk#", "Status", "Size", "Free Space", "GPT", "Attributes" }.Select(c => Cell(tool, 0, c)));
                Assert.Equal("Blank", Cell(tool, 1, "GPT"));
            }
        });

        [Fact]
        public void SelectionSetsTheButtons() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                var f = tool.Form;
                Func<bool[]> buttons = () => new[] { f.btnRename.Enabled, f.btnEject.Enabled, f.btnFormat.Enabled, f.btnSetClearReadOnly.Enabled, f.btnRunPresetScript.Enabled };
                Select(tool, "Letter", "C:");
                Assert.Equal(new[] { true, false, false, false, true }, buttons());
                Select(tool, "Letter", "F:");
                Assert.Equal(new[] { true, true, true, false, true }, buttons());
                Select(tool, "Letter", "D:");
                Assert.Equal(new[] { false, false, false, false, true }, buttons());
                Select(tool, "Letter", "E:");
                Assert.Equal(new[] { true, false, true, true, true }, buttons());
                Assert.Equal("Set Read-Only", f.btnSetClearReadOnly.Text);
                Assert.Equal("Selected Volume #: 3", f.lblSelectedDiskOrVolumeNumber.Text);

                // The new list has nothing selected: no button acts on the volume chosen before
                Refresh(tool, () => tool.Press(f.btnListDisk));
                Assert.Equal(new[] { false, false, false, false, false }, buttons());
                Select(tool, "Disk#", "0");
                Assert.False(f.btnSetClearReadOnly.Enabled);
                Select(tool, "Disk#", "1");
                Assert.True(f.btnSetClearReadOnly.Enabled);
                Assert.True(f.btnRunPresetScript.Enabled);
                // The system disk after another: no preset script on it
                Select(tool, "Disk#", "0");
                Assert.False(f.btnRunPresetScript.Enabled);
            }
        });

        [Fact]
        public void RenameAVolumeAndRefuseATooLongLabel() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Select(tool, "Letter", "E:");
                Ui.Answers.Enqueue("TOOLONGLABEL");
                tool.Press(tool.Form.btnRename);
                Assert.Contains("longer than 10 characters", Ui.LastMessage());

                Ui.Answers.Enqueue("Backup & 1");
                Refresh(tool, () => tool.Press(tool.Form.btnRename));
                Assert.Equal("Backup & 1", Cell(tool, Row(tool, "Letter", "E:"), "Label"));
                Assert.False(tool.Form.btnRename.Enabled || tool.Form.btnFormat.Enabled);
            }
        });

        [Fact]
        public void SetThenClearReadOnlyOnAVolumeAndADisk() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Select(tool, "Letter", "E:");
                Refresh(tool, () => tool.Press(tool.Form.btnSetClearReadOnly));
                Assert.Equal("ReadOnly", Cell(tool, Row(tool, "Letter", "E:"), "Attributes"));
                Select(tool, "Letter", "E:");
                Assert.Equal("Clear Read-Only", tool.Form.btnSetClearReadOnly.Text);
                Refresh(tool, () => tool.Press(tool.Form.btnSetClearReadOnly));
                Assert.Equal("None", Cell(tool, Row(tool, "Letter", "E:"), "Attributes"));

                Refresh(tool, () => tool.Press(tool.Form.btnListDisk));
                Select(tool, "Disk#", "1");
                Refresh(tool, () => tool.Press(tool.Form.btnSetClearReadOnly));
                Assert.Equal("ReadOnly", Cell(tool, 1, "Attributes"));
                Select(tool, "Disk#", "1");
                Refresh(tool, () => tool.Press(tool.Form.btnSetClearReadOnly));
                Assert.Equal("None", Cell(tool, 1, "Attributes"));
            }
        });

        [Fact]
        public void EjectARemovableVolume() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Select(tool, "Letter", "F:");
                Refresh(tool, () => tool.Press(tool.Form.btnEject));
                int stick = Row(tool, "Label", "STICK");
                Assert.Equal(new[] { " ", "Offline", "Unmounted" }, new[] { "Letter", "Status", "MountState" }.Select(c => Cell(tool, stick, c)));
            }
        });

        [Fact]
        public void FormatAVolumeWithTheDialogsChoices() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                Select(tool, "Letter", "E:");
                Ui.Answers.Enqueue((Action<Form>)(dialog =>
                {
                    var format = (FormatDialog)dialog;
                    format.tbLabel.Text = "MEDIA";
                    format.cbFileSystem.SelectedItem = "exFAT";
                }));
                Refresh(tool, () => tool.Press(tool.Form.btnFormat));
                Assert.Contains("with exFAT and a label of MEDIA", Ui.LastMessage());
                int row = Row(tool, "Letter", "E:");
                Assert.Equal(new[] { "MEDIA", "exFAT" }, new[] { "Label", "FileSystem" }.Select(c => Cell(tool, row, c)));
            }
        });

        [Fact]
        public void ViewEachPresetAndRunTheGptPresetOnADisk() => Ui.Run(() =>
        {
            using (var tool = Volumes())
            {
                var f = tool.Form;
                f.cbDiskPartPresets.SelectedIndex = 1;
                tool.Press(f.btnViewPresetScript);
                Assert.Contains("SELECT DISK xx\r\nCLEAN\r\n", Ui.LastMessage());
                Assert.Contains("ACTIVE", Ui.LastMessage());
                f.cbDiskPartPresets.SelectedIndex = 0;
                tool.Press(f.btnViewPresetScript);
                Assert.Contains("CONVERT GPT", Ui.LastMessage());

                Refresh(tool, () => tool.Press(f.btnListDisk));
                Select(tool, "Disk#", "1");
                Refresh(tool, () => tool.Press(f.btnRunPresetScript));
                Assert.Equal("Set", Cell(tool, 1, "GPT"));
                Refresh(tool, () => tool.Press(f.btnListVolume));
                Assert.Equal(new[] { "RECOVERY TO", "SYSTEM", "WINDOWS" }, new[] { "R:", "S:", "W:" }.Select(l => Cell(tool, Row(tool, "Letter", l), "Label")));
                Assert.DoesNotContain("Data", Enumerable.Range(0, f.lvwDiskInfo.Items.Count).Select(r => Cell(tool, r, "Label")));
            }
        });

        [Fact]
        public void ParseListCommandReadsDiskpartsOwnTables() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var list = new List<DiskPart>();
                tool.Set("_StdOutput", string.Join("\r\n",
                    "Microsoft DiskPart version 10.0.19041.964", "",
                    "  Volume ###  Ltr  Label        Fs     Type        Size     Status     Info",
                    "  ----------  ---  -----------  -----  ----------  -------  ---------  --------",
                    "  Volume 0     E                       DVD-ROM         0 B  No Media",
                    "  Volume 1         System Rese  NTFS   Partition    549 MB  Healthy    System",
                    "* Volume 2     C                NTFS   Partition    237 GB  Healthy    Boot",
                    "  Volume 3                      RAW    Partition    499 MB  Healthy    Hidden", ""));
                var args = new object[] { list, Form1.MediaTypeToShow.VOLUME };
                Assert.Equal(Form1.ProcessExitCode.Ok, tool.Call("ParseListCommand", args));
                list = (List<DiskPart>)args[0];
                Assert.Equal(new[] { 0, 1, 2, 3 }, list.Select(d => d.Number));
                Assert.Equal(new[] { "E:", " ", "C:", " " }, list.Select(d => d.DriveLetter));
                Assert.Equal(new[] { "", "System Rese", "", "" }, list.Select(d => d.Label));
                Assert.Equal(new[] { "NoMedia", "Healthy", "Healthy", "Healthy" }, list.Select(d => d.Status.ToString()));
                Assert.Equal(new[] { "Blank", "NTFS", "NTFS", "RAW" }, list.Select(d => d.FileSystem.ToString()));
                Assert.Equal(new[] { "Mounted", "Unmounted", "Mounted", "Unmounted" }, list.Select(d => d.MountState.ToString()));

                tool.Set("_StdOutput", string.Join("\r\n",
                    "  Disk ###  Status         Size     Free     Dyn  Gpt",
                    "  --------  -------------  -------  -------  ---  ---",
                    "  Disk 0    Online          238 GB      0 B        *",
                    "  Disk 1    No Media           0 B      0 B", ""));
                args = new object[] { list, Form1.MediaTypeToShow.DISK };
                Assert.Equal(Form1.ProcessExitCode.Ok, tool.Call("ParseListCommand", args));
                list = (List<DiskPart>)args[0];
                Assert.Equal(new[] { "Set", "Blank" }, list.Select(d => d.GPTType.ToString()));
                Assert.Equal(new[] { "Online", "NoMedia" }, list.Select(d => d.Status.ToString()));

                tool.Set("_StdOutput", "DiskPart has encountered an error: Access is denied.");
                Assert.Equal(Form1.ProcessExitCode.ErrorParse, tool.Call("ParseListCommand", args));
                tool.Set("_StdOutput", "  Disk ###  Status\r\n  --------  ------\r\n\r\n");
                Assert.Equal(Form1.ProcessExitCode.ErrorNullVolumes, tool.Call("ParseListCommand", args));
                tool.Set("_StdOutput", "  Disk ###  Status   Size\r\n  --------  -------  ----\r\n  Disk 0    Unknown  1 GB\r\n");
                Assert.Equal(Form1.ProcessExitCode.ErrorParse, tool.Call("ParseListCommand", args));
            }
        });
    }
}
