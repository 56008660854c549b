/*
 * Runs diskpart through a hidden cmd.exe with all three streams redirected to list disks or
 * volumes, and shows the results in lvwDiskInfo. It also relabels, ejects, toggles read-only,
 * formats and partitions the selected disk or volume. Every action follows the same sequence:
 * build _ProcessStartInfo, set _CommandToRun, ClearArguments, add arguments or script commands,
 * WriteScript, Run, then TestOutput for an expected success sentence, storing the outcome in
 * _ProcessExitCode. A successful action calls RefreshDiskPartListView, which rebuilds columns and
 * rows and re-enables the list buttons. The selection handler reads cells by column key to decide
 * which action buttons are enabled, so those keys must match the ones the refresh adds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds lvwDiskInfo for the given media type: disables the list controls, clears rows
        /// and columns, and queries diskpart on a pool thread (list first, then attributes). It
        /// optionally drops non-removable entries, adds columns and rows for the type, and restores
        /// the controls. Control changes go through Invoke because callers run this from Task.Run.
        /// </summary>
        public async void RefreshDiskPartListView(MediaTypeToShow type)
        {
            // The list buttons and both checkboxes are disabled while the list is rebuilt, so
            // another refresh cannot be started partway through.
            Invoke(new MethodInvoker(delegate
                                     {
                                         btnListDisk.Enabled = false;
                                         chkboxRemovableOnly.Enabled = false;
                                         chkboxMapDriveLetterToDiskNumber.Enabled = false;
                                     }));
            Invoke(new MethodInvoker(delegate
                                     {
                                         btnListVolume.Enabled = false;
                                     }));
            Change_progressbar(ProgressBar1, System.Windows.Forms.ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            Invoke(new MethodInvoker(delegate
                                     {
                                         lvwDiskInfo.Items.Clear();
                                         // The cleared list has no selection; Mono raises no SelectedIndexChanged for it
                                         LvwDiskInfo_SelectedIndexChanged(lvwDiskInfo, EventArgs.Empty);
                                     }));
            // Clear, unlike Items.Clear, also removes the columns, which is required because the
            // column set differs between the disk and volume views and is added again below.
            Invoke(new MethodInvoker(delegate
                                     {
                                         lvwDiskInfo.Clear();
                                     }));
            // A fresh script list keeps commands from an earlier action out of the LIST script
            // that RunListCommand writes.
            _DiskPartScript = new List<string>();
            // UseShellExecute must be false for the standard streams to be redirected;
            // CreateNoWindow with the hidden style keeps the console out of sight.
            _ProcessStartInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd.exe",
                                    RedirectStandardInput = true,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
            _CommandToRun = "diskpart";
            ClearArguments();
            // The type is stored in a field because RunListCommand reads _MediaTypeToShow, and the
            // checkbox handlers and action buttons later refresh with this same value.
            _MediaTypeToShow = type;
            // GetAttributes runs only if the listing succeeded. On either failure a message is
            // shown and the method still goes on to render whatever _DiskPart_List holds.
            var task = Task.Run(() => RunListCommand(ref _DiskPart_List, _MediaTypeToShow));

            if (await task != ProcessExitCode.Ok)
            {
                Interaction.MsgBox("Error - Refresh - RunListCommand");
            }
            else
            {
                task = Task.Run(() => GetAttributes(ref _DiskPart_List, _MediaTypeToShow));

                if (await task != ProcessExitCode.Ok)
                {
                    Interaction.MsgBox("Error - Refresh - GetAttributes");
                }
            }

            // Iterates over a copy because removing from a List while enumerating it throws
            // InvalidOperationException; with volumes 0, 1 and 2 where only 2 is removable,
            // entries 0 and 1 are removed and one row remains.
            if (chkboxRemovableOnly.Checked)
            {
                //Only show the removeable disks/volumes
                DiskPart[] newList = new DiskPart[_DiskPart_List.Count];
                _DiskPart_List.CopyTo(newList);

                foreach (DiskPart disk in newList)
                {
                    if (!disk.IsRemovable())
                    {
                        _DiskPart_List.Remove(disk);
                    }
                }
            }

            // Columns added with a key (Volume#, Letter, FileSystem, Type, Status, Info,
            // MountState, Attributes, Disk#) are the ones LvwDiskInfo_SelectedIndexChanged finds
            // by name; columns added with text and width only have no key to look up.
            switch (_MediaTypeToShow)
            {
                case MediaTypeToShow.VOLUME:
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("Volume#", "Volume #", 60);
                                             }));
                    // The optional Disk # column sits second, so the row code below must add its
                    // subitem under the same checkbox test or every later cell would shift one
                    // column left.
                    if (chkboxMapDriveLetterToDiskNumber.Checked)
                    {
                        Invoke(new MethodInvoker(delegate
                                                 {
                                                     lvwDiskInfo.Columns.Add("Disk #", 50);
                                                 }));
                    }

                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Letter", "Letter", 40); }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Label", 80); }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("FileSystem", "File System", 70);
                                             }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Type", "Type", 72); }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Size", 75); }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("Status", "Status", 70);
                                             }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Info", "Info", 75); }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("MountState", "Mount State",
                                                                         80);
                                             }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("Attributes", "Attributes",
                                                                         150);
                                             }));
                    break;

                case MediaTypeToShow.DISK:
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Disk#", "Disk #", 50); }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Status", 80); }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Size", 80); }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("Free Space",
                                                                         80);
                                             }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("Dynamic", 80); }));
                    Invoke(new MethodInvoker(delegate { lvwDiskInfo.Columns.Add("GPT", 80); }));
                    Invoke(new MethodInvoker(delegate
                                             {
                                                 lvwDiskInfo.Columns.Add("Attributes", "Attributes",
                                                                         200);
                                             }));
                    break;
            }

            switch (_MediaTypeToShow)
            {
                case MediaTypeToShow.VOLUME:
                    foreach (DiskPart diskPart_ in _DiskPart_List)
                    {
                        ListViewItem lvi = new ListViewItem();
                        // The first column holds the diskpart number, which the selection handler
                        // later reads back as the selected disk or volume number.
                        lvi.Text = Conversions.ToString(diskPart_.Number);

                        if (chkboxMapDriveLetterToDiskNumber.Checked)
                        {
                            // A disk number is looked up only for a volume that has media and a
                            // letter other than a single space, which is how a letterless volume's
                            // DriveLetter reads; otherwise an empty cell keeps the columns
                            // aligned.
                            if (diskPart_.Status != VolumeStatusExtension.Status.NoMedia &
                                string.Compare(diskPart_.DriveLetter, " ", false) != 0)
                            {
                                lvi.SubItems.Add(GetDiskNoFromPartition(diskPart_.DriveLetter));
                            }
                            else
                            {
                                lvi.SubItems.Add("");
                            }
                        }

                        lvi.SubItems.Add(diskPart_.DriveLetter);
                        lvi.SubItems.Add(diskPart_.Label);
                        lvi.SubItems.Add(diskPart_.FileSystem.ToString());
                        lvi.SubItems.Add(diskPart_.MediaType.ToString());
                        lvi.SubItems.Add(diskPart_.FullSize.ToString());
                        lvi.SubItems.Add(diskPart_.Status.ToString());
                        lvi.SubItems.Add(diskPart_.Info);
                        lvi.SubItems.Add(diskPart_.MountState.ToString());
                        lvi.SubItems.Add(diskPart_.Attributes.ToString());

                        // Rows are built off the UI thread and only the Add call is marshalled,
                        // one Invoke per row.
                        Invoke(new MethodInvoker(delegate { lvwDiskInfo.Items.Add(lvi); }));
                    }
                    break;

                case MediaTypeToShow.DISK:
                    foreach (DiskPart diskPart_ in _DiskPart_List)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Text = Conversions.ToString(diskPart_.Number);
                        lvi.SubItems.Add(diskPart_.Status.ToString());
                        lvi.SubItems.Add(diskPart_.FullSize.ToString());
                        // Disk rows have no Letter, Type or Info cells, so the disk branch of the
                        // selection handler reads only Disk# and Attributes.
                        lvi.SubItems.Add(diskPart_.FullFreeSpace.ToString());
                        lvi.SubItems.Add(diskPart_.Dynamic);
                        lvi.SubItems.Add(diskPart_.GPTType.ToString());
                        lvi.SubItems.Add(diskPart_.Attributes.ToString());

                        Invoke(new MethodInvoker(delegate { lvwDiskInfo.Items.Add(lvi); }));
                    }
                    break;
            }
            Change_progressbar(ProgressBar1, System.Windows.Forms.ProgressBarStyle.Blocks);
            Invoke(new MethodInvoker(delegate
                                     {
                                         btnListDisk.Enabled = true;
                                     }));
            // The removable-only and map-to-disk checkboxes affect only the volume view, so they
            // are re-enabled only when volumes are shown.
            Invoke(new MethodInvoker(delegate
                                     {
                                         btnListVolume.Enabled = true;
                                         chkboxRemovableOnly.Enabled = _MediaTypeToShow == MediaTypeToShow.VOLUME;
                                         chkboxMapDriveLetterToDiskNumber.Enabled = _MediaTypeToShow == MediaTypeToShow.VOLUME;
                                     }));
        }

        /// <summary>
        /// Re-lists with the current media type so the filter takes effect. Because
        /// RefreshDiskPartListView is async void, the awaited task finishes when that method
        /// reaches its first await, not when the list is rebuilt.
        /// </summary>
        private async void ChkboxRemovableOnly_CheckedChanged(object sender, EventArgs e)
        {
            await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
        }

        /// <summary>
        /// The map option changes the volume columns, so the whole view is rebuilt rather than
        /// adjusted in place.
        /// </summary>
        private async void ChkboxMapDriveLetterToDiskNumber_CheckedChanged(object sender, EventArgs e)
        {
            await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
        }

        /// <summary>
        /// Enables only the actions that fit the selected row by reading its cells through column
        /// keys. With nothing selected, for example right after a refresh clears the list, every
        /// action button is disabled.
        /// </summary>
        private void LvwDiskInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwDiskInfo.SelectedItems.Count > 0)
            {
                if (_MediaTypeToShow == MediaTypeToShow.VOLUME)
                {
                    // Stores the volume number that the eject, read-only, format and preset
                    // handlers put into their SELECT VOLUME commands.
                    DiskPartSelectedVolumeNumber =
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Volume#"].Index].Text;
                    lblSelectedDiskOrVolumeNumber.Text = "Selected Volume #: " + DiskPartSelectedVolumeNumber;

                    // Renaming needs a drive letter, since the label command is given the letter,
                    // and a file system other than Blank.
                    if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Letter"].Index].Text.Contains(":") &
                        string.Compare(lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["FileSystem"].Index].Text,
                                       "Blank", false) != 0)
                    {
                        btnRename.Enabled = true;
                    }
                    else
                    {
                        btnRename.Enabled = false;
                    }

                    // Eject is offered only for a removable volume that is not already unmounted;
                    // a row with Type Removable and MountState Unmounted leaves it disabled.
                    if (string.Compare(lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Type"].Index].Text,
                                       "Removable", false) == 0 &
                        string.Compare(
                            lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["MountState"].Index].Text, "Unmounted",
                            false) != 0)
                    {
                        btnEject.Enabled = true;
                    }
                    else
                    {
                        btnEject.Enabled = false;
                    }

                    // System, boot, optical and removable volumes never get the read-only toggle.
                    // For other volumes the button text follows the current state, and
                    // BtnSetClearReadOnly_Click later turns that text into SET or CLEAR.
                    if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Info"].Index].Text.Contains("System") |
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Info"].Index].Text.Contains("Boot") |
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Type"].Index].Text.Contains("DVDROM") |
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Type"].Index].Text.Contains("Removable"))
                    {
                        btnSetClearReadOnly.Text = "Set Read-Only";
                        btnSetClearReadOnly.Enabled = false;
                    }
                    else if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains(
                                 "ReadOnly"))
                    {
                        btnSetClearReadOnly.Text = "Clear Read-Only";
                        btnSetClearReadOnly.Enabled = true;
                    }
                    else
                    {
                        btnSetClearReadOnly.Text = "Set Read-Only";
                        btnSetClearReadOnly.Enabled = true;
                    }

                    // Format needs a drive letter, present media and a non-boot volume;
                    // FormatDialog is given that letter.
                    if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Letter"].Index].Text.Contains(":") &
                        string.Compare(lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Status"].Index].Text, "NoMedia",
                                       false) != 0 &
                        !lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Info"].Index].Text.Contains("Boot"))
                    {
                        btnFormat.Enabled = true;
                    }
                    else
                    {
                        btnFormat.Enabled = false;
                    }

                    // In the volume view the preset button is always enabled for a selected row,
                    // but the preset script selects the disk number, not the volume.
                    btnRunPresetScript.Enabled = true;
                }
                if (_MediaTypeToShow == MediaTypeToShow.DISK)
                {
                    // Stores the disk number used by the preset script and the disk read-only
                    // command.
                    DiskPartSelectedDiskNumber =
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Disk#"].Index].Text;
                    lblSelectedDiskOrVolumeNumber.Text = "Selected Disk #: " + DiskPartSelectedDiskNumber;

                    // In the disk view all checks use the Attributes column; a disk holding
                    // System, Boot or Pagefile cannot be toggled or repartitioned here.
                    if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("System") |
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("Boot") |
                        lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("Pagefile"))
                    {
                        btnSetClearReadOnly.Text = "Set Read-Only";
                        btnSetClearReadOnly.Enabled = false;
                    }
                    else if (lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains(
                                 "ReadOnly"))
                    {
                        btnSetClearReadOnly.Text = "Clear Read-Only";
                        btnSetClearReadOnly.Enabled = true;
                    }
                    else
                    {
                        btnSetClearReadOnly.Text = "Set Read-Only";
                        btnSetClearReadOnly.Enabled = true;
                    }

                    // Formatting works on volumes only, so it is always off in the disk view.
                    btnFormat.Enabled = false;

                    if (!lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("System") &
                        !lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("Boot") &
                        !lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Attributes"].Index].Text.Contains("Pagefile"))
                    {
                        btnRunPresetScript.Enabled = true;
                    }
                    else
                    {
                        btnRunPresetScript.Enabled = false;
                    }
                }
            }
            else
            {
                // Nothing is selected, so every action that reads SelectedItems[0] stays disabled.
                btnRename.Enabled = false;
                btnEject.Enabled = false;
                btnSetClearReadOnly.Enabled = false;
                btnFormat.Enabled = false;
                btnRunPresetScript.Enabled = false;
            }
        }

        private async void BtnRename_Click(object sender, EventArgs e)
        {
            // InputBox returns an empty string when cancelled, which the length check below turns
            // into the same message as an empty entry.
            string result = Interaction.InputBox("Enter new label", "", "", -1, -1);
            // Permits letters, digits, space and the listed punctuation only; an empty string also
            // matches, but the length test has already rejected that.
            Regex regex = new Regex("^[a-zA-Z0-9 !@#$%^&()_\\-{}]*$");

            // Accepts 1 to 10 characters; an 11-character entry is rejected before anything runs.
            if (result.Length == 0 | result.Length > 10)
            {
                MessageBox.Show("You must enter a new label to continue." + "\r\n" + "Label cannot be nothing or longer than " +
                                10 + " characters.");
                return;
            }

            if (!regex.IsMatch(result))
            {
                MessageBox.Show("You must enter a new label to continue." + "\r\n" +
                                "Label can only contain leters or !@#$%^&()_\\-{}");
                return;
            }

            _ProcessStartInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd.exe",
                                    RedirectStandardInput = true,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
            _CommandToRun = "label";
            ClearArguments();
            // The label command runs through cmd.exe, so carets are doubled first and ampersands
            // then escaped with a caret; the order keeps the carets added for & from being doubled
            // again. For example A&B^ becomes A^&B^^.
            AddArgument(lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Letter"].Index].Text + " " +
                        result.Replace("^", "^^").Replace("&", "^&"));

            // Only the process result is checked here, not its output, before the list is
            // refreshed.
            if (Run() == ProcessExitCode.Ok)
            {
                _ProcessExitCode = ProcessExitCode.Ok;

                await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }
        }

        private async void BtnEject_Click(object sender, EventArgs e)
        {
            _ProcessStartInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd.exe",
                                    RedirectStandardInput = true,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
            _CommandToRun = "diskpart";
            ClearArguments();
            // REMOVE ALL DISMOUNT on the selected volume; success is judged only by the exact
            // diskpart sentence tested below, not by the exit result alone.
            AddScriptCommand("SELECT VOLUME " + DiskPartSelectedVolumeNumber);
            AddScriptCommand("REMOVE ALL DISMOUNT");
            WriteScript();

            if (Run() == ProcessExitCode.Ok)
            {
                if (TestOutput("DiskPart successfully dismounted and offlined the volume."))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
                }
                else
                {
                    _ProcessExitCode = ProcessExitCode.ErrorTestOutput;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.Error;
            }
        }

        private async void BtnSetClearReadOnly_Click(object sender, EventArgs e)
        {
            // Stays null if the button text matches neither label, in which case it is appended to
            // the command as an empty string.
            string toggle = null;

            if (string.Compare(btnSetClearReadOnly.Text, "Clear Read-Only", false) == 0)
            {
                toggle = "CLEAR";
            }

            if (string.Compare(btnSetClearReadOnly.Text, "Set Read-Only", false) == 0)
            {
                toggle = "SET";
            }

            _ProcessStartInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd.exe",
                                    RedirectStandardInput = true,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
            _CommandToRun = "diskpart";
            ClearArguments();

            // The view decides the target: volume view selects DiskPartSelectedVolumeNumber, disk
            // view selects DiskPartSelectedDiskNumber.
            if (_MediaTypeToShow == MediaTypeToShow.VOLUME)
            {
                AddScriptCommand("SELECT VOLUME " + DiskPartSelectedVolumeNumber);
                AddScriptCommand("ATTRIBUTES VOLUME " + toggle + " READONLY");
            }

            if (_MediaTypeToShow == MediaTypeToShow.DISK)
            {
                AddScriptCommand("SELECT DISK " + DiskPartSelectedDiskNumber);
                AddScriptCommand("ATTRIBUTES DISK " + toggle + " READONLY");
            }

            WriteScript();

            if (Run() == ProcessExitCode.Ok)
            {
                // The expected text covers both outcomes with (set|cleared). If the view is
                // neither disk nor volume, an empty string is passed instead.
                if (TestOutput((_MediaTypeToShow == MediaTypeToShow.DISK) ? "Disk attributes (set|cleared) successfully." : (_MediaTypeToShow == MediaTypeToShow.VOLUME) ? "Volume attributes (set|cleared) successfully." : string.Empty))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
                }
                else
                {
                    _ProcessExitCode = ProcessExitCode.ErrorTestOutput;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.Error;
            }
        }

        private async void BtnFormat_Click(object sender, EventArgs e)
        {
            // Reads the Letter cell of the selected row, which the selection handler only allows
            // when that cell contains a colon.
            string driveLetter = lvwDiskInfo.SelectedItems[0].SubItems[lvwDiskInfo.Columns["Letter"].Index].Text;

            FormatDialog formatForm = new FormatDialog(driveLetter);

            if (formatForm.ShowDialog(this) == DialogResult.OK)
            {
                string label = formatForm.Label;
                string fileSystem = formatForm.FileSystem;
                bool quickFormat = formatForm.QuickFormat;
                bool compress = formatForm.Compress;

                // Only the OK answer has a case, so Cancel leaves the switch without running
                // diskpart.
                switch (MessageBox.Show("Are you sure you wish to format drive " + driveLetter + " with " + fileSystem + " and a label of " + label, "Format Confirm", MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question))
                {
                    case DialogResult.OK:
                        _ProcessStartInfo = new ProcessStartInfo
                                            {
                                                FileName = "cmd.exe",
                                                RedirectStandardInput = true,
                                                RedirectStandardOutput = true,
                                                RedirectStandardError = true,
                                                CreateNoWindow = true,
                                                UseShellExecute = false,
                                                WindowStyle = ProcessWindowStyle.Hidden
                                            };
                        _CommandToRun = "diskpart";
                        ClearArguments();
                        AddScriptCommand("SELECT VOLUME " + DiskPartSelectedVolumeNumber);
                        // With NTFS, label DATA and quick format chosen, the script line becomes
                        // FORMAT FS=NTFS LABEL="DATA" QUICK, with COMPRESS appended when
                        // compression is requested.
                        String command = "FS=" + fileSystem + " LABEL=\"" + label + "\"";

                        if (quickFormat)
                        {
                            command += " QUICK";
                        }

                        if (compress)
                        {
                            command += " COMPRESS";
                        }

                        AddScriptCommand("FORMAT " + command);
                        WriteScript();

                        if (Run() == ProcessExitCode.Ok)
                        {
                            if (TestOutput("DiskPart successfully formatted the volume"))
                            {
                                _ProcessExitCode = ProcessExitCode.Ok;

                                await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
                            }
                            else
                            {
                                _ProcessExitCode = ProcessExitCode.ErrorTestOutput;
                            }
                        }
                        else
                        {
                            _ProcessExitCode = ProcessExitCode.ErrorRun;
                        }
                        break;
                }
            }
        }

        private async void BtnRunPresetScript_Click(object sender, EventArgs e)
        {
            // Without a chosen preset there is nothing to run, and the progress bar and button are
            // left untouched.
            if (cbDiskPartPresets.SelectedItem == null) return;

            Change_progressbar(ProgressBar1, System.Windows.Forms.ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            Invoke(new MethodInvoker(delegate
                                     {
                                         btnRunPresetScript.Enabled = false;
                                     }));
            _ProcessStartInfo = new ProcessStartInfo
                                {
                                    FileName = "cmd.exe",
                                    RedirectStandardInput = true,
                                    RedirectStandardOutput = true,
                                    RedirectStandardError = true,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
            _CommandToRun = "diskpart";
            ClearArguments();
            // The preset works on the disk selected in the disk view; the preset commands follow
            // this SELECT DISK line in the same script.
            AddScriptCommand("SELECT DISK " + DiskPartSelectedDiskNumber);

            // Presets are matched by their exact display text, so a combo box entry matching
            // neither leaves the script with only the SELECT DISK line.
            if (string.Compare(cbDiskPartPresets.SelectedItem.ToString(), "Create Partitions for Windows Image (GPT)",
                false) == 0)
            {
                AddScriptCommand_GPT_Preset();
            }

            if (string.Compare(cbDiskPartPresets.SelectedItem.ToString(), "Create Partitions for Windows Image (MBR)",
                false) == 0)
            {
                AddScriptCommand_MBR_Preset();
            }
            WriteScript();

            if (Run() == ProcessExitCode.Ok)
            {
                // Success is accepted if either sentence appears: the first comes from the GPT
                // preset's final attribute step, the second from its drive-letter assignments and
                // from the MBR preset's. The single | evaluates both tests.
                if (TestOutput("DiskPart successfully assigned the attributes to the selected GPT partition") |
                    TestOutput("DiskPart successfully assigned the drive letter or mount point"))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    await Task.Run(() => { RefreshDiskPartListView(_MediaTypeToShow); });
                }
                else
                {
                    _ProcessExitCode = ProcessExitCode.ErrorTestOutput;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }

            // The progress bar and the button are restored on both success and failure paths.
            Change_progressbar(ProgressBar1, System.Windows.Forms.ProgressBarStyle.Blocks);

            Invoke(new MethodInvoker(delegate
                                     {
                                         btnRunPresetScript.Enabled = true;
                                     }));
        }

        /// <summary>
        /// Shows the preset script without running it: the same commands are built after a
        /// placeholder SELECT DISK xx line and joined with CRLF for the message box.
        /// </summary>
        private void BtnViewPresetScript_Click(object sender, EventArgs e)
        {
            if (cbDiskPartPresets.SelectedItem == null) return;

            // A new list replaces any script already held, so the preview contains only the
            // preset's commands.
            _DiskPartScript = new List<string>();

            AddScriptCommand("SELECT DISK xx");

            if (string.Compare(cbDiskPartPresets.SelectedItem.ToString(), "Create Partitions for Windows Image (GPT)",
                false) == 0)
            {
                AddScriptCommand_GPT_Preset();
            }

            if (string.Compare(cbDiskPartPresets.SelectedItem.ToString(), "Create Partitions for Windows Image (MBR)",
                false) == 0)
            {
                AddScriptCommand_MBR_Preset();
            }

            StringBuilder script = new StringBuilder();
            foreach (string command in _DiskPartScript)
            {
                script.Append(command + "\r\n");
            }

            // Cleared after building the text so the preview commands do not carry into the next
            // diskpart run.
            _DiskPartScript.Clear();

            MessageBox.Show(script.ToString(), cbDiskPartPresets.SelectedItem.ToString(), MessageBoxButtons.OK);
        }

        /// <summary>
        /// Wipes the disk, converts it to GPT and creates an EFI partition of 100 MB as S and an
        /// MSR of 16 MB. A primary partition takes the rest, is shrunk by 500 MB, then formatted as
        /// W. A last primary partition fills the freed space as R, with the ID and GPT attributes
        /// given below. Sizes are in megabytes, as diskpart uses them.
        /// </summary>
        public void AddScriptCommand_GPT_Preset()
        {
            AddScriptCommand("CLEAN");
            AddScriptCommand("CONVERT GPT");
            AddScriptCommand("REM == 1. SYSTEM PARTITION =========================");
            AddScriptCommand("CREATE PARTITION EFI SIZE=100");
            AddScriptCommand("FORMAT QUICK FS=FAT32 LABEL=\"SYSTEM\"");
            AddScriptCommand("ASSIGN LETTER=\"S\"");
            AddScriptCommand("REM == 2. MICROSOFT RESERVED (MSR) PARTITION =======");
            AddScriptCommand("CREATE PARTITION MSR SIZE=16");
            AddScriptCommand("REM == 3. WINDOWS PARTITION ========================");
            AddScriptCommand("REM ==    A. CREATE THE WINDOWS PARTITION ==========");
            AddScriptCommand("CREATE PARTITION PRIMARY");
            AddScriptCommand("REM ==    B. CREATE SPACE FOR THE RECOVERY TOOLS ===");
            AddScriptCommand("SHRINK MINIMUM=500");
            AddScriptCommand(
                "REM       ** NOTE: UPDATE THIS SIZE TO MATCH THE SIZE OF THE RECOVERY TOOLS (WINRE.WIM) PLUS FREE SPACE **");
            AddScriptCommand("REM ==    C. PREPARE THE WINDOWS PARTITION =========");
            AddScriptCommand("FORMAT QUICK FS=NTFS LABEL=\"WINDOWS\"");
            AddScriptCommand("ASSIGN LETTER=\"W\"");
            AddScriptCommand("REM === 4. RECOVERY TOOLS PARTITION ================");
            AddScriptCommand("CREATE PARTITION PRIMARY");
            AddScriptCommand("FORMAT QUICK FS=NTFS LABEL=\"RECOVERY TOOLS\"");
            AddScriptCommand("ASSIGN LETTER=\"R\"");
            AddScriptCommand("SET ID=\"DE94BBA4-06D1-4D40-A16A-BFD50179D6AC\"");
            AddScriptCommand("GPT ATTRIBUTES=0X8000000000000001");
        }

        /// <summary>
        /// Wipes the disk, makes a 500 MB active NTFS partition lettered R with the ID given below,
        /// and gives the remaining space to an NTFS partition lettered C.
        /// </summary>
        public void AddScriptCommand_MBR_Preset()
        {
            AddScriptCommand("CLEAN");
            AddScriptCommand("REM == 1. SYSTEM RESERVED PARTITION ===================");
            AddScriptCommand("CREATE PARTITION PRIMARY SIZE=500");
            AddScriptCommand("FORMAT QUICK FS=NTFS LABEL=\"SYSTEM RESERVED\"");
            AddScriptCommand("ASSIGN LETTER=\"R\"");
            AddScriptCommand("ACTIVE");
            AddScriptCommand("SET ID=27");
            AddScriptCommand("REM == 2. WINDOWS PARTITION ==================");
            AddScriptCommand("CREATE PARTITION PRIMARY");
            AddScriptCommand("FORMAT QUICK FS=NTFS LABEL=\"WINDOWS\"");
            AddScriptCommand("ASSIGN LETTER=\"C\"");
        }

        /// <summary>
        /// Appends LIST DISK or LIST VOLUME, from the enum name of _MediaTypeToShow, to the script
        /// started by the refresh, runs it, and hands the output to ParseListCommand. A failed run
        /// returns ErrorRun and leaves the list as it was.
        /// </summary>
        public ProcessExitCode RunListCommand(ref List<DiskPart> list, MediaTypeToShow type)
        {
            AddScriptCommand("LIST " + _MediaTypeToShow);
            WriteScript();
            if (Run() == ProcessExitCode.Ok)
            {
                return ParseListCommand(ref list, type);
            }

            _ProcessExitCode = ProcessExitCode.ErrorRun;
            return _ProcessExitCode;
        }
    }
}
