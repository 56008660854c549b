/*
 * Mounts, unmounts and commits a Windows image through the managed DISM API. It also lists, adds,
 * removes and inspects packages and provisioned appx packages in a mounted image, an offline OS
 * folder or the running system. Each button handler disables its controls, runs the DISM work on a
 * thread-pool task, then restores the controls and sorts the list view. Worker methods touch
 * controls only through helpers such as Update_label, Append_tb, Update_lvw and
 * Change_progressbar, or through Invoke. Shared fields carry state between calls: TempMountPath,
 * MountReadOnly and the CurrentlyShownPath strings, where the value ONLINE selects the running
 * system instead of a folder.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        // Form event handlers
        private async void btnMountImage_Click(object sender, System.EventArgs e)
        {
            // Disables the mount-related buttons and the index picker while the mount runs, so a
            // second mount or an unmount cannot start until the task finishes.
            Update_label(lblStatus, "Mounting image");
            btnMountImage.Enabled = false;
            btnUnmountImage.Enabled = false;
            btnSaveChanges.Enabled = false;
            btnCleanMountPoints.Enabled = false;
            btnListMounted.Enabled = false;
            NumericUpDown_ImageIndex.Enabled = false;

            // Index 0 mounts read-write and index 1 read-only; any other selection, including
            // none, leaves MountReadOnly at its previous value. MountReadOnly is read later by
            // MountImage and by the unmount handler to decide whether to offer a commit.
            switch (cbMountReadOnly.SelectedIndex)
            {
                case 0:
                    {
                        MountReadOnly = false;
                        break;
                    }

                case 1:
                    {
                        MountReadOnly = true;
                        break;
                    }
            }

            // The mount log is cleared before each attempt so it only shows this mount's messages.
            tbMount.Clear();
            // MountImage runs on a thread-pool thread so the form stays responsive during the DISM
            // call; its bool result chooses between the failure and success paths below.
            if (!await System.Threading.Tasks.Task.Run(() => MountImage(WIMToMount)))
            {
                // On failure only the index picker is re-enabled here. The list-mounted handler is
                // called directly because btnListMounted is still disabled, whereas the success
                // path enables it first and then uses PerformClick.
                NumericUpDown_ImageIndex.Enabled = true;
                btnListMounted_Click(btnListMounted, System.EventArgs.Empty);
                return;
            }
            // Success restores the mount buttons and also enables every capability, driver,
            // package, feature and provisioned-package editing button, since there is now an image
            // to edit.
            btnUnmountImage.Enabled = true;
            btnSaveChanges.Enabled = true;
            btnMountImage.Enabled = true;
            btnCleanMountPoints.Enabled = true;
            btnListMounted.Enabled = true;
            btnAddCapability.Enabled = true;
            btnRemoveCapability.Enabled = true;
            btnAddDriver.Enabled = true;
            btnAddDriversFolder.Enabled = true;
            btnAddDriversFolderRecurse.Enabled = true;
            btnRemoveDriver.Enabled = true;
            btnAddPackage.Enabled = true;
            btnRemovePackage.Enabled = true;
            btnEnableFeature.Enabled = true;
            btnDisableFeature.Enabled = true;
            btnRemoveProvisionedPackage.Enabled = true;
            NumericUpDown_ImageIndex.Enabled = true;
            // Pointing all five shown-path fields at the mount folder makes later add and remove
            // operations target the freshly mounted image even before any list has been refreshed.
            PackagesCurrentlyShownPath = TempMountPath;
            ProvisionedPackagesCurrentlyShownPath = TempMountPath;
            DriversCurrentlyShownPath = TempMountPath;
            FeaturesCurrentlyShownPath = TempMountPath;
            CapabilitiesCurrentlyShownPath = TempMountPath;
            btnListMounted.PerformClick();
            Update_label(lblStatus, "Idle");
        }

        /// <summary>
        /// Runs on a worker thread. Returns true when DISM mounted the image at TempMountPath, or
        /// false after reporting the error, so the caller knows which controls to re-enable.
        /// </summary>
        private bool MountImage(string WIMToMount)
        {
            // The picker's decimal value becomes the image index passed to DISM; for example, a
            // picker showing 2 mounts image number 2 in the file.
            int imageIndex = Conversions.ToInteger(NumericUpDown_ImageIndex.Value);
            // The mount folder is created on demand, so a missing TempMountPath does not fail the
            // mount.
            if (!Directory.Exists(TempMountPath))
                Directory.CreateDirectory(TempMountPath);
            Append_tb(tbMount, "Mounting " + WIMToMount + "\r\n");
            try
            {
                // MountReadOnly must already be set by the click handler before this call;
                // progress is reported through DismCallbackDelegate.
                Microsoft.Dism.DismApi.MountImage(WIMToMount, TempMountPath, imageIndex, MountReadOnly, Microsoft.Dism.DismMountImageOptions.None, DismCallbackDelegate, null);
                Append_tb(tbMount, WIMToMount + " mounted to " + TempMountPath + "\r\n");
                return true;
            }

            catch (System.Exception ex)
            {
                // Any exception from the directory creation or the DISM call ends here: the
                // message is shown in a dialog, written to the mount log, and false is returned.
                var ErrorText = ex.Message;
                MessageBox.Show(ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbMount, WIMToMount + " - mount failed - " + ErrorText + "\r\n");
                return false;
            }
        }

        /// <summary>
        /// The unmount runs on a worker task. On failure the five mount buttons come back and the
        /// editing buttons are untouched; on success the editing buttons are disabled and the shown
        /// paths cleared.
        /// </summary>
        private async void btnUnmountImage_Click(object sender, System.EventArgs e)
        {
            Update_label(lblStatus, "Unmounting image");

            // The non-short-circuit OR checks all three hive flags. If any hive is still loaded,
            // the handler stops before disabling anything and switches to the registry tab so the
            // hive can be unloaded first.
            if (SystemRegistryLoaded | SoftwareRegistryLoaded | DefaultUserRegistryLoaded)
            {
                MessageBox.Show("You still have registry hives loaded, these need unloading BEFORE you can unmount image?", "Registry hives still loaded", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TabControl1.SelectedTab = TabPage_Registry;
                return;
            }

            btnMountImage.Enabled = false;
            btnUnmountImage.Enabled = false;
            btnSaveChanges.Enabled = false;
            btnCleanMountPoints.Enabled = false;
            btnListMounted.Enabled = false;
            // Stays false unless a branch below assigns the unmount result, and the failure check
            // relies on that.
            bool unmounted = false;
            // A read-only mount is always unmounted with commit false, without asking, since it
            // holds no changes to save.
            if (MountReadOnly == true)
            {
                unmounted = await System.Threading.Tasks.Task.Run(() => UnmountImage_Tools(false));
            }
            else
            {
                // The Yes/No dialog can only return Yes or No, so one case always runs and assigns
                // unmounted; Yes passes commit true to UnmountImage_Tools.
                switch (MessageBox.Show("Do you wish to commit changes?", "Commit changes", MessageBoxButtons.YesNo))
                {
                    case DialogResult.No:
                        {
                            unmounted = await System.Threading.Tasks.Task.Run(() => UnmountImage_Tools(false));
                            break;
                        }

                    case DialogResult.Yes:
                        {
                            unmounted = await System.Threading.Tasks.Task.Run(() => UnmountImage_Tools(true));
                            break;
                        }
                }
            }

            // A failed unmount leaves the image mounted, so the buttons disabled above are
            // restored and the handler stops with status Idle.
            if (!unmounted)
            {
                btnMountImage.Enabled = true;
                btnUnmountImage.Enabled = true;
                btnSaveChanges.Enabled = true;
                btnCleanMountPoints.Enabled = true;
                btnListMounted.Enabled = true;
                Update_label(lblStatus, "Idle");
                return;
            }

            tbMount.Clear();
            Append_tb(tbMount, TempMountPath + " unmounted");
            // Directory.Delete without the recursive flag removes only an empty folder. If the
            // folder still has contents or is in use, the exception is logged to tbDebug and the
            // form still switches to the unmounted state.
            if (chkDeleteMountFolderAfterUnmount.Checked)
            {
                if (Directory.Exists(TempMountPath))
                {
                    try
                    {
                        Directory.Delete(TempMountPath);
                        Append_tb(tbMount, TempMountPath + " deleted");
                    }

                    catch (System.Exception ex)
                    {
                        var ErrorText = ex.Message;
                        Append_tb(tbDebug, "btnUnmountImage - chkDeleteMountFolderAfterUnmount");
                        Append_tb(tbDebug, ErrorText);
                    }
                }
            }

            // Unmount and save stay disabled while mount, clean and list become available again;
            // all editing buttons are disabled because no mounted image is left to act on.
            btnMountImage.Enabled = true;
            btnUnmountImage.Enabled = false;
            btnSaveChanges.Enabled = false;
            btnCleanMountPoints.Enabled = true;
            btnListMounted.Enabled = true;
            btnAddCapability.Enabled = false;
            btnRemoveCapability.Enabled = false;
            btnAddDriver.Enabled = false;
            btnAddDriversFolder.Enabled = false;
            btnAddDriversFolderRecurse.Enabled = false;
            btnRemoveDriver.Enabled = false;
            btnAddPackage.Enabled = false;
            btnRemovePackage.Enabled = false;
            btnEnableFeature.Enabled = false;
            btnDisableFeature.Enabled = false;
            btnRemoveProvisionedPackage.Enabled = false;
            // The shown-path fields are emptied so they no longer name the unmounted folder.
            PackagesCurrentlyShownPath = "";
            ProvisionedPackagesCurrentlyShownPath = "";
            DriversCurrentlyShownPath = "";
            FeaturesCurrentlyShownPath = "";
            CapabilitiesCurrentlyShownPath = "";
            Update_label(lblStatus, "Idle");
        }

        // Procedures
        private bool UnmountImage_Tools(bool commit)
        {
            // Returns true only when DISM's unmount returned without throwing; commit true saves
            // changes back to the image file, while false discards them.
            try
            {
                Append_tb(tbMount, "Unmounting: " + TempMountPath + "\r\n");
                Microsoft.Dism.DismApi.UnmountImage(TempMountPath, commit, DismCallbackDelegate, null);
                return true;
            }

            catch (System.Exception ex)
            {
                var ErrorText = ex.Message;
                // The dialog text appends the inner exception when one exists; with none, the
                // null-conditional adds nothing. The short message also goes to tbDebug under the
                // method's name.
                MessageBox.Show(ErrorText + ex.InnerException?.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "UnmountImage_Tools");
                Append_tb(tbDebug, ErrorText);
                return false;
            }
        }

        // Form event handlers
        private async void btnSaveChangesClick(object sender, System.EventArgs e)
        {
            // Status shows the save in progress and returns to Idle whether or not the commit
            // succeeded, since SaveChanges_Tools catches its own errors.
            Update_label(lblStatus, "Saving changes to image");
            await System.Threading.Tasks.Task.Run(() => { SaveChanges_Tools(); });
            Update_label(lblStatus, "Idle");
        }

        // Procedures
        private void SaveChanges_Tools()
        {
            try
            {
                Append_tb(tbMount, "Saving changes: " + WIMToMount + "\r\n");
                // A short-lived offline session on the mount folder is opened just for the commit
                // and disposed by the using block right after. Passing false as the second
                // argument keeps the changes rather than discarding them, and the image stays
                // mounted.
                using (Microsoft.Dism.DismSession Session = Microsoft.Dism.DismApi.OpenOfflineSession(TempMountPath))
                    Microsoft.Dism.DismApi.CommitImage(Session, false, DismCallbackDelegate);
                Append_tb(tbMount, WIMToMount + " changes saved");
            }

            catch (System.Exception ex)
            {
                var ErrorText = ex.Message;
                MessageBox.Show(ErrorText + ex.InnerException?.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "SaveChanges_Tools");
                Append_tb(tbDebug, ErrorText);
            }
        }

        // Form event handlers

        // ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES ===== PACKAGES =====
        private async void btnGetPackages_Click(object sender, System.EventArgs e)
        {
            // Both list buttons are disabled and the list and count cleared before the folder
            // dialog opens, so cancelling leaves an empty list.
            btnGetPackages.Enabled = false;
            btnGetPackagesOnline.Enabled = false;
            lblPackagesCount.Text = "";
            lvwPackages.Items.Clear();

            var FD = new FolderBrowserDialog();
            FD.Description = "Select mounted image or offline OS path you wish to check" + "\r\n\r\n" + @"N.B. Select root directory NOT the Windows directory";
            // The dialog starts at the mount folder; the root of an image or offline OS is
            // expected, not its Windows folder.
            FD.SelectedPath = TempMountPath;
            var result = FD.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The listing runs on a thread-pool thread only when a folder was confirmed.
                await System.Threading.Tasks.Task.Run(() => { ListPackages(FD.SelectedPath); });
            }

            // These lines run after the awaited listing or after a cancel, so the buttons always
            // come back. The sorter then orders rows by the first column, the package name,
            // ascending.
            btnGetPackages.Enabled = true;
            btnGetPackagesOnline.Enabled = true;
            lvwPackages.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwPackages.Sort();
        }

        /// <summary>
        /// Same flow as the offline handler but without a folder dialog; ListPackagesOnline lists
        /// the running system and records ONLINE as the shown path.
        /// </summary>
        private async void btnGetPackagesOnline_Click(object sender, System.EventArgs e)
        {
            btnGetPackages.Enabled = false;
            btnGetPackagesOnline.Enabled = false;
            lblPackagesCount.Text = "";
            lvwPackages.Items.Clear();
            await System.Threading.Tasks.Task.Run(() => { ListPackagesOnline(); });
            btnGetPackages.Enabled = true;
            btnGetPackagesOnline.Enabled = true;
            lvwPackages.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwPackages.Sort();
        }

        // Procedures
        private void ListPackages(string SelectedPath)
        {
            // Runs on a worker thread. The progress bar switches to marquee because no count is
            // known up front, and returns to blocks at the end.
            Update_label(lblStatus, "Checking packages " + SelectedPath);

            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            // Declared outside try so the finally block can close the session if it was opened,
            // even when GetPackages throws.
            Microsoft.Dism.DismSession Session = null;
            try
            {
                Session = Microsoft.Dism.DismApi.OpenOfflineSession(SelectedPath);
                var Packages = Microsoft.Dism.DismApi.GetPackages(Session);
                // With zero packages the label reports none and the list is cleared through
                // Invoke, because this runs off the UI thread.
                if (Packages.Count == 0)
                {
                    Update_label(lblPackagesCount, "No packages found");
                    lvwPackages.Invoke(new MethodInvoker(() => lvwPackages.Items.Clear()));
                }
                else
                {
                    Update_label(lblPackagesCount, Packages.Count + " package(s) found");
                }

                // The shared arrayPackages buffer is overwritten for each package with name, state
                // and install time, and a new ListViewItem built from it is added through
                // Update_lvw. For two packages, two rows are added in DISM's order and sorted
                // afterwards by the click handler.
                foreach (Microsoft.Dism.DismPackage Package in Packages)
                {
                    arrayPackages[0] = Package.PackageName;
                    arrayPackages[1] = Package.PackageState.ToString();
                    arrayPackages[2] = Conversions.ToString(Package.InstallTime);
                    ListViewPackages = new ListViewItem(arrayPackages);
                    Update_lvw(lvwPackages, ListViewPackages);
                }
            }

            catch (System.Exception ex)
            {
                // Any failure, including a folder with no image, is reported in a dialog; the
                // method then continues to the common finishing steps.
                var ErrorText = ex.Message;
                MessageBox.Show("Path does not appear to contain a mounted image or offline OS" + "\r\n" + ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Closing here releases the DISM session on both success and failure.
                if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
            }

            // These steps run even after a failure, so the add and remove buttons are enabled and
            // PackagesCurrentlyShownPath becomes the chosen folder either way. Add, remove and
            // double-click then open their sessions on this path.
            Update_label(lblStatus, "Idle");
            this.Invoke(new MethodInvoker(() => btnAddPackage.Enabled = true));
            this.Invoke(new MethodInvoker(() => btnRemovePackage.Enabled = true));
            PackagesCurrentlyShownPath = SelectedPath;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Mirror of ListPackages for the running system: it opens an online session and fills the
        /// same list. It logs errors to tbDebug as well as to a dialog, and sets the shown path to
        /// ONLINE.
        /// </summary>
        private void ListPackagesOnline()
        {
            Update_label(lblStatus, "Checking packages");

            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            Microsoft.Dism.DismSession Session = null;
            try
            {
                Session = Microsoft.Dism.DismApi.OpenOnlineSession();
                var Packages = Microsoft.Dism.DismApi.GetPackages(Session);
                if (Packages.Count == 0)
                {
                    Update_label(lblPackagesCount, "No packages found");
                    lvwPackages.Invoke(new MethodInvoker(() => lvwPackages.Items.Clear()));
                }
                else
                {
                    Update_label(lblPackagesCount, Packages.Count + " package(s) found");
                }

                foreach (Microsoft.Dism.DismPackage Package in Packages)
                {
                    arrayPackages[0] = Package.PackageName;
                    arrayPackages[1] = Package.PackageState.ToString();
                    arrayPackages[2] = Conversions.ToString(Package.InstallTime);
                    ListViewPackages = new ListViewItem(arrayPackages);
                    Update_lvw(lvwPackages, ListViewPackages);
                }
            }

            catch (System.Exception ex)
            {
                var ErrorText = ex.Message;
                MessageBox.Show(ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListPackagesOnline");
                Append_tb(tbDebug, ErrorText);
            }
            finally
            {
                if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
            }

            Update_label(lblStatus, "Idle");
            this.Invoke(new MethodInvoker(() => btnAddPackage.Enabled = true));
            this.Invoke(new MethodInvoker(() => btnRemovePackage.Enabled = true));
            // ONLINE is the marker tested with an ordinal comparison by RemovePackage, AddPackage,
            // the refresh code and the double-click handler. It makes them open an online session
            // instead of an offline path.
            PackagesCurrentlyShownPath = "ONLINE";
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Acts only when a row is selected, using the package name in column 0 of the first
        /// selected row. The remove runs on a worker task, and the list is then refreshed from the
        /// same source.
        /// </summary>
        private async void btnRemovePackage_Click(object sender, System.EventArgs e)
        {
            if (lvwPackages.SelectedItems.Count != 0)
            {
                btnGetPackages.Enabled = false;
                btnGetPackagesOnline.Enabled = false;
                btnRemovePackage.Enabled = false;
                btnAddPackage.Enabled = false;
                var PackageToRemove = lvwPackages.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Removing Package: " + PackageToRemove);
                await System.Threading.Tasks.Task.Run(() => { RemovePackage(PackageToRemove); });
                Update_label(lblStatus, "Idle");
                // PackagesRebootRequired is set by RemovePackage or AddPackage when DISM reports
                // that a reboot is needed; the handler then returns with the four package buttons
                // left disabled.
                if (PackagesRebootRequired) return;
                btnGetPackages.Enabled = true;
                btnGetPackagesOnline.Enabled = true;
                btnRemovePackage.Enabled = true;
                btnAddPackage.Enabled = true;
                try
                {
                    // The refresh calls the list method synchronously on the UI thread rather than
                    // through Task.Run, and any error is logged to tbDebug.
                    lvwPackages.Items.Clear();
                    if (Operators.CompareString(PackagesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListPackagesOnline();
                    else
                        ListPackages(PackagesCurrentlyShownPath);
                }

                catch (System.Exception ex)
                {
                    var ErrorText = ex.Message;
                    Append_tb(tbDebug, "btnRemovePackage");
                    Append_tb(tbDebug, ErrorText);
                }
            }
        }

        // Procedures
        private void RemovePackage(string PackageToRemove)
        {
            // Runs on a worker thread. The session opened depends on PackagesCurrentlyShownPath,
            // so removal targets whichever source the list was last filled from.
            Microsoft.Dism.DismSession Session = null;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            try
            {
                if ((Operators.CompareString(PackagesCurrentlyShownPath, "ONLINE", false) != 0))
                {
                    Session = Microsoft.Dism.DismApi.OpenOfflineSession(PackagesCurrentlyShownPath);
                }
                else
                {
                    Session = Microsoft.Dism.DismApi.OpenOnlineSession();
                }

                // Progress is reported through DismCallbackDelegate; the name is the one DISM
                // returned when the list was filled.
                Microsoft.Dism.DismApi.RemovePackageByName(Session, PackageToRemove, DismCallbackDelegate);
            }

            catch (Microsoft.Dism.DismRebootRequiredException ex)
            {
                // The reboot-required case is caught before the general handler and treated as a
                // warning. The flag is set and the four package buttons are disabled through
                // Invoke, since this runs off the UI thread.
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                PackagesRebootRequired = true;
                this.Invoke(new MethodInvoker(() => btnGetPackages.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnGetPackagesOnline.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnRemovePackage.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnAddPackage.Enabled = false));
            }
            catch (System.Exception ex)
            {
                // Other failures are shown in a dialog and logged to tbDebug, and the reboot flag
                // is left unchanged.
                var ErrorText = ex.Message;
                MessageBox.Show(ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "RemovePackage");
                Append_tb(tbDebug, ErrorText);
            }
            finally
            {
                // The session is closed whichever path was taken.
                if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
            }

            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Takes a cab or msu file chosen in the dialog and adds it on a worker task to the current
        /// package source. It then refreshes the list unless a reboot is required.
        /// </summary>
        private async void btnAddPackage_Click(object sender, System.EventArgs e)
        {
            // The filter offers both file types together first, then each alone.
            var OFD = new OpenFileDialog() { Filter = "Packages|*.cab;*.msu|CAB File|*.cab|MSU File|*.msu", Title = "Select a CAB or MSU package you wish to add" };
            var result = OFD.ShowDialog();
            if (result == DialogResult.OK)
            {
                string PackageFile = OFD.FileName;
                btnGetPackages.Enabled = false;
                btnGetPackagesOnline.Enabled = false;
                btnRemovePackage.Enabled = false;
                btnAddPackage.Enabled = false;
                Update_label(lblStatus, "Adding Package: " + PackageFile);
                await System.Threading.Tasks.Task.Run(() => { AddPackage(PackageFile); });
                Update_label(lblStatus, "Idle");
                // Same early return as removal: after a reboot-required result, the package
                // buttons stay disabled.
                if (PackagesRebootRequired) return;
                btnGetPackages.Enabled = true;
                btnGetPackagesOnline.Enabled = true;
                btnRemovePackage.Enabled = true;
                btnAddPackage.Enabled = true;
                try
                {
                    lvwPackages.Items.Clear();
                    if (Operators.CompareString(PackagesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListPackagesOnline();
                    else
                        ListPackages(PackagesCurrentlyShownPath);
                }

                catch (System.Exception ex)
                {
                    var ErrorText = ex.Message;
                    Append_tb(tbDebug, "btnAddPackage");
                    Append_tb(tbDebug, ErrorText);
                }
            }
        }

        // Procedures
        private void AddPackage(string PackageToAdd)
        {
            // The session is chosen from PackagesCurrentlyShownPath in the same way as in
            // RemovePackage.
            Microsoft.Dism.DismSession Session = null;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            try
            {
                if ((Operators.CompareString(PackagesCurrentlyShownPath, "ONLINE", false) != 0))
                {
                    Session = Microsoft.Dism.DismApi.OpenOfflineSession(PackagesCurrentlyShownPath);
                }
                else
                {
                    Session = Microsoft.Dism.DismApi.OpenOnlineSession();
                }

                // Both boolean options are passed false, and progress goes to
                // DismCallbackDelegate.
                Microsoft.Dism.DismApi.AddPackage(Session, PackageToAdd, false, false, DismCallbackDelegate);
            }
            catch (Microsoft.Dism.DismRebootRequiredException ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                PackagesRebootRequired = true;
                this.Invoke(new MethodInvoker(() => btnGetPackages.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnGetPackagesOnline.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnRemovePackage.Enabled = false));
                this.Invoke(new MethodInvoker(() => btnAddPackage.Enabled = false));
            }
            catch (System.Exception ex)
            {
                var ErrorText = ex.Message;
                // When the message contains that error code, the dialog adds a named explanation
                // that the package does not apply to the image. Other messages are shown as they
                // are, and errors here go only to the dialog, not to tbDebug.
                if (ErrorText.Contains("0x800F081E"))
                {
                    MessageBox.Show(ErrorText + "\r\n" + "CBS_E_NOT_APPLICABLE" + "\r\n" + "The package is not applicable to the image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show(ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            finally
            {
                if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
            }

            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        // ListView event handler
        private void lvwPackages_DoubleClick(object sender, System.EventArgs e)
        {
            // Runs on the UI thread and opens its own session for the shown source. It queries
            // details for the selected package's name and shows them in one dialog, and the
            // session is closed in finally.
            if (lvwPackages.SelectedItems.Count != 0)
            {
                Microsoft.Dism.DismSession Session = null;
                try
                {
                    if ((Operators.CompareString(PackagesCurrentlyShownPath, "ONLINE", false) != 0))
                    {
                        Session = Microsoft.Dism.DismApi.OpenOfflineSession(PackagesCurrentlyShownPath);
                    }
                    else
                    {
                        Session = Microsoft.Dism.DismApi.OpenOnlineSession();
                    }

                    var PackageInfo = Microsoft.Dism.DismApi.GetPackageInfoByName(Session, lvwPackages.SelectedItems[0].SubItems[0].Text);
                    // Applicability, install time and release type are converted to text for the
                    // dialog.
                    MessageBox.Show("Applicable: " + PackageInfo.Applicable.ToString() + "\r\n" + "Company: " + PackageInfo.Company + "\r\n" + "Install Time: " + Conversions.ToString(PackageInfo.InstallTime) + "\r\n" + "Description: " + PackageInfo.Description + "\r\n" + "Install Client: " + PackageInfo.InstallClient + "\r\n" + "Install Package Name: " + PackageInfo.InstallPackageName + "\r\n" + "Product Name: " + PackageInfo.ProductName + "\r\n" + "Product Version: " + PackageInfo.ProductVersion + "\r\n" + "Release Type: " + PackageInfo.ReleaseType.ToString(), "Package Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Append_tb(tbDebug, "lvwPackages_DoubleClick");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
                }
            }
        }

        // Form event handlers
        // ===== APPX ===== APPX ===== APPX ===== APPX ===== APPX ===== APPX ===== APPX ===== APPX ===== APPX =====
        private async void btnGetProvisionedPackages_Click(object sender, System.EventArgs e)
        {
            // Same pattern as the package handlers, but for the provisioned appx list and its own
            // buttons and count label.
            btnGetProvisionedPackages.Enabled = false;
            btnGetProvisionedPackagesOnline.Enabled = false;
            lblProvisionedPackagesCount.Text = "";
            lvwProvisionedPackages.Items.Clear();

            var FD = new FolderBrowserDialog();
            FD.Description = "Select mounted image or offline OS path you wish to check" + "\r\n\r\n" + @"N.B. Select root directory NOT the Windows directory";
            FD.SelectedPath = TempMountPath;
            var result = FD.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The listing runs on a thread-pool thread only after a folder is confirmed.
                await System.Threading.Tasks.Task.Run(() => { ListProvisionedPackages(FD.SelectedPath); });
            }

            btnGetProvisionedPackagesOnline.Enabled = true;
            btnGetProvisionedPackages.Enabled = true;
            lvwProvisionedPackages.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwProvisionedPackages.Sort();
        }

        /// <summary>
        /// Lists the running system's provisioned appx packages through
        /// ListProvisionedPackagesOnline, then re-enables both buttons and sorts by the first
        /// column.
        /// </summary>
        private async void btnGetProvisionedPackagesOnline_Click(object sender, System.EventArgs e)
        {
            btnGetProvisionedPackages.Enabled = false;
            btnGetProvisionedPackagesOnline.Enabled = false;
            lblProvisionedPackagesCount.Text = "";
            lvwProvisionedPackages.Items.Clear();
            await System.Threading.Tasks.Task.Run(() => { ListProvisionedPackagesOnline(); });
            btnGetProvisionedPackages.Enabled = true;
            btnGetProvisionedPackagesOnline.Enabled = true;
            lvwProvisionedPackages.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwProvisionedPackages.Sort();
        }

        // Procedures
        private void ListProvisionedPackages(string SelectedPath)
        {
            // Worker-thread listing of provisioned appx packages in an offline image or OS folder,
            // structured like ListPackages with the same marquee progress and session handling.
            Update_label(lblStatus, "Checking provisioned appx packages " + SelectedPath);

            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            Microsoft.Dism.DismSession Session = null;
            try
            {
                Session = Microsoft.Dism.DismApi.OpenOfflineSession(SelectedPath);
                var ProvisionedPackages = Microsoft.Dism.DismApi.GetProvisionedAppxPackages(Session);
                if (ProvisionedPackages.Count == 0)
                {
                    Update_label(lblProvisionedPackagesCount, "No provisioned appx packages found");
                    lvwProvisionedPackages.Invoke(new MethodInvoker(() => lvwProvisionedPackages.Items.Clear()));
                }
                else
                {
                    Update_label(lblProvisionedPackagesCount, ProvisionedPackages.Count + " provisioned appx package(s) found");
                }

                // Each row has five columns: package name, display name, architecture, install
                // location and version. They are written into the shared arrayProvisionedPackages
                // buffer before each item is built.
                foreach (Microsoft.Dism.DismAppxPackage ProvisionedPackage in ProvisionedPackages)
                {
                    arrayProvisionedPackages[0] = ProvisionedPackage.PackageName;
                    arrayProvisionedPackages[1] = ProvisionedPackage.DisplayName;
                    arrayProvisionedPackages[2] = ProvisionedPackage.Architecture.ToString();
                    arrayProvisionedPackages[3] = ProvisionedPackage.InstallLocation;
                    arrayProvisionedPackages[4] = ProvisionedPackage.Version.ToString();
                    ListViewProvisionedPackages = new ListViewItem(arrayProvisionedPackages);
                    Update_lvw(lvwProvisionedPackages, ListViewProvisionedPackages);
                }
            }

            catch (System.Exception ex)
            {
                var ErrorText = ex.Message;
                MessageBox.Show("Path does not appear to contain a mounted image or offline OS" + "\r\n" + ErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (Session != null) Microsoft.Dism.DismApi.CloseSession(Session);
            }

            // Runs after success or failure. Only the remove button is enabled here, since there
            // is no add counterpart, and ProvisionedPackagesCurrentlyShownPath records the chosen
            // folder.
            this.Invoke(new MethodInvoker(() => btnRemoveProvisionedPackage.Enabled = true));
            ProvisionedPackagesCurrentlyShownPath = SelectedPath;
            Update_label(lblStatus, "Idle");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }
    }
}
