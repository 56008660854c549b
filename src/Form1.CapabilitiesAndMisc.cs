/*
 * Drives the capability, image-information, health, mount and WIM-split pages of the form through
 * the DISM and WIMGAPI wrappers. Click handlers read a selection or ask for a path with a dialog
 * and disable their page's buttons. They run the long DISM call on a worker method through
 * Task.Run, then restore the buttons and set the status label back to Idle. Methods that open a
 * DISM session pick online or offline from CapabilitiesCurrentlyShownPath or the chosen folder,
 * and close any session they opened in a finally block. Output goes to tbMisc, and failures are
 * written to tbDebug as the method name followed by the message; the split page keeps the chosen
 * file and part size in form fields shared by its three handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Dism;
using Microsoft.Wim;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Removes one capability from the image that the capability list currently shows. The
        /// buttons are disabled through Invoke so the method can run on a worker thread, as
        /// AddCapability does under Task.Run.
        /// </summary>
        public void RemoveCapability(string CapabilityToRemove)
        {
            // Kept null until a session opens, so the finally block only closes a session that was
            // actually created.
            DismSession DismSession = null;
            // Marquee style shows indeterminate progress while DISM works, and the label is
            // cleared so it does not keep text from a previous operation.
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            try
            {
                // CompareString with false does a case-sensitive comparison and returns 0 on
                // equality, so only the exact string "ONLINE" selects the running system; any
                // other value, "online" included, is opened as an offline image path.
                if ((Operators.CompareString(CapabilitiesCurrentlyShownPath, "ONLINE", false) != 0))
                {
                    DismSession = DismApi.OpenOfflineSession(CapabilitiesCurrentlyShownPath);
                }
                else
                {
                    DismSession = DismApi.OpenOnlineSession();
                }

                // DismCallbackDelegate is passed as DISM's progress callback for the removal.
                DismApi.RemoveCapability(DismSession, CapabilityToRemove, DismCallbackDelegate);
            }
            catch (DismRebootRequiredException ex)
            {
                // A reboot-required result is reported as a warning rather than an error. The flag
                // and the disabled buttons keep the capability page locked, and
                // btnAddCapability_Click reads the flag so it does not re-enable them.
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CapabilitiesRebootRequired = true;
                // Each button change goes through Invoke because this catch can run on a worker
                // thread.
                Invoke(new MethodInvoker(() => btnGetCapabilities.Enabled = false));
                Invoke(new MethodInvoker(() => btnGetCapabilitiesOnline.Enabled = false));
                Invoke(new MethodInvoker(() => btnRemoveCapability.Enabled = false));
                Invoke(new MethodInvoker(() => btnAddCapability.Enabled = false));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The method name is logged first so the tbDebug entry shows where the message
                // came from.
                Append_tb(tbDebug, "RemoveCapability");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (DismSession != null) DismApi.CloseSession(DismSession);
            }

            // Reached after success and after either catch, so the bar always returns to Blocks
            // style.
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Adds the first selected capability on a worker thread, keeping all four capability
        /// buttons disabled meanwhile so a second operation cannot start against the same image.
        /// Nothing happens when no row is selected.
        /// </summary>
        private async void btnAddCapability_Click(object sender, EventArgs e)
        {
            if ((lvwCapabilities.SelectedItems.Count != 0))
            {
                btnGetCapabilities.Enabled = false;
                btnGetCapabilitiesOnline.Enabled = false;
                btnAddCapability.Enabled = false;
                btnRemoveCapability.Enabled = false;
                // The first column of the row holds the capability name passed to DISM.
                string AddCapabilityName = lvwCapabilities.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Adding Capability: " + AddCapabilityName);
                // Awaiting Task.Run keeps the form responsive; execution resumes on the UI thread,
                // so the button assignments after it need no Invoke.
                await Task.Run(() => AddCapability(AddCapabilityName));
                Update_label(lblStatus, "Idle");
                // After a reboot-required result the buttons stay disabled and the list is not
                // refreshed.
                if (CapabilitiesRebootRequired) return;
                btnGetCapabilities.Enabled = true;
                btnGetCapabilitiesOnline.Enabled = true;
                btnAddCapability.Enabled = true;
                btnRemoveCapability.Enabled = true;
                // Mark Added Capabilities As Installed
                try
                {
                    // The same ONLINE test used by AddCapability picks which listing method
                    // refills the cleared list.
                    lvwCapabilities.Items.Clear();
                    if (Operators.CompareString(CapabilitiesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListCapabilitiesOnline();
                    else
                        ListCapabilities(CapabilitiesCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnAddCapability");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds one capability to the online system or to the offline image at
        /// CapabilitiesCurrentlyShownPath, with the same session choice, progress display and error
        /// handling as RemoveCapability.
        /// </summary>
        public void AddCapability(string CapabilityToAdd)
        {
            DismSession DismSession = null;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            try
            {
                if ((Operators.CompareString(CapabilitiesCurrentlyShownPath, "ONLINE", false) != 0))
                {
                    DismSession = DismApi.OpenOfflineSession(CapabilitiesCurrentlyShownPath);
                }
                else
                {
                    DismSession = DismApi.OpenOnlineSession();
                }

                // limitAccess false and a null source list leave DISM to use its own default
                // sources for the capability files.
                DismApi.AddCapability(DismSession, CapabilityToAdd, false, null, DismCallbackDelegate);
            }
            catch (DismRebootRequiredException ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Sets the flag that btnAddCapability_Click reads after its await to decide
                // whether to restore the buttons.
                CapabilitiesRebootRequired = true;
                Invoke(new MethodInvoker(() => btnGetCapabilities.Enabled = false));
                Invoke(new MethodInvoker(() => btnGetCapabilitiesOnline.Enabled = false));
                Invoke(new MethodInvoker(() => btnRemoveCapability.Enabled = false));
                Invoke(new MethodInvoker(() => btnAddCapability.Enabled = false));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Append_tb(tbDebug, "AddCapability");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (DismSession != null) DismApi.CloseSession(DismSession);
            }

            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Shows a capability's details in a message box. This runs on the UI thread, so the form
        /// does not respond while DISM opens the session and runs the query.
        /// </summary>
        private void lvwCapabilities_DoubleClick(object sender, EventArgs e)
        {
            if ((lvwCapabilities.SelectedItems.Count != 0))
            {
                DismSession DismSession = null;
                try
                {
                    if ((Operators.CompareString(CapabilitiesCurrentlyShownPath, "ONLINE", false) != 0))
                    {
                        DismSession = DismApi.OpenOfflineSession(CapabilitiesCurrentlyShownPath);
                    }
                    else
                    {
                        DismSession = DismApi.OpenOnlineSession();
                    }

                    // The selected row's first column is the capability name looked up here.
                    DismCapabilityInfo capinfo = DismApi.GetCapabilityInfo(DismSession, lvwCapabilities.SelectedItems[0].SubItems[0].Text);
                    // Both sizes are turned into readable text by ShowTotalFileSize, and State is
                    // printed through its enum name.
                    MessageBox.Show("Display Name: " + capinfo.DisplayName + "\r\nName: " + capinfo.Name + "\r\nDescription: " + capinfo.Description + "\r\nDownload Size: " + ShowTotalFileSize(capinfo.DownloadSize) + "\r\nInstall Size: " + ShowTotalFileSize(capinfo.InstallSize) + "\r\nState: " + capinfo.State, "Capability Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Append_tb(tbDebug, "lvwCapabilities_DoubleClick");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    // Closed in finally so a failed lookup does not leave the session open.
                    if (DismSession != null) DismApi.CloseSession(DismSession);
                }
            }
        }

        /// <summary>
        /// Prints into tbMisc the compression type of a chosen WIM or VHD, then the product details
        /// of its first image, then a block of properties for each image. Cancelling the dialog
        /// leaves tbMisc empty.
        /// </summary>
        private void btnGetInfo_Click(object sender, EventArgs e)
        {
            tbMisc.Clear();
            var OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Filter = "Image Files|*.wim;*.vhd|WIM File|*.wim|VHD File|*.vhd";
            OpenFileDialog.Title = "Select WIM OR VHD file you wish to retrieve information from";
            DialogResult OpenFileDialogResult = OpenFileDialog.ShowDialog();
            if (OpenFileDialogResult != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The WIM handle is opened read-only with OpenExisting just to read its
                // attributes; ApplyFileOptions supplies the open flags.
                using (var handle = WimgApi.CreateFile(OpenFileDialog.FileName, WimFileAccess.Read, WimCreationDisposition.OpenExisting, ApplyFileOptions, WimCompressionType.None))
                {
                    var wiminfo = WimgApi.GetAttributes(handle);
                    // Closing here releases the file before DISM reads it below; the using block
                    // still disposes the handle at its end.
                    handle.Close();
                    // Only None, Xpress and Lzx produce a line; any other compression value prints
                    // nothing for this field.
                    switch (wiminfo.CompressionType)
                    {
                        case WimCompressionType.None:
                            {
                                Append_tb(tbMisc, "Compression Type: " + wiminfo.CompressionType.ToString());
                                break;
                            }

                        case WimCompressionType.Xpress:
                            {
                                Append_tb(tbMisc, "Compression Type: " + wiminfo.CompressionType.ToString() + " (Fast)");
                                break;
                            }

                        case WimCompressionType.Lzx:
                            {
                                Append_tb(tbMisc, "Compression Type: " + wiminfo.CompressionType.ToString() + " (Max)");
                                break;
                            }
                    }
                }

                Append_tb(tbMisc, "");
                DismImageInfoCollection images;
                // DISM reads the image list straight from the file, so no mount is needed.
                images = DismApi.GetImageInfo(OpenFileDialog.FileName);
                // Product name, version and image type come from the first entry only, so a file
                // whose images differ shows only that image's values here. An empty collection
                // would throw on this index and be reported by the catch.
                Append_tb(tbMisc, "Product Name: " + images[0].ProductName);
                Append_tb(tbMisc, "Product Version: " + images[0].ProductVersion.ToString());
                Append_tb(tbMisc, "");
                // Two separate checks mean any image type other than WIM or VHD adds no Image Type
                // line.
                if (images[0].ImageType == DismImageType.Wim)
                {
                    Append_tb(tbMisc, "Image Type: WIM");
                }

                if (images[0].ImageType == DismImageType.Vhd)
                {
                    Append_tb(tbMisc, "Image Type: VHD");
                }

                Append_tb(tbMisc, "");
                Append_tb(tbMisc, "Image Count: " + Conversions.ToString(images.Count));
                Append_tb(tbMisc, "");

                foreach (DismImageInfo im in images)
                {
                    // Strings.Space(5) indents each per-image line by five spaces under its Image
                    // heading.
                    Append_tb(tbMisc, Strings.Space(5) + "Image: " + Conversions.ToString(im.ImageIndex));
                    Append_tb(tbMisc, "");
                    Append_tb(tbMisc, Strings.Space(5) + "Image Name: " + im.ImageName);
                    Append_tb(tbMisc, Strings.Space(5) + "Image Description: " + im.ImageDescription);
                    // The size is cast to long in a checked context, so a value that does not fit
                    // throws OverflowException, which the catch below reports.
                    Append_tb(tbMisc, Strings.Space(5) + "Image Size: " + ShowTotalFileSize(checked((long)im.ImageSize)));
                    Append_tb(tbMisc, Strings.Space(5) + "Installation Type: " + im.InstallationType);
                    // DefaultLanguage can be null, in which case the line is skipped rather than
                    // dereferencing it.
                    if (im.DefaultLanguage is object)
                    {
                        Append_tb(tbMisc, Strings.Space(5) + "Default Language: " + im.DefaultLanguage.DisplayName);
                    }

                    Append_tb(tbMisc, Strings.Space(5) + "Architecture: " + im.Architecture.ToString());
                    Append_tb(tbMisc, Strings.Space(5) + "Created: " + Conversions.ToString(im.CustomizedInfo.CreatedTime));
                    Append_tb(tbMisc, Strings.Space(5) + "Modified: " + Conversions.ToString(im.CustomizedInfo.ModifiedTime));
                    Append_tb(tbMisc, Strings.Space(5) + "Files: " + Conversions.ToString(im.CustomizedInfo.FileCount));
                    Append_tb(tbMisc, Strings.Space(5) + "Directories: " + Conversions.ToString(im.CustomizedInfo.DirectoryCount));
                    // Each of the three bootable values gets its own line.
                    if (im.Bootable == DismImageBootable.Yes)
                    {
                        Append_tb(tbMisc, Strings.Space(5) + "Image Bootable: YES");
                    }

                    if (im.Bootable == DismImageBootable.No)
                    {
                        Append_tb(tbMisc, Strings.Space(5) + "Image Bootable: NO");
                    }

                    if (im.Bootable == DismImageBootable.Unknown)
                    {
                        Append_tb(tbMisc, Strings.Space(5) + "Image Bootable: Unknown");
                    }

                    Append_tb(tbMisc, "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Append_tb(tbDebug, "btnGetInfo");
                Append_tb(tbDebug, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the name and description of a chosen WIM with text typed into two input boxes,
        /// by writing an XML image-information block through WIMGAPI.
        /// </summary>
        private void btnSetInfo_Click(object sender, EventArgs e)
        {
            tbMisc.Clear();
            var OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Filter = "WIM|*.wim";
            OpenFileDialog.Title = "Select WIM file you wish to change information for";
            DialogResult OpenFileDialogResult = OpenFileDialog.ShowDialog();
            if (OpenFileDialogResult == DialogResult.OK)
            {
                string wimname = OpenFileDialog.FileName;
                try
                {
                    // Write access is required because SetImageInformation changes the metadata
                    // stored in the file.
                    using (var wimfile = WimgApi.CreateFile(wimname, WimFileAccess.Write, WimCreationDisposition.OpenExisting, WimCreateFileOptions.None, WimCompressionType.None))
                    {
                        // WIMGAPI is given the folder from the TEMP environment variable for its
                        // scratch files.
                        WimgApi.SetTemporaryPath(wimfile, Environment.GetEnvironmentVariable("TEMP"));
                        // InputBox returns an empty string when cancelled, and that empty string
                        // is still written as the new value.
                        string NewName = Interaction.InputBox("Image Name?");
                        string NewDescription = Interaction.InputBox("Image Description?");
                        var xmldoc = new System.Xml.XmlDocument();
                        var frag = xmldoc.CreateDocumentFragment();
                        // Escape turns characters such as &, < and > into entities, so a name like
                        // "A & B" yields valid XML instead of failing when InnerXml parses the
                        // fragment. The block names INDEX 1 only.
                        frag.InnerXml = @"<WIM>
                                   <IMAGE INDEX=""1"">
                                   <NAME>" + System.Security.SecurityElement.Escape(NewName) + @"</NAME>
                                   <DESCRIPTION>" + System.Security.SecurityElement.Escape(NewDescription) + @"</DESCRIPTION>
                                   </IMAGE>
                               </WIM>";
                        // The fragment's WIM element becomes the document root that
                        // SetImageInformation receives.
                        xmldoc.AppendChild(frag);
                        WimgApi.SetImageInformation(wimfile, xmldoc);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Append_tb(tbDebug, "btnSetInfo");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs a quick health check on an offline image. The three health buttons are disabled
        /// before the folder dialog and re-enabled afterwards, whether or not a folder was chosen.
        /// </summary>
        private async void btnCheckImageHealth_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Checking image health");
            tbMisc.Clear();
            btnCheckImageHealth.Enabled = false;
            btnScanImageHealth.Enabled = false;
            btnRestoreImageHealth.Enabled = false;
            var FolderBrowserDialog = new FolderBrowserDialog();
            FolderBrowserDialog.Description = @"Select mounted image or offline OS path you wish to check

N.B. Select root directory NOT the Windows directory";
            // The dialog starts at the temporary mount folder.
            FolderBrowserDialog.SelectedPath = TempMountPath;
            DialogResult FolderBrowserDialogResult = FolderBrowserDialog.ShowDialog();
            if (FolderBrowserDialogResult == DialogResult.OK)
            {
                // false asks CheckOrScanHealth for a check of already recorded corruption rather
                // than a full scan.
                await Task.Run(() => CheckOrScanHealth(FolderBrowserDialog.SelectedPath, false));
            }

            btnCheckImageHealth.Enabled = true;
            btnScanImageHealth.Enabled = true;
            btnRestoreImageHealth.Enabled = true;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// Same flow as btnCheckImageHealth_Click but passes true, so DISM scans the image for
        /// corruption, which takes longer.
        /// </summary>
        private async void btnScanImageHealth_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Scanning image health");
            tbMisc.Clear();
            btnCheckImageHealth.Enabled = false;
            btnScanImageHealth.Enabled = false;
            btnRestoreImageHealth.Enabled = false;
            var FolderBrowserDialog = new FolderBrowserDialog();
            FolderBrowserDialog.Description = @"Select mounted image or offline OS path you wish to scan

N.B. Select root directory NOT the Windows directory";
            FolderBrowserDialog.SelectedPath = TempMountPath;
            DialogResult FolderBrowserDialogResult = FolderBrowserDialog.ShowDialog();
            if (FolderBrowserDialogResult == DialogResult.OK)
            {
                await Task.Run(() => CheckOrScanHealth(FolderBrowserDialog.SelectedPath, true));
            }

            btnCheckImageHealth.Enabled = true;
            btnScanImageHealth.Enabled = true;
            btnRestoreImageHealth.Enabled = true;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// Runs on a worker thread. It opens an offline session on the chosen root folder and
        /// prints one of three health messages.
        /// </summary>
        private void CheckOrScanHealth(string SelectedPath, bool Scan)
        {
            DismSession DismSession = null;
            try
            {
                if (Scan == true)
                {
                    Append_tb(tbMisc, "Scanning health of " + SelectedPath + "\r\n");
                }
                else
                {
                    Append_tb(tbMisc, "Checking health of " + SelectedPath + "\r\n");
                }

                DismSession = DismApi.OpenOfflineSession(SelectedPath);
                // The Scan flag goes straight through as DISM's scan argument, and progress
                // reports go to DismCallbackDelegate.
                var ImageHealthState = DismApi.CheckImageHealth(DismSession, Scan, DismCallbackDelegate);
                
                // Each state has its own check, so a state outside these three prints no status
                // line.
                if (ImageHealthState == DismImageHealthState.Healthy)
                {
                    Append_tb(tbMisc, "Health Status: The image is not corrupted");
                }

                if (ImageHealthState == DismImageHealthState.NonRepairable)
                {
                    Append_tb(tbMisc, "Health Status: The image is corrupted and cannot be repaired. Discard the image and start again");
                }

                if (ImageHealthState == DismImageHealthState.Repairable)
                {
                    Append_tb(tbMisc, "Health Status: The image is corrupted but can be repaired");
                }
            }
            catch (Exception ex)
            {
                // Every exception, including one raised after a successful open, is reported with
                // this same path message followed by DISM's own text.
                Append_tb(tbMisc, "Path does not appear to contain a mounted image or offline OS");
                Append_tb(tbMisc, ex.Message);
                Append_tb(tbDebug, "CheckOrScanHealth");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (DismSession != null) DismApi.CloseSession(DismSession);
            }
        }

        /// <summary>
        /// Lists every image DISM reports as mounted. This runs synchronously on the UI thread.
        /// </summary>
        private void btnListMounted_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Listing mounted images");
            tbMisc.Clear();
            btnMountImage.Enabled = false;
            btnUnmountImage.Enabled = false;
            btnCleanMountPoints.Enabled = false;
            btnListMounted.Enabled = false;
            var MountedImages = DismApi.GetMountedImages();
            foreach (DismMountedImageInfo mountedimage in MountedImages)
            {
                Append_tb(tbMisc, "Image File Path: " + mountedimage.ImageFilePath);
                Append_tb(tbMisc, "Image Index: " + Conversions.ToString(mountedimage.ImageIndex));
                Append_tb(tbMisc, "Mount Mode: " + mountedimage.MountMode.ToString());
                Append_tb(tbMisc, "Mount Path: " + mountedimage.MountPath);
                Append_tb(tbMisc, "Mount Status: " + mountedimage.MountStatus.ToString());
                Append_tb(tbMisc, "\r\n");
            }

            // Unmount stays disabled when nothing is mounted. With at least one image, both
            // Unmount and Save Changes become available; Save Changes is left as it was when the
            // list is empty.
            if (MountedImages.Count == 0)
            {
                Append_tb(tbMisc, "No images mounted");
            }
            else
            {
                btnUnmountImage.Enabled = true;
                btnSaveChanges.Enabled = true;
            }

            btnMountImage.Enabled = true;
            btnCleanMountPoints.Enabled = true;
            btnListMounted.Enabled = true;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// Asks DISM to clean up mount points synchronously on the UI thread. Unlike
        /// btnListMounted_Click, Unmount is re-enabled at the end, because no mounted-image count
        /// is checked here.
        /// </summary>
        private void btnCleanMountPoints_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Cleaning mount points");
            tbMisc.Clear();
            btnMountImage.Enabled = false;
            btnUnmountImage.Enabled = false;
            btnCleanMountPoints.Enabled = false;
            btnListMounted.Enabled = false;
            Append_tb(tbMisc, "Cleaning mount points");
            DismApi.CleanupMountpoints();
            Append_tb(tbMisc, "Mount points cleaned");
            btnMountImage.Enabled = true;
            btnUnmountImage.Enabled = true;
            btnCleanMountPoints.Enabled = true;
            btnListMounted.Enabled = true;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// Hands the temporary mount folder to Process.Start, or warns when the folder does not
        /// exist.
        /// </summary>
        private void btnOpenMountFolder_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(TempMountPath))
            {
                Process.Start(TempMountPath);
            }
            else
            {
                MessageBox.Show("Temporary mount folder '" + TempMountPath + "' does not exist", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shows DISM's last error text, or a fallback line when it is empty. CompareString treats
        /// a null string as equal to "", so null also reaches the fallback.
        /// </summary>
        private void btnGetLastErrorMessage_Click(object sender, EventArgs e)
        {
            string LastErrorMessage;
            LastErrorMessage = DismApi.GetLastErrorMessage();
            tbMisc.Clear();
            if ((Operators.CompareString(LastErrorMessage, "", false) != 0))
            {
                Append_tb(tbMisc, LastErrorMessage);
            }
            else
            {
                Append_tb(tbMisc, "No last error message to show");
            }
        }

        /// <summary>
        /// Repairs an offline image from a source folder the user picks, or from the system drive
        /// root when the second dialog is cancelled. Unlike the check and scan handlers, tbMisc is
        /// not cleared first, so output is added after earlier text.
        /// </summary>
        private async void btnRestoreImageHealth_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Restoring image health");
            btnCheckImageHealth.Enabled = false;
            btnScanImageHealth.Enabled = false;
            btnRestoreImageHealth.Enabled = false;
            var FolderBrowserDialog = new FolderBrowserDialog();
            FolderBrowserDialog.Description = @"Select mounted image or offline OS path you wish to check

N.B. Select root directory NOT the Windows directory";
            FolderBrowserDialog.SelectedPath = TempMountPath;
            DialogResult FolderBrowserDialogResult = FolderBrowserDialog.ShowDialog();
            if (FolderBrowserDialogResult == DialogResult.OK)
            {
                try
                {
                    var RepairSourceDialog = new FolderBrowserDialog() { Description = @"Select path / location of source files used for repair

Or click cancel to use default locations", ShowNewFolderButton = false };
                    DialogResult RepairSourceDialogResult = RepairSourceDialog.ShowDialog();
                    if (RepairSourceDialogResult == DialogResult.OK)
                    {
                        // The field is rebuilt on each run so source paths from an earlier repair
                        // are not reused.
                        restorehealthsourcepaths = new List<string>();
                        restorehealthsourcepaths.Add(RepairSourceDialog.SelectedPath);
                        // RestoreImageHealth has no catch of its own, so its exceptions travel
                        // through the await into the catch below.
                        await Task.Run(() => RestoreImageHealth(FolderBrowserDialog.SelectedPath, restorehealthsourcepaths));
                    }
                    else
                    {
                        restorehealthsourcepaths = new List<string>();
                        // GetPathRoot of the system directory gives the system drive root; for
                        // example, C:\Windows\system32 becomes C:\.
                        restorehealthsourcepaths.Add(Path.GetPathRoot(Environment.SystemDirectory));
                        await Task.Run(() => RestoreImageHealth(FolderBrowserDialog.SelectedPath, restorehealthsourcepaths));
                    }
                }
                catch (Exception ex)
                {
                    Append_tb(tbMisc, "Path does not appear to contain a mounted image or offline OS");
                    Append_tb(tbMisc, ex.Message);
                    Append_tb(tbDebug, "btnRestoreImageHealth");
                    Append_tb(tbDebug, ex.Message);
                }
            }

            btnRestoreImageHealth.Enabled = true;
            btnScanImageHealth.Enabled = true;
            btnCheckImageHealth.Enabled = true;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// The session is opened before the try, so a failed open throws straight to the caller
        /// with nothing to close. Once it is open, the session is closed even when the repair
        /// throws.
        /// </summary>
        private void RestoreImageHealth(string SelectedPath, List<string> RestorePath)
        {
            DismSession DismSession = DismApi.OpenOfflineSession(SelectedPath);
            try
            {
                Append_tb(tbMisc, "Restoring image health " + SelectedPath);
                // Passing false does not limit DISM to RestorePath; it may also consult Windows
                // Update for repair files.
                DismApi.RestoreImageHealth(DismSession, false, RestorePath, DismCallbackDelegate);
            }
            finally
            {
                DismApi.CloseSession(DismSession);
            }
            // Printed only when the repair returned without an exception.
            Append_tb(tbMisc, "Finished");
        }

        /// <summary>
        /// Picks the WIM to split and records its path and byte size in form fields. It then
        /// computes the part size from the piece count set in NumericUpDown_SplitWIM.
        /// </summary>
        private void btnSplitWIM_SelectFile_Click(object sender, EventArgs e)
        {
            tbMisc.Clear();
            var OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.Filter = "WIM|*.wim";
            OpenFileDialog.Title = "Select WIM you wish to split";
            DialogResult OpenFileDialogResult = OpenFileDialog.ShowDialog();
            if (OpenFileDialogResult == DialogResult.OK)
            {
                FileToSplit = OpenFileDialog.FileName;
                lblSplitWIM_SelectedFile.Text = "WIM Selected: " + FileToSplit;
                // The size is stored as a string and converted back to a number wherever it is
                // used.
                FileToSplitSize = Conversions.ToString(new System.IO.FileInfo(FileToSplit).Length);
                lblSplitWIM_SelectedFileSize.Text = "WIM Size: " + ShowTotalFileSize(Conversions.ToLong(FileToSplitSize));
                // Part size is the file size divided by the piece count, rounded to the nearest
                // byte. For example, 4,000,000,000 bytes in 3 pieces gives 1,333,333,333.33,
                // stored as 1,333,333,333.
                FileSplitSize = checked((long)Math.Round(Conversions.ToDouble(FileToSplitSize) / Convert.ToDouble(NumericUpDown_SplitWIM.Value)));
                lblSplitWIM_SplitSize.Text = "of " + ShowTotalFileSize(FileSplitSize) + " each";
                btnSplitWIM.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes the part size whenever the piece count changes, using the size stored by the
        /// file picker.
        /// </summary>
        private void NumericUpDown_SplitWIM_ValueChanged(object sender, EventArgs e)
        {
            FileSplitSize = checked((long)Math.Round(Conversions.ToDouble(FileToSplitSize) / Convert.ToDouble(NumericUpDown_SplitWIM.Value)));
            lblSplitWIM_SplitSize.Text = "of " + ShowTotalFileSize(FileSplitSize) + " each";
        }

        /// <summary>
        /// Splits the selected WIM into parts of FileSplitSize bytes inside a sibling folder named
        /// after the file. It then clears the split page's state, so a new file must be picked
        /// before the next split.
        /// </summary>
        private void btnSplitWIM_Click(object sender, EventArgs e)
        {
            Update_label(lblStatus, "Splitting WIM");
            btnSplitWIM.Enabled = false;
            btnSplitWIM_SelectFile.Enabled = false;
            // Read access is enough because SplitFile writes the parts to new files.
            using (var handle = WimgApi.CreateFile(FileToSplit, WimFileAccess.Read, WimCreationDisposition.OpenExisting, WimCreateFileOptions.None, WimCompressionType.None))
            {
                WimgApi.SetTemporaryPath(handle, Environment.GetEnvironmentVariable("TEMP"));
                try
                {
                    string FileToSplitDirectory = Path.GetDirectoryName(FileToSplit);
                    // For D:\images\install.wim the output folder is D:\images\install-split.
                    string SplitDirectory = Path.Combine(FileToSplitDirectory, Path.GetFileNameWithoutExtension(FileToSplit) + "-split");
                    if (System.IO.Directory.Exists(SplitDirectory))
                    {
                        // An existing split folder is deleted with all its contents so parts from
                        // an earlier split do not mix with the new ones.
                        System.IO.Directory.Delete(SplitDirectory, true);
                    }

                    System.IO.Directory.CreateDirectory(SplitDirectory);
                    Append_tb(tbMisc, "Splitting " + FileToSplit + " which is " + ShowTotalFileSize(Conversions.ToLong(FileToSplitSize)) + " in to " + Conversions.ToString(NumericUpDown_SplitWIM.Value) + " pieces\r\n");
                    // split.wim is the name given for the first part, and each part is limited to
                    // FileSplitSize bytes.
                    WimgApi.SplitFile(handle, Path.Combine(SplitDirectory, "split.wim"), FileSplitSize);
                    // The output folder is opened once splitting finishes.
                    Process.Start(SplitDirectory);
                    Append_tb(tbMisc, "Split " + FileToSplit + " in to " + Conversions.ToString(NumericUpDown_SplitWIM.Value) + " pieces of " + ShowTotalFileSize(FileSplitSize) + " each");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Append_tb(tbDebug, "btnSplitWIM");
                    Append_tb(tbDebug, ex.Message);
                }
            }

            // The reset runs after both success and failure, and btnSplitWIM stays disabled until
            // another file is chosen.
            btnSplitWIM_SelectFile.Enabled = true;
            lblSplitWIM_SelectedFile.Text = "";
            lblSplitWIM_SelectedFileSize.Text = "";
            lblSplitWIM_SplitSize.Text = "of x each";
            FileToSplit = null;
            FileToSplitSize = null;
            FileSplitSize = 0L;
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// dism.log is a relative name, so it resolves against the process's current directory; a
        /// failed start is only logged to tbDebug.
        /// </summary>
        private void btnOpenLogFile_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("dism.log");
            }
            catch (Exception ex)
            {
                Append_tb(tbDebug, "btnOpenLogFile");
                Append_tb(tbDebug, ex.Message);
            }
        }
    }
}
