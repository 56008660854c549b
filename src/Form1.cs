/*
 * Loads and unloads a mounted image's SOFTWARE, SYSTEM and default-user NTUSER.DAT hives as
 * temporary registry keys, exports one image from a WIM file, saves settings check boxes to
 * DISM_Tool.ini, and provides thread-safe control helpers. The hive buttons run reg through the
 * shared _ProcessStartInfo, _CommandToRun and argument list. They then check the captured output
 * and update the matching buttons and the three ...RegistryLoaded flags, which decide whether
 * Unload All stays enabled. Export reads the chosen WIM's compression type and image list through
 * the WIMGAPI and DISM wrappers and copies the form's choices into fields. It then runs
 * ExportImage on a worker task, which reports back through the Update_ and Append_ helpers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using System.Collections.ObjectModel;
using System.Management;
using Microsoft.Wim;
using Microsoft.Dism;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Unloads the default-user hive with its own reg call rather than through RegUnload, so it
        /// repeats the regedit check and the button updates for both outcomes.
        /// </summary>
        private void BtnRegUnloadDefaultUser_Click(object sender, EventArgs e)
        {

            // The unload is refused while regedit runs, since regedit may still hold the hive's
            // keys open.
            if (CheckIfRunning("regedit"))
            {
                MessageBox.Show("You need to close RegEdit before clicking Reg Unload button", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ----------- Run regedit "unload" ------------ //

            _ProcessStartInfo = new ProcessStartInfo { FileName = "cmd.exe", RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true, UseShellExecute = false, WindowStyle = ProcessWindowStyle.Hidden };

            // Run reg
            _CommandToRun = "reg";
            // The start info, command and argument list are form fields shared by every reg call,
            // so they are rebuilt and the arguments cleared before each run; otherwise the
            // previous call's arguments would still be in the list.
            ClearArguments();
            // The key name must match the one BtnRegLoadDefaultUser_Click passes to RegLoad.
            AddArgument("unload HKU\\Temp_DefaultUser");

            // Only a run that returned Ok has output worth checking; otherwise _ProcessExitCode
            // becomes ErrorRun and the buttons stay as they were.
            ProcessExitCode _exitCode = Run();
            if ((_exitCode == ProcessExitCode.Ok))
            {
                Append_tb(tbDebug, "btnRegUnloadDefaultUser");

                Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
                Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);

                // Success is matched in both English and Dutch wording; the non-short-circuit |
                // evaluates both tests every time.
                if ((TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid")))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    btnRegLoadDefaultUser.Enabled = true;
                    btnRegUnloadDefaultUser.Enabled = false;
                    // Unload All stays enabled only while the SOFTWARE or SYSTEM hive is still
                    // loaded.
                    btnRegUnloadAll.Enabled = SoftwareRegistryLoaded | SystemRegistryLoaded;
                    btnOpenRegEditDefaultUser.Enabled = false;
                    DefaultUserRegistryLoaded = false;
                }
                // reg answers "The parameter is incorrect" when the key is not loaded, so that
                // case is treated as already unloaded and the UI is reset exactly as on success.
                if ((TestError("ERROR: The parameter is incorrect") | TestError("ERROR: De parameter is onjuist")))
                {
                    _ProcessExitCode = ProcessExitCode.Error;

                    btnRegLoadDefaultUser.Enabled = true;
                    btnRegUnloadDefaultUser.Enabled = false;
                    btnRegUnloadAll.Enabled = SoftwareRegistryLoaded | SystemRegistryLoaded;
                    btnOpenRegEditDefaultUser.Enabled = false;
                    DefaultUserRegistryLoaded = false;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }

        }

        /// <summary>
        /// Unloads SYSTEM, then SOFTWARE, then the default-user hive, each with its own run and
        /// output check. A failure on one hive does not stop the next, so _ProcessExitCode ends up
        /// holding only the default-user result.
        /// </summary>
        private void BtnUnloadAll_Click(object sender, EventArgs e)
        {
            if (CheckIfRunning("regedit"))
            {
                MessageBox.Show("You need to close RegEdit before clicking Reg Unload button", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ----------- Run regedit "unload" ------------ //

            _ProcessStartInfo = new ProcessStartInfo { FileName = "cmd.exe", RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true, UseShellExecute = false, WindowStyle = ProcessWindowStyle.Hidden };

            // HKLM\Temp_System
            _CommandToRun = "reg";
            // The start info built above serves all three runs; only the argument list is reset
            // between them.
            ClearArguments();
            AddArgument("unload HKLM\\Temp_System");

            ProcessExitCode _exitCode = Run();
            if ((_exitCode == ProcessExitCode.Ok))
            {
                Append_tb(tbDebug, "btnRegUnloadAll - HKLM\\Temp_System");

                Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
                Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);

                if ((TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid")))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    btnRegLoadSystem.Enabled = true;
                    btnRegUnloadSystem.Enabled = false;
                    btnOpenRegEditSystem.Enabled = false;
                    SystemRegistryLoaded = false;
                }
                if ((TestError("ERROR: The parameter is incorrect") | TestError("ERROR: De parameter is onjuist")))
                {
                    _ProcessExitCode = ProcessExitCode.Error;

                    btnRegLoadSystem.Enabled = true;
                    btnRegUnloadSystem.Enabled = false;
                    btnOpenRegEditSystem.Enabled = false;
                    SystemRegistryLoaded = false;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }


            // HKLM\Temp_Software
            ClearArguments();
            // The arguments were cleared just above; without that, the SYSTEM unload text would
            // still be in the list.
            AddArgument("unload HKLM\\Temp_Software");

            _exitCode = Run();
            if ((_exitCode == ProcessExitCode.Ok))
            {
                Append_tb(tbDebug, "btnRegUnloadAll - HKLM\\Temp_Software");

                Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
                Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);

                if ((TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid")))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    btnRegLoadSoftware.Enabled = true;
                    btnRegUnloadSoftware.Enabled = false;
                    btnOpenRegEditSoftware.Enabled = false;
                    SoftwareRegistryLoaded = false;
                }
                if ((TestError("ERROR: The parameter is incorrect") | TestError("ERROR: De parameter is onjuist")))
                {
                    _ProcessExitCode = ProcessExitCode.Error;

                    btnRegLoadSoftware.Enabled = true;
                    btnRegUnloadSoftware.Enabled = false;
                    btnOpenRegEditSoftware.Enabled = false;
                    SoftwareRegistryLoaded = false;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }

            // HKU\Temp_DefaultUser
            ClearArguments();
            // Cleared again so this third run carries only the default-user key.
            AddArgument("unload HKU\\Temp_DefaultUser");

            _exitCode = Run();
            if ((_exitCode == ProcessExitCode.Ok))
            {
                Append_tb(tbDebug, "btnRegUnloadAll - HKLM\\Temp_DefaultUser");

                Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
                Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);

                if ((TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid")))
                {
                    _ProcessExitCode = ProcessExitCode.Ok;

                    btnRegLoadDefaultUser.Enabled = true;
                    btnRegUnloadDefaultUser.Enabled = false;
                    btnOpenRegEditDefaultUser.Enabled = false;
                    DefaultUserRegistryLoaded = false;
                }
                if ((TestError("ERROR: The parameter is incorrect") | TestError("ERROR: De parameter is onjuist")))
                {
                    _ProcessExitCode = ProcessExitCode.Error;

                    btnRegLoadDefaultUser.Enabled = true;
                    btnRegUnloadDefaultUser.Enabled = false;
                    btnOpenRegEditDefaultUser.Enabled = false;
                    DefaultUserRegistryLoaded = false;
                }
            }
            else
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
            }

        }

        /// <summary>
        /// Loads SOFTWARE from the image mounted at TempMountPath. The buttons change only when
        /// RegLoad returns true, so after a failed load the Load button stays enabled for another
        /// try.
        /// </summary>
        private void BtnRegLoadSoftware_Click(object sender, EventArgs e)
        {
            if (RegLoad("HKLM\\Temp_Software", TempMountPath + "\\Windows\\System32\\config\\SOFTWARE"))
            {
                btnRegLoadSoftware.Enabled = false;
                btnRegUnloadSoftware.Enabled = true;
                btnOpenRegEditSoftware.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                SoftwareRegistryLoaded = true;
            }
        }

        private void BtnRegUnloadSoftware_Click(object sender, EventArgs e)
        {
            if (RegUnload("HKLM\\Temp_Software"))
            {
                btnRegLoadSoftware.Enabled = true;
                btnRegUnloadSoftware.Enabled = false;
                // Unload All stays enabled if either of the other two hives is still loaded.
                btnRegUnloadAll.Enabled = SystemRegistryLoaded | DefaultUserRegistryLoaded;
                btnOpenRegEditSoftware.Enabled = false;
                SoftwareRegistryLoaded = false;
            }
        }

        private void BtnOpenRegEditSoftware_Click(object sender, EventArgs e)
        {
            // The "Computer\" prefix is the form regedit's address bar uses; OpenRegEdit stores
            // this string as LastKey.
            OpenRegEdit("Computer\\HKEY_LOCAL_MACHINE\\Temp_Software");
        }

        private void BtnRegLoadSystem_Click(object sender, EventArgs e)
        {
            // Same as the SOFTWARE load, using the SYSTEM hive file from the mounted image.
            if (RegLoad("HKLM\\Temp_System", TempMountPath + "\\Windows\\System32\\config\\SYSTEM"))
            {
                btnRegLoadSystem.Enabled = false;
                btnRegUnloadSystem.Enabled = true;
                btnOpenRegEditSystem.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                SystemRegistryLoaded = true;
            }
        }

        private void BtnRegUnloadSystem_Click(object sender, EventArgs e)
        {
            // RegUnload also returns true for a key that was never loaded, so the buttons are
            // reset in that case too.
            if (RegUnload("HKLM\\Temp_System"))
            {
                btnRegLoadSystem.Enabled = true;
                btnRegUnloadSystem.Enabled = false;
                btnRegUnloadAll.Enabled = SoftwareRegistryLoaded | DefaultUserRegistryLoaded;
                btnOpenRegEditSystem.Enabled = false;
                SystemRegistryLoaded = false;
            }
        }

        private void BtnOpenRegEditSystem_Click(object sender, EventArgs e)
        {
            OpenRegEdit("Computer\\HKEY_LOCAL_MACHINE\\Temp_System");
        }

        private void BtnRegLoadDefaultUser_Click(object sender, EventArgs e)
        {
            // The default user's hive is NTUSER.DAT in the image's default profile, and it is
            // loaded under HKU rather than HKLM.
            if (RegLoad("HKU\\Temp_DefaultUser", TempMountPath + "\\Users\\Default\\NTUSER.DAT"))
            {
                btnRegLoadDefaultUser.Enabled = false;
                btnRegUnloadDefaultUser.Enabled = true;
                btnOpenRegEditDefaultUser.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                DefaultUserRegistryLoaded = true;
            }
        }

        private void BtnOpenRegEditDefaultUser_Click(object sender, EventArgs e)
        {
            OpenRegEdit("Computer\\HKEY_USERS\\Temp_DefaultUser");
        }

        // ----------- Run reg "load" ------------ //
        private bool RegLoad(string key, string hive)
        {
            // Returns true only when reg's output contains the success text. A run that did not
            // return Ok yields false without any message, while a finished run without the success
            // text shows reg's error output.
            _ProcessStartInfo = new ProcessStartInfo { FileName = "cmd.exe", RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true, UseShellExecute = false, WindowStyle = ProcessWindowStyle.Hidden };
            _CommandToRun = "reg";
            ClearArguments();
            // The hive path is quoted so that a mount path with spaces stays one argument, for
            // example: load HKLM\Temp_System "C:\Mount Dir\Windows\System32\config\SYSTEM".
            AddArgument("load " + key + " \"" + hive + "\"");
            if (Run() != ProcessExitCode.Ok)
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
                return false;
            }
            Append_tb(tbDebug, "RegLoad - " + key);
            Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
            Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);
            if (TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid"))
            {
                _ProcessExitCode = ProcessExitCode.Ok;
                return true;
            }
            // Any output lacking the success text counts as Error, whatever reg reported.
            _ProcessExitCode = ProcessExitCode.Error;
            MessageBox.Show("Could not load " + hive + " into " + key + "\r\n" + _StdError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        // ----------- Run reg "unload" ------------ //
        private bool RegUnload(string key)
        {
            // Returns true when the key was unloaded, and also when reg reports the parameter is
            // incorrect, which is its answer for a key that isn't loaded. Regedit must be closed
            // first.
            if (CheckIfRunning("regedit"))
            {
                MessageBox.Show("You need to close RegEdit before clicking Reg Unload button", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            _ProcessStartInfo = new ProcessStartInfo { FileName = "cmd.exe", RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true, UseShellExecute = false, WindowStyle = ProcessWindowStyle.Hidden };
            _CommandToRun = "reg";
            ClearArguments();
            AddArgument("unload " + key);
            if (Run() != ProcessExitCode.Ok)
            {
                _ProcessExitCode = ProcessExitCode.ErrorRun;
                return false;
            }
            Append_tb(tbDebug, "RegUnload - " + key);
            Append_tb(tbDebug, "ProcessExitCode.Ok _StdOutput: " + _StdOutput);
            Append_tb(tbDebug, "ProcessExitCode.Ok _StdError: " + _StdError);
            // _ProcessExitCode is Ok only for the success text, while the return value also
            // accepts the not-loaded error, so the field can read Error while the method returns
            // true.
            _ProcessExitCode = TestOutput("The operation completed successfully") | TestOutput("De bewerking is voltooid") ? ProcessExitCode.Ok : ProcessExitCode.Error;
            return _ProcessExitCode == ProcessExitCode.Ok | TestError("ERROR: The parameter is incorrect") | TestError("ERROR: De parameter is onjuist");
        }

        // ----------- Open regedit at the key ------------ //
        private void OpenRegEdit(string key)
        {
            // regedit reads LastKey when it starts, so an instance that is already open would not
            // jump to the requested key.
            if (CheckIfRunning("regedit"))
            {
                MessageBox.Show("You need to close RegEdit before clicking Open RegEdit button", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // CreateSubKey opens the key, or creates it if missing, and the using block closes it;
            // Flush writes the value before regedit is started.
            using (var regedit = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Applets\\Regedit"))
            {
                regedit.SetValue("LastKey", key);
                regedit.Flush();
            }
            // UseShellExecute false starts regedit.exe directly as a process instead of through
            // the shell.
            Process.Start(new ProcessStartInfo { FileName = "regedit.exe", UseShellExecute = false });
        }

        /// <summary>
        /// Fills tbExport with the chosen WIM's compression type and the details of each image. It
        /// also sets ExportCompressionType, the compression combo box and the index spinner's
        /// maximum, all of which the export uses later. Any failure, including a file that isn't a
        /// valid WIM, is shown in a message box and logged to tbDebug.
        /// </summary>
        private void BtnSelectSourceWIM_Export_Click(object sender, EventArgs e)
        {
            tbExport.Clear();

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "WIM|*.wim";
            openFileDialog.Title = "Select WIM file you wish to export from";

            DialogResult ret = openFileDialog.ShowDialog();
            // On Cancel, the previous source path stays, although tbExport has already been
            // cleared.
            if ((ret != DialogResult.OK)) return;
            tbExportSource.Text = openFileDialog.FileName;

            // Get ImageInfo

            try
            {
                string ImagePath = openFileDialog.FileName;

                // Determine Compression Type and set CopmpressionType combobox value
                using (WimHandle file = WimgApi.CreateFile(ImagePath, WimFileAccess.Read, WimCreationDisposition.OpenExisting, ApplyFileOptions, WimCompressionType.None))
                {
                    // The WIM is opened read-only just to read its attributes. Its compression
                    // type becomes ExportCompressionType, which ExportImage passes when it opens
                    // both the source and the destination.
                    WimInfo info = WimgApi.GetAttributes(file);
                    file.Close();

                    // The combo box items "None", "Fast" and "Max" stand for None, Xpress and Lzx;
                    // any other type leaves ExportCompressionType and the combo box unchanged.
                    switch (info.CompressionType)
                    {
                        case WimCompressionType.None:
                            {
                                ExportCompressionType = WimCompressionType.None;
                                Append_tb(tbExport, "Compression Type: " + info.CompressionType.ToString());

                                cbCompressionType_Export.SelectedItem = "None";
                                break;
                            }

                        case WimCompressionType.Xpress:
                            {
                                ExportCompressionType = WimCompressionType.Xpress;

                                Append_tb(tbExport, "Compression Type: " + info.CompressionType.ToString() + " (Fast)");

                                cbCompressionType_Export.SelectedItem = "Fast";
                                break;
                            }

                        case WimCompressionType.Lzx:
                            {
                                ExportCompressionType = WimCompressionType.Lzx;

                                Append_tb(tbExport, "Compression Type: " + info.CompressionType.ToString() + " (Max)");

                                cbCompressionType_Export.SelectedItem = "Max";
                                break;
                            }
                    }

                }

                Append_tb(tbExport, "");

                // Get Image INFO
                ReadOnlyCollection<DismImageInfo> images = DismApi.GetImageInfo(openFileDialog.FileName);

                // The header lines come from images[0]; an empty image list would throw here and
                // end in the catch below.
                Append_tb(tbExport, "Product Name: " + images[0].ProductName);
                Append_tb(tbExport, "Product Version: " + images[0].ProductVersion.ToString());
                Append_tb(tbExport, "");
                if ((images[0].ImageType == DismImageType.Wim))
                {
                    Append_tb(tbExport, "Image Type: WIM");
                }
                if ((images[0].ImageType == DismImageType.Vhd))
                {
                    Append_tb(tbExport, "Image Type: VHD");
                }
                Append_tb(tbExport, "");
                Append_tb(tbExport, "Image Count: " + Conversions.ToString(images.Count));
                Append_tb(tbExport, "");

                // The upper bound equals the image count, so a WIM with 3 images allows indexes up
                // to 3, matching the 1-based ImageIndex values listed below.
                NumericUpDown_ImageIndex_Export.Maximum = new decimal(images.Count);

                foreach (DismImageInfo image in images)
                {
                    Append_tb(tbExport, Strings.Space(5) + "Image: " + Conversions.ToString(image.ImageIndex));
                    Append_tb(tbExport, "");
                    Append_tb(tbExport, Strings.Space(5) + "Image Name: " + image.ImageName);
                    Append_tb(tbExport, Strings.Space(5) + "Image Description: " + image.ImageDescription);
                    // The checked cast throws OverflowException for a size above long.MaxValue,
                    // which the catch then reports, rather than passing a negative value to
                    // ShowTotalFileSize.
                    Append_tb(tbExport, Strings.Space(5) + "Image Size: " + ShowTotalFileSize(checked((long)image.ImageSize)));
                    Append_tb(tbExport, Strings.Space(5) + "Installation Type: " + image.InstallationType);
                    // DefaultLanguage can be null, in which case its line is left out.
                    if ((image.DefaultLanguage != null))
                    { Append_tb(tbExport, Strings.Space(5) + "Default Language: " + image.DefaultLanguage.DisplayName); }
                    Append_tb(tbExport, Strings.Space(5) + "Architecture: " + image.Architecture.ToString());
                    Append_tb(tbExport, Strings.Space(5) + "Created: " + Conversions.ToString(image.CustomizedInfo.CreatedTime));
                    Append_tb(tbExport, Strings.Space(5) + "Modified: " + Conversions.ToString(image.CustomizedInfo.ModifiedTime));
                    Append_tb(tbExport, Strings.Space(5) + "Files: " + Conversions.ToString(image.CustomizedInfo.FileCount));
                    Append_tb(tbExport, Strings.Space(5) + "Directories: " + Conversions.ToString(image.CustomizedInfo.DirectoryCount));
                    // The three Bootable values each print their own line.
                    if ((image.Bootable == DismImageBootable.Yes))
                    {
                        Append_tb(tbExport, Strings.Space(5) + "Image Bootable: YES");
                    }
                    if ((image.Bootable == DismImageBootable.No))
                    {
                        Append_tb(tbExport, Strings.Space(5) + "Image Bootable: NO");
                    }
                    if ((image.Bootable == DismImageBootable.Unknown))
                    {
                        Append_tb(tbExport, Strings.Space(5) + "Image Bootable: Unknown");
                    }
                    Append_tb(tbExport, "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                Append_tb(tbDebug, "btnSelectSourceWIM_Export");
                Append_tb(tbDebug, ex.Message);
            }
        }

        /// <summary>
        /// A new dialog starts with an empty FileName, so Cancel leaves the destination path
        /// untouched. Whether an existing file is replaced or appended to is decided later by the
        /// append check box.
        /// </summary>
        private void BtnSelectDestinationWIM_Export_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "WIM|*.wim";
            saveFileDialog1.Title = "Save an Image File";
            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.ShowDialog();
            if ((saveFileDialog1.FileName != ""))
            {
                tbExportDestination.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Copies the form's choices into fields, runs ExportImage on a thread-pool task and
        /// restores the controls once it ends. The await keeps the UI thread free, so the Cancel
        /// button can be clicked during the export.
        /// </summary>
        private async void BtnExportImage_Click(object sender, EventArgs e)
        {
            // Both paths must be non-empty; ?? "" makes a null Text count as empty.
            if (((tbExportSource.Text ?? "") != "") && ((tbExportDestination.Text ?? "") != ""))
            {
                // Both flags are reset for each run. ExportImage sets FailedFlag on its own errors
                // and BtnCancelExport_Click sets AbortFlag; the completion time is written only
                // when neither is set.
                AbortFlag = false;
                FailedFlag = false;

                tbExport.Clear();

                // Start the stopwatch which we will be using to time the process.
                stopwatch.Start();

                if ((tbExportSource.Text ?? "") != "") { ExportSource = tbExportSource.Text; }
                if ((tbExportDestination.Text ?? "") != "") { ExportDestination = tbExportDestination.Text; }
                // NumericUpDown.Value is a decimal, and Convert.ToInt32 rounds any fraction to the
                // 1-based index that WimgApi.LoadImage receives.
                ExportImageIndex = Convert.ToInt32(NumericUpDown_ImageIndex_Export.Value);
                // With Verify, WIMGAPI checks file integrity while it opens both the source and
                // the destination.
                if (chkboxCheckIntegrity_Export.Checked) { ExportFileOptions = WimCreateFileOptions.Verify; } else { ExportFileOptions = WimCreateFileOptions.None; }
                imagename = tbImageName.Text;
                imagedescription = tbImageDescription.Text;

                lblEstimatedTimeRemaining.Visible = true;
                lblEstimatedTimeRemaining_Title.Visible = true;

                btnExportImage.Enabled = false;
                btnCancelExport.Enabled = true;

                try
                {
                    // ExportImage catches errors from the export call itself, so this catch mostly
                    // sees failures in opening the files or loading the image.
                    await Task.Run(() => { ExportImage(); });
                }
                catch (Exception ex)
                {
                    Update_label(lblStatus, "Idle");
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    FailedFlag = true;
                }

                btnExportImage.Enabled = true;
                btnCancelExport.Enabled = false;

                lblEstimatedTimeRemaining.Visible = false;
                lblEstimatedTimeRemaining_Title.Visible = false;

                stopwatch.Stop();

                // Add some text to the debug textbox for the elapsed time.
                if ((AbortFlag == false) && (FailedFlag == false))
                {
                    // Elapsed.Hours is only the hours component, so a 75-minute-30-second run
                    // prints "1 hours 15 minutes 30 seconds", and any whole days are dropped.
                    Append_tb(tbExport, "Completed: " + Conversions.ToString(stopwatch.Elapsed.Hours) + " hours " + Conversions.ToString(stopwatch.Elapsed.Minutes) + " minutes " + Conversions.ToString(stopwatch.Elapsed.Seconds) + " seconds ");
                }
                
                // Reset is needed because Start resumes from the stopped total; without it, the
                // next export's time would be added onto this one.
                stopwatch.Reset();
            }
            else
            {
                MessageBox.Show("No source/destination paths selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on a worker task. It opens the source for reading and the destination for writing,
        /// registers MyCallbackMethod on the destination, and exports the selected image into it.
        /// Errors from the export call are reported here instead of thrown, and FailedFlag is set
        /// for them. The status labels always return to idle at the end.
        /// </summary>
        private void ExportImage()
        {
            WimCreationDisposition imageFileDisposition = WimCreationDisposition.CreateAlways;

            // When the box is checked, OpenAlways opens an existing destination WIM so the image
            // is added to it, creating the file if it is missing; otherwise CreateAlways replaces
            // the file.
            if (chkboxAppendToExistingDestinationWIM_Export.Checked) { imageFileDisposition = WimCreationDisposition.OpenAlways; } else { imageFileDisposition = WimCreationDisposition.CreateAlways; }

            Update_label(lblStatus, "Exporting image");

            using (WimHandle srchandle = WimgApi.CreateFile(ExportSource, WimFileAccess.Read, WimCreationDisposition.OpenAlways, ExportFileOptions, ExportCompressionType))
            {
                using (WimHandle dsthandle = WimgApi.CreateFile(ExportDestination, WimFileAccess.Write, imageFileDisposition, ExportFileOptions, ExportCompressionType))
                {
                    // Both handles use the TEMP directory as WIMGAPI's scratch path.
                    WimgApi.SetTemporaryPath(srchandle, Environment.GetEnvironmentVariable("TEMP"));
                    WimgApi.SetTemporaryPath(dsthandle, Environment.GetEnvironmentVariable("TEMP"));
                    // The callback is registered on the destination handle before the export
                    // starts and removed in the finally block below.
                    WimgApi.RegisterMessageCallback(dsthandle, MyCallbackMethod);

                    // The nested using blocks dispose the image handle first, then the destination
                    // handle, then the source handle.
                    using (WimHandle imgHandle = WimgApi.LoadImage(srchandle, ExportImageIndex))
                    {
                        try
                        {
                            WimgApi.ExportImage(imgHandle, dsthandle, WimExportImageOptions.None);
                        }
                        catch (OperationCanceledException)
                        {
                            // Update label
                            Update_label(lblStatus, "Idle");
                            // Cancellation replaces tbExport's text with a notice instead of
                            // appending, and the lines below clear the progress display.
                            Update_tb(tbExport, "Operation cancelled");

                            // If Drive is removable (USB) then add a notice and open the hotplug dialog
                            if (GetDrivetype(ExportDestination) == DriveType.Removable)
                            {
                                // Update text box
                                Update_tb(tbExport, "N.B. If writing to an external drive connected via USB then please unplug it and plug it back in before using again");

                                // For a removable destination, RunDll32 opens the Safely Remove
                                // Hardware dialog by loading hotplug.dll through shell32's
                                // Control_RunDLL.
                                ProcessStartInfo psi = new ProcessStartInfo();
                                psi.FileName = @"RunDll32.exe";
                                psi.Arguments = "shell32.dll,Control_RunDLL hotplug.dll";
                                Process.Start(psi);
                            }

                            Update_label(lblProgressBar1, ""); Update_progressbar(ProgressBar1, 0);
                            Update_label(lblEstimatedTimeRemaining, "-");
                            Update_label(lblProcessing, "-");
                        }
                        catch (Exception ex)
                        {
                            // The message box is shown from the worker thread, and FailedFlag
                            // stops the click handler from printing a completion time.
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            Append_tb(tbDebug, "ExportImage");
                            Append_tb(tbDebug, ex.Message);
                            FailedFlag = true;
                        }
                        finally
                        {
                            // Unregistering in finally removes the callback whether the export
                            // finished, was cancelled or failed, and does so while dsthandle is
                            // still open.
                            WimgApi.UnregisterMessageCallback(dsthandle, MyCallbackMethod);
                        }
                    }

                }
            }

            // On Exit
            Update_label(lblStatus, "Idle");
            Update_label(lblEstimatedTimeRemaining, "-");
            Update_label(lblProcessing, "-");
        }


        /// <summary>
        /// Only sets AbortFlag; nothing here stops the export directly. ExportImage's cancelled
        /// branch runs only when WimgApi.ExportImage throws OperationCanceledException.
        /// </summary>
        private void BtnCancelExport_Click(object sender, EventArgs e)
        {
            AbortFlag = true;
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a bare address relies on shell execution to open it in the
            // default browser.
            Process.Start("www.wimtools.example");
        }

        private void PictureBox_Donate_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.wimtools.example");
        }

        /// <summary>
        /// Each settings check box writes its state to DISM_Tool.ini as soon as it changes: the
        /// handler loads the file, sets one key and saves the file again. CheckState cast to int
        /// gives 0 for unchecked, 1 for checked and 2 for indeterminate. A failure only shows a
        /// message, and the check box keeps its new state.
        /// </summary>
        private void ChkboxEnableLogging_Capture_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                MyIni.SetKeyValue("CAPTURE", "EnableLogging", Conversions.ToString((int)chkboxEnableLogging_Capture.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxEnableLogging_Apply_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                // Same load, set and save steps, for the APPLY section's EnableLogging key.
                MyIni.SetKeyValue("APPLY", "EnableLogging", Conversions.ToString((int)chkboxEnableLogging_Apply.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxCheckIntegrity_Capture_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                MyIni.SetKeyValue("CAPTURE", "CheckIntegrity", Conversions.ToString((int)chkboxCheckIntegrity_Capture.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxCheckIntegrity_Apply_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                MyIni.SetKeyValue("APPLY", "CheckIntegrity", Conversions.ToString((int)chkboxCheckIntegrity_Apply.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxCheckIntegrity_Export_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                // The EXPORT section's CheckIntegrity key matches the check box that
                // BtnExportImage_Click reads to choose the Verify option.
                MyIni.SetKeyValue("EXPORT", "CheckIntegrity", Conversions.ToString((int)chkboxCheckIntegrity_Export.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxVerifyImage_Capture_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                MyIni.SetKeyValue("CAPTURE", "VerifyImage", Conversions.ToString((int)chkboxVerifyImage_Capture.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxVerifyImage_Apply_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                MyIni.SetKeyValue("APPLY", "VerifyImage", Conversions.ToString((int)chkboxVerifyImage_Apply.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ChkboxThirdPartyOnly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                IniFile MyIni = new IniFile();

                MyIni.Load("DISM_Tool.ini", false);
                // Stored under the DRIVERS section, apart from the capture, apply and export
                // settings.
                MyIni.SetKeyValue("DRIVERS", "ThirdPartyOnly", Conversions.ToString((int)chkboxThirdPartyOnly.CheckState));
                MyIni.Save("DISM_Tool.ini");
            }
            catch (Exception ex)
            {
                MessageBox.Show("DISM_Tool.ini file could not be updated" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scales by powers of 1024 and formats with the current culture. For example, 512 gives
        /// "512.0 bytes", 1536 is 1.5 KiB and n0 rounds it to "2 Kb", and 5368709120 gives "5.00
        /// Gb". Any value below 1024, negatives included, takes the bytes branch.
        /// </summary>
        public static string ShowTotalFileSize(long bytes)
        {
            if (bytes < 1024)
            {
                return (bytes.ToString("n1") + " bytes");
            }
            else if (bytes < 1024 * 1024)
            {
                return ((bytes / 1024d).ToString("n0") + " Kb");
            }
            else if ((bytes >= 1024 * 1024) && bytes < 1024 * 1024 * 1024)
            {
                return ((bytes / (1024d * 1024d)).ToString("n1") + " Mb");
            }
            else if ((bytes >= 1024 * 1024 * 1024) && bytes < 1024L * 1024L * 1024L * 1024L)
            {
                // 1024*1024*1024 is 1073741824 and still fits in an int, but 1024 to the fourth
                // power needs long literals, since in int arithmetic it would overflow.
                return ((bytes / (1024d * 1024d * 1024d)).ToString("n2") + " Gb");
            }
            else
            {
                return ((bytes / (1024d * 1024d * 1024d * 1024d)).ToString("n1") + " TeraBytes");
            }
        }

        /// <summary>
        /// Keeps an equal-length head and tail of the string joined by " ... ". For a 30-character
        /// string with maxLength 20, 20/2 - 2.5 = 7.5, which Math.Round rounds to the even value 8,
        /// so 8 + 5 + 8 = 21 characters come back. Strings no longer than maxLength are returned
        /// unchanged. A longer string with maxLength below 4 yields a negative count, and Substring
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ReturnShortString(string str, int maxLength)
        {
            if (str == null)
                return "";

            if (str.Length <= maxLength)
                return str;

            var charsToTakeAtBeginning = (int)Math.Round((double)maxLength / 2 - 2.5, 0);
            // The tail value is a start index rather than a count: the length minus the head size,
            // so both parts have the same number of characters.
            var charsToTakeAtEnd = str.Length - (int)Math.Round((double)maxLength / 2 - 2.5, 0);

            var shortString = new StringBuilder();

            shortString.Append(str.Substring(0, charsToTakeAtBeginning) + " ... " + str.Substring(charsToTakeAtEnd));

            return shortString.ToString();
        }

        // Threaded text delegate - change textbox value
        private void Update_tb(TextBox textboxname, string text)
        {
            // Invoke runs the same method again on the control's UI thread and blocks the calling
            // thread until it finishes, so a worker's updates arrive in order.
            if (textboxname.InvokeRequired)
            {
                textboxname.Invoke(new Action<TextBox, string>(Update_tb), new object[] { textboxname, text });
            }
            else
            {
                textboxname.Text = text;
            }
        }

        // Threaded text delegate - change textbox value - append
        private void Append_tb(TextBox textboxname, string text)
        {
            if (textboxname.InvokeRequired)
            {
                textboxname.Invoke(new Action<TextBox, string>(Append_tb), new object[] { textboxname, text });
            }
            else
            {
                textboxname.AppendText(text + "\r\n");
                // Moving the caret to 0 and scrolling to it keeps the box showing its first lines
                // rather than the newest one.
                textboxname.SelectionStart = 0;
                textboxname.ScrollToCaret();
            }
        }

        // Threaded text delegate - change label value
        private void Update_label(Label labelname, string text)
        {
            if (labelname.InvokeRequired)
            {
                labelname.Invoke(new Action<Label, string>(Update_label), new object[] { labelname, text });
            }
            else
            {
                labelname.Text = text;
                // Refresh paints the label at once instead of waiting for the next paint message.
                labelname.Refresh();
            }
        }

        // Threaded text delegate - change progressbar value
        private void Update_progressbar(ProgressBar progressbarname, int value)
        {
            if (progressbarname.InvokeRequired)
            {
                progressbarname.Invoke(new Action<ProgressBar, int>(Update_progressbar), new object[] { progressbarname, value });
            }
            else
            {
                // Value must lie between the bar's Minimum and Maximum, or the setter throws
                // ArgumentOutOfRangeException.
                progressbarname.Value = value;
                progressbarname.Refresh();
            }
        }

        // Threaded text delegate - update listview
        private void Update_lvw(ListView ListViewName, ListViewItem ListViewItems)
        {
            if (ListViewName.InvokeRequired)
            {
                ListViewName.Invoke(new Action<ListView, ListViewItem>(Update_lvw), new object[] { ListViewName, ListViewItems });
            }
            else
            {
                // Adds one item per call on the UI thread; the ListViewItem must not already
                // belong to another list.
                ListViewName.Items.Add(ListViewItems);
            }
        }

    }
}
