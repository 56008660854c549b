/*
 * Declares the main form's state, grouped by the tab or operation it serves. The five list tabs
 * (packages, provisioned packages, features, drivers, capabilities) each keep a string array, a
 * ListViewItem, a currently-shown path and a reboot flag, in the same pattern. Capture, apply,
 * export and split settings, the output of one external command, DiskPart data and registry hive
 * flags sit in plain fields that the partial class's handlers share. The underscore-prefixed
 * fields are the control references: buttons, boxes, labels and tab pages.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        private string TempMountPath;

        private bool RunningUnderWindowsPE;

        /// <summary>
        /// The array, ListViewItem and shown-path triple starting here repeats below for
        /// provisioned packages, features, drivers and capabilities, one set per list tab.
        /// </summary>
        private string[] arrayPackages;

        private ListViewItem ListViewPackages;

        /// <summary>
        /// Each list tab has its own shown-path field, so the tabs can hold listings of different
        /// paths at the same time.
        /// </summary>
        private string PackagesCurrentlyShownPath;

        private string[] arrayProvisionedPackages;

        private ListViewItem ListViewProvisionedPackages;

        private string ProvisionedPackagesCurrentlyShownPath;

        private string[] arrayFeatures;

        private ListViewItem ListViewFeatures;

        private string FeaturesCurrentlyShownPath;

        private string[] arrayDrivers;

        private ListViewItem ListViewDrivers;

        private string DriversCurrentlyShownPath;

        private string[] arrayCapabilities;

        private ListViewItem ListViewCapabilties;

        private string CapabilitiesCurrentlyShownPath;

        // Set when DISM asks for a reboot: that tab's buttons stay disabled until the tool starts again
        private bool PackagesRebootRequired;

        private bool ProvisionedPackagesRebootRequired;

        private bool FeaturesRebootRequired;

        private bool DriversRebootRequired;

        private bool CapabilitiesRebootRequired;

        private Stopwatch stopwatch;

        private string WIMToMount;

        private bool MountReadOnly;

        private bool DisableRAMDiskWarning;

        /// <summary>
        /// Capture settings: source, destination, compression, capture and file option flags and
        /// scratch folder are kept together with imagename and imagedescription for a capture run.
        /// </summary>
        private string CaptureSource;

        private string CaptureDestination;

        private Microsoft.Wim.WimCompressionType CompressionType;

        private Microsoft.Wim.WimCaptureImageOptions CaptureImageOptions;

        private Microsoft.Wim.WimCreateFileOptions CreateFileOptions;

        private string CaptureScratchDir;

        private string imagename;

        private string imagedescription;

        private bool AbortFlag;

        private bool FailedFlag;

        /// <summary>
        /// Starts as an empty list rather than null, so items can be added or enumerated before any
        /// exclusion list is loaded.
        /// </summary>
        private List<string> FileExclusions = new List<string>();

        /// <summary>
        /// Apply settings follow the same shape as the capture group: source, destination, option
        /// flags and the index of the image to apply; the export group below adds its own
        /// compression type.
        /// </summary>
        private string ApplySource;

        private string ApplyDestination;

        private Microsoft.Wim.WimApplyImageOptions ApplyImageOptions;

        private Microsoft.Wim.WimCreateFileOptions ApplyFileOptions;

        private int ApplyImageIndex;

        private string ExportSource;

        private string ExportDestination;

        private Microsoft.Wim.WimCompressionType ExportCompressionType;

        private Microsoft.Wim.WimCreateFileOptions ExportFileOptions;

        private int ExportImageIndex;

        private string OSLanguage;

        private string OSName;

        private string[] OSVersions;

        private string FileToSplit;

        private string FileToSplitSize;

        /// <summary>
        /// A long rather than an int, because a size in bytes above 2,147,483,647 (about 2 GB)
        /// would overflow an int.
        /// </summary>
        private long FileSplitSize;

        /// <summary>
        /// These fields describe one external command at a time: its start info, the text it is run
        /// with, its captured output and error streams and its exit code, so a later run overwrites
        /// the earlier results.
        /// </summary>
        private ProcessStartInfo _ProcessStartInfo;

        private string _StdOutput;

        private string _StdError;

        private ProcessExitCode _ProcessExitCode;

        private string _CommandToRun;

        /// <summary>
        /// One DiskPart script, its file and one result list at a time; the selected disk and
        /// volume numbers below are held as strings.
        /// </summary>
        private List<string> _DiskPartScript;

        private string _DiskPartScript_File;

        private List<DiskPart> _DiskPart_List;

        private string DiskPartSelectedDiskNumber;

        private string DiskPartSelectedVolumeNumber;

        private MediaTypeToShow _MediaTypeToShow;

        /// <summary>
        /// One flag per hive that has its own load and unload buttons on the Registry tab
        /// (Software, System, Default User), with btnRegUnloadAll covering all three.
        /// </summary>
        private bool SystemRegistryLoaded;

        private bool SoftwareRegistryLoaded;

        private bool DefaultUserRegistryLoaded;

        /// <summary>
        /// Has no initializer, unlike FileExclusions, so it stays null until something assigns a
        /// list.
        /// </summary>
        private List<string> restorehealthsourcepaths;

        /// <summary>
        /// Held in a field, so the delegate object stays reachable for the life of the form; if it
        /// is passed to the native DISM API, a delegate kept only in a local could be collected
        /// while native code still calls it.
        /// </summary>
        private Microsoft.Dism.DismProgressCallback DismCallbackDelegate;

        /// <summary>
        /// Column whose header text currently carries the "&gt; " or "&lt; " marker, or null before
        /// the first header click. One field serves every list view wired to lvw_ColumnClick, so
        /// clicking a header in another list strips the old marker there and sorts the new list
        /// ascending.
        /// </summary>
        private ColumnHeader m_SortingColumn;

        private IContainer components;

        private TextBox _tbCreateDestination;

        private Button _btnCreateDestination;

        private CheckBox _chkboxCheckIntegrity_Capture;

        private Button _btnSelectImage_Apply;

        private TextBox _tbApplySource;

        private CheckBox _chkboxCheckIntegrity_Apply;

        private CheckBox _chkboxVerifyImage_Apply;

        private Button _btnEnableFeature;

        private Button _btnAddPackage;

        private Button _btnAddCapability;

        private Button _btnAddDriver;

        private Button _btnSplitWIM;

        private Button _btnSplitWIM_SelectFile;

        /// <summary>
        /// Number of equal parts to split into; the layout starts it at 5 and leaves the
        /// NumericUpDown default range of 0 to 100.
        /// </summary>
        private NumericUpDown _NumericUpDown_SplitWIM;

        private Button _btnSetInfo;

        private CheckBox _chkboxEnableLogging_Capture;

        private CheckBox _chkboxEnableLogging_Apply;

        private Button _btnScanImageHealth;

        private Button _btnCancelApply;

        private Button _btnOpenMountFolder;

        private Button _btnMountImage;

        private Button _btnUnmountImage;

        private Button _btnListMounted;

        private Button _btnCleanMountPoints;

        private Button _btnSelectMountFolder;

        private Button _btnRestoreDefaultMountFolder;

        private ListView _lvwDiskInfo;

        private CheckBox _chkboxRemovableOnly;

        private Button _btnListDisk;

        private Button _btnListVolume;

        private CheckBox _chkboxMapDriveLetterToDiskNumber;

        private Button _btnViewPresetScript;

        private Button _btnRunPresetScript;

        private Button _btnFormat;

        private Button _btnSetClearReadOnly;

        private Button _btnEject;

        private Button _btnRename;

        private Button _btnRegUnloadSoftware;

        private Button _btnRegLoadSoftware;

        private Button _btnOpenRegEditSoftware;

        private Button _btnOpenRegEditSystem;

        private Button _btnRegUnloadSystem;

        private Button _btnRegLoadSystem;

        private Button _btnRegUnloadAll;

        private Button _btnOpenRegEditDefaultUser;

        private Button _btnRegUnloadDefaultUser;

        private Button _btnRegLoadDefaultUser;

        private Button _btnSelectSourceWIM_Export;

        private Button _btnSelectDestinationWIM_Export;

        private Button _btnCancelExport;

        private Button _btnExportImage;

        private CheckBox _chkboxCheckIntegrity_Export;

        private Button _btnCreateSource;

        private TextBox _tbCreateSource;

        private Button _btnSelectDestination_Apply;

        private TextBox _tbApplyDestination;

        private LinkLabel _LinkLabel1;

        private PictureBox _PictureBox_Donate;

        private Button _btnCreateScratchDir;

        private TextBox _tbScratchDir_Create;

        private Button _btnSelectImageToMount;

        private CheckBox _chkboxUseExclusionList_Capture;

        private Button _btnEditExclusionList;

        private Button _btnOpenLogFile;

        private Button _btnAddDriversFolder;

        private Button _btnAddDriversFolderRecurse;

        private Button _btnSaveChanges;

        /// <summary>
        /// Holds all fourteen tab pages, with Mount/Unmount first and About last; the progress bar
        /// and status labels are added to the form itself, outside this control, so they stay
        /// visible whichever tab is open.
        /// </summary>
        private TabControl _TabControl1;

        private TabPage _TabPage_Packages;

        private TabPage _TabPage_Drivers;

        private TabPage _TabPage_Features;

        private TabPage _TabPage_Misc;

        private TabPage _TabPage_Capture;

        private TabPage _TabPage_Apply;

        /// <summary>
        /// Style changes made from another thread must go through Change_progressbar, which re-runs
        /// the change on the control's own thread.
        /// </summary>
        private ProgressBar _ProgressBar1;

        private TabPage _TabPage_Capabilities;

        private TabPage _TabPage_ProvisionedPackages;

        private Label _lblProvisionedPackagesCount;

        private Label _lblPackagesCount;

        private Label _lblDriversCount;

        private Label _lblFeaturesCount;

        private Label _lblCapabilitiesCount;

        private TextBox _tbCapture;

        private Label _Label3;

        private ComboBox _cbCompressionType;

        private TextBox _tbImageDescription;

        private TextBox _tbImageName;

        private Label _Label2;

        private Label _Label1;

        private Label _Label5;

        private Label _Label4;

        private Label _Label8;

        private Label _Label9;

        private TextBox _tbApplySourceInformation;

        private Label _Label10;

        private ComboBox _cbImageIndexApply;

        private TextBox _tbApply;

        private Label _lblProgressBar1;

        private GroupBox _GroupBox1;

        private Label _lblSplitWIM_SelectedFileSize;

        private Label _lblSplitWIM_SelectedFile;

        private Label _Label7;

        private Label _Label6;

        private Label _lblSplitWIM_SplitSize;

        private GroupBox _GroupBox5;

        private TextBox _tbMisc;

        private GroupBox _GroupBox4;

        private GroupBox _GroupBox3;

        private Label _Label11;

        private Label _Label12;

        private Label _Label13;

        private Label _lblStatus;

        private Label _Label14;

        private TabPage _TabPage_DiskPart;

        private Label _lblEstimatedTimeRemaining;

        private Label _lblEstimatedTimeRemaining_Title;

        private Label _Label16;

        private Label _lblProcessing;

        private TabPage _TabPage_Mount_Unmount;

        private GroupBox _GroupBox2;

        private TextBox _tbMount;

        private CheckBox _chkDeleteMountFolderAfterUnmount;

        private Label _Label17;

        private Label _Label15;

        private Label _Label18;

        private Label _lblSelectedDiskOrVolumeNumber;

        private Label _Label19;

        private ComboBox _cbDiskPartPresets;

        private CheckBox _chkboxAppendExistingImage;

        private Label _Label20;

        private NumericUpDown _NumericUpDown_ImageIndex;

        private TabPage _TabPage_Registry;

        private TabPage _TabPageExport;

        private TextBox _tbExport;

        private Label _Label21;

        private NumericUpDown _NumericUpDown_ImageIndex_Export;

        private TextBox _tbExportDestination;

        private TextBox _tbExportSource;

        private Label _Label22;

        private ComboBox _cbCompressionType_Export;

        private TabPage _TabPage_About;

        private PictureBox _PictureBox_Logo;

        private Label _Label23;

        private Label _Label24;

        private Label _Label25;

        private TextBox _tbMountSelectedImage;

        private TextBox _tbMountFolder;

        private Label _Label26;

        private Label _Label27;

        private Label _Label28;

        private CheckBox _chkboxAppendToExistingDestinationWIM_Export;

        private Label _Label29;

        private ComboBox _cbMountReadOnly;

        private GroupBox _GroupBox6;

        private Label _Label30;

        private TabPage _TabPage_Debug;

        private Label _Label31;

        private TextBox _tbDebug;
    }
}
