/*
 * Gathers the options for capturing a folder or drive into a WIM file and for applying one image
 * from a WIM to a folder or drive, then runs the WIMGAPI work on a background task. The flow is
 * the same both ways: a click handler validates the paths, copies control values into shared
 * fields, starts the shared stopwatch and awaits CaptureImage or ApplyImage inside Task.Run. The
 * worker opens the WIM handle, registers MyCallbackMethod, does the operation and unregisters in a
 * finally block. The callback feeds progress, a time estimate, exclusions and cancellation back
 * through the shared AbortFlag, FailedFlag, FileExclusions and stopwatch. The handler then reports
 * the elapsed time only if neither flag was set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Dism;
using Microsoft.Wim;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        // Capture image

        private void BtnCreateSource_Click(object sender, EventArgs e)
        {
            // The dialog may also pick a whole drive root; the chosen path is only written to the
            // text box, and btnCaptureImage_Click copies it into CaptureSource when a capture
            // starts.
            var fbd = new FolderBrowserDialog();
            fbd.Description = "Choose drive (or folder) you wish to capture";
            fbd.ShowNewFolderButton = false;
            var result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                tbCreateSource.Text = fbd.SelectedPath;
            }
        }

        private void tbCreateSource_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the path box opens the same browse dialog as the button beside it.
            btnCreateSource.PerformClick();
        }

        private void btnCreateDestination_Click(object sender, EventArgs e)
        {
            var saveDialog = new SaveFileDialog();
            saveDialog.Filter = "WIM|*.wim";
            saveDialog.Title = "Save an Image File";
            saveDialog.OverwritePrompt = true;
            // The dialog result is ignored; a cancelled dialog leaves FileName empty, so the check
            // below leaves both text boxes unchanged.
            saveDialog.ShowDialog();
            if (Operators.CompareString(saveDialog.FileName, "", false) != 0)
            {
                tbCreateDestination.Text = saveDialog.FileName;
                try
                {
                    // The image name defaults to the file name without its extension, e.g.
                    // "D:\Backups\Win10.wim" gives "Win10"; the user can still edit it before
                    // capturing.
                    tbImageName.Text = Path.GetFileNameWithoutExtension(saveDialog.FileName);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnCreateDestination");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        private void tbCreateDestination_DoubleClick(object sender, EventArgs e)
        {
            btnCreateDestination.PerformClick();
        }

        private void BtnCreateScratchDir_Click(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            fbd.Description = "Choose temporary / scratch directory";
            fbd.ShowNewFolderButton = true;
            var result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The field, not the text box, is what the capture reads, so a path typed by hand
                // into tbScratchDir_Create is not used.
                CaptureScratchDir = fbd.SelectedPath;
                tbScratchDir_Create.Text = CaptureScratchDir;
            }
        }

        private void tbScratchDir_Create_DoubleClick(object sender, EventArgs e)
        {
            btnCreateScratchDir.PerformClick();
        }

        private async void btnCaptureImage_Click(object sender, EventArgs e)
        {
            // Both paths must be non-empty before any state is touched; otherwise only the error
            // box below is shown.
            if (Operators.CompareString(tbCreateSource.Text, "", false) != 0 & Operators.CompareString(tbCreateDestination.Text, "", false) != 0)
            {
                // Both flags are cleared per run because the callback and the worker only ever set
                // them, and the final "Completed" line depends on both being false.
                AbortFlag = false;
                FailedFlag = false;
                tbCapture.Clear();
                // The stopwatch is shared with MyCallbackMethod, which divides progress by its
                // elapsed time to estimate the time left.
                stopwatch.Start();
                if (Operators.CompareString(tbCreateSource.Text, "", false) != 0)
                {
                    CaptureSource = tbCreateSource.Text;
                    Append_tb(tbCapture, "Source: " + CaptureSource);
                }

                if (Operators.CompareString(tbCreateDestination.Text, "", false) != 0)
                {
                    CaptureDestination = tbCreateDestination.Text;
                    Append_tb(tbCapture, "Destination: " + CaptureDestination);
                }

                // CaptureScratchDir is only set by the scratch-folder button, so a missing or
                // stale folder stops the run here; the stopwatch is reset so the next attempt does
                // not inherit this aborted start.
                if (!Directory.Exists(CaptureScratchDir))
                {
                    MessageBox.Show("Temporary / Scratch location does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    stopwatch.Reset();
                    return;
                }

                // The combo text maps to a WIMGAPI compression type, e.g. "Fast" selects Xpress
                // and "Max" selects Lzx; any other text leaves CompressionType at its previous
                // value.
                if (Operators.ConditionalCompareObjectEqual(cbCompressionType.SelectedItem, "None", false))
                {
                    CompressionType = WimCompressionType.None;
                }

                if (Operators.ConditionalCompareObjectEqual(cbCompressionType.SelectedItem, "Fast", false))
                {
                    CompressionType = WimCompressionType.Xpress;
                }

                if (Operators.ConditionalCompareObjectEqual(cbCompressionType.SelectedItem, "Max", false))
                {
                    CompressionType = WimCompressionType.Lzx;
                }

                Append_tb(tbCapture, "Compression Type: " + cbCompressionType.SelectedItem);
                // Image verification and file integrity checking are separate flags: the first
                // goes to CaptureImage, the second to CreateFile.
                if (chkboxVerifyImage_Capture.Checked)
                {
                    CaptureImageOptions = WimCaptureImageOptions.Verify;
                    Append_tb(tbCapture, "Verify: On");
                }
                else
                {
                    CaptureImageOptions = WimCaptureImageOptions.None;
                    Append_tb(tbCapture, "Verify: Off");
                }

                if (chkboxCheckIntegrity_Capture.Checked)
                {
                    CreateFileOptions = WimCreateFileOptions.Verify;
                    Append_tb(tbCapture, "Check Integity: On");
                }
                else
                {
                    CreateFileOptions = WimCreateFileOptions.None;
                    Append_tb(tbCapture, "Check Integrity: Off");
                }

                if (chkboxEnableLogging_Capture.Checked)
                {
                    Append_tb(tbCapture, "Logging: Enabled");
                }
                else
                {
                    Append_tb(tbCapture, "Logging: Disabled");
                }

                Append_tb(tbCapture, "");
                // The exclusion file is read from the process's working directory, one substring
                // per line; the callback tests every processed path against these entries.
                if (chkboxUseExclusionList_Capture.Checked)
                {
                    FileExclusions = new List<string>();
                    try
                    {
                        using (var sr = new StreamReader("File_Exclusions.ini"))
                        {
                            while (!(sr.EndOfStream == true))
                                FileExclusions.Add(sr.ReadLine());
                        }
                    }
                    catch (Exception ex)
                    {
                        Append_tb(tbDebug, "btnCaptureImage - load exclusions");
                        Append_tb(tbDebug, ex.Message);
                        Append_tb(tbCapture, "Exclusion list not loaded: " + ex.Message);
                    }
                }

                // Name and description are copied to fields here, on the UI thread, because the
                // worker reads them when it writes the image metadata.
                imagename = tbImageName.Text;
                imagedescription = tbImageDescription.Text;
                lblEstimatedTimeRemaining.Visible = true;
                lblEstimatedTimeRemaining_Title.Visible = true;
                // The capture button stays disabled while the task runs so a second capture cannot
                // start and share the same fields and stopwatch.
                btnCaptureImage.Enabled = false;
                btnCancelCapture.Enabled = true;
                try
                {
                    // The capture runs on a pool thread so the form stays responsive; only
                    // exceptions that escape CaptureImage's own handling reach the catch below.
                    await Task.Run(() =>
                    {
                        // run on some other thread...
                        CaptureImage();
                    });
                }
                catch (Exception ex)
                {
                    // This path covers failures outside CaptureImage's inner try, such as
                    // CreateFile failing to open the destination.
                    Update_label(lblStatus, "Idle");
                    Append_tb(tbCapture, "Operation failed:" + "\r\n" + ex.Message + "\r\n\r\n");
                    FailedFlag = true;
                }
                btnCaptureImage.Enabled = true;
                btnCancelCapture.Enabled = false;
                lblEstimatedTimeRemaining.Visible = false;
                lblEstimatedTimeRemaining_Title.Visible = false;
                stopwatch.Stop();
                // Elapsed time is printed only for a run that was neither cancelled nor failed,
                // e.g. 1:05:30 shows "1 hours 5 minutes 30 seconds"; the Hours part leaves out
                // whole days.
                if (!AbortFlag & !FailedFlag)
                {
                    Append_tb(tbCapture, "Completed: " + Conversions.ToString(stopwatch.Elapsed.Hours) + " hours " + Conversions.ToString(stopwatch.Elapsed.Minutes) + " minutes " + Conversions.ToString(stopwatch.Elapsed.Seconds) + " seconds ");
                }

                // Reset zeroes the shared stopwatch so the next capture or apply starts its
                // estimate from nothing.
                stopwatch.Reset();
            }
            else
            {
                MessageBox.Show("No source/destination paths selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the background task; the WIM handle and the image handle are both disposed by
        /// their using blocks after the callback has been unregistered in the finally.
        /// </summary>
        private void CaptureImage()
        {
            Update_label(lblStatus, "Capturing image");
            WimCreationDisposition capturemode;
            // Unchecked, CreateAlways replaces any existing file at the destination; checked,
            // OpenAlways opens the existing WIM, or creates it if absent, and adds this capture as
            // another image.
            if (chkboxAppendExistingImage.Checked == false)
            {
                capturemode = WimCreationDisposition.CreateAlways;
            }
            else
            {
                capturemode = WimCreationDisposition.OpenAlways;
            }

            using (var handle = WimgApi.CreateFile(CaptureDestination, WimFileAccess.Write, capturemode, CreateFileOptions, CompressionType))
            {
                // WIMGAPI stages temporary data in the scratch folder that btnCaptureImage_Click
                // has already checked exists.
                WimgApi.SetTemporaryPath(handle, CaptureScratchDir);
                // Registering the callback on this handle routes every progress, process, warning
                // and error message through MyCallbackMethod, which is also how exclusions and
                // cancellation take effect.
                WimgApi.RegisterMessageCallback(handle, MyCallbackMethod);
                if (chkboxEnableLogging_Capture.Checked)
                {
                    // The log is written next to the executable and must be unregistered with the
                    // same path in the finally below.
                    WimgApi.RegisterLogFile(Application.StartupPath + @"\wimgapi.log");
                }

                try
                {
                    // The image handle returned by the capture stays open only long enough to
                    // attach its metadata.
                    using (var hCapturedImage = WimgApi.CaptureImage(handle, CaptureSource, CaptureImageOptions))
                    {
                        var imageInfo = new XmlDocument();
                        var root = imageInfo.CreateDocumentFragment();
                        // OSName, OSVersions (four entries, indices 0 to 3) and OSLanguage are
                        // inserted as they are, while the user-typed name and description pass
                        // through SecurityElement.Escape so characters such as & and < do not
                        // break the XML.
                        root.InnerXml = "<IMAGE INDEX=\"1\">\r\n" + "                                   <WINDOWS>\r\n" + "                                   <PRODUCTNAME>" + OSName + "</PRODUCTNAME>\r\n" + "                                   <VERSION><MAJOR>" + OSVersions[0] + "</MAJOR><MINOR>" + OSVersions[1] + "</MINOR><BUILD>" + OSVersions[2] + "</BUILD><SPBUILD>" + OSVersions[3] + "</SPBUILD></VERSION>\r\n" + "                                   <LANGUAGES><LANGUAGE>" + OSLanguage + "</LANGUAGE><DEFAULT>" + OSLanguage + "</DEFAULT></LANGUAGES>\r\n" + "                                   </WINDOWS>\r\n" + "                                   <NAME>" + System.Security.SecurityElement.Escape(imagename) + "</NAME>\r\n" + "                                   <DESCRIPTION>" + System.Security.SecurityElement.Escape(imagedescription) + "</DESCRIPTION>\r\n" + "                                   </IMAGE>";
                        imageInfo.AppendChild(root);
                        WimgApi.SetImageInformation(hCapturedImage, imageInfo);
                    }
                }

                catch (Exception ex)
                {
                    // A cancel requested by returning Abort from the callback is recognised by
                    // this message text; it resets the progress display without setting
                    // FailedFlag, so no completion time is printed.
                    if (ex.Message.Contains("The request was aborted"))
                    {
                        Update_label(lblStatus, "Idle");
                        Update_label(lblEstimatedTimeRemaining, "-");
                        Update_label(lblProcessing, "-");
                        Append_tb(tbCapture, "Operation cancelled:" + '\r' + '\n' + ex.Message + '\r' + '\n' + '\r' + '\n');
                        Update_label(lblProgressBar1, "");
                        Update_progressbar(ProgressBar1, 0);
                    }
                    else
                    {
                        // Any other error also resets the display and sets FailedFlag, which
                        // suppresses the "Completed" line.
                        Update_label(lblStatus, "Idle");
                        Update_label(lblEstimatedTimeRemaining, "-");
                        Update_label(lblProcessing, "-");
                        Append_tb(tbCapture, "Operation failed:" + '\r' + '\n' + ex.Message + '\r' + '\n' + '\r' + '\n');
                        Update_label(lblProgressBar1, "");
                        Update_progressbar(ProgressBar1, 0);
                        FailedFlag = true;
                    }

                }

                finally
                {
                    // Unregistering in finally runs on success, cancel and failure alike, so the
                    // callback does not outlive this handle.
                    WimgApi.UnregisterMessageCallback(handle, MyCallbackMethod);
                    if (chkboxEnableLogging_Capture.Checked)
                    {
                        WimgApi.UnregisterLogFile(Application.StartupPath + @"\wimgapi.log");
                    }
                }
            }

            // The status labels are reset again after the handle is closed, for both the
            // successful and the handled-error path.
            Update_label(lblStatus, "Idle");
            Update_label(lblEstimatedTimeRemaining, "-");
            Update_label(lblProcessing, "-");
        }

        private void btnCancelCreate_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the capture stops at the next Process message, when
            // MyCallbackMethod sees it and returns Abort.
            AbortFlag = true;
        }

        private void btnEditExclusionList_Click(object sender, EventArgs e)
        {
            var frm = new ExclusionListDialog();
            // The dialog is modal and owned by this form; the capture only reads the list file
            // again the next time a run starts.
            frm.ShowDialog(this);
        }

        private void chkboxUseExclusionList_Capture_CheckedChanged(object sender, EventArgs e)
        {
            // The edit button is enabled for both Checked and Indeterminate states, not only for
            // Checked.
            btnEditExclusionList.Enabled = chkboxUseExclusionList_Capture.CheckState != CheckState.Unchecked;
        }

        // Apply image

        private void btnSelectImage_Apply_Click(object sender, EventArgs e)
        {
            // The previous image's index list and details are cleared before the dialog, so
            // cancelling leaves both empty.
            cbImageIndexApply.Items.Clear();
            tbApplySourceInformation.Clear();
            var selectImageDialog = new OpenFileDialog();
            selectImageDialog.Filter = "WIM|*.wim";
            selectImageDialog.Title = "Select an Image File";
            var result = selectImageDialog.ShowDialog();
            if (result != DialogResult.OK)
                return;
            tbApplySource.Text = selectImageDialog.FileName;
            try
            {
                // The product name, version and type are read from the first entry only, so a file
                // with no images throws and ends up in the catch below.
                var info = DismApi.GetImageInfo(selectImageDialog.FileName);
                Append_tb(tbApplySourceInformation, "Product Name: " + info[0].ProductName);
                Append_tb(tbApplySourceInformation, "Product Version: " + info[0].ProductVersion.ToString());
                Append_tb(tbApplySourceInformation, "");
                if (info[0].ImageType == DismImageType.Wim)
                {
                    Append_tb(tbApplySourceInformation, "Image Type: WIM");
                }

                if (info[0].ImageType == DismImageType.Vhd)
                {
                    Append_tb(tbApplySourceInformation, "Image Type: VHD");
                }

                Append_tb(tbApplySourceInformation, "");
                // One block per image follows, each indented by five spaces.
                Append_tb(tbApplySourceInformation, "Image Count: " + Conversions.ToString(info.Count));
                Append_tb(tbApplySourceInformation, "");
                foreach (DismImageInfo image in info)
                {
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image: " + Conversions.ToString(image.ImageIndex));
                    Append_tb(tbApplySourceInformation, "");
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Name: " + image.ImageName);
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Description: " + image.ImageDescription);
                    // ImageSize is an unsigned value; the checked cast throws an overflow
                    // exception for a size above long.MaxValue, which the catch below reports.
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Size: " + ShowTotalFileSize(checked((long)image.ImageSize)));
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Installation Type: " + image.InstallationType);
                    // The default language can be absent, so the line is skipped rather than
                    // dereferencing null.
                    if (image.DefaultLanguage != null)
                    {
                        Append_tb(tbApplySourceInformation, Strings.Space(5) + "Default Language: " + image.DefaultLanguage.DisplayName);
                    }

                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Architecture: " + image.Architecture.ToString());
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Created: " + Conversions.ToString(image.CustomizedInfo.CreatedTime));
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Modified: " + Conversions.ToString(image.CustomizedInfo.ModifiedTime));
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Files: " + Conversions.ToString(image.CustomizedInfo.FileCount));
                    Append_tb(tbApplySourceInformation, Strings.Space(5) + "Directories: " + Conversions.ToString(image.CustomizedInfo.DirectoryCount));
                    // Bootable has three states; each gets its own line text.
                    if (image.Bootable == DismImageBootable.Yes)
                    {
                        Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Bootable: YES");
                    }

                    if (image.Bootable == DismImageBootable.No)
                    {
                        Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Bootable: NO");
                    }

                    if (image.Bootable == DismImageBootable.Unknown)
                    {
                        Append_tb(tbApplySourceInformation, Strings.Space(5) + "Image Bootable: Unknown");
                    }

                    Append_tb(tbApplySourceInformation, "");
                    // SelectedIndex is reset to 0 after every add, so once the loop ends the first
                    // image in the file is selected.
                    cbImageIndexApply.Items.Add(image.ImageIndex);
                    cbImageIndexApply.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // The source path has already been written to the text box, so after an error the
                // path stays shown with an empty index list.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Append_tb(tbDebug, "btnSelectImage_Apply");
                Append_tb(tbDebug, ex.Message);
            }
        }

        private void tbApplySource_DoubleClick(object sender, EventArgs e)
        {
            btnSelectImage_Apply.PerformClick();
        }

        private void BtnSelectDestination_Apply_Click(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            // Unlike the capture source dialog, this one leaves the new-folder button enabled.
            fbd.Description = "Choose drive (or folder) you wish to apply image to";
            var result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                tbApplyDestination.Text = fbd.SelectedPath;
            }
        }

        private void tbApplyDestination_DoubleClick(object sender, EventArgs e)
        {
            btnSelectDestination_Apply.PerformClick();
        }

        private async void btnApply_Click(object sender, EventArgs e)
        {
            // As with capture, both paths must be non-empty before flags, log box or stopwatch are
            // touched.
            if (Operators.CompareString(tbApplyDestination.Text, "", false) != 0 & Operators.CompareString(tbApplySource.Text, "", false) != 0)
            {
                tbApply.Clear();
                AbortFlag = false;
                FailedFlag = false;
                stopwatch.Start();
                if (Operators.CompareString(tbApplySource.Text, "", false) != 0)
                {
                    ApplySource = tbApplySource.Text;
                    Append_tb(tbApply, "Source: " + ApplySource);
                }

                if (Operators.CompareString(tbApplyDestination.Text, "", false) != 0)
                {
                    ApplyDestination = tbApplyDestination.Text;
                    Append_tb(tbApply, "Destination: " + ApplyDestination);
                }

                // The selected combo item is the image index that DISM reported; ApplyImage passes
                // it straight to LoadImage.
                ApplyImageIndex = Conversions.ToInteger(cbImageIndexApply.SelectedItem);
                Append_tb(tbApply, "Image Index: " + Conversions.ToString(ApplyImageIndex));
                if (chkboxVerifyImage_Apply.Checked)
                {
                    ApplyImageOptions = WimApplyImageOptions.Verify;
                    Append_tb(tbApply, "Verify: On");
                }
                else
                {
                    ApplyImageOptions = WimApplyImageOptions.None;
                    Append_tb(tbApply, "Verify: Off");
                }

                if (chkboxCheckIntegrity_Apply.Checked)
                {
                    // Integrity checking here applies when the source WIM is opened, not when
                    // files are written.
                    ApplyFileOptions = WimCreateFileOptions.Verify;
                    Append_tb(tbApply, "Check Integity: On");
                }
                else
                {
                    ApplyFileOptions = WimCreateFileOptions.None;
                    Append_tb(tbApply, "Check Integrity: Off");
                }

                if (chkboxEnableLogging_Apply.Checked)
                {
                    Append_tb(tbApply, "Logging: Enabled");
                }
                else
                {
                    Append_tb(tbApply, "Logging: Disabled");
                }

                Append_tb(tbApply, "");
                lblEstimatedTimeRemaining.Visible = true;
                lblEstimatedTimeRemaining_Title.Visible = true;
                // Disabling Apply and enabling Cancel Apply for the run mirrors the capture path;
                // the callback tests btnCancelCapture.Enabled, not this button, to tell a capture
                // from an apply.
                btnApply.Enabled = false;
                btnCancelApply.Enabled = true;
                try
                {
                    // ApplyImage runs on a pool thread; failures outside its inner try, such as
                    // the file failing to open or the index failing to load, arrive in the catch
                    // below.
                    await Task.Run(() =>
                   {
                       // run on some other thread...
                       ApplyImage();
                   });
                }
                catch (Exception ex)
                {
                    Update_label(lblStatus, "Idle");
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    FailedFlag = true;
                }
                btnApply.Enabled = true;
                btnCancelApply.Enabled = false;
                lblEstimatedTimeRemaining.Visible = false;
                lblEstimatedTimeRemaining_Title.Visible = false;
                stopwatch.Stop();
                // As for capture, the elapsed time is printed only when the run was neither
                // cancelled nor failed.
                if (!AbortFlag & !FailedFlag)
                {
                    Append_tb(tbApply, "Completed: " + Conversions.ToString(stopwatch.Elapsed.Hours) + " hours " + Conversions.ToString(stopwatch.Elapsed.Minutes) + " minutes " + Conversions.ToString(stopwatch.Elapsed.Seconds) + " seconds ");
                }

                stopwatch.Reset();
            }
            else
            {
                MessageBox.Show("No source/destination paths selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the background task; the source handle and the loaded image are disposed by
        /// their using blocks, innermost first.
        /// </summary>
        private void ApplyImage()
        {
            Update_label(lblStatus, "Applying image");
            // The source is opened read-only and must already exist.
            using (var source = WimgApi.CreateFile(ApplySource, WimFileAccess.Read, WimCreationDisposition.OpenExisting, ApplyFileOptions, WimCompressionType.None))
            {
                // Apply stages temporary data in the user's TEMP folder rather than the capture
                // scratch folder.
                WimgApi.SetTemporaryPath(source, Environment.GetEnvironmentVariable("TEMP"));
                WimgApi.RegisterMessageCallback(source, MyCallbackMethod);
                if (chkboxEnableLogging_Apply.Checked)
                {
                    WimgApi.RegisterLogFile(Application.StartupPath + @"\wimgapi.log");
                }

                // The index is the value chosen in cbImageIndexApply, taken from the file's own
                // image list.
                using (var image = WimgApi.LoadImage(source, ApplyImageIndex))
                {
                    try
                    {
                        WimgApi.ApplyImage(image, ApplyDestination, ApplyImageOptions);
                    }
                    catch (OperationCanceledException)
                    {
                        Update_label(lblStatus, "Idle");
                        Update_tb(tbApply, "Operation cancelled");
                        // For a removable destination the note is written and the Windows Safely
                        // Remove Hardware dialog is opened through RunDll32 and hotplug.dll.
                        if (GetDrivetype(ApplyDestination) == DriveType.Removable)
                        {
                            Update_tb(tbApply, "N.B. If writing to an external drive connected via USB then please unplug it and plug it back in before using again");
                            var startInfo = new ProcessStartInfo();
                            startInfo.FileName = "RunDll32.exe";
                            startInfo.Arguments = "shell32.dll,Control_RunDLL hotplug.dll";
                            Process.Start(startInfo);
                        }

                        Update_label(lblProgressBar1, "");
                        Update_progressbar(ProgressBar1, 0);
                        Update_label(lblEstimatedTimeRemaining, "-");
                        Update_label(lblProcessing, "-");
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is shown in a message box and sets FailedFlag, so
                        // btnApply_Click prints no completion line.
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Append_tb(tbDebug, "ApplyImage");
                        Append_tb(tbDebug, ex.Message);
                        FailedFlag = true;
                    }

                    finally
                    {
                        // Unregistration happens inside the image's using block, before both
                        // handles are disposed.
                        WimgApi.UnregisterMessageCallback(source, MyCallbackMethod);
                        if (chkboxEnableLogging_Apply.Checked)
                        {
                            WimgApi.UnregisterLogFile(Application.StartupPath + @"\wimgapi.log");
                        }
                    }
                }
            }

            Update_label(lblStatus, "Idle");
            Update_label(lblEstimatedTimeRemaining, "-");
            Update_label(lblProcessing, "-");
        }

        private void btnCancelApply_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the apply stops at the next Process message, when the callback
            // returns Abort.
            AbortFlag = true;
        }

        /// <summary>
        /// Called by WIMGAPI on its worker thread, so every control update goes through Invoke,
        /// which blocks the operation until the UI thread has run the update; the return value
        /// tells WIMGAPI to continue, skip a file or abort.
        /// </summary>
        private WimMessageResult MyCallbackMethod(WimMessageType messageType, object message, object userData)
        {
            switch (messageType)
            {
                case WimMessageType.Progress:
                    {
                        // Each case casts the message object to the type that matches its
                        // messageType.
                        var progressMessage = (WimMessageProgress)message;
                        Console.WriteLine("Progress: {0}", progressMessage.PercentComplete);
                        Invoke((MethodInvoker)delegate
                        {
                            ProgressBar1.Value = Convert.ToInt32(progressMessage.PercentComplete);
                        });
                        Invoke((MethodInvoker)delegate
                        {
                            lblProgressBar1.Text = Conversions.ToString(progressMessage.PercentComplete) + "%";
                        });
                        // With 25 percent done after half an hour the rate is 50 percent per hour,
                        // so the 75 percent left gives 1.5 hours, shown as 01:30:00.
                        Invoke((MethodInvoker)delegate
                        {
                            // Hours left at the rate so far; none known before the first percent
                            lblEstimatedTimeRemaining.Text = progressMessage.PercentComplete == 0 ? "-" : TimeSpan.FromHours((100.0d - progressMessage.PercentComplete) / (progressMessage.PercentComplete / stopwatch.Elapsed.TotalHours)).ToString("c");
                        });
                        break;
                    }

                case WimMessageType.Warning:
                    {
                        // Warnings are logged and the operation continues with Success.
                        var warningMessage = (WimMessageWarning)message;
                        Console.WriteLine("Warning: {0} ({1})", warningMessage.Path, warningMessage.Win32ErrorCode);
                        Append_tb(tbCapture, "Warning: " + warningMessage.Path + " - " + Conversions.ToString(warningMessage.Win32ErrorCode));
                        break;
                    }

                case WimMessageType.Error:
                    {
                        var errorMessage = (WimMessageError)message;
                        Console.WriteLine("Error: {0} ({1})", errorMessage.Path, errorMessage.Win32ErrorCode);
                        Append_tb(tbCapture, "Error: " + errorMessage.Path + " - " + Conversions.ToString(errorMessage.Win32ErrorCode));
                        // The comparison is binary and case-sensitive, so only these exact
                        // spellings of the two paths are skipped.
                        if (Operators.CompareString(errorMessage.Path, @"C:\hiberfil.sys", false) == 0 | Operators.CompareString(errorMessage.Path, @"C:\PageFile.sys", false) == 0)
                        {
                            Console.WriteLine("Skipped: {0} ({1})", errorMessage.Path, errorMessage.Win32ErrorCode);
                            Append_tb(tbCapture, "Skipped: " + errorMessage.Path + " - " + Conversions.ToString(errorMessage.Win32ErrorCode));
                            return WimMessageResult.Skip;
                        }

                        // Files failing with either of these two Win32 error codes are skipped
                        // instead of ending the run; any other error falls through to Success.
                        if (errorMessage.Win32ErrorCode == 32 | errorMessage.Win32ErrorCode == 5)
                        {
                            Console.WriteLine("Skipped: {0} ({1})", errorMessage.Path, errorMessage.Win32ErrorCode);
                            Append_tb(tbCapture, "Skipped: " + errorMessage.Path + " - " + Conversions.ToString(errorMessage.Win32ErrorCode));
                            return WimMessageResult.Skip;
                        }

                        break;
                    }

                case WimMessageType.Process:
                    {
                        // The path shown is cut to 100 characters by ReturnShortString, then
                        // percent-escapes are decoded for display.
                        var processMessage = (WimMessageProcess)message;
                        Invoke((MethodInvoker)(() => lblProcessing.Text = Uri.UnescapeDataString(ReturnShortString(Conversions.ToString(processMessage.Path), 100))));
                        // The exclusion list is for a capture (Cancel Capture is enabled while one runs), not for an apply or export
                        if (chkboxUseExclusionList_Capture.Checked & btnCancelCapture.Enabled)
                        {
                            // Matching is a case-insensitive substring test, e.g. the entry
                            // "\temp\" excludes "C:\Windows\Temp\a.txt"; any match clears Process
                            // so the file is left out.
                            foreach (string entry in FileExclusions)
                            {
                                if (processMessage.Path.ToLower().Contains(entry.ToLower()))
                                    processMessage.Process = false;
                            }
                        }
                        // AbortFlag is polled here on each processed file, so a cancel takes
                        // effect at the next Process message rather than at once.
                        if (AbortFlag)
                        {
                            return WimMessageResult.Abort;
                        }

                        break;
                    }
            }

            return WimMessageResult.Success;
        }

        /// <summary>
        /// Maximum is set before Value on each report so the value never falls outside the bar's
        /// range; e.g. 30 of 120 sets the bar to 30 and shows "25%".
        /// </summary>
        private void DismProgressHandler(DismProgress progress)
        {
            Invoke((MethodInvoker)delegate
            {
                ProgressBar1.Maximum = progress.Total;
                ProgressBar1.Value = progress.Current;
                lblProgressBar1.Text = Conversions.ToString(progress.Current / (double)progress.Total * 100D) + "%";
            });
            Console.WriteLine("Current \\ Total: {0}\\{1}", progress.Current, progress.Total);
        }

        // Generic

        private async void BtnListVolume_Click(object sender, EventArgs e)
        {
            // The drive-letter mapping and removable-only options are enabled only for the volume
            // view.
            chkboxMapDriveLetterToDiskNumber.Enabled = true;
            chkboxRemovableOnly.Enabled = true;

            // The field is set before the task starts, and its current value is passed to
            // RefreshDiskPartListView on the pool thread so the form stays responsive while the
            // list loads.
            _MediaTypeToShow = MediaTypeToShow.VOLUME;
            await Task.Run(() =>
            {
                // run on some other thread...
                RefreshDiskPartListView(_MediaTypeToShow);
            });
        }

        /// <summary>
        /// The disk view disables both volume-only options and refreshes the list the same way, off
        /// the UI thread.
        /// </summary>
        private async void BtnListDisk_Click(object sender, EventArgs e)
        {
            chkboxMapDriveLetterToDiskNumber.Enabled = false;
            chkboxRemovableOnly.Enabled = false;
            _MediaTypeToShow = MediaTypeToShow.DISK;
            await Task.Run(() =>
               {
                   // run on some other thread...
                   RefreshDiskPartListView(_MediaTypeToShow);
               });
        }
    }
}
