/*
 * Wires the form's designer controls to their event handlers and sets up the form's shared state
 * before the designer builds the controls. Each event-bearing property setter builds a handler
 * delegate, detaches it from the control it currently holds, stores the new control and attaches
 * the handler to it, so swapping a control moves the subscription instead of duplicating it.
 * Properties with no handler just store the control. The constructor subscribes Load and
 * FormClosing, fills default paths, fixed-size arrays and flags, and creates the DISM progress
 * callback. Only after that does it call InitializeComponent, so any control assigned there
 * through these properties goes through the setters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace DISM_Tool
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Holds the button whose Click runs BtnCreateScratchDir_Click; the setter keeps that
        /// handler attached to whichever button is currently stored.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnCreateScratchDir
        {
            get
            {
                return _btnCreateScratchDir;
            }

            // Synchronized locks on the form instance for the whole setter, so two assignments on
            // different threads cannot interleave their detach, store and attach steps.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is built on every call, yet the -= below still removes the
                // earlier one, because delegate equality compares target and method rather than
                // the delegate instance.
                System.EventHandler value_EventHandler = new System.EventHandler(BtnCreateScratchDir_Click);
                // On the first assignment the backing field is null, so there is nothing to
                // detach; assigning null detaches the handler and leaves the field empty.
                if (_btnCreateScratchDir != null)
                    _btnCreateScratchDir.Click -= value_EventHandler;
                _btnCreateScratchDir = value;
                // Attaching only after the field is stored means the handler is never bound to a
                // control the property no longer returns.
                if (_btnCreateScratchDir != null)
                    _btnCreateScratchDir.Click += value_EventHandler;
            }
        }

        /// <summary>
        /// The handler is bound to DoubleClick rather than Click, so only a double-click in this
        /// box runs tbScratchDir_Create_DoubleClick.
        /// </summary>
        internal virtual System.Windows.Forms.TextBox tbScratchDir_Create
        {
            get
            {
                return _tbScratchDir_Create;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_DoubleClick = new System.EventHandler(tbScratchDir_Create_DoubleClick);
                if (_tbScratchDir_Create != null)
                    _tbScratchDir_Create.DoubleClick -= value_DoubleClick;
                _tbScratchDir_Create = value;
                if (_tbScratchDir_Create != null)
                    _tbScratchDir_Create.DoubleClick += value_DoubleClick;
            }
        }

        /// <summary>
        /// Plain labels, group boxes, tab pages and text boxes like this one have no handler, so
        /// their setters only store the value.
        /// </summary>
        internal virtual System.Windows.Forms.Label Label25
        {
            get
            {
                return _Label25;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label25 = value;
            }
        }

        /// <summary>
        /// Same detach, store, attach pattern as the other buttons, bound to
        /// BtnSelectImageToMount_Click.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnSelectImageToMount
        {
            get
            {
                return _btnSelectImageToMount;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(BtnSelectImageToMount_Click);
                if (_btnSelectImageToMount != null)
                    _btnSelectImageToMount.Click -= value_Click;
                _btnSelectImageToMount = value;
                if (_btnSelectImageToMount != null)
                    _btnSelectImageToMount.Click += value_Click;
            }
        }

        internal virtual System.Windows.Forms.TextBox tbMountSelectedImage
        {
            get
            {
                return _tbMountSelectedImage;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tbMountSelectedImage = value;
            }
        }

        internal virtual System.Windows.Forms.TextBox tbMountFolder
        {
            get
            {
                return _tbMountFolder;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tbMountFolder = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label26
        {
            get
            {
                return _Label26;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label26 = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label27
        {
            get
            {
                return _Label27;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label27 = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label28
        {
            get
            {
                return _Label28;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label28 = value;
            }
        }

        /// <summary>
        /// Changing the Checked state, whether by the user or by code, raises CheckedChanged and
        /// runs chkboxUseExclusionList_Capture_CheckedChanged once the box is stored here.
        /// </summary>
        internal virtual System.Windows.Forms.CheckBox chkboxUseExclusionList_Capture
        {
            get
            {
                return _chkboxUseExclusionList_Capture;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_CheckedChanged = new System.EventHandler(chkboxUseExclusionList_Capture_CheckedChanged);
                if (_chkboxUseExclusionList_Capture != null)
                    _chkboxUseExclusionList_Capture.CheckedChanged -= value_CheckedChanged;
                _chkboxUseExclusionList_Capture = value;
                if (_chkboxUseExclusionList_Capture != null)
                    _chkboxUseExclusionList_Capture.CheckedChanged += value_CheckedChanged;
            }
        }

        /// <summary>
        /// Click is bound to btnEditExclusionList_Click while this button is stored.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnEditExclusionList
        {
            get
            {
                return _btnEditExclusionList;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(btnEditExclusionList_Click);
                if (_btnEditExclusionList != null)
                    _btnEditExclusionList.Click -= value_Click;
                _btnEditExclusionList = value;
                if (_btnEditExclusionList != null)
                    _btnEditExclusionList.Click += value_Click;
            }
        }

        /// <summary>
        /// Stores the checkbox without a handler, so its Checked value is only read by other code
        /// and changing it triggers nothing here.
        /// </summary>
        internal virtual System.Windows.Forms.CheckBox chkboxAppendToExistingDestinationWIM_Export
        {
            get
            {
                return _chkboxAppendToExistingDestinationWIM_Export;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkboxAppendToExistingDestinationWIM_Export = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label29
        {
            get
            {
                return _Label29;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label29 = value;
            }
        }

        /// <summary>
        /// Stores the combo box without a handler; no event is wired to its selection here.
        /// </summary>
        internal virtual System.Windows.Forms.ComboBox cbMountReadOnly
        {
            get
            {
                return _cbMountReadOnly;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cbMountReadOnly = value;
            }
        }

        internal virtual System.Windows.Forms.GroupBox GroupBox6
        {
            get
            {
                return _GroupBox6;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox6 = value;
            }
        }

        /// <summary>
        /// Click is bound to btnOpenLogFile_Click while this button is stored.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnOpenLogFile
        {
            get
            {
                return _btnOpenLogFile;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(btnOpenLogFile_Click);
                if (_btnOpenLogFile != null)
                    _btnOpenLogFile.Click -= value_Click;
                _btnOpenLogFile = value;
                if (_btnOpenLogFile != null)
                    _btnOpenLogFile.Click += value_Click;
            }
        }

        internal virtual System.Windows.Forms.Label Label30
        {
            get
            {
                return _Label30;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label30 = value;
            }
        }

        internal virtual System.Windows.Forms.TabPage TabPage_Debug
        {
            get
            {
                return _TabPage_Debug;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TabPage_Debug = value;
            }
        }

        internal virtual System.Windows.Forms.Label Label31
        {
            get
            {
                return _Label31;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label31 = value;
            }
        }

        /// <summary>
        /// No handler is wired; the text box is only written to or read by other code.
        /// </summary>
        internal virtual System.Windows.Forms.TextBox tbDebug
        {
            get
            {
                return _tbDebug;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _tbDebug = value;
            }
        }

        /// <summary>
        /// The plain and recursive driver-folder buttons are two separate properties with two
        /// separate handlers, so each can be replaced on its own.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnAddDriversFolder
        {
            get
            {
                return _btnAddDriversFolder;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(btnAddDriversFolder_Click);
                if (_btnAddDriversFolder != null)
                    _btnAddDriversFolder.Click -= value_Click;
                _btnAddDriversFolder = value;
                if (_btnAddDriversFolder != null)
                    _btnAddDriversFolder.Click += value_Click;
            }
        }

        internal virtual System.Windows.Forms.Button btnAddDriversFolderRecurse
        {
            get
            {
                return _btnAddDriversFolderRecurse;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(btnAddDriversFolderRecurse_Click);
                if (_btnAddDriversFolderRecurse != null)
                    _btnAddDriversFolderRecurse.Click -= value_Click;
                _btnAddDriversFolderRecurse = value;
                if (_btnAddDriversFolderRecurse != null)
                    _btnAddDriversFolderRecurse.Click += value_Click;
            }
        }

        /// <summary>
        /// The handler name has no underscore before Click, unlike most others here; the delegate
        /// must name btnSaveChangesClick exactly.
        /// </summary>
        internal virtual System.Windows.Forms.Button btnSaveChanges
        {
            get
            {
                return _btnSaveChanges;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler value_Click = new System.EventHandler(btnSaveChangesClick);
                if (_btnSaveChanges != null)
                    _btnSaveChanges.Click -= value_Click;
                _btnSaveChanges = value;
                if (_btnSaveChanges != null)
                    _btnSaveChanges.Click += value_Click;
            }
        }

        /// <summary>
        /// The order matters: every field is given its default before InitializeComponent runs, so
        /// setters and any handlers raised while the designer builds controls see initialized state
        /// rather than nulls.
        /// </summary>
        public Form1()
        {
            // Load and FormClosing are subscribed before the controls exist, which is safe because
            // neither event can fire until the form is shown or closed.
            Load += Form1_Load;
            FormClosing += Form1_FormClosing;

            // Places the mount folder under the user's temp directory; for a temp path of C:\Temp
            // it gives C:\Temp\MountTemp.
            TempMountPath = My.MyProject.Computer.FileSystem.SpecialDirectories.Temp + "\\MountTemp";
            RunningUnderWindowsPE = false;
            // These arrays have fixed lengths, so code filling them must stay within bounds; for
            // example arrayDrivers accepts indexes 0 to 10 and arrayCapabilities only 0 and 1.
            arrayPackages = new string[3];
            // The list views start as null and the matching path strings start empty, so nothing
            // is recorded as shown for any list yet.
            ListViewPackages = null;
            PackagesCurrentlyShownPath = "";
            arrayProvisionedPackages = new string[5];
            ListViewProvisionedPackages = null;
            ProvisionedPackagesCurrentlyShownPath = "";
            arrayFeatures = new string[3];
            ListViewFeatures = null;
            FeaturesCurrentlyShownPath = "";
            arrayDrivers = new string[11];
            ListViewDrivers = null;
            DriversCurrentlyShownPath = "";
            arrayCapabilities = new string[2];
            ListViewCapabilties = null;
            CapabilitiesCurrentlyShownPath = "";
            // The stopwatch is created but not started; timing begins only when other code starts
            // it.
            stopwatch = new Stopwatch();
            WIMToMount = "";
            MountReadOnly = false;
            DisableRAMDiskWarning = false;
            CaptureSource = "";
            CaptureDestination = "";
            // Reads the TEMP environment variable directly, so the value is null when that
            // variable is not set.
            CaptureScratchDir = Environment.GetEnvironmentVariable("TEMP");
            AbortFlag = false;
            FailedFlag = false;
            ApplySource = "";
            ApplyDestination = "";
            ExportSource = "";
            ExportDestination = "";
            // The current culture name, for example en-US, becomes the default language.
            OSLanguage = System.Globalization.CultureInfo.CurrentCulture.ToString();
            // Four version parts, each starting as the string 0 until real values are read.
            OSVersions = new string[] { "0", "0", "0", "0" };
            _DiskPartScript_File = string.Empty;
            // Both selections stay null until a row is chosen in lvwDiskInfo; the DiskPart
            // handlers append them to SELECT commands.
            DiskPartSelectedDiskNumber = null;
            DiskPartSelectedVolumeNumber = null;
            // The three registry-loaded flags start false, meaning no hive is loaded when the form
            // opens.
            SystemRegistryLoaded = false;
            SoftwareRegistryLoaded = false;
            DefaultUserRegistryLoaded = false;
            restorehealthsourcepaths = new List<string>();
            // Keeping the callback in a field holds one delegate instance for the form's lifetime,
            // so DismProgressHandler stays reachable while DISM operations report progress through
            // it.
            DismCallbackDelegate = new Microsoft.Dism.DismProgressCallback(DismProgressHandler);

            // Called last so the designer's control assignments run through the setters above with
            // all state already set.
            InitializeComponent();

        }

    }
}
