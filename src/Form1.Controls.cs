/*
 * Gives the rest of Form1 access to each of its controls through an internal virtual property
 * backed by a private field. Properties for controls whose events the form handles do more than
 * store the reference. Their setter unsubscribes the handler from the control currently held,
 * stores the new control, then subscribes the handler to it. Event wiring therefore always follows
 * whichever instance was assigned last. Every setter is marked synchronized, so assignments take a
 * lock on the form instance, while getters read their field without that lock.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    [DesignerGenerated]
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Label18 stores its control and wires no event, so replacing it needs nothing beyond the
        /// assignment.
        /// </summary>
        internal virtual Label Label18
        {
            // The getter takes no lock. Reference reads are atomic in .NET, so a read that
            // overlaps an assignment returns either the old control or the new one, never a torn
            // value.
            get { return _Label18; }
            // MethodImplOptions.Synchronized on an instance member locks the Form1 instance for
            // the whole setter. Two assignments to any of these properties therefore run one after
            // the other instead of interleaving their detach and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label18 = value; }
        }

        /// <summary>
        /// Assigning a ListView connects its SelectedIndexChanged to
        /// LvwDiskInfo_SelectedIndexChanged. In a ListView, moving the selection from one item to
        /// another usually raises that event twice, once with the old item deselected and once with
        /// the new one selected. The handler can therefore see an empty selection between the two
        /// calls.
        /// </summary>
        internal virtual ListView lvwDiskInfo
        {
            // Callers reading lvwDiskInfo get the same instance the handler is attached to,
            // because the setter writes the field between detaching and attaching.
            get { return _lvwDiskInfo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The field is still null on the first assignment, so nothing is detached then. On
                // later assignments, this removes the handler from the list view being replaced,
                // so that list view no longer calls into the form.
                if (_lvwDiskInfo != null)
                    _lvwDiskInfo.SelectedIndexChanged -= LvwDiskInfo_SelectedIndexChanged;
                // Storing before attaching keeps the field and the subscription on the same
                // object. If the handler were attached first, a getter read in between would
                // return the old list view while the new one was already live.
                _lvwDiskInfo = value;
                // A null assignment skips this step, leaving the handler attached to no list view.
                // Reassigning the same instance runs -= and then +=, so its subscription count
                // stays at one instead of growing to two.
                if (_lvwDiskInfo != null)
                    _lvwDiskInfo.SelectedIndexChanged += LvwDiskInfo_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// CheckedChanged is raised on every toggle, including when code sets Checked. Programmatic
        /// changes to chkboxRemovableOnly.Checked therefore run ChkboxRemovableOnly_CheckedChanged
        /// just as a user click does.
        /// </summary>
        internal virtual CheckBox chkboxRemovableOnly
        {
            get { return _chkboxRemovableOnly; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Example: assign checkbox A, then checkbox B. After the second assignment A has
                // zero subscriptions and B has one, so toggling A no longer reaches the form.
                if (_chkboxRemovableOnly != null)
                    _chkboxRemovableOnly.CheckedChanged -= ChkboxRemovableOnly_CheckedChanged;
                _chkboxRemovableOnly = value;
                if (_chkboxRemovableOnly != null)
                    _chkboxRemovableOnly.CheckedChanged += ChkboxRemovableOnly_CheckedChanged;
            }
        }

        /// <summary>
        /// lblSelectedDiskOrVolumeNumber has no event wiring and only holds the Label reference.
        /// </summary>
        internal virtual Label lblSelectedDiskOrVolumeNumber
        {
            get { return _lblSelectedDiskOrVolumeNumber; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblSelectedDiskOrVolumeNumber = value; }
        }

        internal virtual Label Label19
        {
            get { return _Label19; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label19 = value; }
        }

        /// <summary>
        /// No handler is wired to cbDiskPartPresets here, so changing its selection raises nothing
        /// through this property.
        /// </summary>
        internal virtual ComboBox cbDiskPartPresets
        {
            get { return _cbDiskPartPresets; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _cbDiskPartPresets = value; }
        }

        /// <summary>
        /// Click on a Button is raised by a mouse click, by Space or Enter while the button has
        /// focus, and by PerformClick. BtnListDisk_Click runs in all three cases.
        /// </summary>
        internal virtual Button btnListDisk
        {
            get { return _btnListDisk; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching the previous button prevents two buttons from both triggering
                // BtnListDisk_Click after a replacement.
                if (_btnListDisk != null)
                    _btnListDisk.Click -= BtnListDisk_Click;
                _btnListDisk = value;
                if (_btnListDisk != null)
                    _btnListDisk.Click += BtnListDisk_Click;
            }
        }

        /// <summary>
        /// btnListVolume uses its own handler, BtnListVolume_Click, so it shares no subscription
        /// with btnListDisk, and replacing one never affects the other.
        /// </summary>
        internal virtual Button btnListVolume
        {
            get { return _btnListVolume; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnListVolume != null)
                    _btnListVolume.Click -= BtnListVolume_Click;
                _btnListVolume = value;
                if (_btnListVolume != null)
                    _btnListVolume.Click += BtnListVolume_Click;
            }
        }

        /// <summary>
        /// CheckedChanged on chkboxMapDriveLetterToDiskNumber goes to
        /// ChkboxMapDriveLetterToDiskNumber_CheckedChanged. It fires only when Checked actually
        /// changes, so setting it to its current value raises nothing.
        /// </summary>
        internal virtual CheckBox chkboxMapDriveLetterToDiskNumber
        {
            get { return _chkboxMapDriveLetterToDiskNumber; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxMapDriveLetterToDiskNumber != null)
                    _chkboxMapDriveLetterToDiskNumber.CheckedChanged -= ChkboxMapDriveLetterToDiskNumber_CheckedChanged;
                _chkboxMapDriveLetterToDiskNumber = value;
                if (_chkboxMapDriveLetterToDiskNumber != null)
                    _chkboxMapDriveLetterToDiskNumber.CheckedChanged += ChkboxMapDriveLetterToDiskNumber_CheckedChanged;
            }
        }

        /// <summary>
        /// btnViewPresetScript and btnRunPresetScript are wired to separate handlers,
        /// BtnViewPresetScript_Click and BtnRunPresetScript_Click. Viewing and running are reached
        /// through different buttons.
        /// </summary>
        internal virtual Button btnViewPresetScript
        {
            get { return _btnViewPresetScript; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnViewPresetScript != null)
                    _btnViewPresetScript.Click -= BtnViewPresetScript_Click;
                _btnViewPresetScript = value;
                if (_btnViewPresetScript != null)
                    _btnViewPresetScript.Click += BtnViewPresetScript_Click;
            }
        }

        internal virtual Button btnRunPresetScript
        {
            get { return _btnRunPresetScript; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning null to btnRunPresetScript only detaches; it does not dispose the old
                // button or remove it from its parent's Controls collection.
                if (_btnRunPresetScript != null)
                    _btnRunPresetScript.Click -= BtnRunPresetScript_Click;
                _btnRunPresetScript = value;
                if (_btnRunPresetScript != null)
                    _btnRunPresetScript.Click += BtnRunPresetScript_Click;
            }
        }

        /// <summary>
        /// btnFormat follows the same detach, store, attach order, with Click going to
        /// BtnFormat_Click.
        /// </summary>
        internal virtual Button btnFormat
        {
            get { return _btnFormat; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnFormat != null)
                    _btnFormat.Click -= BtnFormat_Click;
                _btnFormat = value;
                if (_btnFormat != null)
                    _btnFormat.Click += BtnFormat_Click;
            }
        }

        /// <summary>
        /// btnSetClearReadOnly is wired to BtnSetClearReadOnly_Click, so one button carries both
        /// set and clear actions through one handler.
        /// </summary>
        internal virtual Button btnSetClearReadOnly
        {
            get { return _btnSetClearReadOnly; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSetClearReadOnly != null)
                    _btnSetClearReadOnly.Click -= BtnSetClearReadOnly_Click;
                _btnSetClearReadOnly = value;
                if (_btnSetClearReadOnly != null)
                    _btnSetClearReadOnly.Click += BtnSetClearReadOnly_Click;
            }
        }

        /// <summary>
        /// btnEject's Click goes to BtnEject_Click. The handler is bound to whichever button this
        /// property last received.
        /// </summary>
        internal virtual Button btnEject
        {
            get { return _btnEject; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnEject != null)
                    _btnEject.Click -= BtnEject_Click;
                _btnEject = value;
                if (_btnEject != null)
                    _btnEject.Click += BtnEject_Click;
            }
        }

        /// <summary>
        /// btnRename's Click is routed to BtnRename_Click, attached only while a non-null button is
        /// stored.
        /// </summary>
        internal virtual Button btnRename
        {
            get { return _btnRename; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRename != null)
                    _btnRename.Click -= BtnRename_Click;
                _btnRename = value;
                if (_btnRename != null)
                    _btnRename.Click += BtnRename_Click;
            }
        }

        /// <summary>
        /// chkboxAppendExistingImage gets no CheckedChanged wiring from this property, unlike the
        /// integrity and logging checkboxes.
        /// </summary>
        internal virtual CheckBox chkboxAppendExistingImage
        {
            get { return _chkboxAppendExistingImage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _chkboxAppendExistingImage = value; }
        }

        internal virtual Label Label20
        {
            get { return _Label20; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label20 = value; }
        }

        /// <summary>
        /// NumericUpDown_ImageIndex has no ValueChanged subscription here, in contrast with
        /// NumericUpDown_SplitWIM, whose setter wires one.
        /// </summary>
        internal virtual NumericUpDown NumericUpDown_ImageIndex
        {
            get { return _NumericUpDown_ImageIndex; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _NumericUpDown_ImageIndex = value; }
        }

        /// <summary>
        /// TabPage_Registry holds a tab page container; the registry buttons below carry their own
        /// wiring.
        /// </summary>
        internal virtual TabPage TabPage_Registry
        {
            get { return _TabPage_Registry; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPage_Registry = value; }
        }

        /// <summary>
        /// The registry buttons come in load, unload and open-in-editor groups for software, system
        /// and default user. Each button is bound to its own handler.
        /// </summary>
        internal virtual Button btnRegUnloadSoftware
        {
            get { return _btnRegUnloadSoftware; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Removing BtnRegUnloadSoftware_Click from the previous button first keeps a
                // single registration per handler across reassignments.
                if (_btnRegUnloadSoftware != null)
                    _btnRegUnloadSoftware.Click -= BtnRegUnloadSoftware_Click;
                _btnRegUnloadSoftware = value;
                if (_btnRegUnloadSoftware != null)
                    _btnRegUnloadSoftware.Click += BtnRegUnloadSoftware_Click;
            }
        }

        /// <summary>
        /// btnRegLoadSoftware's Click goes to BtnRegLoadSoftware_Click, separate from the unload
        /// handler above.
        /// </summary>
        internal virtual Button btnRegLoadSoftware
        {
            get { return _btnRegLoadSoftware; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegLoadSoftware != null)
                    _btnRegLoadSoftware.Click -= BtnRegLoadSoftware_Click;
                _btnRegLoadSoftware = value;
                if (_btnRegLoadSoftware != null)
                    _btnRegLoadSoftware.Click += BtnRegLoadSoftware_Click;
            }
        }

        /// <summary>
        /// btnOpenRegEditSoftware is wired to BtnOpenRegEditSoftware_Click.
        /// </summary>
        internal virtual Button btnOpenRegEditSoftware
        {
            get { return _btnOpenRegEditSoftware; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnOpenRegEditSoftware != null)
                    _btnOpenRegEditSoftware.Click -= BtnOpenRegEditSoftware_Click;
                _btnOpenRegEditSoftware = value;
                if (_btnOpenRegEditSoftware != null)
                    _btnOpenRegEditSoftware.Click += BtnOpenRegEditSoftware_Click;
            }
        }

        /// <summary>
        /// btnOpenRegEditSystem is wired to BtnOpenRegEditSystem_Click, its own handler rather than
        /// the one used for the software button.
        /// </summary>
        internal virtual Button btnOpenRegEditSystem
        {
            get { return _btnOpenRegEditSystem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnOpenRegEditSystem != null)
                    _btnOpenRegEditSystem.Click -= BtnOpenRegEditSystem_Click;
                _btnOpenRegEditSystem = value;
                if (_btnOpenRegEditSystem != null)
                    _btnOpenRegEditSystem.Click += BtnOpenRegEditSystem_Click;
            }
        }

        /// <summary>
        /// btnRegUnloadSystem routes Click to BtnRegUnloadSystem_Click.
        /// </summary>
        internal virtual Button btnRegUnloadSystem
        {
            get { return _btnRegUnloadSystem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegUnloadSystem != null)
                    _btnRegUnloadSystem.Click -= BtnRegUnloadSystem_Click;
                _btnRegUnloadSystem = value;
                if (_btnRegUnloadSystem != null)
                    _btnRegUnloadSystem.Click += BtnRegUnloadSystem_Click;
            }
        }

        /// <summary>
        /// btnRegLoadSystem routes Click to BtnRegLoadSystem_Click.
        /// </summary>
        internal virtual Button btnRegLoadSystem
        {
            get { return _btnRegLoadSystem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegLoadSystem != null)
                    _btnRegLoadSystem.Click -= BtnRegLoadSystem_Click;
                _btnRegLoadSystem = value;
                if (_btnRegLoadSystem != null)
                    _btnRegLoadSystem.Click += BtnRegLoadSystem_Click;
            }
        }

        /// <summary>
        /// The handler attached here is named BtnUnloadAll_Click, not BtnRegUnloadAll_Click. Search
        /// for that exact name when tracing what this button does.
        /// </summary>
        internal virtual Button btnRegUnloadAll
        {
            get { return _btnRegUnloadAll; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegUnloadAll != null)
                    _btnRegUnloadAll.Click -= BtnUnloadAll_Click;
                _btnRegUnloadAll = value;
                if (_btnRegUnloadAll != null)
                    _btnRegUnloadAll.Click += BtnUnloadAll_Click;
            }
        }

        /// <summary>
        /// btnOpenRegEditDefaultUser routes Click to BtnOpenRegEditDefaultUser_Click.
        /// </summary>
        internal virtual Button btnOpenRegEditDefaultUser
        {
            get { return _btnOpenRegEditDefaultUser; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnOpenRegEditDefaultUser != null)
                    _btnOpenRegEditDefaultUser.Click -= BtnOpenRegEditDefaultUser_Click;
                _btnOpenRegEditDefaultUser = value;
                if (_btnOpenRegEditDefaultUser != null)
                    _btnOpenRegEditDefaultUser.Click += BtnOpenRegEditDefaultUser_Click;
            }
        }

        /// <summary>
        /// btnRegUnloadDefaultUser routes Click to BtnRegUnloadDefaultUser_Click.
        /// </summary>
        internal virtual Button btnRegUnloadDefaultUser
        {
            get { return _btnRegUnloadDefaultUser; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegUnloadDefaultUser != null)
                    _btnRegUnloadDefaultUser.Click -= BtnRegUnloadDefaultUser_Click;
                _btnRegUnloadDefaultUser = value;
                if (_btnRegUnloadDefaultUser != null)
                    _btnRegUnloadDefaultUser.Click += BtnRegUnloadDefaultUser_Click;
            }
        }

        /// <summary>
        /// btnRegLoadDefaultUser routes Click to BtnRegLoadDefaultUser_Click, completing the load,
        /// unload and open set for default user.
        /// </summary>
        internal virtual Button btnRegLoadDefaultUser
        {
            get { return _btnRegLoadDefaultUser; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegLoadDefaultUser != null)
                    _btnRegLoadDefaultUser.Click -= BtnRegLoadDefaultUser_Click;
                _btnRegLoadDefaultUser = value;
                if (_btnRegLoadDefaultUser != null)
                    _btnRegLoadDefaultUser.Click += BtnRegLoadDefaultUser_Click;
            }
        }

        /// <summary>
        /// TabPageExport is a plain container reference with no events wired.
        /// </summary>
        internal virtual TabPage TabPageExport
        {
            get { return _TabPageExport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPageExport = value; }
        }

        /// <summary>
        /// btnSelectSourceWIM_Export and btnSelectDestinationWIM_Export each bind Click to their
        /// own handler, so source and destination selection stay separate.
        /// </summary>
        internal virtual Button btnSelectSourceWIM_Export
        {
            get { return _btnSelectSourceWIM_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSelectSourceWIM_Export != null)
                    _btnSelectSourceWIM_Export.Click -= BtnSelectSourceWIM_Export_Click;
                _btnSelectSourceWIM_Export = value;
                if (_btnSelectSourceWIM_Export != null)
                    _btnSelectSourceWIM_Export.Click += BtnSelectSourceWIM_Export_Click;
            }
        }

        internal virtual Button btnSelectDestinationWIM_Export
        {
            get { return _btnSelectDestinationWIM_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSelectDestinationWIM_Export != null)
                    _btnSelectDestinationWIM_Export.Click -= BtnSelectDestinationWIM_Export_Click;
                _btnSelectDestinationWIM_Export = value;
                if (_btnSelectDestinationWIM_Export != null)
                    _btnSelectDestinationWIM_Export.Click += BtnSelectDestinationWIM_Export_Click;
            }
        }

        /// <summary>
        /// btnCancelExport's Click goes to BtnCancelExport_Click, distinct from btnCancelApply's
        /// btnCancelApply_Click.
        /// </summary>
        internal virtual Button btnCancelExport
        {
            get { return _btnCancelExport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCancelExport != null)
                    _btnCancelExport.Click -= BtnCancelExport_Click;
                _btnCancelExport = value;
                if (_btnCancelExport != null)
                    _btnCancelExport.Click += BtnCancelExport_Click;
            }
        }

        /// <summary>
        /// btnExportImage binds Click to BtnExportImage_Click.
        /// </summary>
        internal virtual Button btnExportImage
        {
            get { return _btnExportImage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnExportImage != null)
                    _btnExportImage.Click -= BtnExportImage_Click;
                _btnExportImage = value;
                if (_btnExportImage != null)
                    _btnExportImage.Click += BtnExportImage_Click;
            }
        }

        /// <summary>
        /// tbExport only stores a TextBox; no text or click events are wired through this property.
        /// </summary>
        internal virtual TextBox tbExport
        {
            get { return _tbExport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbExport = value; }
        }

        internal virtual Label Label21
        {
            get { return _Label21; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label21 = value; }
        }

        /// <summary>
        /// NumericUpDown_ImageIndex_Export wires no ValueChanged here. Like any NumericUpDown,
        /// setting Value outside Minimum..Maximum throws ArgumentOutOfRangeException.
        /// </summary>
        internal virtual NumericUpDown NumericUpDown_ImageIndex_Export
        {
            get { return _NumericUpDown_ImageIndex_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _NumericUpDown_ImageIndex_Export = value; }
        }

        /// <summary>
        /// chkboxCheckIntegrity_Export raises ChkboxCheckIntegrity_Export_CheckedChanged on every
        /// change of Checked, whether made by a user or by code.
        /// </summary>
        internal virtual CheckBox chkboxCheckIntegrity_Export
        {
            get { return _chkboxCheckIntegrity_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxCheckIntegrity_Export != null)
                    _chkboxCheckIntegrity_Export.CheckedChanged -= ChkboxCheckIntegrity_Export_CheckedChanged;
                _chkboxCheckIntegrity_Export = value;
                if (_chkboxCheckIntegrity_Export != null)
                    _chkboxCheckIntegrity_Export.CheckedChanged += ChkboxCheckIntegrity_Export_CheckedChanged;
            }
        }

        /// <summary>
        /// tbExportDestination and tbExportSource are plain text box references with no event
        /// wiring here.
        /// </summary>
        internal virtual TextBox tbExportDestination
        {
            get { return _tbExportDestination; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbExportDestination = value; }
        }

        internal virtual TextBox tbExportSource
        {
            get { return _tbExportSource; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbExportSource = value; }
        }

        internal virtual Label Label22
        {
            get { return _Label22; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label22 = value; }
        }

        /// <summary>
        /// cbCompressionType_Export has no SelectedIndexChanged wiring here, so choosing an entry
        /// triggers nothing through this property.
        /// </summary>
        internal virtual ComboBox cbCompressionType_Export
        {
            get { return _cbCompressionType_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _cbCompressionType_Export = value; }
        }

        /// <summary>
        /// btnCreateSource binds Click to BtnCreateSource_Click.
        /// </summary>
        internal virtual Button btnCreateSource
        {
            get { return _btnCreateSource; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCreateSource != null)
                    _btnCreateSource.Click -= BtnCreateSource_Click;
                _btnCreateSource = value;
                if (_btnCreateSource != null)
                    _btnCreateSource.Click += BtnCreateSource_Click;
            }
        }

        /// <summary>
        /// tbCreateSource subscribes DoubleClick, not Click, so a single click in the text box does
        /// not reach tbCreateSource_DoubleClick.
        /// </summary>
        internal virtual TextBox tbCreateSource
        {
            get { return _tbCreateSource; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tbCreateSource != null)
                    _tbCreateSource.DoubleClick -= tbCreateSource_DoubleClick;
                _tbCreateSource = value;
                if (_tbCreateSource != null)
                    _tbCreateSource.DoubleClick += tbCreateSource_DoubleClick;
            }
        }

        /// <summary>
        /// btnSelectDestination_Apply binds Click to BtnSelectDestination_Apply_Click.
        /// </summary>
        internal virtual Button btnSelectDestination_Apply
        {
            get { return _btnSelectDestination_Apply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSelectDestination_Apply != null)
                    _btnSelectDestination_Apply.Click -= BtnSelectDestination_Apply_Click;
                _btnSelectDestination_Apply = value;
                if (_btnSelectDestination_Apply != null)
                    _btnSelectDestination_Apply.Click += BtnSelectDestination_Apply_Click;
            }
        }

        /// <summary>
        /// tbApplyDestination also reacts to DoubleClick, through tbApplyDestination_DoubleClick,
        /// attached only while a non-null text box is stored.
        /// </summary>
        internal virtual TextBox tbApplyDestination
        {
            get { return _tbApplyDestination; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tbApplyDestination != null)
                    _tbApplyDestination.DoubleClick -= tbApplyDestination_DoubleClick;
                _tbApplyDestination = value;
                if (_tbApplyDestination != null)
                    _tbApplyDestination.DoubleClick += tbApplyDestination_DoubleClick;
            }
        }

        /// <summary>
        /// TabPage_About and PictureBox_Logo only hold references and wire no events.
        /// </summary>
        internal virtual TabPage TabPage_About
        {
            get { return _TabPage_About; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPage_About = value; }
        }

        internal virtual PictureBox PictureBox_Logo
        {
            get { return _PictureBox_Logo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox_Logo = value; }
        }

        /// <summary>
        /// LinkClicked is raised only when a link area inside the LinkLabel is clicked. Clicking
        /// label text outside that area does not call LinkLabel1_LinkClicked.
        /// </summary>
        internal virtual LinkLabel LinkLabel1
        {
            get { return _LinkLabel1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_LinkLabel1 != null)
                    _LinkLabel1.LinkClicked -= LinkLabel1_LinkClicked;
                _LinkLabel1 = value;
                if (_LinkLabel1 != null)
                    _LinkLabel1.LinkClicked += LinkLabel1_LinkClicked;
            }
        }

        internal virtual Label Label23
        {
            get { return _Label23; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label23 = value; }
        }

        internal virtual Label Label24
        {
            get { return _Label24; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label24 = value; }
        }

        /// <summary>
        /// A PictureBox does not take keyboard focus, so the Click reaching PictureBox_Donate_Click
        /// comes from mouse input or from code raising it.
        /// </summary>
        internal virtual PictureBox PictureBox_Donate
        {
            get { return _PictureBox_Donate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_PictureBox_Donate != null)
                    _PictureBox_Donate.Click -= PictureBox_Donate_Click;
                _PictureBox_Donate = value;
                if (_PictureBox_Donate != null)
                    _PictureBox_Donate.Click += PictureBox_Donate_Click;
            }
        }

        /// <summary>
        /// GroupBox1 through GroupBox5 are layout containers; their properties only store the
        /// reference.
        /// </summary>
        internal virtual GroupBox GroupBox1
        {
            get { return _GroupBox1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox1 = value; }
        }

        internal virtual GroupBox GroupBox2
        {
            get { return _GroupBox2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox2 = value; }
        }

        internal virtual GroupBox GroupBox3
        {
            get { return _GroupBox3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox3 = value; }
        }

        internal virtual GroupBox GroupBox4
        {
            get { return _GroupBox4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox4 = value; }
        }

        internal virtual GroupBox GroupBox5
        {
            get { return _GroupBox5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox5 = value; }
        }

        /// <summary>
        /// Label6 to Label17 are plain label references whose setters only replace the field, under
        /// the same instance lock as every other setter.
        /// </summary>
        internal virtual Label Label10
        {
            get { return _Label10; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label10 = value; }
        }

        internal virtual Label Label11
        {
            get { return _Label11; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label11 = value; }
        }

        internal virtual Label Label12
        {
            get { return _Label12; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label12 = value; }
        }

        internal virtual Label Label13
        {
            get { return _Label13; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label13 = value; }
        }

        internal virtual Label Label14
        {
            get { return _Label14; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label14 = value; }
        }

        internal virtual Label Label15
        {
            get { return _Label15; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label15 = value; }
        }

        internal virtual Label Label16
        {
            get { return _Label16; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label16 = value; }
        }

        internal virtual Label Label17
        {
            get { return _Label17; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label17 = value; }
        }

        internal virtual Label Label6
        {
            get { return _Label6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label6 = value; }
        }

        internal virtual Label Label7
        {
            get { return _Label7; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label7 = value; }
        }

        internal virtual Label Label8
        {
            get { return _Label8; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label8 = value; }
        }

        internal virtual Label Label9
        {
            get { return _Label9; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label9 = value; }
        }

        /// <summary>
        /// ValueChanged fires when Value actually changes, from the arrows, from code, or when
        /// typed text is committed. Example: typing 5 into a control at 3 raises
        /// NumericUpDown_SplitWIM_ValueChanged once the entry is validated, not on each keystroke.
        /// </summary>
        internal virtual NumericUpDown NumericUpDown_SplitWIM
        {
            get { return _NumericUpDown_SplitWIM; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching from the old control avoids ValueChanged reaching the form twice after
                // a replacement, once from each instance.
                if (_NumericUpDown_SplitWIM != null)
                    _NumericUpDown_SplitWIM.ValueChanged -= NumericUpDown_SplitWIM_ValueChanged;
                _NumericUpDown_SplitWIM = value;
                if (_NumericUpDown_SplitWIM != null)
                    _NumericUpDown_SplitWIM.ValueChanged += NumericUpDown_SplitWIM_ValueChanged;
            }
        }

        /// <summary>
        /// TabPage_DiskPart and TabPage_Mount_Unmount only store container references.
        /// </summary>
        internal virtual TabPage TabPage_DiskPart
        {
            get { return _TabPage_DiskPart; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPage_DiskPart = value; }
        }

        internal virtual TabPage TabPage_Mount_Unmount
        {
            get { return _TabPage_Mount_Unmount; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPage_Mount_Unmount = value; }
        }

        /// <summary>
        /// Handler names for the mount and servicing buttons start in lower case, for example
        /// btnAddCapability_Click. btnRestoreDefaultMountFolder is the exception and uses
        /// BtnRestoreDefaultMountFolder_Click.
        /// </summary>
        internal virtual Button btnAddCapability
        {
            get { return _btnAddCapability; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnAddCapability != null)
                    _btnAddCapability.Click -= btnAddCapability_Click;
                _btnAddCapability = value;
                if (_btnAddCapability != null)
                    _btnAddCapability.Click += btnAddCapability_Click;
            }
        }

        /// <summary>
        /// btnAddDriver binds Click to btnAddDriver_Click.
        /// </summary>
        internal virtual Button btnAddDriver
        {
            get { return _btnAddDriver; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnAddDriver != null)
                    _btnAddDriver.Click -= btnAddDriver_Click;
                _btnAddDriver = value;
                if (_btnAddDriver != null)
                    _btnAddDriver.Click += btnAddDriver_Click;
            }
        }

        /// <summary>
        /// btnAddPackage binds Click to btnAddPackage_Click.
        /// </summary>
        internal virtual Button btnAddPackage
        {
            get { return _btnAddPackage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnAddPackage != null)
                    _btnAddPackage.Click -= btnAddPackage_Click;
                _btnAddPackage = value;
                if (_btnAddPackage != null)
                    _btnAddPackage.Click += btnAddPackage_Click;
            }
        }

        /// <summary>
        /// btnCancelApply binds Click to btnCancelApply_Click.
        /// </summary>
        internal virtual Button btnCancelApply
        {
            get { return _btnCancelApply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCancelApply != null)
                    _btnCancelApply.Click -= btnCancelApply_Click;
                _btnCancelApply = value;
                if (_btnCancelApply != null)
                    _btnCancelApply.Click += btnCancelApply_Click;
            }
        }

        /// <summary>
        /// btnCleanMountPoints binds Click to btnCleanMountPoints_Click.
        /// </summary>
        internal virtual Button btnCleanMountPoints
        {
            get { return _btnCleanMountPoints; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCleanMountPoints != null)
                    _btnCleanMountPoints.Click -= btnCleanMountPoints_Click;
                _btnCleanMountPoints = value;
                if (_btnCleanMountPoints != null)
                    _btnCleanMountPoints.Click += btnCleanMountPoints_Click;
            }
        }

        /// <summary>
        /// btnCreateDestination binds Click to btnCreateDestination_Click.
        /// </summary>
        internal virtual Button btnCreateDestination
        {
            get { return _btnCreateDestination; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnCreateDestination != null)
                    _btnCreateDestination.Click -= btnCreateDestination_Click;
                _btnCreateDestination = value;
                if (_btnCreateDestination != null)
                    _btnCreateDestination.Click += btnCreateDestination_Click;
            }
        }

        /// <summary>
        /// btnEnableFeature binds Click to btnEnableFeature_Click.
        /// </summary>
        internal virtual Button btnEnableFeature
        {
            get { return _btnEnableFeature; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnEnableFeature != null)
                    _btnEnableFeature.Click -= btnEnableFeature_Click;
                _btnEnableFeature = value;
                if (_btnEnableFeature != null)
                    _btnEnableFeature.Click += btnEnableFeature_Click;
            }
        }

        /// <summary>
        /// btnListMounted binds Click to btnListMounted_Click.
        /// </summary>
        internal virtual Button btnListMounted
        {
            get { return _btnListMounted; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnListMounted != null)
                    _btnListMounted.Click -= btnListMounted_Click;
                _btnListMounted = value;
                if (_btnListMounted != null)
                    _btnListMounted.Click += btnListMounted_Click;
            }
        }

        /// <summary>
        /// btnMountImage and btnUnmountImage use separate handlers, btnMountImage_Click and
        /// btnUnmountImage_Click.
        /// </summary>
        internal virtual Button btnMountImage
        {
            get { return _btnMountImage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnMountImage != null)
                    _btnMountImage.Click -= btnMountImage_Click;
                _btnMountImage = value;
                if (_btnMountImage != null)
                    _btnMountImage.Click += btnMountImage_Click;
            }
        }

        /// <summary>
        /// btnOpenMountFolder binds Click to btnOpenMountFolder_Click.
        /// </summary>
        internal virtual Button btnOpenMountFolder
        {
            get { return _btnOpenMountFolder; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnOpenMountFolder != null)
                    _btnOpenMountFolder.Click -= btnOpenMountFolder_Click;
                _btnOpenMountFolder = value;
                if (_btnOpenMountFolder != null)
                    _btnOpenMountFolder.Click += btnOpenMountFolder_Click;
            }
        }

        internal virtual Button btnRestoreDefaultMountFolder
        {
            get { return _btnRestoreDefaultMountFolder; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler detached and reattached here is BtnRestoreDefaultMountFolder_Click,
                // capitalised unlike its neighbours.
                if (_btnRestoreDefaultMountFolder != null)
                    _btnRestoreDefaultMountFolder.Click -= BtnRestoreDefaultMountFolder_Click;
                _btnRestoreDefaultMountFolder = value;
                if (_btnRestoreDefaultMountFolder != null)
                    _btnRestoreDefaultMountFolder.Click += BtnRestoreDefaultMountFolder_Click;
            }
        }

        /// <summary>
        /// btnScanImageHealth binds Click to btnScanImageHealth_Click.
        /// </summary>
        internal virtual Button btnScanImageHealth
        {
            get { return _btnScanImageHealth; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnScanImageHealth != null)
                    _btnScanImageHealth.Click -= btnScanImageHealth_Click;
                _btnScanImageHealth = value;
                if (_btnScanImageHealth != null)
                    _btnScanImageHealth.Click += btnScanImageHealth_Click;
            }
        }

        /// <summary>
        /// btnSelectImage_Apply binds Click to btnSelectImage_Apply_Click.
        /// </summary>
        internal virtual Button btnSelectImage_Apply
        {
            get { return _btnSelectImage_Apply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSelectImage_Apply != null)
                    _btnSelectImage_Apply.Click -= btnSelectImage_Apply_Click;
                _btnSelectImage_Apply = value;
                if (_btnSelectImage_Apply != null)
                    _btnSelectImage_Apply.Click += btnSelectImage_Apply_Click;
            }
        }

        /// <summary>
        /// btnSelectMountFolder binds Click to btnSelectMountFolder_Click.
        /// </summary>
        internal virtual Button btnSelectMountFolder
        {
            get { return _btnSelectMountFolder; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSelectMountFolder != null)
                    _btnSelectMountFolder.Click -= btnSelectMountFolder_Click;
                _btnSelectMountFolder = value;
                if (_btnSelectMountFolder != null)
                    _btnSelectMountFolder.Click += btnSelectMountFolder_Click;
            }
        }

        /// <summary>
        /// btnSetInfo binds Click to btnSetInfo_Click.
        /// </summary>
        internal virtual Button btnSetInfo
        {
            get { return _btnSetInfo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSetInfo != null)
                    _btnSetInfo.Click -= btnSetInfo_Click;
                _btnSetInfo = value;
                if (_btnSetInfo != null)
                    _btnSetInfo.Click += btnSetInfo_Click;
            }
        }

        /// <summary>
        /// btnSplitWIM and btnSplitWIM_SelectFile are wired to separate handlers, so choosing the
        /// file and starting the split are distinct clicks.
        /// </summary>
        internal virtual Button btnSplitWIM
        {
            get { return _btnSplitWIM; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSplitWIM != null)
                    _btnSplitWIM.Click -= btnSplitWIM_Click;
                _btnSplitWIM = value;
                if (_btnSplitWIM != null)
                    _btnSplitWIM.Click += btnSplitWIM_Click;
            }
        }

        internal virtual Button btnSplitWIM_SelectFile
        {
            get { return _btnSplitWIM_SelectFile; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnSplitWIM_SelectFile != null)
                    _btnSplitWIM_SelectFile.Click -= btnSplitWIM_SelectFile_Click;
                _btnSplitWIM_SelectFile = value;
                if (_btnSplitWIM_SelectFile != null)
                    _btnSplitWIM_SelectFile.Click += btnSplitWIM_SelectFile_Click;
            }
        }

        internal virtual Button btnUnmountImage
        {
            get { return _btnUnmountImage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnUnmountImage != null)
                    _btnUnmountImage.Click -= btnUnmountImage_Click;
                _btnUnmountImage = value;
                if (_btnUnmountImage != null)
                    _btnUnmountImage.Click += btnUnmountImage_Click;
            }
        }

        /// <summary>
        /// cbImageIndexApply wires no SelectedIndexChanged here.
        /// </summary>
        internal virtual ComboBox cbImageIndexApply
        {
            get { return _cbImageIndexApply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _cbImageIndexApply = value; }
        }

        /// <summary>
        /// chkDeleteMountFolderAfterUnmount gets no CheckedChanged subscription from this property.
        /// </summary>
        internal virtual CheckBox chkDeleteMountFolderAfterUnmount
        {
            get { return _chkDeleteMountFolderAfterUnmount; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _chkDeleteMountFolderAfterUnmount = value; }
        }

        /// <summary>
        /// The apply and capture integrity checkboxes each route CheckedChanged to their own
        /// handler, ChkboxCheckIntegrity_Apply_CheckedChanged and
        /// ChkboxCheckIntegrity_Capture_CheckedChanged.
        /// </summary>
        internal virtual CheckBox chkboxCheckIntegrity_Apply
        {
            get { return _chkboxCheckIntegrity_Apply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxCheckIntegrity_Apply != null)
                    _chkboxCheckIntegrity_Apply.CheckedChanged -= ChkboxCheckIntegrity_Apply_CheckedChanged;
                _chkboxCheckIntegrity_Apply = value;
                if (_chkboxCheckIntegrity_Apply != null)
                    _chkboxCheckIntegrity_Apply.CheckedChanged += ChkboxCheckIntegrity_Apply_CheckedChanged;
            }
        }

        internal virtual CheckBox chkboxCheckIntegrity_Capture
        {
            get { return _chkboxCheckIntegrity_Capture; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxCheckIntegrity_Capture != null)
                    _chkboxCheckIntegrity_Capture.CheckedChanged -= ChkboxCheckIntegrity_Capture_CheckedChanged;
                _chkboxCheckIntegrity_Capture = value;
                if (_chkboxCheckIntegrity_Capture != null)
                    _chkboxCheckIntegrity_Capture.CheckedChanged += ChkboxCheckIntegrity_Capture_CheckedChanged;
            }
        }

        /// <summary>
        /// The apply and capture logging checkboxes are likewise wired to separate CheckedChanged
        /// handlers.
        /// </summary>
        internal virtual CheckBox chkboxEnableLogging_Apply
        {
            get { return _chkboxEnableLogging_Apply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxEnableLogging_Apply != null)
                    _chkboxEnableLogging_Apply.CheckedChanged -= ChkboxEnableLogging_Apply_CheckedChanged;
                _chkboxEnableLogging_Apply = value;
                if (_chkboxEnableLogging_Apply != null)
                    _chkboxEnableLogging_Apply.CheckedChanged += ChkboxEnableLogging_Apply_CheckedChanged;
            }
        }

        internal virtual CheckBox chkboxEnableLogging_Capture
        {
            get { return _chkboxEnableLogging_Capture; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxEnableLogging_Capture != null)
                    _chkboxEnableLogging_Capture.CheckedChanged -= ChkboxEnableLogging_Capture_CheckedChanged;
                _chkboxEnableLogging_Capture = value;
                if (_chkboxEnableLogging_Capture != null)
                    _chkboxEnableLogging_Capture.CheckedChanged += ChkboxEnableLogging_Capture_CheckedChanged;
            }
        }

        /// <summary>
        /// chkboxVerifyImage_Apply raises ChkboxVerifyImage_Apply_CheckedChanged whenever Checked
        /// changes.
        /// </summary>
        internal virtual CheckBox chkboxVerifyImage_Apply
        {
            get { return _chkboxVerifyImage_Apply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxVerifyImage_Apply != null)
                    _chkboxVerifyImage_Apply.CheckedChanged -= ChkboxVerifyImage_Apply_CheckedChanged;
                _chkboxVerifyImage_Apply = value;
                if (_chkboxVerifyImage_Apply != null)
                    _chkboxVerifyImage_Apply.CheckedChanged += ChkboxVerifyImage_Apply_CheckedChanged;
            }
        }

        /// <summary>
        /// The progress and status labels from here to lblStatus only hold references; nothing is
        /// wired through them.
        /// </summary>
        internal virtual Label lblEstimatedTimeRemaining
        {
            get { return _lblEstimatedTimeRemaining; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblEstimatedTimeRemaining = value; }
        }

        internal virtual Label lblEstimatedTimeRemaining_Title
        {
            get { return _lblEstimatedTimeRemaining_Title; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblEstimatedTimeRemaining_Title = value; }
        }

        internal virtual Label lblProcessing
        {
            get { return _lblProcessing; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblProcessing = value; }
        }

        internal virtual Label lblProgressBar1
        {
            get { return _lblProgressBar1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblProgressBar1 = value; }
        }

        /// <summary>
        /// The three split-WIM labels store Label references only.
        /// </summary>
        internal virtual Label lblSplitWIM_SelectedFile
        {
            get { return _lblSplitWIM_SelectedFile; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblSplitWIM_SelectedFile = value; }
        }

        internal virtual Label lblSplitWIM_SelectedFileSize
        {
            get { return _lblSplitWIM_SelectedFileSize; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblSplitWIM_SelectedFileSize = value; }
        }

        internal virtual Label lblSplitWIM_SplitSize
        {
            get { return _lblSplitWIM_SplitSize; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblSplitWIM_SplitSize = value; }
        }

        internal virtual Label lblStatus
        {
            get { return _lblStatus; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _lblStatus = value; }
        }

        /// <summary>
        /// tbApply stores a TextBox with no event wiring.
        /// </summary>
        internal virtual TextBox tbApply
        {
            get { return _tbApply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbApply = value; }
        }

        /// <summary>
        /// tbApplySource handles DoubleClick through tbApplySource_DoubleClick, following the same
        /// pattern as tbApplyDestination.
        /// </summary>
        internal virtual TextBox tbApplySource
        {
            get { return _tbApplySource; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tbApplySource != null)
                    _tbApplySource.DoubleClick -= tbApplySource_DoubleClick;
                _tbApplySource = value;
                if (_tbApplySource != null)
                    _tbApplySource.DoubleClick += tbApplySource_DoubleClick;
            }
        }

        /// <summary>
        /// tbApplySourceInformation only stores its TextBox.
        /// </summary>
        internal virtual TextBox tbApplySourceInformation
        {
            get { return _tbApplySourceInformation; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbApplySourceInformation = value; }
        }

        /// <summary>
        /// tbCreateDestination's DoubleClick is bound to tbCreateDestination_DoubleClick and moves
        /// with each reassignment.
        /// </summary>
        internal virtual TextBox tbCreateDestination
        {
            get { return _tbCreateDestination; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tbCreateDestination != null)
                    _tbCreateDestination.DoubleClick -= tbCreateDestination_DoubleClick;
                _tbCreateDestination = value;
                if (_tbCreateDestination != null)
                    _tbCreateDestination.DoubleClick += tbCreateDestination_DoubleClick;
            }
        }

        /// <summary>
        /// tbMisc and tbMount are plain text box references; their setters only replace the field.
        /// </summary>
        internal virtual TextBox tbMisc
        {
            get { return _tbMisc; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbMisc = value; }
        }

        internal virtual TextBox tbMount
        {
            get { return _tbMount; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _tbMount = value; }
        }
    }
}
