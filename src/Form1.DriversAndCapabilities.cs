/*
 * Runs the driver and capability tabs of the form. Each click handler disables its buttons, runs
 * one DISM operation on a thread-pool task, then re-enables the buttons and reloads the list on
 * the UI thread. Every worker opens a DismSession on the image recorded in
 * DriversCurrentlyShownPath or CapabilitiesCurrentlyShownPath and closes it in a finally block.
 * The literal "ONLINE" in those fields marks the running system, and driver changes are refused
 * for it, so only offline images are modified. A DismRebootRequiredException sets a reboot flag
 * that the handlers check after the await, which leaves the buttons disabled and skips the reload.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Management;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Dism;
using System.Security.Principal;

namespace DISM_Tool
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Removes the driver selected in lvwDrivers from the image currently shown. The buttons
        /// are disabled before the await so no second driver operation can start while the worker
        /// runs. The continuation after the await resumes on the UI thread, so the controls can be
        /// touched directly again.
        /// </summary>
        private async void btnRemoveDriver_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing. Only the first selected item is used.
            if (lvwDrivers.SelectedItems.Count > 0)
            {
                btnGetDrivers.Enabled = false;
                btnGetDriversOnline.Enabled = false;
                btnAddDriver.Enabled = false;
                btnAddDriversFolder.Enabled = false;
                btnAddDriversFolderRecurse.Enabled = false;
                btnRemoveDriver.Enabled = false;

                // Column 3 holds the name passed to DismApi.RemoveDriver. This is not the original
                // file name, which lvwDrivers_DoubleClick reads from column 4. The text is read
                // here on the UI thread, so the worker receives a plain string and never reads the
                // ListView.
                var DriverToRemove = lvwDrivers.SelectedItems[0].SubItems[3].Text;
                Update_label(lblStatus, "Removing Driver: " + DriverToRemove);
                await Task.Run(() => RemoveDriver(DriverToRemove));
                Update_label(lblStatus, "Idle");
                // DriversRebootRequired is set by the worker on a reboot-required result.
                // Returning here leaves all six buttons disabled and the list not reloaded.
                if (DriversRebootRequired) return;

                btnGetDrivers.Enabled = true;
                btnGetDriversOnline.Enabled = true;
                btnAddDriver.Enabled = true;
                btnAddDriversFolder.Enabled = true;
                btnAddDriversFolderRecurse.Enabled = true;
                btnRemoveDriver.Enabled = true;

                // Reloads the list from the same source it was shown from, so the removed driver
                // disappears. The list methods are called directly, so they run synchronously on
                // the UI thread.
                try
                {
                    lvwDrivers.Items.Clear();
                    // CompareString with false compares the text exactly and case-sensitively,
                    // returning 0 on a match. A null path compares like an empty string, so it
                    // takes the offline branch.
                    if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
                        ListDriversOnline();
                    else
                        ListDrivers(DriversCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    // A refresh failure is only logged to tbDebug, with the handler name written
                    // first so the log shows where it came from.
                    Append_tb(tbDebug, "btnRemoveDriver");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread started by btnRemoveDriver_Click. It opens an offline DISM
        /// session on the shown image, removes one driver and closes the session, whether the
        /// removal succeeded or threw.
        /// </summary>
        public void RemoveDriver(string DriverToRemove)
        {
            // Removal is refused for the running system. The caller still re-enables its buttons
            // and reloads the list afterwards.
            if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
            {
                MessageBox.Show("Drivers cannot be removed from online image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // Starts as null so the finally block can tell whether a session was ever opened.
                DismSession Session = null;
                // DISM reports no percentage here, so a marquee shows activity and the progress
                // label is blanked.
                Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
                Update_label(lblProgressBar1, "");
                try
                {
                    Session = DismApi.OpenOfflineSession(DriversCurrentlyShownPath);
                    DismApi.RemoveDriver(Session, DriverToRemove);
                }
                catch (DismRebootRequiredException ex)
                {
                    // This catch must stay above the general Exception catch, because C# requires
                    // the more specific type to come first. The change was made but needs a
                    // restart, so the flag blocks further driver edits.
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DriversRebootRequired = true;
                    // Invoke runs each assignment on the UI thread and waits for it, because
                    // control properties cannot be set from this worker thread. The caller already
                    // disabled these buttons, and its early return keeps them disabled.
                    this.Invoke(new MethodInvoker(() => btnGetDrivers.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnGetDriversOnline.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnRemoveDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriver.Enabled = false));
                }
                catch (Exception ex)
                {
                    // Any other failure is shown, logged and swallowed. The caller then always
                    // goes on to re-enable its buttons and refresh the list.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Append_tb(tbDebug, "RemoveDriver");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    // Session is null when OpenOfflineSession itself threw, and then there is
                    // nothing to close.
                    if (Session != null) DismApi.CloseSession(Session);
                }
                // Placed after the try statement, so the bar returns to blocks after success and
                // after either caught exception.
                Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            }
        }

        /// <summary>
        /// Asks for one .inf file and adds it to the shown offline image on a worker thread, using
        /// the same disable, await, re-enable and refresh sequence as removal. Cancelling the
        /// dialog changes nothing.
        /// </summary>
        private async void btnAddDriver_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog()
            {
                Filter = "INF|*.inf",
                Title = "Select INF file for driver you wish to install"
            };
            // ShowDialog blocks the UI thread until the user closes the dialog.
            DialogResult dialogResult = openFileDialog1.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                btnGetDrivers.Enabled = false;
                btnGetDriversOnline.Enabled = false;
                btnAddDriver.Enabled = false;
                btnAddDriversFolder.Enabled = false;
                btnAddDriversFolderRecurse.Enabled = false;
                btnRemoveDriver.Enabled = false;

                // FileName is the full path of the chosen .inf, taken as a string before the
                // worker starts.
                var DriverToAdd = openFileDialog1.FileName;
                Update_label(lblStatus, "Adding Driver: " + DriverToAdd);
                await Task.Run(() => AddDriver(DriverToAdd));
                Update_label(lblStatus, "Idle");
                // This is the same reboot check as removal: after a reboot-required result the
                // buttons stay disabled and the list is not reloaded.
                if (DriversRebootRequired) return;

                btnGetDrivers.Enabled = true;
                btnGetDriversOnline.Enabled = true;
                btnAddDriver.Enabled = true;
                btnAddDriversFolder.Enabled = true;
                btnAddDriversFolderRecurse.Enabled = true;
                btnRemoveDriver.Enabled = true;

                try
                {
                    lvwDrivers.Items.Clear();
                    if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
                        ListDriversOnline();
                    else
                        ListDrivers(DriversCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnAddDriver");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }

        /// <summary>
        /// Worker for btnAddDriver_Click. It adds a single .inf to the offline image and refuses
        /// the ONLINE sentinel, just as RemoveDriver does.
        /// </summary>
        public void AddDriver(string DriverToAdd)
        {
            if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
            {
                MessageBox.Show("Drivers cannot be added to online image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                DismSession Session = null;
                Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
                Update_label(lblProgressBar1, "");
                try
                {
                    Session = DismApi.OpenOfflineSession(DriversCurrentlyShownPath);
                    // The true argument is DismApi's force-unsigned flag, so unsigned drivers are
                    // accepted as well.
                    DismApi.AddDriver(Session, DriverToAdd, true);
                }
                catch (DismRebootRequiredException ex)
                {
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DriversRebootRequired = true;
                    // All six driver buttons are turned off here, matching what the caller already
                    // disabled; RemoveDriver disables only four.
                    this.Invoke(new MethodInvoker(() => btnGetDrivers.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnGetDriversOnline.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnRemoveDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolder.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolderRecurse.Enabled = false));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Append_tb(tbDebug, "AddDriver");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    if (Session != null) DismApi.CloseSession(Session);
                }
                Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            }
        }

        /// <summary>
        /// Adds every driver found directly in a chosen folder. The .inf files are counted first,
        /// and a folder without any is refused before a button is disabled, so a rejected folder
        /// leaves the tab usable.
        /// </summary>
        private async void btnAddDriversFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                Description = "Select folder containing drivers you wish to install"
            };
            var dialogResult = folderBrowserDialog.ShowDialog();

            if (dialogResult != DialogResult.OK) return; // user canceled

            var selectedPath = folderBrowserDialog.SelectedPath;
            // TopDirectoryOnly means a folder whose .inf files sit only in subfolders counts 0 and
            // is rejected here. The recursive button covers that layout.
            int infCount = Directory.GetFiles(selectedPath, "*.inf", SearchOption.TopDirectoryOnly).Length;
            if (infCount == 0)
            {
                MessageBox.Show("Selected folder does not contain any driver .inf files", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            btnGetDrivers.Enabled = false;
            btnGetDriversOnline.Enabled = false;
            btnAddDriver.Enabled = false;
            btnAddDriversFolder.Enabled = false;
            btnAddDriversFolderRecurse.Enabled = false;
            btnRemoveDriver.Enabled = false;

            Update_label(lblStatus, "Adding Drivers From Folder: " + selectedPath);
            // selectedPath is a local string, so the worker receives only the path and never the
            // dialog object.
            await Task.Run(() => AddDriversFolder(selectedPath));
            Update_label(lblStatus, "Idle");
            if (DriversRebootRequired) return;

            btnGetDrivers.Enabled = true;
            btnGetDriversOnline.Enabled = true;
            btnAddDriver.Enabled = true;
            btnAddDriversFolder.Enabled = true;
            btnAddDriversFolderRecurse.Enabled = true;
            btnRemoveDriver.Enabled = true;

            try
            {
                lvwDrivers.Items.Clear();
                if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
                    ListDriversOnline();
                else
                    ListDrivers(DriversCurrentlyShownPath);
            }
            catch (Exception ex)
            {
                Append_tb(tbDebug, "btnAddDrivers");
                Append_tb(tbDebug, ex.Message);
            }
        }

        /// <summary>
        /// Worker for btnAddDriversFolder_Click. It sends the whole folder to DISM in one call
        /// within one session.
        /// </summary>
        public void AddDriversFolder(string DriversFolderToAdd)
        {
            if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
            {
                MessageBox.Show("Drivers cannot be added to online image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                DismSession Session = null;
                Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
                Update_label(lblProgressBar1, "");
                try
                {
                    Session = DismApi.OpenOfflineSession(DriversCurrentlyShownPath);
                    // The third argument is the force-unsigned flag, set to true. The fourth,
                    // false, keeps DISM to the folder itself, and it is the only difference from
                    // AddDriversFolderRecurse.
                    DismApi.AddDriversEx(Session, DriversFolderToAdd, true, false);
                }
                catch (DismRebootRequiredException ex)
                {
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DriversRebootRequired = true;
                    this.Invoke(new MethodInvoker(() => btnGetDrivers.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnGetDriversOnline.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnRemoveDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolder.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolderRecurse.Enabled = false));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Append_tb(tbDebug, "AddDrivers");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    if (Session != null) DismApi.CloseSession(Session);
                }
                Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            }
        }

        /// <summary>
        /// Works like btnAddDriversFolder_Click, but the pre-check and the DISM call both cover
        /// every subfolder of the chosen folder.
        /// </summary>
        private async void btnAddDriversFolderRecurse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                Description = "Select folder (including subfolders) containing drivers you wish to install"
            };
            var dialogResult = folderBrowserDialog.ShowDialog();

            if (dialogResult != DialogResult.OK) return; // user canceled

            var selectedPath = folderBrowserDialog.SelectedPath;
            int infCount;
            try
            {
                // AllDirectories walks the whole tree, so one unreadable subfolder makes GetFiles
                // throw, for example an UnauthorizedAccessException. That error is shown and ends
                // the click before anything is disabled.
                infCount = Directory.GetFiles(selectedPath, "*.inf", SearchOption.AllDirectories).Length;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // For example, a tree with .inf files only three levels deep counts more than 0 and
            // passes, while a tree with none anywhere is refused here.
            if (infCount == 0)
            {
                MessageBox.Show("Selected folders do not contain any driver .inf files", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            btnGetDrivers.Enabled = false;
            btnGetDriversOnline.Enabled = false;
            btnAddDriver.Enabled = false;
            btnAddDriversFolder.Enabled = false;
            btnAddDriversFolderRecurse.Enabled = false;
            btnRemoveDriver.Enabled = false;

            Update_label(lblStatus, "Adding Drivers From Folder including Subfolders: " + selectedPath);
            await Task.Run(() => AddDriversFolderRecurse(selectedPath));
            Update_label(lblStatus, "Idle");
            if (DriversRebootRequired) return;

            btnGetDrivers.Enabled = true;
            btnGetDriversOnline.Enabled = true;
            btnAddDriver.Enabled = true;
            btnAddDriversFolder.Enabled = true;
            btnAddDriversFolderRecurse.Enabled = true;
            btnRemoveDriver.Enabled = true;

            try
            {
                lvwDrivers.Items.Clear();
                if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
                    ListDriversOnline();
                else
                    ListDrivers(DriversCurrentlyShownPath);
            }
            catch (Exception ex)
            {
                Append_tb(tbDebug, "btnAddDrivers");
                Append_tb(tbDebug, ex.Message);
            }
        }

        /// <summary>
        /// Worker for btnAddDriversFolderRecurse_Click. Apart from the recursion flag it matches
        /// AddDriversFolder, including its debug tag.
        /// </summary>
        public void AddDriversFolderRecurse(string DriversFolderToAdd)
        {
            if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
            {
                MessageBox.Show("Drivers cannot be added to online image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                DismSession Session = null;
                Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
                Update_label(lblProgressBar1, "");
                try
                {
                    Session = DismApi.OpenOfflineSession(DriversCurrentlyShownPath);
                    // The final true tells AddDriversEx to search subfolders too.
                    DismApi.AddDriversEx(Session, DriversFolderToAdd, true, true);
                }
                catch (DismRebootRequiredException ex)
                {
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DriversRebootRequired = true;
                    this.Invoke(new MethodInvoker(() => btnGetDrivers.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnGetDriversOnline.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnRemoveDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriver.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolder.Enabled = false));
                    this.Invoke(new MethodInvoker(() => btnAddDriversFolderRecurse.Enabled = false));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Append_tb(tbDebug, "AddDrivers");
                    Append_tb(tbDebug, ex.Message);
                }
                finally
                {
                    if (Session != null) DismApi.CloseSession(Session);
                }
                Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
            }
        }

        /// <summary>
        /// Shows details for the selected driver. It opens its own offline session directly on the
        /// UI thread, queries DISM with the file name from column 4 and closes the session again.
        /// </summary>
        private void lvwDrivers_DoubleClick(object sender, EventArgs e)
        {
            if (lvwDrivers.SelectedItems.Count > 0)
            {
                // For the running system no details are queried, and the same text as the removal
                // refusal is shown.
                if (Operators.CompareString(DriversCurrentlyShownPath, "ONLINE", false) == 0)
                {
                    MessageBox.Show("Drivers cannot be removed from online image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    DismSession Session = null;
                    try
                    {
                        Session = DismApi.OpenOfflineSession(DriversCurrentlyShownPath);
                        // Only the first entry of the returned collection is used for the hardware
                        // fields below.
                        var driverCollection = DismApi.GetDriverInfo(Session, lvwDrivers.SelectedItems[0].SubItems[4].Text);
                        // DISM's fields are combined with the class name and class GUID taken from
                        // columns 1 and 2 of the row, each separated by a blank line.
                        MessageBox.Show("Original File Name: " + lvwDrivers.SelectedItems[0].SubItems[4].Text + "\r\n\r\nHardware Description: " + driverCollection[0].HardwareDescription + "\r\n\r\nHardware ID: " + driverCollection[0].HardwareId + "\r\n\r\nManufacturer: " + driverCollection[0].ManufacturerName + "\r\n\r\nServer Name: " + driverCollection[0].ServerName + "\r\n\r\nClass Name: " + lvwDrivers.SelectedItems[0].SubItems[1].Text + "\r\n\r\nClass GUID: " + lvwDrivers.SelectedItems[0].SubItems[2].Text, "Driver Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Append_tb(tbDebug, "lvwDrivers_DoubleClick");
                        Append_tb(tbDebug, ex.Message);
                    }
                    finally
                    {
                        // Closes the session even when the query or the message box threw.
                        if (Session != null) DismApi.CloseSession(Session);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the capabilities of an offline image chosen by the user. The list and count are
        /// cleared and both get buttons disabled before the dialog opens, and the buttons are
        /// re-enabled whether the dialog was accepted or cancelled.
        /// </summary>
        private async void btnGetCapabilities_Click(object sender, EventArgs e)
        {
            btnGetCapabilities.Enabled = false;
            btnGetCapabilitiesOnline.Enabled = false;
            lblCapabilitiesCount.Text = "";
            lvwCapabilities.Items.Clear();

            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.Description = "Select mounted image or offline OS path you wish to check\r\n\r\nN.B. Select root directory NOT the Windows directory";
            // The dialog starts at TempMountPath, so a freshly mounted image is the default
            // choice.
            folderBrowserDialog1.SelectedPath = TempMountPath;
            DialogResult dialogResult = folderBrowserDialog1.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                // The lambda reads SelectedPath from the dialog after ShowDialog has returned, so
                // the worker gets the final choice.
                await Task.Run(() => ListCapabilities(folderBrowserDialog1.SelectedPath));
            }
            btnGetCapabilities.Enabled = true;
            btnGetCapabilitiesOnline.Enabled = true;
            // Runs on the UI thread after the worker has filled the list. It sorts ascending on
            // column 0, the capability name, and also runs on the empty list left after a cancel.
            lvwCapabilities.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwCapabilities.Sort();
        }

        /// <summary>
        /// Online counterpart of btnGetCapabilities_Click. No dialog is shown because the running
        /// system is always the target.
        /// </summary>
        private async void btnGetCapabilitiesOnline_Click(object sender, EventArgs e)
        {
            btnGetCapabilities.Enabled = false;
            btnGetCapabilitiesOnline.Enabled = false;
            lblCapabilitiesCount.Text = "";
            lvwCapabilities.Items.Clear();

            await Task.Run(() => ListCapabilitiesOnline());

            btnGetCapabilities.Enabled = true;
            btnGetCapabilitiesOnline.Enabled = true;
            lvwCapabilities.ListViewItemSorter = new ListViewComparer(0, SortOrder.Ascending);
            lvwCapabilities.Sort();
        }

        /// <summary>
        /// Worker that opens an offline session on SelectedPath, writes the count label and then
        /// adds one row per capability, holding its name and state.
        /// </summary>
        private void ListCapabilities(string SelectedPath)
        {
            Update_label(lblStatus, "Checking capabilities " + SelectedPath);
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            DismSession Session = null;
            try
            {
                Session = DismApi.OpenOfflineSession(SelectedPath);
                DismCapabilityCollection capabilityCollection = DismApi.GetCapabilities(Session);
                // With zero capabilities the label reads "No capabilities found" and the list is
                // cleared through Invoke on the UI thread. The loop below then adds nothing.
                if (capabilityCollection.Count == 0)
                {
                    Update_label(lblCapabilitiesCount, "No capabilities found");
                    lvwCapabilities.Invoke(new MethodInvoker(delegate { lvwCapabilities.Items.Clear(); }));
                }
                else
                {
                    // For example, a collection of 12 gives the label "12 capabilities found".
                    Update_label(lblCapabilitiesCount, Conversions.ToString(capabilityCollection.Count) + " capabilities found");
                }
                // The arrayCapabilities field is reused for every row, and a new ListViewItem is
                // built from it each time before Update_lvw is called.
                foreach (DismCapability SingleCapability in capabilityCollection)
                {
                    this.arrayCapabilities[0] = SingleCapability.Name;
                    // The state enum is stored as its name text, which is what the second column
                    // shows.
                    this.arrayCapabilities[1] = SingleCapability.State.ToString();
                    this.ListViewCapabilties = new ListViewItem(this.arrayCapabilities);
                    Update_lvw(lvwCapabilities, ListViewCapabilties);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListCapabilities");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (Session != null) DismApi.CloseSession(Session);
            }
            // These lines follow the finally block, so they run after a successful listing and
            // after a caught error. Invoke is needed because this method runs on a worker thread.
            this.Invoke(new MethodInvoker(() => btnRemoveCapability.Enabled = true));
            this.Invoke(new MethodInvoker(() => btnAddCapability.Enabled = true));
            // Records the listed image so btnRemoveCapability_Click can reload from the same
            // place.
            CapabilitiesCurrentlyShownPath = SelectedPath;
            Update_label(lblStatus, "Idle");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Same as ListCapabilities, but it targets the running system and records the ONLINE
        /// sentinel instead of a path.
        /// </summary>
        private void ListCapabilitiesOnline()
        {
            Update_label(lblStatus, "Checking capabilities");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Marquee);
            Update_label(lblProgressBar1, "");
            DismSession Session = null;
            try
            {
                // OpenOnlineSession opens the running Windows installation, so no path is needed.
                Session = DismApi.OpenOnlineSession();
                DismCapabilityCollection capabilityCollection = DismApi.GetCapabilities(Session);
                if (capabilityCollection.Count == 0)
                {
                    Update_label(lblCapabilitiesCount, "No capabilities found");
                    lvwCapabilities.Invoke(new MethodInvoker(delegate { lvwCapabilities.Items.Clear(); }));
                }
                else
                {
                    Update_label(lblCapabilitiesCount, Conversions.ToString(capabilityCollection.Count) + " capabilities found");
                }
                foreach (DismCapability SingleCapability in capabilityCollection)
                {
                    this.arrayCapabilities[0] = SingleCapability.Name;
                    this.arrayCapabilities[1] = SingleCapability.State.ToString();
                    this.ListViewCapabilties = new ListViewItem(this.arrayCapabilities);
                    Update_lvw(lvwCapabilities, ListViewCapabilties);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Append_tb(tbDebug, "ListCapabilitiesOnline");
                Append_tb(tbDebug, ex.Message);
            }
            finally
            {
                if (Session != null) DismApi.CloseSession(Session);
            }
            this.Invoke(new MethodInvoker(() => btnRemoveCapability.Enabled = true));
            this.Invoke(new MethodInvoker(() => btnAddCapability.Enabled = true));
            // btnRemoveCapability_Click compares against this sentinel to choose the online
            // reload.
            CapabilitiesCurrentlyShownPath = "ONLINE";
            Update_label(lblStatus, "Idle");
            Change_progressbar(ProgressBar1, ProgressBarStyle.Blocks);
        }

        /// <summary>
        /// Removes the capability selected in lvwCapabilities, whose name is in column 0, on a
        /// worker thread. If no reboot is required, the list is reloaded from the recorded source.
        /// </summary>
        private async void btnRemoveCapability_Click(object sender, EventArgs e)
        {
            if (lvwCapabilities.SelectedItems.Count > 0)
            {
                btnGetCapabilities.Enabled = false;
                btnGetCapabilitiesOnline.Enabled = false;
                btnAddCapability.Enabled = false;
                btnRemoveCapability.Enabled = false;

                var CapabilityToRemove = lvwCapabilities.SelectedItems[0].SubItems[0].Text;
                Update_label(lblStatus, "Removing Capability: " + CapabilityToRemove);
                await Task.Run(() => RemoveCapability(CapabilityToRemove));
                Update_label(lblStatus, "Idle");
                // When CapabilitiesRebootRequired is set, returning here leaves all four
                // capability buttons disabled and skips the reload.
                if (CapabilitiesRebootRequired) return;

                btnGetCapabilities.Enabled = true;
                btnGetCapabilitiesOnline.Enabled = true;
                btnAddCapability.Enabled = true;
                btnRemoveCapability.Enabled = true;

                // The list methods are called directly, not through Task.Run, so during this
                // reload they run on the UI thread and the handler waits for them.
                try
                {
                    lvwCapabilities.Items.Clear();
                    if (Operators.CompareString(CapabilitiesCurrentlyShownPath, "ONLINE", false) == 0)
                        ListCapabilitiesOnline();
                    else
                        ListCapabilities(CapabilitiesCurrentlyShownPath);
                }
                catch (Exception ex)
                {
                    Append_tb(tbDebug, "btnRemoveCapability");
                    Append_tb(tbDebug, ex.Message);
                }
            }
        }
    }

}
