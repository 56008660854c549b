/*
 * Lists and changes three kinds of Windows image content through the DISM API: provisioned appx
 * packages, optional features and driver packages, either for the running system or for an offline
 * image folder. Each listing button handler disables its buttons, runs a worker method on a
 * thread-pool task, then re-enables the buttons and sorts the list view. Worker methods open a
 * DISM session, fill a shared string array for each row, turn it into a ListViewItem, pass it to
 * Update_lvw, and then close the session. The *CurrentlyShownPath fields record whether the last
 * listing was "ONLINE" or an offline path. The remove, enable and disable actions reopen a session
 * on that same target and re-list it afterwards unless a reboot is required.
 */
using System;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Wim;
using Microsoft.Dism;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {

        // Dism Appx provisioned packages

        private void ListProvisionedPackagesOnline()
        {
            // Reads the provisioned appx packages of the running system and shows one row per
            // package. The remove handler calls it directly on the UI thread after a removal, and
            // the remove button is switched through Invoke.
            Update_label(lblStatus, "Checking provisioned appx packages");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            // Declared outside the try so the finally block can close a session that was opened
            // even if listing fails part way; it stays null if OpenOnlineSession itself throws,
            // and then nothing is closed.
            DismSession session = null;
            try
            {
                session = DismApi.OpenOnlineSession();
                DismAppxPackageCollection appxPackages = DismApi.GetProvisionedAppxPackages(session);
                // With zero packages the list is cleared here; otherwise rows are only appended,
                // so the remove handler clears the list before calling this method.
                if (appxPackages.Count == 0)
                {
                    Update_label(lblProvisionedPackagesCount, "No provisioned appx packages found");
                    lvwProvisionedPackages.Invoke(new MethodInvoker(delegate { lvwProvisionedPackages.Items.Clear(); }));
                }
                else
                {
                    // For example, a collection of 3 produces the label text "3 provisioned appx
                    // package(s) found".
                    Update_label(lblProvisionedPackagesCount, Conversions.ToString(appxPackages.Count) + " provisioned appx package(s) found");
                }
                foreach (var appx in appxPackages)
                {
                    // The same field array is overwritten for each package in the order name,
                    // display name, architecture, install location, version, so column 0 holds the
                    // package name that the remove handler reads back.
                    arrayProvisionedPackages[0] = appx.PackageName;
                    arrayProvisionedPackages[1] = appx.DisplayName;
                    arrayProvisionedPackages[2] = appx.Architecture.ToString();
                    arrayProvisionedPackages[3] = appx.InstallLocation;
                    arrayProvisionedPackages[4] = appx.Version.ToString();
                    // The ListViewItem constructor builds its subitems from the array's current
                    // strings, so overwriting the array on the next pass leaves this row
                    // unchanged.
                    ListViewProvisionedPackages = new ListViewItem(arrayProvisionedPackages);
                    Update_lvw(lvwProvisionedPackages, ListViewProvisionedPackages);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failure to open the session, is shown in a message box,
                // and the code after the finally block still enables removal and records ONLINE.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }

            // Removal becomes available only after a listing attempt, and ONLINE marks the shown
            // list as the running system, so RemoveProvisionedPackage opens an online session
            // rather than an offline one.
            btnRemoveProvisionedPackage.Invoke(new MethodInvoker(delegate { btnRemoveProvisionedPackage.Enabled = true; }));
            ProvisionedPackagesCurrentlyShownPath = "ONLINE";
            Update_label(lblStatus, "Idle");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        private async void btnRemoveProvisionedPackage_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection; with several rows selected, only the first one
            // is removed.
            if (lvwProvisionedPackages.SelectedItems.Count != 0)
            {
                btnGetProvisionedPackages.Enabled = false;
                btnGetProvisionedPackagesOnline.Enabled = false;
                btnRemoveProvisionedPackage.Enabled = false;
                // Read on the UI thread before the task starts; column 0 of a provisioned package
                // row holds its PackageName.
                var selectedPackage = lvwProvisionedPackages.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Removing Provisioned Package: " + selectedPackage);
                // The removal runs on a thread-pool thread, and after the await the handler
                // resumes on the UI thread, which is why the buttons below are set directly
                // instead of through Invoke.
                await Task.Run(() => RemoveProvisionedPackage(selectedPackage));
                Update_label(lblStatus, "Idle");
                // If RemoveProvisionedPackage caught a reboot-required exception, all three
                // buttons stay disabled and the list is not refreshed while the flag stays set.
                if (ProvisionedPackagesRebootRequired) return;
                btnGetProvisionedPackages.Enabled = true;
                btnGetProvisionedPackagesOnline.Enabled = true;
                btnRemoveProvisionedPackage.Enabled = true;
                try
                {
                    // Clears the list and re-lists the target that was shown before the removal,
                    // using the ONLINE marker to choose between the online and offline listing;
                    // this listing runs synchronously on the UI thread.
                    lvwProvisionedPackages.Items.Clear();
                    // CompareString with false compares case-sensitively and returns 0 on
                    // equality, so only the exact text ONLINE selects the online listing.
                    if (Operators.CompareString(ProvisionedPackagesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListProvisionedPackagesOnline();
                    else
                        ListProvisionedPackages(ProvisionedPackagesCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    // Refresh errors are only written to the debug text box, with the handler name
                    // first, and no message box is shown.
                    Append_tb(tbDebug, "btnRemoveProvisionedPackage");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        public void RemoveProvisionedPackage(string ProvisionedPackageToRemove)
        {
            DismSession session = null;
            // Runs on a worker thread started by the remove handler. The target is read from
            // ProvisionedPackagesCurrentlyShownPath, so the package is removed from the image that
            // is currently listed.
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            try
            {
                // Any value other than the exact text ONLINE is passed as the root folder of an
                // offline image.
                session = Operators.CompareString(ProvisionedPackagesCurrentlyShownPath, "ONLINE", false) != 0 ? DismApi.OpenOfflineSession(ProvisionedPackagesCurrentlyShownPath) : DismApi.OpenOnlineSession();
                DismApi.RemoveProvisionedAppxPackage(session, ProvisionedPackageToRemove);
            }
            catch (DismRebootRequiredException ex)
            {
                // This catch has to come before the general Exception catch. Setting
                // ProvisionedPackagesRebootRequired makes the click handler skip its refresh, and
                // the buttons are disabled through Invoke because this code runs off the UI
                // thread.
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProvisionedPackagesRebootRequired = true;
                btnGetProvisionedPackages.Invoke(new MethodInvoker(delegate { btnGetProvisionedPackages.Enabled = false; }));
                btnGetProvisionedPackagesOnline.Invoke(new MethodInvoker(delegate { btnGetProvisionedPackagesOnline.Enabled = false; }));
                btnRemoveProvisionedPackage.Invoke(new MethodInvoker(delegate { btnRemoveProvisionedPackage.Enabled = false; }));
            }
            catch (Exception ex)
            {
                // Other failures are both shown and logged with the method name, and the progress
                // bar is reset afterwards because execution continues past the finally block in
                // every handled case.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "RemoveProvisionedPackage");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);

        }



        // Dism features

        private async void btnGetFeatures_Click(object sender, EventArgs e)
        {
            // Both listing buttons stay disabled while a listing runs. The count label and list
            // are cleared first because the listing methods only append rows when features are
            // found.
            btnGetFeatures.Enabled = false;
            btnGetFeaturesOnline.Enabled = false;

            lblFeaturesCount.Text = "";
            lvwFeatures.Items.Clear();

            // The dialog opens at TempMountPath, and the chosen folder is passed unchanged to
            // OpenOfflineSession as the image root.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                Description = "Select mounted image or offline OS path you wish to check" + "\r\n" + "\r\n" + "N.B. Select root directory NOT the Windows directory",
                SelectedPath = TempMountPath
            };
            DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            // On Cancel nothing is listed, but the buttons are still re-enabled and the empty list
            // is sorted.
            if (dialogResult == DialogResult.OK)
            {
                await Task.Run(() => ListFeatures(folderBrowserDialog.SelectedPath));
            }
            btnGetFeaturesOnline.Enabled = true;
            btnGetFeatures.Enabled = true;

            // Runs on the UI thread after all rows have been added. It installs a comparer created
            // with column 0 and ascending order, then Sort reorders the items with it.
            lvwFeatures.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwFeatures.Sort();
        }

        private async void btnGetFeaturesOnline_Click(object sender, EventArgs e)
        {
            btnGetFeatures.Enabled = false;
            btnGetFeaturesOnline.Enabled = false;

            lblFeaturesCount.Text = "";
            lvwFeatures.Items.Clear();

            // Unlike the offline button, this shows no dialog and lists the running system
            // directly.
            await Task.Run(() => ListFeaturesOnline());
            

            btnGetFeatures.Enabled = true;
            btnGetFeaturesOnline.Enabled = true;


            lvwFeatures.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwFeatures.Sort();
        }

        private void ListFeatures(string SelectedPath)
        {
            // Opens an offline session on the chosen folder and lists its features. Each feature's
            // description comes from a separate GetFeatureInfo call, so one extra DISM query is
            // made per feature.
            Update_label(lblStatus, "Checking features " + SelectedPath);
            Change_progressbar(ProgressBar1,ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            DismSession session = null;
            try
            {
                session = DismApi.OpenOfflineSession(SelectedPath);
                DismFeatureCollection features = DismApi.GetFeatures(session);
                // Zero features clears the list; otherwise the label reads, for example, "120
                // feature(s) found" for 120 features.
                if (features.Count == 0)
                {
                    Update_label(lblFeaturesCount, "No features found");
                    lvwFeatures.Invoke(new MethodInvoker(delegate { lvwFeatures.Items.Clear(); }));
                }
                else
                {
                    Update_label(lblFeaturesCount, Conversions.ToString(features.Count) + " feature(s) found");
                }
                foreach (var feat in features)
                {
                    // Columns are name, description and state, with the state enum written as its
                    // name. Column 0 is what the enable and disable handlers read back as the
                    // feature to change.
                    arrayFeatures[0] = feat.FeatureName;
                    arrayFeatures[1] = DismApi.GetFeatureInfo(session, feat.FeatureName).Description;
                    arrayFeatures[2] = feat.State.ToString();
                    ListViewFeatures = new ListViewItem(arrayFeatures);
                    Update_lvw(lvwFeatures, ListViewFeatures);
                }
            }
            catch (Exception ex)
            {
                // After an error, execution continues to the close call below, so a session that
                // was opened is still released, and the enable and disable buttons are still
                // switched on.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListFeatures");
                Append_tb(tbDebug, ex.Message);
            }
            if (session != null) DismApi.CloseSession(session);
            Update_label(lblStatus, "Idle");

            // Enabling and disabling become available only after a listing attempt, and
            // FeaturesCurrentlyShownPath records the folder so EnableFeature and DisableFeature
            // open an offline session on it.
            btnEnableFeature.Invoke(new MethodInvoker(delegate { btnEnableFeature.Enabled = true; }));
            btnDisableFeature.Invoke(new MethodInvoker(delegate { btnDisableFeature.Enabled = true; }));
            FeaturesCurrentlyShownPath = SelectedPath;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        private void ListFeaturesOnline()
        {
            // Follows the same flow as ListFeatures but queries the running system, and at the end
            // records ONLINE as the shown target.
            Update_label(lblStatus, "Checking features");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            DismSession onlinesession = null;
            try
            {
                onlinesession = DismApi.OpenOnlineSession();

                DismFeatureCollection features = DismApi.GetFeatures(onlinesession);
                if (features.Count == 0)
                {
                    Update_label(lblFeaturesCount, "No features found");
                    lvwFeatures.Invoke(new MethodInvoker(delegate { lvwFeatures.Items.Clear(); }));
                }
                else
                {
                    Update_label(lblFeaturesCount, Conversions.ToString(features.Count) + " feature(s) found");
                }
                foreach (var feat in features)
                {
                    arrayFeatures[0] = feat.FeatureName;
                    arrayFeatures[1] = DismApi.GetFeatureInfo(onlinesession, feat.FeatureName).Description;
                    arrayFeatures[2] = feat.State.ToString();
                    ListViewFeatures = new ListViewItem(arrayFeatures);
                    Update_lvw(lvwFeatures, ListViewFeatures);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListFeaturesOnline");
                Append_tb(tbDebug, ex.Message);
            }
            if (onlinesession != null) DismApi.CloseSession(onlinesession);
            Update_label(lblStatus, "Idle");
            btnEnableFeature.Invoke(new MethodInvoker(delegate { btnEnableFeature.Enabled = true; }));
            btnDisableFeature.Invoke(new MethodInvoker(delegate { btnDisableFeature.Enabled = true; }));
            FeaturesCurrentlyShownPath = "ONLINE";
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        private async void btnDisableFeature_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used, and the feature name comes from its column 0.
            if (lvwFeatures.SelectedItems.Count != 0)
            {
                btnGetFeatures.Enabled = false;
                btnGetFeaturesOnline.Enabled = false;
                btnEnableFeature.Enabled = false;
                // All four feature buttons are disabled while DISM works, so the buttons cannot
                // start a second change or listing.
                btnDisableFeature.Enabled = false;

                string FeatureToDisable = lvwFeatures.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Disabling feature: " + FeatureToDisable);
                await Task.Run(() => DisableFeature(FeatureToDisable));
                Update_label(lblStatus, "Idle");
                // A reboot-required result leaves the four buttons disabled and skips the refresh.
                // Otherwise the list is cleared and rebuilt synchronously from the same target so
                // that the changed state shows.
                if (FeaturesRebootRequired) return;
                btnGetFeatures.Enabled = true;
                btnGetFeaturesOnline.Enabled = true;
                btnEnableFeature.Enabled = true;
                btnDisableFeature.Enabled = true;
                try
                {
                    lvwFeatures.Items.Clear();
                    if (Operators.CompareString(FeaturesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListFeaturesOnline();
                    else
                        ListFeatures(FeaturesCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnDisableFeature");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

       

        private void DisableFeature(string FeatureToDisable)
        {
            DismSession session = null;
            // Runs on a worker thread. ONLINE in FeaturesCurrentlyShownPath opens the running
            // system, and any other value is treated as an offline image root.
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            try
            {
                session = Operators.CompareString(FeaturesCurrentlyShownPath, "ONLINE", false) != 0 
                    ? DismApi.OpenOfflineSession(FeaturesCurrentlyShownPath) 
                    : DismApi.OpenOnlineSession();
                // Passes no package name, sets the boolean removePayload argument to false, and
                // hands DismCallbackDelegate to DISM as the progress callback.
                DismApi.DisableFeature(session, FeatureToDisable, null, false, DismCallbackDelegate);
            }
            catch (DismRebootRequiredException ex)
            {
                // This catch must precede the general one. The flag set here makes the click
                // handler return early, and Invoke is needed because this runs on a worker thread.
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                FeaturesRebootRequired = true;
                btnGetFeatures.Invoke(new MethodInvoker(delegate { btnGetFeatures.Enabled = false; }));
                btnGetFeaturesOnline.Invoke(new MethodInvoker(delegate { btnGetFeaturesOnline.Enabled = false; }));
                btnEnableFeature.Invoke(new MethodInvoker(delegate { btnEnableFeature.Enabled = false; }));
                btnDisableFeature.Invoke(new MethodInvoker(delegate { btnDisableFeature.Enabled = false; }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "DisableFeature");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        private async void btnEnableFeature_Click(object sender, EventArgs e)
        {
            if (lvwFeatures.SelectedItems.Count != 0)
            {
                btnGetFeatures.Enabled = false;
                btnGetFeaturesOnline.Enabled = false;
                btnEnableFeature.Enabled = false;
                btnDisableFeature.Enabled = false;
                string FeatureToEnable = lvwFeatures.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Enabling feature: " + FeatureToEnable);
                // Follows the same sequence as the disable handler, with EnableFeature as the
                // worker and the same reboot check afterwards.
                await Task.Run(() => EnableFeature(FeatureToEnable));
                Update_label(lblStatus, "Idle");
                if (FeaturesRebootRequired) return;
                btnGetFeatures.Enabled = true;
                btnGetFeaturesOnline.Enabled = true;
                btnEnableFeature.Enabled = true;
                btnDisableFeature.Enabled = true;
                try
                {
                    lvwFeatures.Items.Clear();
                    if (Operators.CompareString(FeaturesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListFeaturesOnline();
                    else
                        ListFeatures(FeaturesCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnEnableFeature");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        private void EnableFeature(string FeatureToEnable)
        {
            DismSession session = null;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            try
            {
                // The session target is chosen exactly as in DisableFeature, from the currently
                // listed path.
                session = Operators.CompareString(FeaturesCurrentlyShownPath, "ONLINE", false) != 0 ? DismApi.OpenOfflineSession(FeaturesCurrentlyShownPath) : DismApi.OpenOnlineSession();
                // Passes no package path and no source paths, with both boolean options false, and
                // reports progress through DismCallbackDelegate.
                DismApi.EnableFeatureByPackagePath(session, FeatureToEnable, null, false, false, null, DismCallbackDelegate);
            }
            catch (DismRebootRequiredException ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Sets the flag that stops the enable handler from refreshing and re-enabling its
                // buttons.
                FeaturesRebootRequired = true;
                btnGetFeatures.Invoke(new MethodInvoker(delegate { btnGetFeatures.Enabled = false; }));
                btnGetFeaturesOnline.Invoke(new MethodInvoker(delegate { btnGetFeaturesOnline.Enabled = false; }));
                btnEnableFeature.Invoke(new MethodInvoker(delegate { btnEnableFeature.Enabled = false; }));
                btnDisableFeature.Invoke(new MethodInvoker(delegate { btnDisableFeature.Enabled = false; }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "EnableFeature");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }




        // drivers

        private async void btnGetDrivers_Click(object sender, EventArgs e)
        {
            // Both driver listing buttons are disabled and the list is cleared, because the
            // listing methods only append rows when drivers are found.
            btnGetDrivers.Enabled = false;
            btnGetDriversOnline.Enabled = false;

            lblDriversCount.Text = "";
            lvwDrivers.Items.Clear();

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                Description = "Select mounted image or offline OS path you wish to check" + "\r\n" + "\r\n" + "N.B. Select root directory NOT the Windows directory",
                SelectedPath = TempMountPath
            };
            DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // An exception that escapes the worker task is rethrown at the await and reported
                // here, with a note that the folder may not hold an image.
                try
                {
                    await Task.Run(() => ListDrivers(folderBrowserDialog.SelectedPath));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Path does not appear to contain a mounted image or offline OS" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            btnGetDrivers.Enabled = true;
            btnGetDriversOnline.Enabled = true;
            lvwDrivers.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwDrivers.Sort();
            // After sorting, GroupListView is called with column index 0, the class description
            // column, and that column is then collapsed to zero width so its text no longer shows
            // as a column.
            GroupListView(lvwDrivers, 0);
            lvwDrivers.Columns[0].Width = 0;
        }

        private async void btnGetDriversOnline_Click(object sender, EventArgs e)
        {
            btnGetDrivers.Enabled = false;
            btnGetDriversOnline.Enabled = false;

            lblDriversCount.Text = "";
            lvwDrivers.Items.Clear();

            // No dialog is shown. The post-processing is the same as for the offline button: sort,
            // group on column 0, then hide that column.
            await Task.Run(() => ListDriversOnline());
            btnGetDriversOnline.Enabled = true;
            btnGetDrivers.Enabled = true;
            lvwDrivers.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwDrivers.Sort();
            GroupListView(lvwDrivers, 0);
            lvwDrivers.Columns[0].Width = 0;
        }

        private void ListDrivers(string SelectedPath)
        {
            // Opens an offline session on the chosen folder and adds one row per driver package.
            Update_label(lblStatus, "Checking drivers " + SelectedPath);
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            DismSession session = null;
            try
            {
                session = DismApi.OpenOfflineSession(SelectedPath);
                // The second GetDrivers argument asks for all drivers when true. With the
                // third-party checkbox ticked, false is passed, so only out-of-box drivers are
                // returned.
                DismDriverPackageCollection drivers = chkboxThirdPartyOnly.Checked ? DismApi.GetDrivers(session, false) : DismApi.GetDrivers(session, true);

                if (drivers.Count == 0)
                {
                    Update_label(lblDriversCount, "No drivers found");
                    lvwDrivers.Invoke(new MethodInvoker(delegate { lvwDrivers.Items.Clear(); }));
                }
                else
                {
                    Update_label(lblDriversCount, Conversions.ToString(drivers.Count) + " driver(s) found");
                }
                foreach (var driver in drivers)
                {
                    // The eleven columns are class description, class name, class GUID, published
                    // name, original file name, provider, catalog file, version, date,
                    // boot-critical flag and signature status. The date uses the current culture's
                    // short format, so its text differs between locales.
                    arrayDrivers[0] = driver.ClassDescription;
                    arrayDrivers[1] = driver.ClassName;
                    arrayDrivers[2] = driver.ClassGuid;
                    arrayDrivers[3] = driver.PublishedName;
                    arrayDrivers[4] = driver.OriginalFileName;
                    arrayDrivers[5] = driver.ProviderName;
                    arrayDrivers[6] = driver.CatalogFile;
                    arrayDrivers[7] = driver.Version.ToString();
                    arrayDrivers[8] = driver.Date.ToShortDateString();
                    arrayDrivers[9] = driver.BootCritical.ToString();
                    arrayDrivers[10] = driver.DriverSignature.ToString();

                    // A new item is built from the reused array for each driver, as in the other
                    // lists.
                    ListViewDrivers = new ListViewItem(arrayDrivers);
                    Update_lvw(lvwDrivers, ListViewDrivers);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListDrivers");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }
            // The driver action buttons are enabled after every listing attempt, including a
            // failed one, and DriversCurrentlyShownPath records the listed folder.
            btnAddDriver.Invoke(new MethodInvoker(delegate { btnAddDriver.Enabled = true; }));
            btnAddDriversFolder.Invoke(new MethodInvoker(delegate { btnAddDriversFolder.Enabled = true; }));
            btnAddDriversFolderRecurse.Invoke(new MethodInvoker(delegate { btnAddDriversFolderRecurse.Enabled = true; }));
            btnRemoveDriver.Invoke(new MethodInvoker(delegate { btnRemoveDriver.Enabled = true; }));

            DriversCurrentlyShownPath = SelectedPath;
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            Update_label(lblStatus, "Idle");
        }

        private void ListDriversOnline()
        {
            Update_label(lblStatus, "Checking drivers");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");

            DismSession session = null;
            try
            {
                session = DismApi.OpenOnlineSession();
                // Uses the same checkbox-driven query and row layout as ListDrivers, but against
                // the running system.
                DismDriverPackageCollection drivers = chkboxThirdPartyOnly.Checked ? DismApi.GetDrivers(session, false) : DismApi.GetDrivers(session, true);

                if (drivers.Count == 0)
                {
                    Update_label(lblDriversCount, "No drivers found");
                    lvwDrivers.Invoke(new MethodInvoker(delegate { lvwDrivers.Items.Clear(); }));
                }
                else
                {
                    Update_label(lblDriversCount, Conversions.ToString(drivers.Count) + " driver(s) found");
                }
                foreach (var driver in drivers)
                {
                    arrayDrivers[0] = driver.ClassDescription;
                    arrayDrivers[1] = driver.ClassName;
                    arrayDrivers[2] = driver.ClassGuid;
                    arrayDrivers[3] = driver.PublishedName;
                    arrayDrivers[4] = driver.OriginalFileName;
                    arrayDrivers[5] = driver.ProviderName;
                    arrayDrivers[6] = driver.CatalogFile;
                    arrayDrivers[7] = driver.Version.ToString();
                    arrayDrivers[8] = driver.Date.ToShortDateString();
                    arrayDrivers[9] = driver.BootCritical.ToString();
                    arrayDrivers[10] = driver.DriverSignature.ToString();

                    ListViewDrivers = new ListViewItem(arrayDrivers);
                    Update_lvw(lvwDrivers, ListViewDrivers);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListDriversOnline");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (session != null) DismApi.CloseSession(session);
            }
            btnAddDriver.Invoke(new MethodInvoker(delegate { btnAddDriver.Enabled = true; }));
            btnAddDriversFolder.Invoke(new MethodInvoker(delegate { btnAddDriversFolder.Enabled = true; }));
            btnAddDriversFolderRecurse.Invoke(new MethodInvoker(delegate { btnAddDriversFolderRecurse.Enabled = true; }));
            btnRemoveDriver.Invoke(new MethodInvoker(delegate { btnRemoveDriver.Enabled = true; }));

            // ONLINE marks the running system as the listed driver target.
            DriversCurrentlyShownPath = "ONLINE";
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            Update_label(lblStatus, "Idle");
        }
    }
}
