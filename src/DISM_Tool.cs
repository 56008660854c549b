using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace DISM_Tool
{
    [DesignerGenerated]
    public partial class Form1 : System.Windows.Forms.Form
    {
        internal virtual Label Label18
        {
            get { return _Label18; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label18 = value; }
        }

        internal virtual ListView lvwDiskInfo
        {
            get { return _lvwDiskInfo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_lvwDiskInfo != null)
                    _lvwDiskInfo.SelectedIndexChanged -= LvwDiskInfo_SelectedIndexChanged;
                _lvwDiskInfo = value;
                if (_lvwDiskInfo != null)
                    _lvwDiskInfo.SelectedIndexChanged += LvwDiskInfo_SelectedIndexChanged;
            }
        }

        internal virtual CheckBox chkboxRemovableOnly
        {
            get { return _chkboxRemovableOnly; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_chkboxRemovableOnly != null)
                    _chkboxRemovableOnly.CheckedChanged -= ChkboxRemovableOnly_CheckedChanged;
                _chkboxRemovableOnly = value;
                if (_chkboxRemovableOnly != null)
                    _chkboxRemovableOnly.CheckedChanged += ChkboxRemovableOnly_CheckedChanged;
            }
        }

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

        internal virtual ComboBox cbDiskPartPresets
        {
            get { return _cbDiskPartPresets; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _cbDiskPartPresets = value; }
        }

        internal virtual Button btnListDisk
        {
            get { return _btnListDisk; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnListDisk != null)
                    _btnListDisk.Click -= BtnListDisk_Click;
                _btnListDisk = value;
                if (_btnListDisk != null)
                    _btnListDisk.Click += BtnListDisk_Click;
            }
        }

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
                if (_btnRunPresetScript != null)
                    _btnRunPresetScript.Click -= BtnRunPresetScript_Click;
                _btnRunPresetScript = value;
                if (_btnRunPresetScript != null)
                    _btnRunPresetScript.Click += BtnRunPresetScript_Click;
            }
        }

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

        internal virtual NumericUpDown NumericUpDown_ImageIndex
        {
            get { return _NumericUpDown_ImageIndex; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _NumericUpDown_ImageIndex = value; }
        }

        internal virtual TabPage TabPage_Registry
        {
            get { return _TabPage_Registry; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPage_Registry = value; }
        }

        internal virtual Button btnRegUnloadSoftware
        {
            get { return _btnRegUnloadSoftware; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_btnRegUnloadSoftware != null)
                    _btnRegUnloadSoftware.Click -= BtnRegUnloadSoftware_Click;
                _btnRegUnloadSoftware = value;
                if (_btnRegUnloadSoftware != null)
                    _btnRegUnloadSoftware.Click += BtnRegUnloadSoftware_Click;
            }
        }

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

        internal virtual TabPage TabPageExport
        {
            get { return _TabPageExport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _TabPageExport = value; }
        }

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

        internal virtual NumericUpDown NumericUpDown_ImageIndex_Export
        {
            get { return _NumericUpDown_ImageIndex_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _NumericUpDown_ImageIndex_Export = value; }
        }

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

        internal virtual ComboBox cbCompressionType_Export
        {
            get { return _cbCompressionType_Export; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _cbCompressionType_Export = value; }
        }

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
    }
}
