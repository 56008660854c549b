/*
 * Prepares the main window when it opens, and handles picking a mount folder and an image to
 * mount. Form1_Load starts the DISM API, detects Windows PE from the registry, sets up list views,
 * combo boxes and button states, reads the running OS name and version through WMI, and enables
 * the image-editing buttons when DISM already reports a mounted image. It then creates or reads
 * DISM_Tool.ini to restore saved options, finds registry hives still loaded under temporary names,
 * and writes a default File_Exclusions.ini. The click handlers share TempMountPath, WIMToMount and
 * the ini file with the load step. Each handler loads the ini fresh, changes one key and saves it
 * back, so the file is the only store of settings between runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Microsoft.Dism;
using Microsoft.Wim;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs once before the form is shown. DismApi.Initialize must come first, because
        /// DismApi.GetMountedImages is called further down in this method and DismApi.GetImageInfo
        /// is called later in BtnSelectImageToMount_Click. The DISM log goes to dism.log in the
        /// application's startup folder. The ini and exclusion files below use bare relative names,
        /// so they resolve against the process's current directory, which can differ from that
        /// folder.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Initialise Dism
            DismApi.Initialize(DismLogLevel.LogErrorsWarnings, Application.StartupPath + @"\dism.log");

            // Is the tool running under Windows PE ?
            using (RegistryKey winPE = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\WinPE", false))
            {
                // The WinPE subkey only exists under Windows PE, so a non-null key is the test.
                // RunningUnderWindowsPE then changes later steps: the default MountPath is not
                // filled in from the temp folder, and a mount folder on b: triggers a warning in
                // btnSelectMountFolder_Click.
                if (winPE != null)
                {
                    RunningUnderWindowsPE = true;
                    // Restoring the default mount folder points at the user temp folder, so the
                    // button that does it is turned off under Windows PE.
                    this.btnRestoreDefaultMountFolder.Enabled = false;
                    this.Text = "DISM Tool (Windows PE)";
                    Append_tb(tbDebug, "RunningUnderWindowsPE = True");
                }
            }

            // A fixed border and no maximize box keep the window at its designed size, which the
            // fixed column widths below are laid out for.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            
            // The Debug tab is taken out here and only put back near the end of this method when
            // DISM_Tool.ini has EnableDebugTab set to 1. Removing it first means the re-added tab
            // appears last in the tab strip.
            this.TabControl1.TabPages.Remove(TabPage_Debug);
            
            #region Install_ListViews

            // Packages
            lvwPackages.Columns.Add("Package Name", 580);
            // Column widths are in pixels. The column order set here fixes the sub-item index that
            // the code filling each list must use.
            lvwPackages.Columns.Add("State", 80);
            lvwPackages.Columns.Add("Install Time", 120);
            lvwPackages.View = System.Windows.Forms.View.Details;
            lvwPackages.FullRowSelect = true;            
            lvwPackages.HideSelection = false;

            // Provisioned Packages
            lvwProvisionedPackages.Columns.Add("Package Name", 280);
            lvwProvisionedPackages.Columns.Add("Display Name", 120);
            lvwProvisionedPackages.Columns.Add("Architecture", 70);
            lvwProvisionedPackages.Columns.Add("Install Location", 220);
            lvwProvisionedPackages.Columns.Add("Version", 110);
            lvwProvisionedPackages.View = System.Windows.Forms.View.Details;
            lvwProvisionedPackages.FullRowSelect = true;
            lvwProvisionedPackages.HideSelection = false;

            // Features
            lvwFeatures.Columns.Add("Feature Name", 250);
            lvwFeatures.Columns.Add("Description", 450);
            lvwFeatures.Columns.Add("State", 80);
            lvwFeatures.View = System.Windows.Forms.View.Details;
            lvwFeatures.FullRowSelect = true;
            lvwFeatures.HideSelection = false;

            // Drivers
            lvwDrivers.Columns.Add("Class Description", 0);
            lvwDrivers.Columns.Add("Class Name", 0);
            lvwDrivers.Columns.Add("Class GUID", 0);
            lvwDrivers.Columns.Add("Published Name", 90);
            lvwDrivers.Columns.Add("Original File Name", 200);
            lvwDrivers.Columns.Add("Provider Name", 100);
            lvwDrivers.Columns.Add("Catalog File", 100);
            lvwDrivers.Columns.Add("Version", 80);
            lvwDrivers.Columns.Add("Date", 75);
            lvwDrivers.Columns.Add("Boot Critical", 70);
            lvwDrivers.Columns.Add("Driver Signature", 90);
            lvwDrivers.View = System.Windows.Forms.View.Details;
            lvwDrivers.FullRowSelect = true;
            lvwDrivers.HideSelection = false;

            // Capabilities
            lvwCapabilities.Columns.Add("Capability Name", 300);
            lvwCapabilities.Columns.Add("State", 80);
            lvwCapabilities.View = System.Windows.Forms.View.Details;
            lvwCapabilities.FullRowSelect = true;
            lvwCapabilities.HideSelection = false;

            #endregion
            
            #region Storage_ListView

            // No columns are added to the disk list here, so whatever fills it must add its own. A
            // non-clickable header stops sorting clicks, and grid lines with a light grey back
            // colour mark the list as a display table.
            lvwDiskInfo.View = System.Windows.Forms.View.Details;
            lvwDiskInfo.FullRowSelect = true;
            lvwDiskInfo.HideSelection = false;
            lvwDiskInfo.GridLines = true;
            lvwDiskInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvwDiskInfo.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);

            #endregion            
                       
            #region Mount_ComboBoxes

            // The item order maps the selected index to the option: index 0 is False and index 1
            // is True. DropDownList stops free text, so only these two values can be chosen. The
            // default is a read-write mount.
            cbMountReadOnly.Items.Add("False");
            cbMountReadOnly.Items.Add("True");
            cbMountReadOnly.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbMountReadOnly.SelectedIndex = 0;

            #endregion

            #region Mount_Buttons

            // The mount, unmount and save buttons all start off. Mount is enabled only after an
            // image is picked, and unmount and save only when a mounted image is found further
            // down in this method.
            btnMountImage.Enabled = false;
            btnUnmountImage.Enabled = false;
            btnSaveChanges.Enabled = false;

            #endregion

            #region Mount_TextBoxes

            // The mount folder and image boxes are read-only, so they can only change through the
            // selection dialogs, which also save the choice to DISM_Tool.ini.
            tbMountFolder.ReadOnly = true;
            tbMountSelectedImage.ReadOnly = true;

            #endregion

            #region Capture_Image_ComboBoxes

            // The index order matches the list: 0 is None, 1 is Fast, 2 is Max. Capture defaults
            // to index 1, Fast.
            cbCompressionType.Items.Add("None");
            cbCompressionType.Items.Add("Fast");
            cbCompressionType.Items.Add("Max");
            cbCompressionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbCompressionType.SelectedIndex = 1;

            #endregion

            #region Capture_Image_Buttons

            btnCancelCapture.Enabled = false;

            #endregion

            #region Capture_Image_TextBoxes

            tbCreateSource.ReadOnly = true;
            tbCreateDestination.ReadOnly = true;

            // The capture scratch folder box is filled from CaptureScratchDir, so that field must
            // already hold its value when the form loads.
            tbScratchDir_Create.Text = CaptureScratchDir;

            // Using the exclusion list is on by default, yet its edit button starts disabled. Some
            // other code must enable the button.
            btnEditExclusionList.Enabled = false;
            chkboxUseExclusionList_Capture.Checked = true; 
            #endregion

            #region Apply_Image_TextBoxes

            tbApplySource.ReadOnly = true;
            tbApplyDestination.ReadOnly = true;

            #endregion

            #region Apply_Image_NumericUpDowns

            // Value is set before Minimum. The control's default range of 0 to 100 already allows
            // 1, so neither assignment is rejected. The upper limit is set later to the image
            // count of the chosen file.
            NumericUpDown_ImageIndex.Value = 1;
            NumericUpDown_ImageIndex.Minimum = 1;
            // cbImageIndexApply gets no items here. DropDownList only stops typed entries until it
            // is filled elsewhere.
            cbImageIndexApply.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

            #endregion

            #region Apply_Image_Buttons

            btnCancelApply.Enabled = false;

            #endregion
            
            #region Export_Image_ComboBoxes

            // Same three options and index mapping as the capture combo box. Export starts on
            // None, index 0, and the box starts disabled.
            cbCompressionType_Export.Items.Add("None");
            cbCompressionType_Export.Items.Add("Fast");
            cbCompressionType_Export.Items.Add("Max");
            cbCompressionType_Export.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbCompressionType_Export.SelectedIndex = 0;
            cbCompressionType_Export.Enabled = false;

            #endregion                                 

            #region Export_Image_NumericUpDowns

            // An image index of 0 is never valid, so the export index starts at 1, with 1 as its
            // floor.
            NumericUpDown_ImageIndex_Export.Value = 1;
            NumericUpDown_ImageIndex_Export.Minimum = 1;
            
            #endregion

            #region Features_Buttons

            // Every image-editing button starts disabled and is switched on only in the
            // mounted-image check below. The count labels start empty so no stale text shows
            // before a list is loaded.
            btnEnableFeature.Enabled = false;
            btnDisableFeature.Enabled = false;

            lblFeaturesCount.Text = "";

            #endregion

            #region Packages_and_Provisioned_Packages_Buttons

            btnAddPackage.Enabled = false;
            btnRemovePackage.Enabled = false;

            lblPackagesCount.Text = "";

            btnRemoveProvisionedPackage.Enabled = false;

            lblProvisionedPackagesCount.Text = "";
            
            #endregion
            
            #region Capabilities_Buttons

            btnAddCapability.Enabled = false;
            btnRemoveCapability.Enabled = false;

            lblCapabilitiesCount.Text = "";

            #endregion
            
            #region Drivers_Buttons

            btnAddDriver.Enabled = false;
            btnAddDriversFolder.Enabled = false;
            btnAddDriversFolderRecurse.Enabled = false;
            btnRemoveDriver.Enabled = false;

            lblDriversCount.Text = "";
            
            #endregion

            #region Split_WIM_Buttons and Checkboxes

            // The split control's floor is 1, so a value of 0 can never be passed on. The split
            // button stays off until a file is chosen.
            NumericUpDown_SplitWIM.Minimum = 1;

            btnSplitWIM.Enabled = false;

            lblSplitWIM_SelectedFile.Text = "";
            lblSplitWIM_SelectedFileSize.Text = "";
            
            #endregion
            
            #region Storage_Buttons

            // The disk action buttons start off, and so does the preset script button until a
            // preset is chosen. The two DiskPart presets are listed GPT first (index 0) and MBR
            // second (index 1).
            btnRename.Enabled = false;
            btnEject.Enabled = false;
            btnFormat.Enabled = false;
            btnSetClearReadOnly.Enabled = false;

            btnRunPresetScript.Enabled = false;
            cbDiskPartPresets.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDiskPartPresets.Items.Add("Create Partitions for Windows Image (GPT)");
            cbDiskPartPresets.Items.Add("Create Partitions for Windows Image (MBR)");

            #endregion
                        
            #region Registry_Buttons

            // Every unload and regedit button starts off. The temp hive check further down turns
            // on the ones whose hive is found still loaded.
            btnRegUnloadSoftware.Enabled = false;
            btnOpenRegEditSoftware.Enabled = false;

            btnRegUnloadSystem.Enabled = false;
            btnOpenRegEditSystem.Enabled = false;

            btnRegUnloadDefaultUser.Enabled = false;
            btnOpenRegEditDefaultUser.Enabled = false;

            btnRegUnloadAll.Enabled = false;
      
            #endregion

            #region Progress_Labels

            // The estimated-time labels start hidden so they only show while an operation reports
            // progress.
            lblProgressBar1.Text = "";

            lblEstimatedTimeRemaining.Visible = false;
            lblEstimatedTimeRemaining_Title.Visible = false;

            #endregion

            #region OSName and OSVersions for Windows Editions Checker
                        
            // Get Version and Name of currently running Operating System
            string osQuery = "SELECT * FROM Win32_OperatingSystem";
            // Only the first Win32_OperatingSystem instance is used; the loop breaks after one
            // pass. Caption is trimmed before it goes into OSName.
            ManagementObjectSearcher osSearcher = new ManagementObjectSearcher(osQuery);
                       
            foreach (ManagementObject os in osSearcher.Get())
            {
                this.OSName = os.Properties["Caption"].Value.ToString().Trim();
                break;
            }

            // osName starts as an empty string. If WMI returns no instance it stays empty, and the
            // Split below gives a one-element array holding an empty string.
            var osName = "";
            string versionQuery = "SELECT * FROM Win32_OperatingSystem";
            ManagementObjectSearcher versionSearcher = new ManagementObjectSearcher(versionQuery);

            // This is a second query on the same WMI class. A service pack major version of 0
            // takes the first branch, where the WMI version string is extended with a fourth part
            // from the registry.
            foreach (ManagementObject os in versionSearcher.Get())
            {
                // Check Service Pack Major Version, this is so it returns the correct Version of Windows Server 2016
                if (os.Properties["ServicePackMajorVersion"].Value.ToString() == "0")
                {
                    // Registry.GetValue returns null when the ReleaseId value or its key is
                    // missing, and this is what the null check below relies on.
                    var releaseId = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId", null);

                    // Example: Version 10.0.17763 with ReleaseId 1809 gives 10.0.17763.1809. With
                    // no ReleaseId it gives 10.0.17763.0, so either way the result has four
                    // dot-separated parts.
                    osName = releaseId is null ? os.Properties["Version"].Value.ToString() + ".0" : os.Properties["Version"].Value.ToString() + "." + releaseId.ToString();
                }
                else
                {
                    // With a non-zero service pack the version comes from Environment.OSVersion.
                    // Version.ToString gives major.minor.build.revision, which also has four
                    // parts.
                    osName = System.Environment.OSVersion.Version.ToString(); // Gets exact version of Windows
                }
                break;
            }
            
            // Create new array based on osName.Split, but removing period "." 
            OSVersions = osName.Split('.');

            #endregion

            #region Check for Mounted Images
            
            // The loop writes every mounted image into tbMount, so the selected-image box ends up
            // showing the last one. The cached paths below are taken from the first image,
            // mountedImages[0].
            ReadOnlyCollection<DismMountedImageInfo> mountedImages = DismApi.GetMountedImages();
            foreach (DismMountedImageInfo mounted in mountedImages)
            {
                this.Append_tb(tbMount, "Mounted image found: \r\n\r\n" + mounted.ImageFilePath + "\r\nis mounted to\r\n" + mounted.MountPath + "\r\n");
                this.tbMountSelectedImage.Text = mounted.ImageFilePath;
            }

            // Image Edition Tab
            if (mountedImages.Count > 0)
            {
                // Finding any mounted image enables unmount, save, and every add/remove button on
                // the editing sub-tabs, so work can carry on with an image left mounted from a
                // previous session.
                btnUnmountImage.Enabled = true;
                btnSaveChanges.Enabled = true;
                
                // Set Subtabs Buttons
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

                // Path caching
                PackagesCurrentlyShownPath = mountedImages[0].MountPath;
                // All five CurrentlyShownPath fields are set to the same mount path, which ties
                // each list's cached source to the image found at startup.
                ProvisionedPackagesCurrentlyShownPath = mountedImages[0].MountPath;
                DriversCurrentlyShownPath = mountedImages[0].MountPath;
                FeaturesCurrentlyShownPath = mountedImages[0].MountPath;
                CapabilitiesCurrentlyShownPath = mountedImages[0].MountPath;
            }

            #endregion
             
            #region DISM_Tool.ini

            // Create "DISM_Tool.ini" if it is missing
            if (!File.Exists("DISM_Tool.ini"))
            {
                // Writes a fresh ini holding every key this form reads, each with its default:
                // empty mount paths, logging, integrity and verify options off, third-party
                // drivers only on, RAM disk warning shown, and debug tab hidden.
                try
                {
                    var ini = new IniFile();
                    ini.AddSection("MOUNT").AddKey("MountPath").Value = "";
                    ini.AddSection("MOUNT").AddKey("LastImageMountedPath").Value = "";
                    ini.AddSection("CAPTURE").AddKey("EnableLogging").Value = "0";
                    ini.AddSection("CAPTURE").AddKey("CheckIntegrity").Value = "0";
                    ini.AddSection("CAPTURE").AddKey("VerifyImage").Value = "0";
                    ini.AddSection("APPLY").AddKey("EnableLogging").Value = "0";
                    ini.AddSection("APPLY").AddKey("CheckIntegrity").Value = "0";
                    ini.AddSection("APPLY").AddKey("VerifyImage").Value = "0";
                    ini.AddSection("EXPORT").AddKey("CheckIntegrity").Value = "0";
                    ini.AddSection("DRIVERS").AddKey("ThirdPartyOnly").Value = "1";
                    ini.AddSection("MISC").AddKey("DisableRAMDiskWarning").Value = "0";  
                    ini.AddSection("DEBUG").AddKey("EnableDebugTab").Value = "0";
                    ini.Save("DISM_Tool.ini");
                }
                catch (Exception ex)
                {
                    // A failed create is reported but does not stop loading. The File.Exists check
                    // that follows then skips the read, and the controls keep the defaults set
                    // above.
                    MessageBox.Show($"DISM_Tool.ini file could not be created\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
            // If file present...
            if (File.Exists("DISM_Tool.ini"))
            {
                // If the file exists, including one just created, it is read fresh and applied to
                // the controls.
                try
                {
                    var ini = new IniFile();
                    ini.Load("DISM_Tool.ini", false);

                    // Set MountPath if not set
                    if (string.IsNullOrEmpty(ini.GetKeyValue("MOUNT", "MountPath")) & (RunningUnderWindowsPE == false))
                    {
                        // The & evaluates both sides, and a value is written to the ini only when
                        // it is empty and not under Windows PE. Under Windows PE an empty value
                        // goes to the else-if, where Directory.Exists of an empty string is false,
                        // so TempMountPath is left unchanged. In this branch the default is the
                        // user temp folder plus \MountTemp, and it is saved straight away so the
                        // next start reads it back.
                        TempMountPath = Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp + @"\MountTemp";
                        tbMountFolder.Text = TempMountPath;

                        // Save to ini
                        try
                        {
                            ini.SetKeyValue("MOUNT", "MountPath", TempMountPath);
                            ini.Save("DISM_Tool.ini");
                        }
                        catch (System.Exception ex)
                        {
                            MessageBox.Show($"DISM_Tool.ini file could not be updated\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (Directory.Exists(ini.GetKeyValue("MOUNT", "MountPath")))
                    {
                        // A saved mount path is only used if that folder still exists. Otherwise
                        // TempMountPath and the text box are left as they were.
                        TempMountPath = ini.GetKeyValue("MOUNT", "MountPath");
                        tbMountFolder.Text = TempMountPath;
                    }
                   
                    // Capture Image - Advanced Options
                    if (Operators.CompareString(ini.GetKeyValue("CAPTURE", "EnableLogging"), "1", false) == 0)
                    {
                        this.chkboxEnableLogging_Capture.Checked = true;
                    }

                    // Apply Image - Advanced Options
                    if (Operators.CompareString(ini.GetKeyValue("APPLY", "EnableLogging"), "1", false) == 0)
                    {
                        this.chkboxEnableLogging_Apply.Checked = true;
                    }

                    // Capture Image
                    if (Operators.CompareString(ini.GetKeyValue("CAPTURE", "CheckIntegrity"), "1", false) == 0)
                    {
                        this.chkboxCheckIntegrity_Capture.Checked = true;
                    }

                    // Apply Image
                    if (Operators.CompareString(ini.GetKeyValue("APPLY", "CheckIntegrity"), "1", false) == 0)
                    {
                        this.chkboxCheckIntegrity_Apply.Checked = true;
                    }

                    // Export Image
                    if (Operators.CompareString(ini.GetKeyValue("EXPORT", "CheckIntegrity"), "1", false) == 0)
                    {
                        this.chkboxCheckIntegrity_Export.Checked = true;
                    }

                    // Capture Image - Advanced Options
                    if (Operators.CompareString(ini.GetKeyValue("CAPTURE", "VerifyImage"), "1", false) == 0)
                    {
                        this.chkboxVerifyImage_Capture.Checked = true;
                    }

                    // Apply Image - Advanced Options
                    if (Operators.CompareString(ini.GetKeyValue("APPLY", "VerifyImage"), "1", false) == 0)
                    {
                        this.chkboxVerifyImage_Apply.Checked = true;
                    }

                    // Driver - Show 3rd-Party only on open
                    if (Operators.CompareString(ini.GetKeyValue("DRIVERS", "ThirdPartyOnly"), "1", false) == 0)
                    {
                        // ThirdPartyOnly defaults to 1 in a newly created ini, so this box is
                        // ticked unless the user has changed the file.
                        this.chkboxThirdPartyOnly.Checked = true;
                    }

                    if (Operators.CompareString(ini.GetKeyValue("MISC", "DisableRAMDiskWarning"), "1", false) == 0)
                    {
                        // The flag turns off the RAM disk warning in btnSelectMountFolder_Click.
                        DisableRAMDiskWarning = true;
                    }

                    // Show the Debug Tab if enabled
                    if (Operators.CompareString(ini.GetKeyValue("DEBUG", "EnableDebugTab"), "1", false) == 0)
                    {
                        // Re-adds the Debug tab that was removed at the start of this method.
                        this.TabControl1.TabPages.Add(TabPage_Debug);
                    }                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"DISM_Tool.ini file could not be loaded\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            #endregion

            #region Check for Temp Registry Entries

            // Software
            var software = Registry.LocalMachine.OpenSubKey(@"Temp_Software", false);
            // A Temp_Software key under HKEY_LOCAL_MACHINE means a software hive is still loaded
            // under that name. The buttons are switched to their loaded state: load off, unload
            // and regedit on. The key is opened read-only, only to test that it exists, and is
            // closed straight away.
            if (software != null)
            {
                btnRegLoadSoftware.Enabled = false;
                btnRegUnloadSoftware.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                btnOpenRegEditSoftware.Enabled = true;
                // Select moves focus to the regedit button of each found hive. If several hives
                // are found, the last one checked keeps focus.
                btnOpenRegEditSoftware.Select();
                SoftwareRegistryLoaded = true;
                software.Close();
            }

            // System
            var system = Registry.LocalMachine.OpenSubKey(@"Temp_System", false);
            // Same test and button switch for a system hive loaded as Temp_System under
            // HKEY_LOCAL_MACHINE.
            if (system != null)
            {
                btnRegLoadSystem.Enabled = false;
                btnRegUnloadSystem.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                btnOpenRegEditSystem.Enabled = true;
                btnOpenRegEditSystem.Select();
                // These flags record which hives are loaded, for the other registry handlers to
                // read.
                SystemRegistryLoaded = true;
                system.Close();
            }

            // DefaultUser
            var defaultUser = Registry.Users.OpenSubKey(@"Temp_DefaultUser", false);
            // The default user hive is looked for under HKEY_USERS, not HKEY_LOCAL_MACHINE.
            if (defaultUser != null)
            {
                btnRegLoadDefaultUser.Enabled = false;
                btnRegUnloadDefaultUser.Enabled = true;
                btnRegUnloadAll.Enabled = true;
                btnOpenRegEditDefaultUser.Enabled = true;
                btnOpenRegEditDefaultUser.Select();
                DefaultUserRegistryLoaded = true;
                defaultUser.Close();
            }

            #endregion
                        
            #region File_Exclusions

            // Recreate File_Exclusions.ini
            if (!File.Exists("File_Exclusions.ini"))
            {
                // The entries are joined with CRLF, and the last one has no trailing line break.
                // The file is only written when missing, so a user-edited list is never
                // overwritten.
                string fileExclusions = @"\$ntfs.log" + "\r\n" +
                                        @"\hiberfil.sys" + "\r\n" +
                                        @"\pagefile.sys" + "\r\n" +
                                        @"\swapfile.sys" + "\r\n" +
                                        @"\System Volume Information" + "\r\n" +
                                        @"\RECYCLER" + "\r\n" +
                                        @"\Windows\CSC";
                try
                {
                    // The append argument is false, so the file is created with exactly this text.
                    Microsoft.VisualBasic.FileIO.FileSystem.WriteAllText("File_Exclusions.ini", fileExclusions, false);
                }
                catch (Exception ex)
                {
                    // A write failure is only logged to the debug box, with no message to the
                    // user.
                    Append_tb(tbDebug, "Load - WriteAllText - File_Exclusions.ini");
                    Append_tb(tbDebug, ex.Message);
                }
            }

            #endregion
        }

        /// <summary>
        /// Lets the user pick a new mount folder. The folder must be empty; it is then stored in
        /// TempMountPath, the text box and the MountPath key of the ini.
        /// </summary>
        private void btnSelectMountFolder_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog selectMountPoint = new FolderBrowserDialog();
            selectMountPoint.Description = "Select location to use for mounting images";
            // The dialog opens on the current mount path. If that path is empty, the dialog uses
            // its own default.
            selectMountPoint.SelectedPath = TempMountPath;
            selectMountPoint.ShowNewFolderButton = true;

            DialogResult result = selectMountPoint.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            else // DialogResult = OK 
            {
                #region Check Directory provided is empty

                try
                {
                    // The | evaluates both sides, so files and subfolders are both listed. Any
                    // single entry of either kind rejects the folder, which DISM needs empty to
                    // mount into.
                    if (Directory.GetFiles(selectMountPoint.SelectedPath).Count() > 0 | Directory.GetDirectories(selectMountPoint.SelectedPath).Count() > 0)
                    {
                        MessageBox.Show("The directory you choose as a mount point needs to be empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // An error while listing, such as a denied folder, is logged and shown, and
                    // the selection is abandoned.
                    Append_tb(tbDebug, "btnSelectMountFolder");
                    Append_tb(tbDebug, ex.Message);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                #endregion

                #region RAMDisk Check

                // Under Windows PE, a path containing b: in any case, for example B:\Mount, is
                // taken to be the RAM disk. This only warns: the method still carries on and saves
                // the path. DisableRAMDiskWarning from the ini suppresses the warning.
                if ((RunningUnderWindowsPE == true) && selectMountPoint.SelectedPath.ToLower().Contains("b:") && (DisableRAMDiskWarning == false))
                {
                    MessageBox.Show("It is not advisable to use a RAMDisk for mounting, as this can cause errors with unmounting and adding packages etc", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                #endregion

                // The new path takes effect in memory and on screen before the ini is written. If
                // saving fails, the change still holds for this session only.
                TempMountPath = selectMountPoint.SelectedPath;
                tbMountFolder.Text = TempMountPath;

                #region Update DISM_Tool.ini

                try
                {
                    var ini = new IniFile();
                    // The ini is reloaded rather than rebuilt, so only MountPath changes and all
                    // other keys are kept.
                    ini.Load("DISM_Tool.ini", false);
                    ini.SetKeyValue("MOUNT", "MountPath", TempMountPath);
                    ini.Save("DISM_Tool.ini");
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"DISM_Tool.ini file could not be updated\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                #endregion
            }
        }

        private void BtnRestoreDefaultMountFolder_Click(object sender, EventArgs e)
        {
            // Resets the mount folder to the user temp folder plus \MountTemp, the same default
            // Form1_Load uses, and saves it as MountPath.
            TempMountPath = Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp + @"\MountTemp";
            tbMountFolder.Text = TempMountPath;

            // Update DISM_Tool.ini
            try
            {
                // The inner catch handles read and write failures with a message box. The outer
                // catch only logs to the debug box if something escapes the inner handler.
                try
                {
                    var ini = new IniFile();
                    ini.Load("DISM_Tool.ini", false);
                    ini.SetKeyValue("MOUNT", "MountPath", TempMountPath);
                    ini.Save("DISM_Tool.ini");
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"DISM_Tool.ini file could not be updated\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Append_tb(tbDebug, "btnRestoreDefaultMountFolder");
                Append_tb(tbDebug, ex.Message);
            }
        }

        private void BtnSelectImageToMount_Click(object sender, EventArgs e)
        {
            // Lets the user choose a WIM or VHD file, shows DISM's details for every image in it,
            // sets the index range for mounting, and remembers the file's folder in the ini for
            // the next time the dialog opens.
            OpenFileDialog selectImage = new OpenFileDialog();
            selectImage.Title = "Select image to mount";

            #region Get Last Path

            // If the ini is missing, InitialDirectory is not set and the dialog uses its own
            // default folder.
            if (File.Exists("DISM_Tool.ini"))
            {
                try
                {
                    var ini = new IniFile();
                    ini.Load("DISM_Tool.ini", false);

                    var LastImageMountedPath = ini.GetKeyValue("MOUNT", "LastImageMountedPath");
                    // Any non-null value is used, including an empty string. Only null falls back
                    // to C:\.
                    if (LastImageMountedPath != null)
                    {
                        selectImage.InitialDirectory = LastImageMountedPath;
                    }
                    else
                    {
                        selectImage.InitialDirectory = "C:\\";
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"DISM_Tool.ini file could not be loaded\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // If reading the ini fails, the dialog still opens, starting at C:\.
                    selectImage.InitialDirectory = "C:\\";
                }
            }

            #endregion
                        
            // The first filter entry, shown by default, matches both extensions. The next two
            // narrow the list to WIM or VHD.
            selectImage.Filter = "Image Files|*.wim;*.vhd|WIM File|*.wim|VHD File|*.vhd";
            DialogResult result = selectImage.ShowDialog();

            if (result != DialogResult.OK)
            {
                return;
            }
            else // DialogResult = OK 
            {
                WIMToMount = selectImage.FileName;
                // The info box is cleared so that only the new file's details are shown.
                tbMount.Clear();

                try
                {
                    // DismApi.GetImageInfo returns one entry per image in the file. The product
                    // name, version and image type at the top are taken from the first entry only.
                    ReadOnlyCollection<DismImageInfo> imageInfoList = DismApi.GetImageInfo(WIMToMount);
                    Append_tb(tbMount, "Product Name: " + imageInfoList[0].ProductName);
                    Append_tb(tbMount, "Product Version: " + imageInfoList[0].ProductVersion.ToString());

                    Append_tb(tbMount, "");

                    if (imageInfoList[0].ImageType == DismImageType.Wim)
                    {
                        Append_tb(tbMount, "Image Type: WIM");
                    }

                    if (imageInfoList[0].ImageType == DismImageType.Vhd)
                    {
                        Append_tb(tbMount, "Image Type: VHD");
                    }

                    Append_tb(tbMount, "");
                    Append_tb(tbMount, "Image Count: " + Conversions.ToString(imageInfoList.Count));
                    Append_tb(tbMount, "");

                    // The index picker's upper limit is set to the image count. For a file with 3
                    // images the mount index can be 1 to 3, matching the 1-based ImageIndex
                    // printed below.
                    NumericUpDown_ImageIndex.Maximum = new decimal(imageInfoList.Count);

                    foreach (var image in imageInfoList)
                    {
                        Append_tb(tbMount, Strings.Space(5) + "Image: " + Conversions.ToString(image.ImageIndex));
                        Append_tb(tbMount, "");
                        Append_tb(tbMount, Strings.Space(5) + "Image Name: " + image.ImageName);
                        Append_tb(tbMount, Strings.Space(5) + "Image Description: " + image.ImageDescription);
                        // ImageSize is converted to Int64 and passed to ShowTotalFileSize to get
                        // the size text that is shown.
                        Append_tb(tbMount, Strings.Space(5) + "Image Size: " + ShowTotalFileSize(System.Convert.ToInt64(image.ImageSize)));
                        Append_tb(tbMount, Strings.Space(5) + "Installation Type: " + image.InstallationType);

                        // DefaultLanguage is checked for null before its DisplayName is read, so
                        // an image without one skips this line.
                        if (image.DefaultLanguage != null)
                        {
                            Append_tb(tbMount, Strings.Space(5) + "Default Language: " + image.DefaultLanguage.DisplayName);
                        }

                        Append_tb(tbMount, Strings.Space(5) + "Architecture: " + image.Architecture.ToString());
                        Append_tb(tbMount, Strings.Space(5) + "Created: " + Conversions.ToString(image.CustomizedInfo.CreatedTime));
                        Append_tb(tbMount, Strings.Space(5) + "Modified: " + Conversions.ToString(image.CustomizedInfo.ModifiedTime));
                        Append_tb(tbMount, Strings.Space(5) + "Files: " + Conversions.ToString(image.CustomizedInfo.FileCount));
                        Append_tb(tbMount, Strings.Space(5) + "Directories: " + Conversions.ToString(image.CustomizedInfo.DirectoryCount));

                        // Each of the three Bootable values prints its own line. Any other value
                        // prints nothing.
                        if (image.Bootable == DismImageBootable.Yes)
                        {
                            Append_tb(tbMount, Strings.Space(5) + "Image Bootable: YES");
                        }

                        if (image.Bootable == DismImageBootable.No)
                        {
                            Append_tb(tbMount, Strings.Space(5) + "Image Bootable: NO");
                        }

                        if (image.Bootable == DismImageBootable.Unknown)
                        {
                            Append_tb(tbMount, Strings.Space(5) + "Image Bootable: Unknown");
                        }

                        Append_tb(tbMount, "");

                        #region Update DISM_Tool.ini

                        // This block is inside the loop over images, so the ini is written once
                        // per image. A 3-image file saves the same LastImageMountedPath three
                        // times. Only the folder is stored, so the next dialog opens there.
                        try
                        {
                            try
                            {
                                var ini = new IniFile();
                                ini.Load("DISM_Tool.ini", false);
                                ini.SetKeyValue("MOUNT", "LastImageMountedPath", Path.GetDirectoryName(WIMToMount));
                                ini.Save("DISM_Tool.ini");
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show($"DISM_Tool.ini file could not be updated\r\n{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Append_tb(tbDebug, "btnSelectImageToMount");
                            Append_tb(tbDebug, ex.Message);
                        }
                        #endregion

                        // The selected-image box and the Mount button are only set inside the
                        // loop. They are therefore set only if the file has at least one image.
                        tbMountSelectedImage.Text = WIMToMount;
                        btnMountImage.Enabled = true;
                    }

                }
                catch (Exception ex)
                {
                    // Any failure, such as an unreadable or unsupported file, is shown to the
                    // user. The selection is then cleared and Mount is disabled so the bad file
                    // cannot be mounted.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbMountSelectedImage.Text = "";
                    btnMountImage.Enabled = false;
                }
            }
        }
    }
}
