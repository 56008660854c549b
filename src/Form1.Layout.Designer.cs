using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.TabControl1 = new TabControl();
            this.TabPage_Mount_Unmount = new TabPage();
            this.btnSaveChanges = new Button();
            this.cbMountReadOnly = new ComboBox();
            this.Label29 = new Label();
            this.Label28 = new Label();
            this.Label26 = new Label();
            this.Label27 = new Label();
            this.tbMountSelectedImage = new TextBox();
            this.tbMountFolder = new TextBox();
            this.btnSelectImageToMount = new Button();
            this.Label20 = new Label();
            this.NumericUpDown_ImageIndex = new NumericUpDown();
            this.btnRestoreDefaultMountFolder = new Button();
            this.chkDeleteMountFolderAfterUnmount = new CheckBox();
            this.tbMount = new TextBox();
            this.btnSelectMountFolder = new Button();
            this.btnOpenMountFolder = new Button();
            this.btnUnmountImage = new Button();
            this.btnMountImage = new Button();
            this.TabPage_Capture = new TabPage();
            this.btnEditExclusionList = new Button();
            this.chkboxUseExclusionList_Capture = new CheckBox();
            this.btnCreateScratchDir = new Button();
            this.tbScratchDir_Create = new TextBox();
            this.Label25 = new Label();
            this.btnCreateSource = new Button();
            this.tbCreateSource = new TextBox();
            this.chkboxAppendExistingImage = new CheckBox();
            this.Label11 = new Label();
            this.chkboxEnableLogging_Capture = new CheckBox();
            this.chkboxCheckIntegrity_Capture = new CheckBox();
            this.btnCreateDestination = new Button();
            this.tbCreateDestination = new TextBox();
            this.Label5 = new Label();
            this.Label4 = new Label();
            this.btnCancelCapture = new Button();
            this.Label3 = new Label();
            this.cbCompressionType = new ComboBox();
            this.chkboxVerifyImage_Capture = new CheckBox();
            this.tbImageDescription = new TextBox();
            this.tbImageName = new TextBox();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.tbCapture = new TextBox();
            this.btnCaptureImage = new Button();
            this.TabPage_Apply = new TabPage();
            this.btnSelectDestination_Apply = new Button();
            this.tbApplyDestination = new TextBox();
            this.btnCancelApply = new Button();
            this.Label13 = new Label();
            this.Label12 = new Label();
            this.chkboxEnableLogging_Apply = new CheckBox();
            this.chkboxCheckIntegrity_Apply = new CheckBox();
            this.chkboxVerifyImage_Apply = new CheckBox();
            this.tbApply = new TextBox();
            this.Label10 = new Label();
            this.cbImageIndexApply = new ComboBox();
            this.tbApplySourceInformation = new TextBox();
            this.Label9 = new Label();
            this.btnSelectImage_Apply = new Button();
            this.tbApplySource = new TextBox();
            this.Label8 = new Label();
            this.btnApply = new Button();
            this.TabPageExport = new TabPage();
            this.chkboxAppendToExistingDestinationWIM_Export = new CheckBox();
            this.Label22 = new Label();
            this.cbCompressionType_Export = new ComboBox();
            this.tbExportDestination = new TextBox();
            this.tbExportSource = new TextBox();
            this.chkboxCheckIntegrity_Export = new CheckBox();
            this.Label21 = new Label();
            this.NumericUpDown_ImageIndex_Export = new NumericUpDown();
            this.tbExport = new TextBox();
            this.btnCancelExport = new Button();
            this.btnExportImage = new Button();
            this.btnSelectDestinationWIM_Export = new Button();
            this.btnSelectSourceWIM_Export = new Button();
            this.TabPage_Packages = new TabPage();
            this.Label17 = new Label();
            this.btnAddPackage = new Button();
            this.lblPackagesCount = new Label();
            this.btnRemovePackage = new Button();
            this.lvwPackages = new ListView();
            this.btnGetPackagesOnline = new Button();
            this.btnGetPackages = new Button();
            this.TabPage_ProvisionedPackages = new TabPage();
            this.lblProvisionedPackagesCount = new Label();
            this.btnGetProvisionedPackagesOnline = new Button();
            this.btnGetProvisionedPackages = new Button();
            this.btnRemoveProvisionedPackage = new Button();
            this.lvwProvisionedPackages = new ListView();
            this.TabPage_Drivers = new TabPage();
            this.btnAddDriversFolderRecurse = new Button();
            this.btnAddDriversFolder = new Button();
            this.Label15 = new Label();
            this.btnAddDriver = new Button();
            this.lblDriversCount = new Label();
            this.chkboxThirdPartyOnly = new CheckBox();
            this.btnRemoveDriver = new Button();
            this.lvwDrivers = new ListView();
            this.btnGetDriversOnline = new Button();
            this.btnGetDrivers = new Button();
            this.TabPage_Features = new TabPage();
            this.btnEnableFeature = new Button();
            this.lblFeaturesCount = new Label();
            this.btnDisableFeature = new Button();
            this.lvwFeatures = new ListView();
            this.btnGetFeaturesOnline = new Button();
            this.btnGetFeatures = new Button();
            this.TabPage_Capabilities = new TabPage();
            this.Label18 = new Label();
            this.btnAddCapability = new Button();
            this.lblCapabilitiesCount = new Label();
            this.btnRemoveCapability = new Button();
            this.lvwCapabilities = new ListView();
            this.btnGetCapabilitiesOnline = new Button();
            this.btnGetCapabilities = new Button();
            this.TabPage_Misc = new TabPage();
            this.GroupBox6 = new GroupBox();
            this.btnOpenLogFile = new Button();
            this.GroupBox2 = new GroupBox();
            this.btnListMounted = new Button();
            this.btnCleanMountPoints = new Button();
            this.GroupBox5 = new GroupBox();
            this.btnSetInfo = new Button();
            this.tbMisc = new TextBox();
            this.btnGetInfo = new Button();
            this.GroupBox4 = new GroupBox();
            this.btnGetLastErrorMessage = new Button();
            this.GroupBox3 = new GroupBox();
            this.btnScanImageHealth = new Button();
            this.btnCheckImageHealth = new Button();
            this.btnRestoreImageHealth = new Button();
            this.GroupBox1 = new GroupBox();
            this.lblSplitWIM_SplitSize = new Label();
            this.Label7 = new Label();
            this.NumericUpDown_SplitWIM = new NumericUpDown();
            this.Label6 = new Label();
            this.lblSplitWIM_SelectedFileSize = new Label();
            this.lblSplitWIM_SelectedFile = new Label();
            this.btnSplitWIM_SelectFile = new Button();
            this.btnSplitWIM = new Button();
            this.TabPage_DiskPart = new TabPage();
            this.chkboxMapDriveLetterToDiskNumber = new CheckBox();
            this.btnViewPresetScript = new Button();
            this.btnRunPresetScript = new Button();
            this.btnFormat = new Button();
            this.btnSetClearReadOnly = new Button();
            this.btnEject = new Button();
            this.btnRename = new Button();
            this.btnListDisk = new Button();
            this.btnListVolume = new Button();
            this.Label19 = new Label();
            this.cbDiskPartPresets = new ComboBox();
            this.lblSelectedDiskOrVolumeNumber = new Label();
            this.chkboxRemovableOnly = new CheckBox();
            this.lvwDiskInfo = new ListView();
            this.TabPage_Registry = new TabPage();
            this.Label30 = new Label();
            this.btnOpenRegEditDefaultUser = new Button();
            this.btnRegUnloadDefaultUser = new Button();
            this.btnRegLoadDefaultUser = new Button();
            this.btnRegUnloadAll = new Button();
            this.btnOpenRegEditSystem = new Button();
            this.btnRegUnloadSystem = new Button();
            this.btnRegLoadSystem = new Button();
            this.btnOpenRegEditSoftware = new Button();
            this.btnRegUnloadSoftware = new Button();
            this.btnRegLoadSoftware = new Button();
            this.TabPage_Debug = new TabPage();
            this.Label31 = new Label();
            this.tbDebug = new TextBox();
            this.TabPage_About = new TabPage();
            this.PictureBox_Donate = new PictureBox();
            this.Label24 = new Label();
            this.Label23 = new Label();
            this.PictureBox_Logo = new PictureBox();
            this.LinkLabel1 = new LinkLabel();
            this.ProgressBar1 = new ProgressBar();
            this.lblProgressBar1 = new Label();
            this.lblStatus = new Label();
            this.Label14 = new Label();
            this.lblEstimatedTimeRemaining = new Label();
            this.lblEstimatedTimeRemaining_Title = new Label();
            this.Label16 = new Label();
            this.lblProcessing = new Label();
            this.TabControl1.SuspendLayout();
            this.TabPage_Mount_Unmount.SuspendLayout();
            ((ISupportInitialize)this.NumericUpDown_ImageIndex).BeginInit();
            this.TabPage_Capture.SuspendLayout();
            this.TabPage_Apply.SuspendLayout();
            this.TabPageExport.SuspendLayout();
            ((ISupportInitialize)this.NumericUpDown_ImageIndex_Export).BeginInit();
            this.TabPage_Packages.SuspendLayout();
            this.TabPage_ProvisionedPackages.SuspendLayout();
            this.TabPage_Drivers.SuspendLayout();
            this.TabPage_Features.SuspendLayout();
            this.TabPage_Capabilities.SuspendLayout();
            this.TabPage_Misc.SuspendLayout();
            this.GroupBox6.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            ((ISupportInitialize)this.NumericUpDown_SplitWIM).BeginInit();
            this.TabPage_DiskPart.SuspendLayout();
            this.TabPage_Registry.SuspendLayout();
            this.TabPage_Debug.SuspendLayout();
            this.TabPage_About.SuspendLayout();
            ((ISupportInitialize)this.PictureBox_Donate).BeginInit();
            ((ISupportInitialize)this.PictureBox_Logo).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.TabPage_Mount_Unmount);
            this.TabControl1.Controls.Add(this.TabPage_Capture);
            this.TabControl1.Controls.Add(this.TabPage_Apply);
            this.TabControl1.Controls.Add(this.TabPageExport);
            this.TabControl1.Controls.Add(this.TabPage_Packages);
            this.TabControl1.Controls.Add(this.TabPage_ProvisionedPackages);
            this.TabControl1.Controls.Add(this.TabPage_Drivers);
            this.TabControl1.Controls.Add(this.TabPage_Features);
            this.TabControl1.Controls.Add(this.TabPage_Capabilities);
            this.TabControl1.Controls.Add(this.TabPage_Misc);
            this.TabControl1.Controls.Add(this.TabPage_DiskPart);
            this.TabControl1.Controls.Add(this.TabPage_Registry);
            this.TabControl1.Controls.Add(this.TabPage_Debug);
            this.TabControl1.Controls.Add(this.TabPage_About);
            this.TabControl1.Location = new System.Drawing.Point(12, 12);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(847, 390);
            this.TabControl1.TabIndex = 0;
            // 
            // TabPage_Mount_Unmount
            // 
            this.TabPage_Mount_Unmount.Controls.Add(this.btnSaveChanges);
            this.TabPage_Mount_Unmount.Controls.Add(this.cbMountReadOnly);
            this.TabPage_Mount_Unmount.Controls.Add(this.Label29);
            this.TabPage_Mount_Unmount.Controls.Add(this.Label28);
            this.TabPage_Mount_Unmount.Controls.Add(this.Label26);
            this.TabPage_Mount_Unmount.Controls.Add(this.Label27);
            this.TabPage_Mount_Unmount.Controls.Add(this.tbMountSelectedImage);
            this.TabPage_Mount_Unmount.Controls.Add(this.tbMountFolder);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnSelectImageToMount);
            this.TabPage_Mount_Unmount.Controls.Add(this.Label20);
            this.TabPage_Mount_Unmount.Controls.Add(this.NumericUpDown_ImageIndex);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnRestoreDefaultMountFolder);
            this.TabPage_Mount_Unmount.Controls.Add(this.chkDeleteMountFolderAfterUnmount);
            this.TabPage_Mount_Unmount.Controls.Add(this.tbMount);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnSelectMountFolder);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnOpenMountFolder);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnUnmountImage);
            this.TabPage_Mount_Unmount.Controls.Add(this.btnMountImage);
            this.TabPage_Mount_Unmount.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Mount_Unmount.Name = "TabPage_Mount_Unmount";
            this.TabPage_Mount_Unmount.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Mount_Unmount.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Mount_Unmount.TabIndex = 10;
            this.TabPage_Mount_Unmount.Text = "Mount/Unmount";
            this.TabPage_Mount_Unmount.UseVisualStyleBackColor = true;
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Location = new System.Drawing.Point(342, 302);
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(111, 25);
            this.btnSaveChanges.TabIndex = 86;
            this.btnSaveChanges.Text = "Save Changes";
            this.btnSaveChanges.UseVisualStyleBackColor = true;
            // 
            // cbMountReadOnly
            // 
            this.cbMountReadOnly.FormattingEnabled = true;
            this.cbMountReadOnly.Location = new System.Drawing.Point(140, 335);
            this.cbMountReadOnly.Name = "cbMountReadOnly";
            this.cbMountReadOnly.Size = new System.Drawing.Size(69, 21);
            this.cbMountReadOnly.TabIndex = 85;
            // 
            // Label29
            // 
            this.Label29.AutoSize = true;
            this.Label29.Location = new System.Drawing.Point(27, 338);
            this.Label29.Name = "Label29";
            this.Label29.Size = new System.Drawing.Size(93, 13);
            this.Label29.TabIndex = 84;
            this.Label29.Text = "Mount Read Only:";
            // 
            // Label28
            // 
            this.Label28.AutoSize = true;
            this.Label28.Location = new System.Drawing.Point(27, 89);
            this.Label28.Name = "Label28";
            this.Label28.Size = new System.Drawing.Size(40, 13);
            this.Label28.TabIndex = 82;
            this.Label28.Text = "Status:";
            // 
            // Label26
            // 
            this.Label26.AutoSize = true;
            this.Label26.Location = new System.Drawing.Point(27, 59);
            this.Label26.Name = "Label26";
            this.Label26.Size = new System.Drawing.Size(84, 13);
            this.Label26.TabIndex = 81;
            this.Label26.Text = "Selected Image:";
            // 
            // Label27
            // 
            this.Label27.AutoSize = true;
            this.Label27.Location = new System.Drawing.Point(27, 29);
            this.Label27.Name = "Label27";
            this.Label27.Size = new System.Drawing.Size(72, 13);
            this.Label27.TabIndex = 80;
            this.Label27.Text = "Mount Folder:";
            // 
            // tbMountSelectedImage
            // 
            this.tbMountSelectedImage.Location = new System.Drawing.Point(140, 56);
            this.tbMountSelectedImage.Name = "tbMountSelectedImage";
            this.tbMountSelectedImage.Size = new System.Drawing.Size(348, 20);
            this.tbMountSelectedImage.TabIndex = 79;
            // 
            // tbMountFolder
            // 
            this.tbMountFolder.Location = new System.Drawing.Point(140, 26);
            this.tbMountFolder.Name = "tbMountFolder";
            this.tbMountFolder.Size = new System.Drawing.Size(348, 20);
            this.tbMountFolder.TabIndex = 78;
            // 
            // btnSelectImageToMount
            // 
            this.btnSelectImageToMount.Location = new System.Drawing.Point(494, 54);
            this.btnSelectImageToMount.Name = "btnSelectImageToMount";
            this.btnSelectImageToMount.Size = new System.Drawing.Size(28, 23);
            this.btnSelectImageToMount.TabIndex = 4;
            this.btnSelectImageToMount.Text = "...";
            this.btnSelectImageToMount.UseVisualStyleBackColor = true;
            // 
            // Label20
            // 
            this.Label20.AutoSize = true;
            this.Label20.Location = new System.Drawing.Point(27, 308);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(68, 13);
            this.Label20.TabIndex = 75;
            this.Label20.Text = "Image Index:";
            // 
            // NumericUpDown_ImageIndex
            // 
            this.NumericUpDown_ImageIndex.Location = new System.Drawing.Point(140, 305);
            this.NumericUpDown_ImageIndex.Name = "NumericUpDown_ImageIndex";
            this.NumericUpDown_ImageIndex.Size = new System.Drawing.Size(41, 20);
            this.NumericUpDown_ImageIndex.TabIndex = 74;
            // 
            // btnRestoreDefaultMountFolder
            // 
            this.btnRestoreDefaultMountFolder.Location = new System.Drawing.Point(528, 23);
            this.btnRestoreDefaultMountFolder.Name = "btnRestoreDefaultMountFolder";
            this.btnRestoreDefaultMountFolder.Size = new System.Drawing.Size(162, 25);
            this.btnRestoreDefaultMountFolder.TabIndex = 2;
            this.btnRestoreDefaultMountFolder.Text = "Restore Default Mount Folder";
            this.btnRestoreDefaultMountFolder.UseVisualStyleBackColor = true;
            // 
            // chkDeleteMountFolderAfterUnmount
            // 
            this.chkDeleteMountFolderAfterUnmount.AutoSize = true;
            this.chkDeleteMountFolderAfterUnmount.Location = new System.Drawing.Point(576, 308);
            this.chkDeleteMountFolderAfterUnmount.Name = "chkDeleteMountFolderAfterUnmount";
            this.chkDeleteMountFolderAfterUnmount.Size = new System.Drawing.Size(238, 17);
            this.chkDeleteMountFolderAfterUnmount.TabIndex = 72;
            this.chkDeleteMountFolderAfterUnmount.Text = "Delete Mount Folder after Unmounting Image";
            this.chkDeleteMountFolderAfterUnmount.UseVisualStyleBackColor = true;
            // 
            // tbMount
            // 
            this.tbMount.Location = new System.Drawing.Point(140, 86);
            this.tbMount.Multiline = true;
            this.tbMount.Name = "tbMount";
            this.tbMount.ScrollBars = ScrollBars.Vertical;
            this.tbMount.Size = new System.Drawing.Size(465, 206);
            this.tbMount.TabIndex = 71;
            // 
            // btnSelectMountFolder
            // 
            this.btnSelectMountFolder.Location = new System.Drawing.Point(494, 24);
            this.btnSelectMountFolder.Name = "btnSelectMountFolder";
            this.btnSelectMountFolder.Size = new System.Drawing.Size(28, 23);
            this.btnSelectMountFolder.TabIndex = 1;
            this.btnSelectMountFolder.Text = "...";
            this.btnSelectMountFolder.UseVisualStyleBackColor = true;
            // 
            // btnOpenMountFolder
            // 
            this.btnOpenMountFolder.Location = new System.Drawing.Point(696, 23);
            this.btnOpenMountFolder.Name = "btnOpenMountFolder";
            this.btnOpenMountFolder.Size = new System.Drawing.Size(111, 25);
            this.btnOpenMountFolder.TabIndex = 3;
            this.btnOpenMountFolder.Text = "Open Mount Folder";
            this.btnOpenMountFolder.UseVisualStyleBackColor = true;
            // 
            // btnUnmountImage
            // 
            this.btnUnmountImage.Location = new System.Drawing.Point(459, 302);
            this.btnUnmountImage.Name = "btnUnmountImage";
            this.btnUnmountImage.Size = new System.Drawing.Size(111, 25);
            this.btnUnmountImage.TabIndex = 6;
            this.btnUnmountImage.Text = "Unmount Image";
            this.btnUnmountImage.UseVisualStyleBackColor = true;
            // 
            // btnMountImage
            // 
            this.btnMountImage.Location = new System.Drawing.Point(225, 302);
            this.btnMountImage.Name = "btnMountImage";
            this.btnMountImage.Size = new System.Drawing.Size(111, 25);
            this.btnMountImage.TabIndex = 5;
            this.btnMountImage.Text = "Mount Image";
            this.btnMountImage.UseVisualStyleBackColor = true;
            // 
            // TabPage_Capture
            // 
            this.TabPage_Capture.Controls.Add(this.btnEditExclusionList);
            this.TabPage_Capture.Controls.Add(this.chkboxUseExclusionList_Capture);
            this.TabPage_Capture.Controls.Add(this.btnCreateScratchDir);
            this.TabPage_Capture.Controls.Add(this.tbScratchDir_Create);
            this.TabPage_Capture.Controls.Add(this.Label25);
            this.TabPage_Capture.Controls.Add(this.btnCreateSource);
            this.TabPage_Capture.Controls.Add(this.tbCreateSource);
            this.TabPage_Capture.Controls.Add(this.chkboxAppendExistingImage);
            this.TabPage_Capture.Controls.Add(this.Label11);
            this.TabPage_Capture.Controls.Add(this.chkboxEnableLogging_Capture);
            this.TabPage_Capture.Controls.Add(this.chkboxCheckIntegrity_Capture);
            this.TabPage_Capture.Controls.Add(this.btnCreateDestination);
            this.TabPage_Capture.Controls.Add(this.tbCreateDestination);
            this.TabPage_Capture.Controls.Add(this.Label5);
            this.TabPage_Capture.Controls.Add(this.Label4);
            this.TabPage_Capture.Controls.Add(this.btnCancelCapture);
            this.TabPage_Capture.Controls.Add(this.Label3);
            this.TabPage_Capture.Controls.Add(this.cbCompressionType);
            this.TabPage_Capture.Controls.Add(this.chkboxVerifyImage_Capture);
            this.TabPage_Capture.Controls.Add(this.tbImageDescription);
            this.TabPage_Capture.Controls.Add(this.tbImageName);
            this.TabPage_Capture.Controls.Add(this.Label2);
            this.TabPage_Capture.Controls.Add(this.Label1);
            this.TabPage_Capture.Controls.Add(this.tbCapture);
            this.TabPage_Capture.Controls.Add(this.btnCaptureImage);
            this.TabPage_Capture.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Capture.Name = "TabPage_Capture";
            this.TabPage_Capture.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Capture.TabIndex = 5;
            this.TabPage_Capture.Text = "Capture";
            this.TabPage_Capture.UseVisualStyleBackColor = true;
            // 
            // btnEditExclusionList
            // 
            this.btnEditExclusionList.Location = new System.Drawing.Point(618, 141);
            this.btnEditExclusionList.Name = "btnEditExclusionList";
            this.btnEditExclusionList.Size = new System.Drawing.Size(43, 23);
            this.btnEditExclusionList.TabIndex = 28;
            this.btnEditExclusionList.Text = "Edit";
            this.btnEditExclusionList.UseVisualStyleBackColor = true;
            // 
            // chkboxUseExclusionList_Capture
            // 
            this.chkboxUseExclusionList_Capture.AutoSize = true;
            this.chkboxUseExclusionList_Capture.Location = new System.Drawing.Point(500, 145);
            this.chkboxUseExclusionList_Capture.Name = "chkboxUseExclusionList_Capture";
            this.chkboxUseExclusionList_Capture.Size = new System.Drawing.Size(112, 17);
            this.chkboxUseExclusionList_Capture.TabIndex = 27;
            this.chkboxUseExclusionList_Capture.Text = "Use Exclusion List";
            this.chkboxUseExclusionList_Capture.UseVisualStyleBackColor = true;
            // 
            // btnCreateScratchDir
            // 
            this.btnCreateScratchDir.Location = new System.Drawing.Point(412, 176);
            this.btnCreateScratchDir.Name = "btnCreateScratchDir";
            this.btnCreateScratchDir.Size = new System.Drawing.Size(28, 23);
            this.btnCreateScratchDir.TabIndex = 26;
            this.btnCreateScratchDir.Text = "...";
            this.btnCreateScratchDir.UseVisualStyleBackColor = true;
            // 
            // tbScratchDir_Create
            // 
            this.tbScratchDir_Create.Location = new System.Drawing.Point(140, 178);
            this.tbScratchDir_Create.Name = "tbScratchDir_Create";
            this.tbScratchDir_Create.Size = new System.Drawing.Size(268, 20);
            this.tbScratchDir_Create.TabIndex = 25;
            // 
            // Label25
            // 
            this.Label25.AutoSize = true;
            this.Label25.Location = new System.Drawing.Point(27, 181);
            this.Label25.Name = "Label25";
            this.Label25.Size = new System.Drawing.Size(101, 13);
            this.Label25.TabIndex = 24;
            this.Label25.Text = "Temp / Scratch Dir:";
            // 
            // btnCreateSource
            // 
            this.btnCreateSource.Location = new System.Drawing.Point(412, 24);
            this.btnCreateSource.Name = "btnCreateSource";
            this.btnCreateSource.Size = new System.Drawing.Size(28, 23);
            this.btnCreateSource.TabIndex = 23;
            this.btnCreateSource.Text = "...";
            this.btnCreateSource.UseVisualStyleBackColor = true;
            // 
            // tbCreateSource
            // 
            this.tbCreateSource.Location = new System.Drawing.Point(140, 26);
            this.tbCreateSource.Name = "tbCreateSource";
            this.tbCreateSource.Size = new System.Drawing.Size(268, 20);
            this.tbCreateSource.TabIndex = 22;
            // 
            // chkboxAppendExistingImage
            // 
            this.chkboxAppendExistingImage.AutoSize = true;
            this.chkboxAppendExistingImage.Location = new System.Drawing.Point(500, 37);
            this.chkboxAppendExistingImage.Name = "chkboxAppendExistingImage";
            this.chkboxAppendExistingImage.Size = new System.Drawing.Size(134, 17);
            this.chkboxAppendExistingImage.TabIndex = 21;
            this.chkboxAppendExistingImage.Text = "Append Existing Image";
            this.chkboxAppendExistingImage.UseVisualStyleBackColor = true;
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(27, 214);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(40, 13);
            this.Label11.TabIndex = 20;
            this.Label11.Text = "Status:";
            // 
            // chkboxEnableLogging_Capture
            // 
            this.chkboxEnableLogging_Capture.AutoSize = true;
            this.chkboxEnableLogging_Capture.Location = new System.Drawing.Point(500, 106);
            this.chkboxEnableLogging_Capture.Name = "chkboxEnableLogging_Capture";
            this.chkboxEnableLogging_Capture.Size = new System.Drawing.Size(100, 17);
            this.chkboxEnableLogging_Capture.TabIndex = 19;
            this.chkboxEnableLogging_Capture.Text = "Enable Logging";
            this.chkboxEnableLogging_Capture.UseVisualStyleBackColor = true;
            // 
            // chkboxCheckIntegrity_Capture
            // 
            this.chkboxCheckIntegrity_Capture.AutoSize = true;
            this.chkboxCheckIntegrity_Capture.Location = new System.Drawing.Point(500, 83);
            this.chkboxCheckIntegrity_Capture.Name = "chkboxCheckIntegrity_Capture";
            this.chkboxCheckIntegrity_Capture.Size = new System.Drawing.Size(97, 17);
            this.chkboxCheckIntegrity_Capture.TabIndex = 18;
            this.chkboxCheckIntegrity_Capture.Text = "Check Integrity";
            this.chkboxCheckIntegrity_Capture.UseVisualStyleBackColor = true;
            // 
            // btnCreateDestination
            // 
            this.btnCreateDestination.Location = new System.Drawing.Point(412, 54);
            this.btnCreateDestination.Name = "btnCreateDestination";
            this.btnCreateDestination.Size = new System.Drawing.Size(28, 23);
            this.btnCreateDestination.TabIndex = 17;
            this.btnCreateDestination.Text = "...";
            this.btnCreateDestination.UseVisualStyleBackColor = true;
            // 
            // tbCreateDestination
            // 
            this.tbCreateDestination.Location = new System.Drawing.Point(140, 56);
            this.tbCreateDestination.Name = "tbCreateDestination";
            this.tbCreateDestination.Size = new System.Drawing.Size(268, 20);
            this.tbCreateDestination.TabIndex = 16;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(27, 59);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(63, 13);
            this.Label5.TabIndex = 14;
            this.Label5.Text = "Destination:";
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(27, 29);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(44, 13);
            this.Label4.TabIndex = 13;
            this.Label4.Text = "Source:";
            // 
            // btnCancelCapture
            // 
            this.btnCancelCapture.Location = new System.Drawing.Point(678, 57);
            this.btnCancelCapture.Name = "btnCancelCapture";
            this.btnCancelCapture.Size = new System.Drawing.Size(75, 23);
            this.btnCancelCapture.TabIndex = 12;
            this.btnCancelCapture.Text = "Cancel";
            this.btnCancelCapture.UseVisualStyleBackColor = true;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(27, 149);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(97, 13);
            this.Label3.TabIndex = 11;
            this.Label3.Text = "Compression Type:";
            // 
            // cbCompressionType
            // 
            this.cbCompressionType.FormattingEnabled = true;
            this.cbCompressionType.Location = new System.Drawing.Point(140, 146);
            this.cbCompressionType.Name = "cbCompressionType";
            this.cbCompressionType.Size = new System.Drawing.Size(121, 21);
            this.cbCompressionType.TabIndex = 10;
            // 
            // chkboxVerifyImage_Capture
            // 
            this.chkboxVerifyImage_Capture.AutoSize = true;
            this.chkboxVerifyImage_Capture.Location = new System.Drawing.Point(500, 60);
            this.chkboxVerifyImage_Capture.Name = "chkboxVerifyImage_Capture";
            this.chkboxVerifyImage_Capture.Size = new System.Drawing.Size(84, 17);
            this.chkboxVerifyImage_Capture.TabIndex = 9;
            this.chkboxVerifyImage_Capture.Text = "Verify Image";
            this.chkboxVerifyImage_Capture.UseVisualStyleBackColor = true;
            // 
            // tbImageDescription
            // 
            this.tbImageDescription.Location = new System.Drawing.Point(140, 118);
            this.tbImageDescription.Name = "tbImageDescription";
            this.tbImageDescription.Size = new System.Drawing.Size(151, 20);
            this.tbImageDescription.TabIndex = 8;
            // 
            // tbImageName
            // 
            this.tbImageName.Location = new System.Drawing.Point(140, 86);
            this.tbImageName.Name = "tbImageName";
            this.tbImageName.Size = new System.Drawing.Size(151, 20);
            this.tbImageName.TabIndex = 7;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(27, 119);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(95, 13);
            this.Label2.TabIndex = 6;
            this.Label2.Text = "Image Description:";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(27, 89);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(70, 13);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "Image Name:";
            // 
            // tbCapture
            // 
            this.tbCapture.Location = new System.Drawing.Point(140, 211);
            this.tbCapture.Multiline = true;
            this.tbCapture.Name = "tbCapture";
            this.tbCapture.ScrollBars = ScrollBars.Vertical;
            this.tbCapture.Size = new System.Drawing.Size(465, 128);
            this.tbCapture.TabIndex = 4;
            // 
            // btnCaptureImage
            // 
            this.btnCaptureImage.Location = new System.Drawing.Point(678, 28);
            this.btnCaptureImage.Name = "btnCaptureImage";
            this.btnCaptureImage.Size = new System.Drawing.Size(75, 23);
            this.btnCaptureImage.TabIndex = 0;
            this.btnCaptureImage.Text = "Capture";
            this.btnCaptureImage.UseVisualStyleBackColor = true;
            // 
            // TabPage_Apply
            // 
            this.TabPage_Apply.Controls.Add(this.btnSelectDestination_Apply);
            this.TabPage_Apply.Controls.Add(this.tbApplyDestination);
            this.TabPage_Apply.Controls.Add(this.btnCancelApply);
            this.TabPage_Apply.Controls.Add(this.Label13);
            this.TabPage_Apply.Controls.Add(this.Label12);
            this.TabPage_Apply.Controls.Add(this.chkboxEnableLogging_Apply);
            this.TabPage_Apply.Controls.Add(this.chkboxCheckIntegrity_Apply);
            this.TabPage_Apply.Controls.Add(this.chkboxVerifyImage_Apply);
            this.TabPage_Apply.Controls.Add(this.tbApply);
            this.TabPage_Apply.Controls.Add(this.Label10);
            this.TabPage_Apply.Controls.Add(this.cbImageIndexApply);
            this.TabPage_Apply.Controls.Add(this.tbApplySourceInformation);
            this.TabPage_Apply.Controls.Add(this.Label9);
            this.TabPage_Apply.Controls.Add(this.btnSelectImage_Apply);
            this.TabPage_Apply.Controls.Add(this.tbApplySource);
            this.TabPage_Apply.Controls.Add(this.Label8);
            this.TabPage_Apply.Controls.Add(this.btnApply);
            this.TabPage_Apply.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Apply.Name = "TabPage_Apply";
            this.TabPage_Apply.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Apply.TabIndex = 6;
            this.TabPage_Apply.Text = "Apply";
            this.TabPage_Apply.UseVisualStyleBackColor = true;
            // 
            // btnSelectDestination_Apply
            // 
            this.btnSelectDestination_Apply.Location = new System.Drawing.Point(424, 177);
            this.btnSelectDestination_Apply.Name = "btnSelectDestination_Apply";
            this.btnSelectDestination_Apply.Size = new System.Drawing.Size(28, 23);
            this.btnSelectDestination_Apply.TabIndex = 34;
            this.btnSelectDestination_Apply.Text = "...";
            this.btnSelectDestination_Apply.UseVisualStyleBackColor = true;
            // 
            // tbApplyDestination
            // 
            this.tbApplyDestination.Location = new System.Drawing.Point(141, 179);
            this.tbApplyDestination.Name = "tbApplyDestination";
            this.tbApplyDestination.Size = new System.Drawing.Size(277, 20);
            this.tbApplyDestination.TabIndex = 33;
            // 
            // btnCancelApply
            // 
            this.btnCancelApply.Location = new System.Drawing.Point(678, 57);
            this.btnCancelApply.Name = "btnCancelApply";
            this.btnCancelApply.Size = new System.Drawing.Size(75, 23);
            this.btnCancelApply.TabIndex = 32;
            this.btnCancelApply.Text = "Cancel";
            this.btnCancelApply.UseVisualStyleBackColor = true;
            // 
            // Label13
            // 
            this.Label13.AutoSize = true;
            this.Label13.Location = new System.Drawing.Point(27, 242);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(40, 13);
            this.Label13.TabIndex = 31;
            this.Label13.Text = "Status:";
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Location = new System.Drawing.Point(27, 59);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(99, 13);
            this.Label12.TabIndex = 30;
            this.Label12.Text = "Source Information:";
            // 
            // chkboxEnableLogging_Apply
            // 
            this.chkboxEnableLogging_Apply.AutoSize = true;
            this.chkboxEnableLogging_Apply.Location = new System.Drawing.Point(500, 106);
            this.chkboxEnableLogging_Apply.Name = "chkboxEnableLogging_Apply";
            this.chkboxEnableLogging_Apply.Size = new System.Drawing.Size(100, 17);
            this.chkboxEnableLogging_Apply.TabIndex = 29;
            this.chkboxEnableLogging_Apply.Text = "Enable Logging";
            this.chkboxEnableLogging_Apply.UseVisualStyleBackColor = true;
            // 
            // chkboxCheckIntegrity_Apply
            // 
            this.chkboxCheckIntegrity_Apply.AutoSize = true;
            this.chkboxCheckIntegrity_Apply.Location = new System.Drawing.Point(500, 83);
            this.chkboxCheckIntegrity_Apply.Name = "chkboxCheckIntegrity_Apply";
            this.chkboxCheckIntegrity_Apply.Size = new System.Drawing.Size(97, 17);
            this.chkboxCheckIntegrity_Apply.TabIndex = 28;
            this.chkboxCheckIntegrity_Apply.Text = "Check Integrity";
            this.chkboxCheckIntegrity_Apply.UseVisualStyleBackColor = true;
            // 
            // chkboxVerifyImage_Apply
            // 
            this.chkboxVerifyImage_Apply.AutoSize = true;
            this.chkboxVerifyImage_Apply.Location = new System.Drawing.Point(500, 60);
            this.chkboxVerifyImage_Apply.Name = "chkboxVerifyImage_Apply";
            this.chkboxVerifyImage_Apply.Size = new System.Drawing.Size(84, 17);
            this.chkboxVerifyImage_Apply.TabIndex = 27;
            this.chkboxVerifyImage_Apply.Text = "Verify Image";
            this.chkboxVerifyImage_Apply.UseVisualStyleBackColor = true;
            // 
            // tbApply
            // 
            this.tbApply.Location = new System.Drawing.Point(140, 239);
            this.tbApply.Multiline = true;
            this.tbApply.Name = "tbApply";
            this.tbApply.ScrollBars = ScrollBars.Vertical;
            this.tbApply.Size = new System.Drawing.Size(465, 109);
            this.tbApply.TabIndex = 26;
            // 
            // Label10
            // 
            this.Label10.AutoSize = true;
            this.Label10.Location = new System.Drawing.Point(27, 212);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(68, 13);
            this.Label10.TabIndex = 25;
            this.Label10.Text = "Image Index:";
            // 
            // cbImageIndexApply
            // 
            this.cbImageIndexApply.FormattingEnabled = true;
            this.cbImageIndexApply.Location = new System.Drawing.Point(140, 209);
            this.cbImageIndexApply.Name = "cbImageIndexApply";
            this.cbImageIndexApply.Size = new System.Drawing.Size(53, 21);
            this.cbImageIndexApply.TabIndex = 24;
            // 
            // tbApplySourceInformation
            // 
            this.tbApplySourceInformation.Location = new System.Drawing.Point(140, 56);
            this.tbApplySourceInformation.Multiline = true;
            this.tbApplySourceInformation.Name = "tbApplySourceInformation";
            this.tbApplySourceInformation.ScrollBars = ScrollBars.Vertical;
            this.tbApplySourceInformation.Size = new System.Drawing.Size(312, 108);
            this.tbApplySourceInformation.TabIndex = 23;
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(27, 182);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(63, 13);
            this.Label9.TabIndex = 21;
            this.Label9.Text = "Destination:";
            // 
            // btnSelectImage_Apply
            // 
            this.btnSelectImage_Apply.Location = new System.Drawing.Point(424, 24);
            this.btnSelectImage_Apply.Name = "btnSelectImage_Apply";
            this.btnSelectImage_Apply.Size = new System.Drawing.Size(28, 23);
            this.btnSelectImage_Apply.TabIndex = 20;
            this.btnSelectImage_Apply.Text = "...";
            this.btnSelectImage_Apply.UseVisualStyleBackColor = true;
            // 
            // tbApplySource
            // 
            this.tbApplySource.Location = new System.Drawing.Point(141, 26);
            this.tbApplySource.Name = "tbApplySource";
            this.tbApplySource.Size = new System.Drawing.Size(277, 20);
            this.tbApplySource.TabIndex = 19;
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(27, 29);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(44, 13);
            this.Label8.TabIndex = 18;
            this.Label8.Text = "Source:";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(678, 28);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // TabPageExport
            // 
            this.TabPageExport.Controls.Add(this.chkboxAppendToExistingDestinationWIM_Export);
            this.TabPageExport.Controls.Add(this.Label22);
            this.TabPageExport.Controls.Add(this.cbCompressionType_Export);
            this.TabPageExport.Controls.Add(this.tbExportDestination);
            this.TabPageExport.Controls.Add(this.tbExportSource);
            this.TabPageExport.Controls.Add(this.chkboxCheckIntegrity_Export);
            this.TabPageExport.Controls.Add(this.Label21);
            this.TabPageExport.Controls.Add(this.NumericUpDown_ImageIndex_Export);
            this.TabPageExport.Controls.Add(this.tbExport);
            this.TabPageExport.Controls.Add(this.btnCancelExport);
            this.TabPageExport.Controls.Add(this.btnExportImage);
            this.TabPageExport.Controls.Add(this.btnSelectDestinationWIM_Export);
            this.TabPageExport.Controls.Add(this.btnSelectSourceWIM_Export);
            this.TabPageExport.Location = new System.Drawing.Point(4, 22);
            this.TabPageExport.Name = "TabPageExport";
            this.TabPageExport.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageExport.Size = new System.Drawing.Size(839, 364);
            this.TabPageExport.TabIndex = 12;
            this.TabPageExport.Text = "Export";
            this.TabPageExport.UseVisualStyleBackColor = true;
            // 
            // chkboxAppendToExistingDestinationWIM_Export
            // 
            this.chkboxAppendToExistingDestinationWIM_Export.AutoSize = true;
            this.chkboxAppendToExistingDestinationWIM_Export.Location = new System.Drawing.Point(463, 326);
            this.chkboxAppendToExistingDestinationWIM_Export.Name = "chkboxAppendToExistingDestinationWIM_Export";
            this.chkboxAppendToExistingDestinationWIM_Export.Size = new System.Drawing.Size(200, 17);
            this.chkboxAppendToExistingDestinationWIM_Export.TabIndex = 87;
            this.chkboxAppendToExistingDestinationWIM_Export.Text = "Append To Existing Destination WIM";
            this.chkboxAppendToExistingDestinationWIM_Export.UseVisualStyleBackColor = true;
            // 
            // Label22
            // 
            this.Label22.AutoSize = true;
            this.Label22.Location = new System.Drawing.Point(16, 284);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(143, 13);
            this.Label22.TabIndex = 86;
            this.Label22.Text = "Required Compression Type:";
            // 
            // cbCompressionType_Export
            // 
            this.cbCompressionType_Export.FormattingEnabled = true;
            this.cbCompressionType_Export.Location = new System.Drawing.Point(173, 281);
            this.cbCompressionType_Export.Name = "cbCompressionType_Export";
            this.cbCompressionType_Export.Size = new System.Drawing.Size(121, 21);
            this.cbCompressionType_Export.TabIndex = 85;
            // 
            // tbExportDestination
            // 
            this.tbExportDestination.Location = new System.Drawing.Point(173, 324);
            this.tbExportDestination.Name = "tbExportDestination";
            this.tbExportDestination.Size = new System.Drawing.Size(268, 20);
            this.tbExportDestination.TabIndex = 84;
            // 
            // tbExportSource
            // 
            this.tbExportSource.Location = new System.Drawing.Point(173, 22);
            this.tbExportSource.Name = "tbExportSource";
            this.tbExportSource.Size = new System.Drawing.Size(268, 20);
            this.tbExportSource.TabIndex = 83;
            // 
            // chkboxCheckIntegrity_Export
            // 
            this.chkboxCheckIntegrity_Export.AutoSize = true;
            this.chkboxCheckIntegrity_Export.Location = new System.Drawing.Point(261, 247);
            this.chkboxCheckIntegrity_Export.Name = "chkboxCheckIntegrity_Export";
            this.chkboxCheckIntegrity_Export.Size = new System.Drawing.Size(97, 17);
            this.chkboxCheckIntegrity_Export.TabIndex = 82;
            this.chkboxCheckIntegrity_Export.Text = "Check Integrity";
            this.chkboxCheckIntegrity_Export.UseVisualStyleBackColor = true;
            // 
            // Label21
            // 
            this.Label21.AutoSize = true;
            this.Label21.Location = new System.Drawing.Point(16, 248);
            this.Label21.Name = "Label21";
            this.Label21.Size = new System.Drawing.Size(68, 13);
            this.Label21.TabIndex = 79;
            this.Label21.Text = "Image Index:";
            // 
            // NumericUpDown_ImageIndex_Export
            // 
            this.NumericUpDown_ImageIndex_Export.Location = new System.Drawing.Point(90, 246);
            this.NumericUpDown_ImageIndex_Export.Name = "NumericUpDown_ImageIndex_Export";
            this.NumericUpDown_ImageIndex_Export.Size = new System.Drawing.Size(41, 20);
            this.NumericUpDown_ImageIndex_Export.TabIndex = 78;
            // 
            // tbExport
            // 
            this.tbExport.Location = new System.Drawing.Point(18, 50);
            this.tbExport.Multiline = true;
            this.tbExport.Name = "tbExport";
            this.tbExport.ScrollBars = ScrollBars.Vertical;
            this.tbExport.Size = new System.Drawing.Size(465, 181);
            this.tbExport.TabIndex = 77;
            // 
            // btnCancelExport
            // 
            this.btnCancelExport.Location = new System.Drawing.Point(678, 57);
            this.btnCancelExport.Name = "btnCancelExport";
            this.btnCancelExport.Size = new System.Drawing.Size(75, 23);
            this.btnCancelExport.TabIndex = 76;
            this.btnCancelExport.Text = "Cancel";
            this.btnCancelExport.UseVisualStyleBackColor = true;
            // 
            // btnExportImage
            // 
            this.btnExportImage.Location = new System.Drawing.Point(678, 28);
            this.btnExportImage.Name = "btnExportImage";
            this.btnExportImage.Size = new System.Drawing.Size(75, 23);
            this.btnExportImage.TabIndex = 75;
            this.btnExportImage.Text = "Export";
            this.btnExportImage.UseVisualStyleBackColor = true;
            // 
            // btnSelectDestinationWIM_Export
            // 
            this.btnSelectDestinationWIM_Export.Location = new System.Drawing.Point(15, 321);
            this.btnSelectDestinationWIM_Export.Name = "btnSelectDestinationWIM_Export";
            this.btnSelectDestinationWIM_Export.Size = new System.Drawing.Size(128, 25);
            this.btnSelectDestinationWIM_Export.TabIndex = 73;
            this.btnSelectDestinationWIM_Export.Text = "Select Destination WIM";
            this.btnSelectDestinationWIM_Export.UseVisualStyleBackColor = true;
            // 
            // btnSelectSourceWIM_Export
            // 
            this.btnSelectSourceWIM_Export.Location = new System.Drawing.Point(15, 19);
            this.btnSelectSourceWIM_Export.Name = "btnSelectSourceWIM_Export";
            this.btnSelectSourceWIM_Export.Size = new System.Drawing.Size(128, 25);
            this.btnSelectSourceWIM_Export.TabIndex = 71;
            this.btnSelectSourceWIM_Export.Text = "Select Source WIM";
            this.btnSelectSourceWIM_Export.UseVisualStyleBackColor = true;
            // 
            // TabPage_Packages
            // 
            this.TabPage_Packages.Controls.Add(this.Label17);
            this.TabPage_Packages.Controls.Add(this.btnAddPackage);
            this.TabPage_Packages.Controls.Add(this.lblPackagesCount);
            this.TabPage_Packages.Controls.Add(this.btnRemovePackage);
            this.TabPage_Packages.Controls.Add(this.lvwPackages);
            this.TabPage_Packages.Controls.Add(this.btnGetPackagesOnline);
            this.TabPage_Packages.Controls.Add(this.btnGetPackages);
            this.TabPage_Packages.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Packages.Name = "TabPage_Packages";
            this.TabPage_Packages.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Packages.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Packages.TabIndex = 1;
            this.TabPage_Packages.Text = "Packages";
            this.TabPage_Packages.UseVisualStyleBackColor = true;
            // 
            // Label17
            // 
            this.Label17.AutoSize = true;
            this.Label17.Location = new System.Drawing.Point(3, 344);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(233, 13);
            this.Label17.TabIndex = 71;
            this.Label17.Text = "Double click entries in above list for more details";
            // 
            // btnAddPackage
            // 
            this.btnAddPackage.Location = new System.Drawing.Point(577, 6);
            this.btnAddPackage.Name = "btnAddPackage";
            this.btnAddPackage.Size = new System.Drawing.Size(125, 23);
            this.btnAddPackage.TabIndex = 63;
            this.btnAddPackage.Text = "Add Package";
            this.btnAddPackage.UseVisualStyleBackColor = true;
            // 
            // lblPackagesCount
            // 
            this.lblPackagesCount.AutoSize = true;
            this.lblPackagesCount.Location = new System.Drawing.Point(272, 11);
            this.lblPackagesCount.Name = "lblPackagesCount";
            this.lblPackagesCount.Size = new System.Drawing.Size(10, 13);
            this.lblPackagesCount.TabIndex = 62;
            this.lblPackagesCount.Text = "-";
            // 
            // btnRemovePackage
            // 
            this.btnRemovePackage.Location = new System.Drawing.Point(708, 6);
            this.btnRemovePackage.Name = "btnRemovePackage";
            this.btnRemovePackage.Size = new System.Drawing.Size(125, 23);
            this.btnRemovePackage.TabIndex = 52;
            this.btnRemovePackage.Text = "Remove Package";
            this.btnRemovePackage.UseVisualStyleBackColor = true;
            // 
            // lvwPackages
            // 
            this.lvwPackages.HideSelection = false;
            this.lvwPackages.Location = new System.Drawing.Point(6, 35);
            this.lvwPackages.Name = "lvwPackages";
            this.lvwPackages.Size = new System.Drawing.Size(827, 305);
            this.lvwPackages.TabIndex = 51;
            this.lvwPackages.UseCompatibleStateImageBehavior = false;
            // 
            // btnGetPackagesOnline
            // 
            this.btnGetPackagesOnline.Location = new System.Drawing.Point(137, 6);
            this.btnGetPackagesOnline.Name = "btnGetPackagesOnline";
            this.btnGetPackagesOnline.Size = new System.Drawing.Size(125, 23);
            this.btnGetPackagesOnline.TabIndex = 28;
            this.btnGetPackagesOnline.Text = "Get Packages (Online)";
            this.btnGetPackagesOnline.UseVisualStyleBackColor = true;
            // 
            // btnGetPackages
            // 
            this.btnGetPackages.Location = new System.Drawing.Point(6, 6);
            this.btnGetPackages.Name = "btnGetPackages";
            this.btnGetPackages.Size = new System.Drawing.Size(125, 23);
            this.btnGetPackages.TabIndex = 1;
            this.btnGetPackages.Text = "Get Packages (Offline)";
            this.btnGetPackages.UseVisualStyleBackColor = true;
            // 
            // TabPage_ProvisionedPackages
            // 
            this.TabPage_ProvisionedPackages.Controls.Add(this.lblProvisionedPackagesCount);
            this.TabPage_ProvisionedPackages.Controls.Add(this.btnGetProvisionedPackagesOnline);
            this.TabPage_ProvisionedPackages.Controls.Add(this.btnGetProvisionedPackages);
            this.TabPage_ProvisionedPackages.Controls.Add(this.btnRemoveProvisionedPackage);
            this.TabPage_ProvisionedPackages.Controls.Add(this.lvwProvisionedPackages);
            this.TabPage_ProvisionedPackages.Location = new System.Drawing.Point(4, 22);
            this.TabPage_ProvisionedPackages.Name = "TabPage_ProvisionedPackages";
            this.TabPage_ProvisionedPackages.Size = new System.Drawing.Size(839, 364);
            this.TabPage_ProvisionedPackages.TabIndex = 8;
            this.TabPage_ProvisionedPackages.Text = "Provisioned Packages";
            this.TabPage_ProvisionedPackages.UseVisualStyleBackColor = true;
            // 
            // lblProvisionedPackagesCount
            // 
            this.lblProvisionedPackagesCount.AutoSize = true;
            this.lblProvisionedPackagesCount.Location = new System.Drawing.Point(388, 11);
            this.lblProvisionedPackagesCount.Name = "lblProvisionedPackagesCount";
            this.lblProvisionedPackagesCount.Size = new System.Drawing.Size(10, 13);
            this.lblProvisionedPackagesCount.TabIndex = 61;
            this.lblProvisionedPackagesCount.Text = "-";
            // 
            // btnGetProvisionedPackagesOnline
            // 
            this.btnGetProvisionedPackagesOnline.Location = new System.Drawing.Point(195, 6);
            this.btnGetProvisionedPackagesOnline.Name = "btnGetProvisionedPackagesOnline";
            this.btnGetProvisionedPackagesOnline.Size = new System.Drawing.Size(183, 23);
            this.btnGetProvisionedPackagesOnline.TabIndex = 60;
            this.btnGetProvisionedPackagesOnline.Text = "Get Provisioned Packages (Online)";
            this.btnGetProvisionedPackagesOnline.UseVisualStyleBackColor = true;
            // 
            // btnGetProvisionedPackages
            // 
            this.btnGetProvisionedPackages.Location = new System.Drawing.Point(6, 6);
            this.btnGetProvisionedPackages.Name = "btnGetProvisionedPackages";
            this.btnGetProvisionedPackages.Size = new System.Drawing.Size(183, 23);
            this.btnGetProvisionedPackages.TabIndex = 59;
            this.btnGetProvisionedPackages.Text = "Get Provisioned Packages (Offline)";
            this.btnGetProvisionedPackages.UseVisualStyleBackColor = true;
            // 
            // btnRemoveProvisionedPackage
            // 
            this.btnRemoveProvisionedPackage.Location = new System.Drawing.Point(650, 6);
            this.btnRemoveProvisionedPackage.Name = "btnRemoveProvisionedPackage";
            this.btnRemoveProvisionedPackage.Size = new System.Drawing.Size(183, 23);
            this.btnRemoveProvisionedPackage.TabIndex = 58;
            this.btnRemoveProvisionedPackage.Text = "Remove Provisioned Package";
            this.btnRemoveProvisionedPackage.UseVisualStyleBackColor = true;
            // 
            // lvwProvisionedPackages
            // 
            this.lvwProvisionedPackages.HideSelection = false;
            this.lvwProvisionedPackages.Location = new System.Drawing.Point(6, 35);
            this.lvwProvisionedPackages.Name = "lvwProvisionedPackages";
            this.lvwProvisionedPackages.Size = new System.Drawing.Size(827, 326);
            this.lvwProvisionedPackages.TabIndex = 57;
            this.lvwProvisionedPackages.UseCompatibleStateImageBehavior = false;
            // 
            // TabPage_Drivers
            // 
            this.TabPage_Drivers.Controls.Add(this.btnAddDriversFolderRecurse);
            this.TabPage_Drivers.Controls.Add(this.btnAddDriversFolder);
            this.TabPage_Drivers.Controls.Add(this.Label15);
            this.TabPage_Drivers.Controls.Add(this.btnAddDriver);
            this.TabPage_Drivers.Controls.Add(this.lblDriversCount);
            this.TabPage_Drivers.Controls.Add(this.chkboxThirdPartyOnly);
            this.TabPage_Drivers.Controls.Add(this.btnRemoveDriver);
            this.TabPage_Drivers.Controls.Add(this.lvwDrivers);
            this.TabPage_Drivers.Controls.Add(this.btnGetDriversOnline);
            this.TabPage_Drivers.Controls.Add(this.btnGetDrivers);
            this.TabPage_Drivers.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Drivers.Name = "TabPage_Drivers";
            this.TabPage_Drivers.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Drivers.TabIndex = 2;
            this.TabPage_Drivers.Text = "Drivers";
            this.TabPage_Drivers.UseVisualStyleBackColor = true;
            // 
            // btnAddDriversFolderRecurse
            // 
            this.btnAddDriversFolderRecurse.Location = new System.Drawing.Point(688, 6);
            this.btnAddDriversFolderRecurse.Name = "btnAddDriversFolderRecurse";
            this.btnAddDriversFolderRecurse.Size = new System.Drawing.Size(145, 23);
            this.btnAddDriversFolderRecurse.TabIndex = 73;
            this.btnAddDriversFolderRecurse.Text = "Add Drivers (folder recurse)";
            this.btnAddDriversFolderRecurse.UseVisualStyleBackColor = true;
            // 
            // btnAddDriversFolder
            // 
            this.btnAddDriversFolder.Location = new System.Drawing.Point(577, 6);
            this.btnAddDriversFolder.Name = "btnAddDriversFolder";
            this.btnAddDriversFolder.Size = new System.Drawing.Size(107, 23);
            this.btnAddDriversFolder.TabIndex = 71;
            this.btnAddDriversFolder.Text = "Add Drivers (folder)";
            this.btnAddDriversFolder.UseVisualStyleBackColor = true;
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.Label15.Location = new System.Drawing.Point(3, 344);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(233, 13);
            this.Label15.TabIndex = 70;
            this.Label15.Text = "Double click entries in above list for more details";
            // 
            // btnAddDriver
            // 
            this.btnAddDriver.Location = new System.Drawing.Point(475, 6);
            this.btnAddDriver.Name = "btnAddDriver";
            this.btnAddDriver.Size = new System.Drawing.Size(96, 23);
            this.btnAddDriver.TabIndex = 63;
            this.btnAddDriver.Text = "Add Driver (inf)";
            this.btnAddDriver.UseVisualStyleBackColor = true;
            // 
            // lblDriversCount
            // 
            this.lblDriversCount.AutoSize = true;
            this.lblDriversCount.Location = new System.Drawing.Point(9, 31);
            this.lblDriversCount.Name = "lblDriversCount";
            this.lblDriversCount.Size = new System.Drawing.Size(10, 13);
            this.lblDriversCount.TabIndex = 62;
            this.lblDriversCount.Text = "-";
            // 
            // chkboxThirdPartyOnly
            // 
            this.chkboxThirdPartyOnly.AutoSize = true;
            this.chkboxThirdPartyOnly.Location = new System.Drawing.Point(268, 10);
            this.chkboxThirdPartyOnly.Name = "chkboxThirdPartyOnly";
            this.chkboxThirdPartyOnly.Size = new System.Drawing.Size(101, 17);
            this.chkboxThirdPartyOnly.TabIndex = 61;
            this.chkboxThirdPartyOnly.Text = "Third Party Only";
            this.chkboxThirdPartyOnly.UseVisualStyleBackColor = true;
            // 
            // btnRemoveDriver
            // 
            this.btnRemoveDriver.Location = new System.Drawing.Point(372, 6);
            this.btnRemoveDriver.Name = "btnRemoveDriver";
            this.btnRemoveDriver.Size = new System.Drawing.Size(96, 23);
            this.btnRemoveDriver.TabIndex = 60;
            this.btnRemoveDriver.Text = "Remove Driver";
            this.btnRemoveDriver.UseVisualStyleBackColor = true;
            // 
            // lvwDrivers
            // 
            this.lvwDrivers.HideSelection = false;
            this.lvwDrivers.Location = new System.Drawing.Point(6, 53);
            this.lvwDrivers.Name = "lvwDrivers";
            this.lvwDrivers.Size = new System.Drawing.Size(827, 287);
            this.lvwDrivers.TabIndex = 59;
            this.lvwDrivers.UseCompatibleStateImageBehavior = false;
            // 
            // btnGetDriversOnline
            // 
            this.btnGetDriversOnline.Location = new System.Drawing.Point(137, 6);
            this.btnGetDriversOnline.Name = "btnGetDriversOnline";
            this.btnGetDriversOnline.Size = new System.Drawing.Size(125, 23);
            this.btnGetDriversOnline.TabIndex = 58;
            this.btnGetDriversOnline.Text = "Get Drivers (Online)";
            this.btnGetDriversOnline.UseVisualStyleBackColor = true;
            // 
            // btnGetDrivers
            // 
            this.btnGetDrivers.Location = new System.Drawing.Point(6, 6);
            this.btnGetDrivers.Name = "btnGetDrivers";
            this.btnGetDrivers.Size = new System.Drawing.Size(125, 23);
            this.btnGetDrivers.TabIndex = 57;
            this.btnGetDrivers.Text = "Get Drivers (Offline)";
            this.btnGetDrivers.UseVisualStyleBackColor = true;
            // 
            // TabPage_Features
            // 
            this.TabPage_Features.Controls.Add(this.btnEnableFeature);
            this.TabPage_Features.Controls.Add(this.lblFeaturesCount);
            this.TabPage_Features.Controls.Add(this.btnDisableFeature);
            this.TabPage_Features.Controls.Add(this.lvwFeatures);
            this.TabPage_Features.Controls.Add(this.btnGetFeaturesOnline);
            this.TabPage_Features.Controls.Add(this.btnGetFeatures);
            this.TabPage_Features.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Features.Name = "TabPage_Features";
            this.TabPage_Features.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Features.TabIndex = 3;
            this.TabPage_Features.Text = "Features";
            this.TabPage_Features.UseVisualStyleBackColor = true;
            // 
            // btnEnableFeature
            // 
            this.btnEnableFeature.Location = new System.Drawing.Point(577, 6);
            this.btnEnableFeature.Name = "btnEnableFeature";
            this.btnEnableFeature.Size = new System.Drawing.Size(125, 23);
            this.btnEnableFeature.TabIndex = 63;
            this.btnEnableFeature.Text = "Enable Feature";
            this.btnEnableFeature.UseVisualStyleBackColor = true;
            // 
            // lblFeaturesCount
            // 
            this.lblFeaturesCount.AutoSize = true;
            this.lblFeaturesCount.Location = new System.Drawing.Point(274, 11);
            this.lblFeaturesCount.Name = "lblFeaturesCount";
            this.lblFeaturesCount.Size = new System.Drawing.Size(10, 13);
            this.lblFeaturesCount.TabIndex = 62;
            this.lblFeaturesCount.Text = "-";
            // 
            // btnDisableFeature
            // 
            this.btnDisableFeature.Location = new System.Drawing.Point(708, 6);
            this.btnDisableFeature.Name = "btnDisableFeature";
            this.btnDisableFeature.Size = new System.Drawing.Size(125, 23);
            this.btnDisableFeature.TabIndex = 56;
            this.btnDisableFeature.Text = "Disable Feature";
            this.btnDisableFeature.UseVisualStyleBackColor = true;
            // 
            // lvwFeatures
            // 
            this.lvwFeatures.HideSelection = false;
            this.lvwFeatures.Location = new System.Drawing.Point(6, 35);
            this.lvwFeatures.Name = "lvwFeatures";
            this.lvwFeatures.Size = new System.Drawing.Size(827, 326);
            this.lvwFeatures.TabIndex = 55;
            this.lvwFeatures.UseCompatibleStateImageBehavior = false;
            // 
            // btnGetFeaturesOnline
            // 
            this.btnGetFeaturesOnline.Location = new System.Drawing.Point(137, 6);
            this.btnGetFeaturesOnline.Name = "btnGetFeaturesOnline";
            this.btnGetFeaturesOnline.Size = new System.Drawing.Size(125, 23);
            this.btnGetFeaturesOnline.TabIndex = 54;
            this.btnGetFeaturesOnline.Text = "Get Features (Online)";
            this.btnGetFeaturesOnline.UseVisualStyleBackColor = true;
            // 
            // btnGetFeatures
            // 
            this.btnGetFeatures.Location = new System.Drawing.Point(6, 6);
            this.btnGetFeatures.Name = "btnGetFeatures";
            this.btnGetFeatures.Size = new System.Drawing.Size(125, 23);
            this.btnGetFeatures.TabIndex = 53;
            this.btnGetFeatures.Text = "Get Features (Offline)";
            this.btnGetFeatures.UseVisualStyleBackColor = true;
            // 
            // TabPage_Capabilities
            // 
            this.TabPage_Capabilities.Controls.Add(this.Label18);
            this.TabPage_Capabilities.Controls.Add(this.btnAddCapability);
            this.TabPage_Capabilities.Controls.Add(this.lblCapabilitiesCount);
            this.TabPage_Capabilities.Controls.Add(this.btnRemoveCapability);
            this.TabPage_Capabilities.Controls.Add(this.lvwCapabilities);
            this.TabPage_Capabilities.Controls.Add(this.btnGetCapabilitiesOnline);
            this.TabPage_Capabilities.Controls.Add(this.btnGetCapabilities);
            this.TabPage_Capabilities.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Capabilities.Name = "TabPage_Capabilities";
            this.TabPage_Capabilities.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Capabilities.TabIndex = 7;
            this.TabPage_Capabilities.Text = "Capabilities";
            this.TabPage_Capabilities.UseVisualStyleBackColor = true;
            // 
            // Label18
            // 
            this.Label18.AutoSize = true;
            this.Label18.Location = new System.Drawing.Point(3, 344);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(233, 13);
            this.Label18.TabIndex = 71;
            this.Label18.Text = "Double click entries in above list for more details";
            // 
            // btnAddCapability
            // 
            this.btnAddCapability.Location = new System.Drawing.Point(577, 6);
            this.btnAddCapability.Name = "btnAddCapability";
            this.btnAddCapability.Size = new System.Drawing.Size(125, 23);
            this.btnAddCapability.TabIndex = 63;
            this.btnAddCapability.Text = "Add Capability";
            this.btnAddCapability.UseVisualStyleBackColor = true;
            // 
            // lblCapabilitiesCount
            // 
            this.lblCapabilitiesCount.AutoSize = true;
            this.lblCapabilitiesCount.Location = new System.Drawing.Point(299, 11);
            this.lblCapabilitiesCount.Name = "lblCapabilitiesCount";
            this.lblCapabilitiesCount.Size = new System.Drawing.Size(10, 13);
            this.lblCapabilitiesCount.TabIndex = 62;
            this.lblCapabilitiesCount.Text = "-";
            // 
            // btnRemoveCapability
            // 
            this.btnRemoveCapability.Location = new System.Drawing.Point(708, 6);
            this.btnRemoveCapability.Name = "btnRemoveCapability";
            this.btnRemoveCapability.Size = new System.Drawing.Size(125, 23);
            this.btnRemoveCapability.TabIndex = 60;
            this.btnRemoveCapability.Text = "Remove Capability";
            this.btnRemoveCapability.UseVisualStyleBackColor = true;
            // 
            // lvwCapabilities
            // 
            this.lvwCapabilities.HideSelection = false;
            this.lvwCapabilities.Location = new System.Drawing.Point(6, 35);
            this.lvwCapabilities.Name = "lvwCapabilities";
            this.lvwCapabilities.Size = new System.Drawing.Size(827, 305);
            this.lvwCapabilities.TabIndex = 59;
            this.lvwCapabilities.UseCompatibleStateImageBehavior = false;
            // 
            // btnGetCapabilitiesOnline
            // 
            this.btnGetCapabilitiesOnline.Location = new System.Drawing.Point(149, 6);
            this.btnGetCapabilitiesOnline.Name = "btnGetCapabilitiesOnline";
            this.btnGetCapabilitiesOnline.Size = new System.Drawing.Size(137, 23);
            this.btnGetCapabilitiesOnline.TabIndex = 58;
            this.btnGetCapabilitiesOnline.Text = "Get Capabilities (Online)";
            this.btnGetCapabilitiesOnline.UseVisualStyleBackColor = true;
            // 
            // btnGetCapabilities
            // 
            this.btnGetCapabilities.Location = new System.Drawing.Point(6, 6);
            this.btnGetCapabilities.Name = "btnGetCapabilities";
            this.btnGetCapabilities.Size = new System.Drawing.Size(137, 23);
            this.btnGetCapabilities.TabIndex = 57;
            this.btnGetCapabilities.Text = "Get Capabilities (Offline)";
            this.btnGetCapabilities.UseVisualStyleBackColor = true;
            // 
            // TabPage_Misc
            // 
            this.TabPage_Misc.Controls.Add(this.GroupBox6);
            this.TabPage_Misc.Controls.Add(this.GroupBox2);
            this.TabPage_Misc.Controls.Add(this.GroupBox5);
            this.TabPage_Misc.Controls.Add(this.GroupBox4);
            this.TabPage_Misc.Controls.Add(this.GroupBox3);
            this.TabPage_Misc.Controls.Add(this.GroupBox1);
            this.TabPage_Misc.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Misc.Name = "TabPage_Misc";
            this.TabPage_Misc.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Misc.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Misc.TabIndex = 4;
            this.TabPage_Misc.Text = "Misc";
            this.TabPage_Misc.UseVisualStyleBackColor = true;
            // 
            // GroupBox6
            // 
            this.GroupBox6.Controls.Add(this.btnOpenLogFile);
            this.GroupBox6.Location = new System.Drawing.Point(660, 110);
            this.GroupBox6.Name = "GroupBox6";
            this.GroupBox6.Size = new System.Drawing.Size(150, 55);
            this.GroupBox6.TabIndex = 18;
            this.GroupBox6.TabStop = false;
            this.GroupBox6.Text = "Log";
            // 
            // btnOpenLogFile
            // 
            this.btnOpenLogFile.Location = new System.Drawing.Point(18, 19);
            this.btnOpenLogFile.Name = "btnOpenLogFile";
            this.btnOpenLogFile.Size = new System.Drawing.Size(111, 25);
            this.btnOpenLogFile.TabIndex = 7;
            this.btnOpenLogFile.Text = "Open dism.log";
            this.btnOpenLogFile.UseVisualStyleBackColor = true;
            // 
            // GroupBox2
            // 
            this.GroupBox2.Controls.Add(this.btnListMounted);
            this.GroupBox2.Controls.Add(this.btnCleanMountPoints);
            this.GroupBox2.Location = new System.Drawing.Point(660, 15);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new System.Drawing.Size(150, 89);
            this.GroupBox2.TabIndex = 17;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "Images";
            // 
            // btnListMounted
            // 
            this.btnListMounted.Location = new System.Drawing.Point(18, 19);
            this.btnListMounted.Name = "btnListMounted";
            this.btnListMounted.Size = new System.Drawing.Size(111, 25);
            this.btnListMounted.TabIndex = 7;
            this.btnListMounted.Text = "List Mounted";
            this.btnListMounted.UseVisualStyleBackColor = true;
            // 
            // btnCleanMountPoints
            // 
            this.btnCleanMountPoints.Location = new System.Drawing.Point(18, 50);
            this.btnCleanMountPoints.Name = "btnCleanMountPoints";
            this.btnCleanMountPoints.Size = new System.Drawing.Size(111, 25);
            this.btnCleanMountPoints.TabIndex = 8;
            this.btnCleanMountPoints.Text = "Clean Mount Points";
            this.btnCleanMountPoints.UseVisualStyleBackColor = true;
            // 
            // GroupBox5
            // 
            this.GroupBox5.Controls.Add(this.btnSetInfo);
            this.GroupBox5.Controls.Add(this.tbMisc);
            this.GroupBox5.Controls.Add(this.btnGetInfo);
            this.GroupBox5.Location = new System.Drawing.Point(6, 15);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new System.Drawing.Size(480, 343);
            this.GroupBox5.TabIndex = 16;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "WIM/VHD File Information";
            // 
            // btnSetInfo
            // 
            this.btnSetInfo.Location = new System.Drawing.Point(123, 19);
            this.btnSetInfo.Name = "btnSetInfo";
            this.btnSetInfo.Size = new System.Drawing.Size(111, 23);
            this.btnSetInfo.TabIndex = 5;
            this.btnSetInfo.Text = "Set File Info";
            this.btnSetInfo.UseVisualStyleBackColor = true;
            // 
            // tbMisc
            // 
            this.tbMisc.Location = new System.Drawing.Point(9, 48);
            this.tbMisc.Multiline = true;
            this.tbMisc.Name = "tbMisc";
            this.tbMisc.ScrollBars = ScrollBars.Vertical;
            this.tbMisc.Size = new System.Drawing.Size(465, 289);
            this.tbMisc.TabIndex = 4;
            // 
            // btnGetInfo
            // 
            this.btnGetInfo.Location = new System.Drawing.Point(6, 19);
            this.btnGetInfo.Name = "btnGetInfo";
            this.btnGetInfo.Size = new System.Drawing.Size(111, 23);
            this.btnGetInfo.TabIndex = 2;
            this.btnGetInfo.Text = "Get File Info";
            this.btnGetInfo.UseVisualStyleBackColor = true;
            // 
            // GroupBox4
            // 
            this.GroupBox4.Controls.Add(this.btnGetLastErrorMessage);
            this.GroupBox4.Location = new System.Drawing.Point(502, 140);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new System.Drawing.Size(150, 55);
            this.GroupBox4.TabIndex = 15;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = "Testing Only";
            // 
            // btnGetLastErrorMessage
            // 
            this.btnGetLastErrorMessage.Location = new System.Drawing.Point(17, 19);
            this.btnGetLastErrorMessage.Name = "btnGetLastErrorMessage";
            this.btnGetLastErrorMessage.Size = new System.Drawing.Size(111, 25);
            this.btnGetLastErrorMessage.TabIndex = 9;
            this.btnGetLastErrorMessage.Text = "Get Last Error";
            this.btnGetLastErrorMessage.UseVisualStyleBackColor = true;
            // 
            // GroupBox3
            // 
            this.GroupBox3.Controls.Add(this.btnScanImageHealth);
            this.GroupBox3.Controls.Add(this.btnCheckImageHealth);
            this.GroupBox3.Controls.Add(this.btnRestoreImageHealth);
            this.GroupBox3.Location = new System.Drawing.Point(502, 15);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new System.Drawing.Size(150, 119);
            this.GroupBox3.TabIndex = 14;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "Image Health";
            // 
            // btnScanImageHealth
            // 
            this.btnScanImageHealth.Location = new System.Drawing.Point(18, 50);
            this.btnScanImageHealth.Name = "btnScanImageHealth";
            this.btnScanImageHealth.Size = new System.Drawing.Size(111, 25);
            this.btnScanImageHealth.TabIndex = 11;
            this.btnScanImageHealth.Text = "Scan Health";
            this.btnScanImageHealth.UseVisualStyleBackColor = true;
            // 
            // btnCheckImageHealth
            // 
            this.btnCheckImageHealth.Location = new System.Drawing.Point(18, 19);
            this.btnCheckImageHealth.Name = "btnCheckImageHealth";
            this.btnCheckImageHealth.Size = new System.Drawing.Size(111, 25);
            this.btnCheckImageHealth.TabIndex = 4;
            this.btnCheckImageHealth.Text = "Check Health";
            this.btnCheckImageHealth.UseVisualStyleBackColor = true;
            // 
            // btnRestoreImageHealth
            // 
            this.btnRestoreImageHealth.Location = new System.Drawing.Point(18, 81);
            this.btnRestoreImageHealth.Name = "btnRestoreImageHealth";
            this.btnRestoreImageHealth.Size = new System.Drawing.Size(111, 25);
            this.btnRestoreImageHealth.TabIndex = 10;
            this.btnRestoreImageHealth.Text = "Restore Health";
            this.btnRestoreImageHealth.UseVisualStyleBackColor = true;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.lblSplitWIM_SplitSize);
            this.GroupBox1.Controls.Add(this.Label7);
            this.GroupBox1.Controls.Add(this.NumericUpDown_SplitWIM);
            this.GroupBox1.Controls.Add(this.Label6);
            this.GroupBox1.Controls.Add(this.lblSplitWIM_SelectedFileSize);
            this.GroupBox1.Controls.Add(this.lblSplitWIM_SelectedFile);
            this.GroupBox1.Controls.Add(this.btnSplitWIM_SelectFile);
            this.GroupBox1.Controls.Add(this.btnSplitWIM);
            this.GroupBox1.Location = new System.Drawing.Point(502, 201);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(308, 157);
            this.GroupBox1.TabIndex = 12;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Split WIM File In To Smaller Files";
            // 
            // lblSplitWIM_SplitSize
            // 
            this.lblSplitWIM_SplitSize.AutoSize = true;
            this.lblSplitWIM_SplitSize.Location = new System.Drawing.Point(152, 132);
            this.lblSplitWIM_SplitSize.Name = "lblSplitWIM_SplitSize";
            this.lblSplitWIM_SplitSize.Size = new System.Drawing.Size(51, 13);
            this.lblSplitWIM_SplitSize.TabIndex = 17;
            this.lblSplitWIM_SplitSize.Text = "of x each";
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(204, 105);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(86, 13);
            this.Label7.TabIndex = 16;
            this.Label7.Text = "equal sized parts";
            // 
            // NumericUpDown_SplitWIM
            // 
            this.NumericUpDown_SplitWIM.Location = new System.Drawing.Point(152, 103);
            this.NumericUpDown_SplitWIM.Name = "NumericUpDown_SplitWIM";
            this.NumericUpDown_SplitWIM.Size = new System.Drawing.Size(44, 20);
            this.NumericUpDown_SplitWIM.TabIndex = 15;
            this.NumericUpDown_SplitWIM.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(123, 105);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(27, 13);
            this.Label6.TabIndex = 14;
            this.Label6.Text = "into ";
            // 
            // lblSplitWIM_SelectedFileSize
            // 
            this.lblSplitWIM_SelectedFileSize.AutoSize = true;
            this.lblSplitWIM_SelectedFileSize.Location = new System.Drawing.Point(6, 76);
            this.lblSplitWIM_SelectedFileSize.Name = "lblSplitWIM_SelectedFileSize";
            this.lblSplitWIM_SelectedFileSize.Size = new System.Drawing.Size(10, 13);
            this.lblSplitWIM_SelectedFileSize.TabIndex = 13;
            this.lblSplitWIM_SelectedFileSize.Text = "-";
            // 
            // lblSplitWIM_SelectedFile
            // 
            this.lblSplitWIM_SelectedFile.AutoSize = true;
            this.lblSplitWIM_SelectedFile.Location = new System.Drawing.Point(6, 54);
            this.lblSplitWIM_SelectedFile.Name = "lblSplitWIM_SelectedFile";
            this.lblSplitWIM_SelectedFile.Size = new System.Drawing.Size(10, 13);
            this.lblSplitWIM_SelectedFile.TabIndex = 4;
            this.lblSplitWIM_SelectedFile.Text = "-";
            // 
            // btnSplitWIM_SelectFile
            // 
            this.btnSplitWIM_SelectFile.Location = new System.Drawing.Point(6, 19);
            this.btnSplitWIM_SelectFile.Name = "btnSplitWIM_SelectFile";
            this.btnSplitWIM_SelectFile.Size = new System.Drawing.Size(111, 25);
            this.btnSplitWIM_SelectFile.TabIndex = 12;
            this.btnSplitWIM_SelectFile.Text = "Select WIM";
            this.btnSplitWIM_SelectFile.UseVisualStyleBackColor = true;
            // 
            // btnSplitWIM
            // 
            this.btnSplitWIM.Location = new System.Drawing.Point(6, 100);
            this.btnSplitWIM.Name = "btnSplitWIM";
            this.btnSplitWIM.Size = new System.Drawing.Size(111, 25);
            this.btnSplitWIM.TabIndex = 11;
            this.btnSplitWIM.Text = "Split WIM";
            this.btnSplitWIM.UseVisualStyleBackColor = true;
            // 
            // TabPage_DiskPart
            // 
            this.TabPage_DiskPart.Controls.Add(this.chkboxMapDriveLetterToDiskNumber);
            this.TabPage_DiskPart.Controls.Add(this.btnViewPresetScript);
            this.TabPage_DiskPart.Controls.Add(this.btnRunPresetScript);
            this.TabPage_DiskPart.Controls.Add(this.btnFormat);
            this.TabPage_DiskPart.Controls.Add(this.btnSetClearReadOnly);
            this.TabPage_DiskPart.Controls.Add(this.btnEject);
            this.TabPage_DiskPart.Controls.Add(this.btnRename);
            this.TabPage_DiskPart.Controls.Add(this.btnListDisk);
            this.TabPage_DiskPart.Controls.Add(this.btnListVolume);
            this.TabPage_DiskPart.Controls.Add(this.Label19);
            this.TabPage_DiskPart.Controls.Add(this.cbDiskPartPresets);
            this.TabPage_DiskPart.Controls.Add(this.lblSelectedDiskOrVolumeNumber);
            this.TabPage_DiskPart.Controls.Add(this.chkboxRemovableOnly);
            this.TabPage_DiskPart.Controls.Add(this.lvwDiskInfo);
            this.TabPage_DiskPart.Location = new System.Drawing.Point(4, 22);
            this.TabPage_DiskPart.Name = "TabPage_DiskPart";
            this.TabPage_DiskPart.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_DiskPart.Size = new System.Drawing.Size(839, 364);
            this.TabPage_DiskPart.TabIndex = 9;
            this.TabPage_DiskPart.Text = "DiskPart";
            this.TabPage_DiskPart.UseVisualStyleBackColor = true;
            // 
            // chkboxMapDriveLetterToDiskNumber
            // 
            this.chkboxMapDriveLetterToDiskNumber.AutoSize = true;
            this.chkboxMapDriveLetterToDiskNumber.Location = new System.Drawing.Point(527, 10);
            this.chkboxMapDriveLetterToDiskNumber.Name = "chkboxMapDriveLetterToDiskNumber";
            this.chkboxMapDriveLetterToDiskNumber.Size = new System.Drawing.Size(155, 17);
            this.chkboxMapDriveLetterToDiskNumber.TabIndex = 87;
            this.chkboxMapDriveLetterToDiskNumber.Text = "Map Drive Letter To Disk #";
            this.chkboxMapDriveLetterToDiskNumber.UseVisualStyleBackColor = true;
            // 
            // btnViewPresetScript
            // 
            this.btnViewPresetScript.Location = new System.Drawing.Point(705, 312);
            this.btnViewPresetScript.Name = "btnViewPresetScript";
            this.btnViewPresetScript.Size = new System.Drawing.Size(75, 23);
            this.btnViewPresetScript.TabIndex = 86;
            this.btnViewPresetScript.Text = "View Preset";
            this.btnViewPresetScript.UseVisualStyleBackColor = true;
            // 
            // btnRunPresetScript
            // 
            this.btnRunPresetScript.Location = new System.Drawing.Point(624, 312);
            this.btnRunPresetScript.Name = "btnRunPresetScript";
            this.btnRunPresetScript.Size = new System.Drawing.Size(75, 23);
            this.btnRunPresetScript.TabIndex = 85;
            this.btnRunPresetScript.Text = "Run Preset";
            this.btnRunPresetScript.UseVisualStyleBackColor = true;
            // 
            // btnFormat
            // 
            this.btnFormat.Location = new System.Drawing.Point(304, 312);
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(75, 23);
            this.btnFormat.TabIndex = 84;
            this.btnFormat.Text = "Format";
            this.btnFormat.UseVisualStyleBackColor = true;
            // 
            // btnSetClearReadOnly
            // 
            this.btnSetClearReadOnly.Location = new System.Drawing.Point(199, 312);
            this.btnSetClearReadOnly.Name = "btnSetClearReadOnly";
            this.btnSetClearReadOnly.Size = new System.Drawing.Size(99, 23);
            this.btnSetClearReadOnly.TabIndex = 83;
            this.btnSetClearReadOnly.Text = "Set Read-Only";
            this.btnSetClearReadOnly.UseVisualStyleBackColor = true;
            // 
            // btnEject
            // 
            this.btnEject.Location = new System.Drawing.Point(118, 312);
            this.btnEject.Name = "btnEject";
            this.btnEject.Size = new System.Drawing.Size(75, 23);
            this.btnEject.TabIndex = 82;
            this.btnEject.Text = "Eject";
            this.btnEject.UseVisualStyleBackColor = true;
            // 
            // btnRename
            // 
            this.btnRename.Location = new System.Drawing.Point(37, 312);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(75, 23);
            this.btnRename.TabIndex = 81;
            this.btnRename.Text = "Rename";
            this.btnRename.UseVisualStyleBackColor = true;
            // 
            // btnListDisk
            // 
            this.btnListDisk.Location = new System.Drawing.Point(87, 6);
            this.btnListDisk.Name = "btnListDisk";
            this.btnListDisk.Size = new System.Drawing.Size(75, 23);
            this.btnListDisk.TabIndex = 78;
            this.btnListDisk.Text = "List Disk";
            this.btnListDisk.UseVisualStyleBackColor = true;
            // 
            // btnListVolume
            // 
            this.btnListVolume.Location = new System.Drawing.Point(6, 6);
            this.btnListVolume.Name = "btnListVolume";
            this.btnListVolume.Size = new System.Drawing.Size(75, 23);
            this.btnListVolume.TabIndex = 77;
            this.btnListVolume.Text = "List Volume";
            this.btnListVolume.UseVisualStyleBackColor = true;
            // 
            // Label19
            // 
            this.Label19.AutoSize = true;
            this.Label19.Location = new System.Drawing.Point(460, 278);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(115, 13);
            this.Label19.TabIndex = 74;
            this.Label19.Text = "Preset DiskPart Scripts";
            // 
            // cbDiskPartPresets
            // 
            this.cbDiskPartPresets.FormattingEnabled = true;
            this.cbDiskPartPresets.Location = new System.Drawing.Point(581, 275);
            this.cbDiskPartPresets.Name = "cbDiskPartPresets";
            this.cbDiskPartPresets.Size = new System.Drawing.Size(237, 21);
            this.cbDiskPartPresets.TabIndex = 73;
            // 
            // lblSelectedDiskOrVolumeNumber
            // 
            this.lblSelectedDiskOrVolumeNumber.AutoSize = true;
            this.lblSelectedDiskOrVolumeNumber.Location = new System.Drawing.Point(16, 278);
            this.lblSelectedDiskOrVolumeNumber.Name = "lblSelectedDiskOrVolumeNumber";
            this.lblSelectedDiskOrVolumeNumber.Size = new System.Drawing.Size(65, 13);
            this.lblSelectedDiskOrVolumeNumber.TabIndex = 71;
            this.lblSelectedDiskOrVolumeNumber.Text = "Selected #: ";
            // 
            // chkboxRemovableOnly
            // 
            this.chkboxRemovableOnly.AutoSize = true;
            this.chkboxRemovableOnly.Location = new System.Drawing.Point(307, 10);
            this.chkboxRemovableOnly.Name = "chkboxRemovableOnly";
            this.chkboxRemovableOnly.Size = new System.Drawing.Size(134, 17);
            this.chkboxRemovableOnly.TabIndex = 54;
            this.chkboxRemovableOnly.Text = "Show Removable Only";
            this.chkboxRemovableOnly.UseVisualStyleBackColor = true;
            // 
            // lvwDiskInfo
            // 
            this.lvwDiskInfo.HideSelection = false;
            this.lvwDiskInfo.Location = new System.Drawing.Point(6, 35);
            this.lvwDiskInfo.Name = "lvwDiskInfo";
            this.lvwDiskInfo.Size = new System.Drawing.Size(827, 221);
            this.lvwDiskInfo.TabIndex = 53;
            this.lvwDiskInfo.UseCompatibleStateImageBehavior = false;
            // 
            // TabPage_Registry
            // 
            this.TabPage_Registry.Controls.Add(this.Label30);
            this.TabPage_Registry.Controls.Add(this.btnOpenRegEditDefaultUser);
            this.TabPage_Registry.Controls.Add(this.btnRegUnloadDefaultUser);
            this.TabPage_Registry.Controls.Add(this.btnRegLoadDefaultUser);
            this.TabPage_Registry.Controls.Add(this.btnRegUnloadAll);
            this.TabPage_Registry.Controls.Add(this.btnOpenRegEditSystem);
            this.TabPage_Registry.Controls.Add(this.btnRegUnloadSystem);
            this.TabPage_Registry.Controls.Add(this.btnRegLoadSystem);
            this.TabPage_Registry.Controls.Add(this.btnOpenRegEditSoftware);
            this.TabPage_Registry.Controls.Add(this.btnRegUnloadSoftware);
            this.TabPage_Registry.Controls.Add(this.btnRegLoadSoftware);
            this.TabPage_Registry.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Registry.Name = "TabPage_Registry";
            this.TabPage_Registry.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Registry.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Registry.TabIndex = 11;
            this.TabPage_Registry.Text = "Registry";
            this.TabPage_Registry.UseVisualStyleBackColor = true;
            // 
            // Label30
            // 
            this.Label30.AutoSize = true;
            this.Label30.Location = new System.Drawing.Point(12, 258);
            this.Label30.Name = "Label30";
            this.Label30.Size = new System.Drawing.Size(603, 65);
            this.Label30.TabIndex = 21;
            this.Label30.Text = resources.GetString("Label30.Text");
            // 
            // btnOpenRegEditDefaultUser
            // 
            this.btnOpenRegEditDefaultUser.Location = new System.Drawing.Point(169, 131);
            this.btnOpenRegEditDefaultUser.Name = "btnOpenRegEditDefaultUser";
            this.btnOpenRegEditDefaultUser.Size = new System.Drawing.Size(148, 25);
            this.btnOpenRegEditDefaultUser.TabIndex = 18;
            this.btnOpenRegEditDefaultUser.Text = "Open RegEdit";
            this.btnOpenRegEditDefaultUser.UseVisualStyleBackColor = true;
            // 
            // btnRegUnloadDefaultUser
            // 
            this.btnRegUnloadDefaultUser.Location = new System.Drawing.Point(323, 131);
            this.btnRegUnloadDefaultUser.Name = "btnRegUnloadDefaultUser";
            this.btnRegUnloadDefaultUser.Size = new System.Drawing.Size(148, 25);
            this.btnRegUnloadDefaultUser.TabIndex = 19;
            this.btnRegUnloadDefaultUser.Text = "Reg Unload - Default User";
            this.btnRegUnloadDefaultUser.UseVisualStyleBackColor = true;
            // 
            // btnRegLoadDefaultUser
            // 
            this.btnRegLoadDefaultUser.Location = new System.Drawing.Point(15, 131);
            this.btnRegLoadDefaultUser.Name = "btnRegLoadDefaultUser";
            this.btnRegLoadDefaultUser.Size = new System.Drawing.Size(148, 25);
            this.btnRegLoadDefaultUser.TabIndex = 17;
            this.btnRegLoadDefaultUser.Text = "Reg Load - Default User";
            this.btnRegLoadDefaultUser.UseVisualStyleBackColor = true;
            // 
            // btnRegUnloadAll
            // 
            this.btnRegUnloadAll.Location = new System.Drawing.Point(15, 199);
            this.btnRegUnloadAll.Name = "btnRegUnloadAll";
            this.btnRegUnloadAll.Size = new System.Drawing.Size(148, 25);
            this.btnRegUnloadAll.TabIndex = 20;
            this.btnRegUnloadAll.Text = "Reg Unload - All";
            this.btnRegUnloadAll.UseVisualStyleBackColor = true;
            // 
            // btnOpenRegEditSystem
            // 
            this.btnOpenRegEditSystem.Location = new System.Drawing.Point(169, 75);
            this.btnOpenRegEditSystem.Name = "btnOpenRegEditSystem";
            this.btnOpenRegEditSystem.Size = new System.Drawing.Size(148, 25);
            this.btnOpenRegEditSystem.TabIndex = 15;
            this.btnOpenRegEditSystem.Text = "Open RegEdit";
            this.btnOpenRegEditSystem.UseVisualStyleBackColor = true;
            // 
            // btnRegUnloadSystem
            // 
            this.btnRegUnloadSystem.Location = new System.Drawing.Point(323, 75);
            this.btnRegUnloadSystem.Name = "btnRegUnloadSystem";
            this.btnRegUnloadSystem.Size = new System.Drawing.Size(148, 25);
            this.btnRegUnloadSystem.TabIndex = 16;
            this.btnRegUnloadSystem.Text = "Reg Unload - System";
            this.btnRegUnloadSystem.UseVisualStyleBackColor = true;
            // 
            // btnRegLoadSystem
            // 
            this.btnRegLoadSystem.Location = new System.Drawing.Point(15, 75);
            this.btnRegLoadSystem.Name = "btnRegLoadSystem";
            this.btnRegLoadSystem.Size = new System.Drawing.Size(148, 25);
            this.btnRegLoadSystem.TabIndex = 14;
            this.btnRegLoadSystem.Text = "Reg Load - System";
            this.btnRegLoadSystem.UseVisualStyleBackColor = true;
            // 
            // btnOpenRegEditSoftware
            // 
            this.btnOpenRegEditSoftware.Location = new System.Drawing.Point(169, 19);
            this.btnOpenRegEditSoftware.Name = "btnOpenRegEditSoftware";
            this.btnOpenRegEditSoftware.Size = new System.Drawing.Size(148, 25);
            this.btnOpenRegEditSoftware.TabIndex = 12;
            this.btnOpenRegEditSoftware.Text = "Open RegEdit";
            this.btnOpenRegEditSoftware.UseVisualStyleBackColor = true;
            // 
            // btnRegUnloadSoftware
            // 
            this.btnRegUnloadSoftware.Location = new System.Drawing.Point(323, 19);
            this.btnRegUnloadSoftware.Name = "btnRegUnloadSoftware";
            this.btnRegUnloadSoftware.Size = new System.Drawing.Size(148, 25);
            this.btnRegUnloadSoftware.TabIndex = 13;
            this.btnRegUnloadSoftware.Text = "Reg Unload - Software";
            this.btnRegUnloadSoftware.UseVisualStyleBackColor = true;
            // 
            // btnRegLoadSoftware
            // 
            this.btnRegLoadSoftware.Location = new System.Drawing.Point(15, 19);
            this.btnRegLoadSoftware.Name = "btnRegLoadSoftware";
            this.btnRegLoadSoftware.Size = new System.Drawing.Size(148, 25);
            this.btnRegLoadSoftware.TabIndex = 11;
            this.btnRegLoadSoftware.Text = "Reg Load - Software";
            this.btnRegLoadSoftware.UseVisualStyleBackColor = true;
            // 
            // TabPage_Debug
            // 
            this.TabPage_Debug.Controls.Add(this.Label31);
            this.TabPage_Debug.Controls.Add(this.tbDebug);
            this.TabPage_Debug.Location = new System.Drawing.Point(4, 22);
            this.TabPage_Debug.Name = "TabPage_Debug";
            this.TabPage_Debug.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_Debug.Size = new System.Drawing.Size(839, 364);
            this.TabPage_Debug.TabIndex = 14;
            this.TabPage_Debug.Text = "Debug";
            this.TabPage_Debug.UseVisualStyleBackColor = true;
            // 
            // Label31
            // 
            this.Label31.AutoSize = true;
            this.Label31.Location = new System.Drawing.Point(23, 25);
            this.Label31.Name = "Label31";
            this.Label31.Size = new System.Drawing.Size(342, 13);
            this.Label31.TabIndex = 1;
            this.Label31.Text = "The contents of the below text box is for developer diagnostic use only:";
            // 
            // tbDebug
            // 
            this.tbDebug.Location = new System.Drawing.Point(26, 50);
            this.tbDebug.Multiline = true;
            this.tbDebug.Name = "tbDebug";
            this.tbDebug.ScrollBars = ScrollBars.Vertical;
            this.tbDebug.Size = new System.Drawing.Size(786, 289);
            this.tbDebug.TabIndex = 0;
            // 
            // TabPage_About
            // 
            this.TabPage_About.Controls.Add(this.PictureBox_Donate);
            this.TabPage_About.Controls.Add(this.Label24);
            this.TabPage_About.Controls.Add(this.Label23);
            this.TabPage_About.Controls.Add(this.PictureBox_Logo);
            this.TabPage_About.Controls.Add(this.LinkLabel1);
            this.TabPage_About.Location = new System.Drawing.Point(4, 22);
            this.TabPage_About.Name = "TabPage_About";
            this.TabPage_About.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage_About.Size = new System.Drawing.Size(839, 364);
            this.TabPage_About.TabIndex = 13;
            this.TabPage_About.Text = "About";
            this.TabPage_About.UseVisualStyleBackColor = true;
            // 
            // PictureBox_Donate
            // 
            this.PictureBox_Donate.Image = (Image)resources.GetObject("PictureBox_Donate.Image");
            this.PictureBox_Donate.Location = new System.Drawing.Point(528, 225);
            this.PictureBox_Donate.Name = "PictureBox_Donate";
            this.PictureBox_Donate.Size = new System.Drawing.Size(74, 21);
            this.PictureBox_Donate.SizeMode = PictureBoxSizeMode.AutoSize;
            this.PictureBox_Donate.TabIndex = 4;
            this.PictureBox_Donate.TabStop = false;
            // 
            // Label24
            // 
            this.Label24.AutoSize = true;
            this.Label24.Location = new System.Drawing.Point(390, 180);
            this.Label24.Name = "Label24";
            this.Label24.Size = new System.Drawing.Size(351, 26);
            this.Label24.TabIndex = 3;
            this.Label24.Text = "If you find this free software useful, then please say thank you by making \r\na don" +
    "ation however small via the link below";
            this.Label24.TextAlign = ContentAlignment.TopCenter;
            // 
            // Label23
            // 
            this.Label23.AutoSize = true;
            this.Label23.Location = new System.Drawing.Point(524, 68);
            this.Label23.Name = "Label23";
            this.Label23.Size = new System.Drawing.Size(83, 13);
            this.Label23.TabIndex = 2;
            this.Label23.Text = "v2.8 - 07/10/23";
            // 
            // PictureBox_Logo
            // 
            this.PictureBox_Logo.Image = (Image)resources.GetObject("PictureBox_Logo.Image");
            this.PictureBox_Logo.Location = new System.Drawing.Point(54, 40);
            this.PictureBox_Logo.Name = "PictureBox_Logo";
            this.PictureBox_Logo.Size = new System.Drawing.Size(245, 243);
            this.PictureBox_Logo.SizeMode = PictureBoxSizeMode.AutoSize;
            this.PictureBox_Logo.TabIndex = 1;
            this.PictureBox_Logo.TabStop = false;
            // 
            // LinkLabel1
            // 
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Location = new System.Drawing.Point(105, 295);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(142, 13);
            this.LinkLabel1.TabIndex = 0;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "www.toolmaker.example";
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.Location = new System.Drawing.Point(22, 459);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(272, 23);
            this.ProgressBar1.TabIndex = 2;
            // 
            // lblProgressBar1
            // 
            this.lblProgressBar1.AutoSize = true;
            this.lblProgressBar1.Location = new System.Drawing.Point(300, 465);
            this.lblProgressBar1.Name = "lblProgressBar1";
            this.lblProgressBar1.Size = new System.Drawing.Size(10, 13);
            this.lblProgressBar1.TabIndex = 3;
            this.lblProgressBar1.Text = "-";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(118, 411);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(24, 13);
            this.lblStatus.TabIndex = 64;
            this.lblStatus.Text = "Idle";
            // 
            // Label14
            // 
            this.Label14.AutoSize = true;
            this.Label14.Location = new System.Drawing.Point(18, 411);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(93, 13);
            this.Label14.TabIndex = 65;
            this.Label14.Text = "Current Operation:";
            // 
            // lblEstimatedTimeRemaining
            // 
            this.lblEstimatedTimeRemaining.AutoSize = true;
            this.lblEstimatedTimeRemaining.Location = new System.Drawing.Point(603, 465);
            this.lblEstimatedTimeRemaining.Name = "lblEstimatedTimeRemaining";
            this.lblEstimatedTimeRemaining.Size = new System.Drawing.Size(10, 13);
            this.lblEstimatedTimeRemaining.TabIndex = 66;
            this.lblEstimatedTimeRemaining.Text = "-";
            // 
            // lblEstimatedTimeRemaining_Title
            // 
            this.lblEstimatedTimeRemaining_Title.AutoSize = true;
            this.lblEstimatedTimeRemaining_Title.Location = new System.Drawing.Point(453, 465);
            this.lblEstimatedTimeRemaining_Title.Name = "lblEstimatedTimeRemaining_Title";
            this.lblEstimatedTimeRemaining_Title.Size = new System.Drawing.Size(135, 13);
            this.lblEstimatedTimeRemaining_Title.TabIndex = 67;
            this.lblEstimatedTimeRemaining_Title.Text = "Estimated Time Remaining:";
            // 
            // Label16
            // 
            this.Label16.AutoSize = true;
            this.Label16.Location = new System.Drawing.Point(18, 435);
            this.Label16.Name = "Label16";
            this.Label16.Size = new System.Drawing.Size(65, 13);
            this.Label16.TabIndex = 69;
            this.Label16.Text = "Processing: ";
            // 
            // lblProcessing
            // 
            this.lblProcessing.AutoSize = true;
            this.lblProcessing.Location = new System.Drawing.Point(90, 435);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new System.Drawing.Size(10, 13);
            this.lblProcessing.TabIndex = 68;
            this.lblProcessing.Text = "-";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(871, 494);
            this.Controls.Add(this.Label16);
            this.Controls.Add(this.lblProcessing);
            this.Controls.Add(this.lblEstimatedTimeRemaining_Title);
            this.Controls.Add(this.lblEstimatedTimeRemaining);
            this.Controls.Add(this.Label14);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblProgressBar1);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.TabControl1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "Form1";
            this.Text = "DISM Tool";
            this.TabControl1.ResumeLayout(false);
            this.TabPage_Mount_Unmount.ResumeLayout(false);
            this.TabPage_Mount_Unmount.PerformLayout();
            ((ISupportInitialize)this.NumericUpDown_ImageIndex).EndInit();
            this.TabPage_Capture.ResumeLayout(false);
            this.TabPage_Capture.PerformLayout();
            this.TabPage_Apply.ResumeLayout(false);
            this.TabPage_Apply.PerformLayout();
            this.TabPageExport.ResumeLayout(false);
            this.TabPageExport.PerformLayout();
            ((ISupportInitialize)this.NumericUpDown_ImageIndex_Export).EndInit();
            this.TabPage_Packages.ResumeLayout(false);
            this.TabPage_Packages.PerformLayout();
            this.TabPage_ProvisionedPackages.ResumeLayout(false);
            this.TabPage_ProvisionedPackages.PerformLayout();
            this.TabPage_Drivers.ResumeLayout(false);
            this.TabPage_Drivers.PerformLayout();
            this.TabPage_Features.ResumeLayout(false);
            this.TabPage_Features.PerformLayout();
            this.TabPage_Capabilities.ResumeLayout(false);
            this.TabPage_Capabilities.PerformLayout();
            this.TabPage_Misc.ResumeLayout(false);
            this.GroupBox6.ResumeLayout(false);
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox5.ResumeLayout(false);
            this.GroupBox5.PerformLayout();
            this.GroupBox4.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((ISupportInitialize)this.NumericUpDown_SplitWIM).EndInit();
            this.TabPage_DiskPart.ResumeLayout(false);
            this.TabPage_DiskPart.PerformLayout();
            this.TabPage_Registry.ResumeLayout(false);
            this.TabPage_Registry.PerformLayout();
            this.TabPage_Debug.ResumeLayout(false);
            this.TabPage_Debug.PerformLayout();
            this.TabPage_About.ResumeLayout(false);
            this.TabPage_About.PerformLayout();
            ((ISupportInitialize)this.PictureBox_Donate).EndInit();
            ((ISupportInitialize)this.PictureBox_Logo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
