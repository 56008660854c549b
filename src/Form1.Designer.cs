using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DISM_Tool
{
	public partial class Form1 : Form
	{
        internal virtual TabControl TabControl1 { get; set; }
        internal virtual TabPage TabPage_Packages { get; set; }

        private Button _btnGetPackages;
        internal virtual Button btnGetPackages
        {
            get { return _btnGetPackages; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetPackages_Click;
                if (_btnGetPackages != null)
                    _btnGetPackages.Click -= handler;
                _btnGetPackages = value;
                if (_btnGetPackages != null)
                    _btnGetPackages.Click += handler;
            }
        }

        private Button _btnGetPackagesOnline;
        internal virtual Button btnGetPackagesOnline
        {
            get { return _btnGetPackagesOnline; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetPackagesOnline_Click;
                if (_btnGetPackagesOnline != null)
                    _btnGetPackagesOnline.Click -= handler;
                _btnGetPackagesOnline = value;
                if (_btnGetPackagesOnline != null)
                    _btnGetPackagesOnline.Click += handler;
            }
        }

        private ListView _lvwPackages;
        internal virtual ListView lvwPackages
        {
            get { return _lvwPackages; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler doubleClick = lvwPackages_DoubleClick;
                ColumnClickEventHandler columnClick = lvw_ColumnClick;
                if (_lvwPackages != null)
                {
                    _lvwPackages.DoubleClick -= doubleClick;
                    _lvwPackages.ColumnClick -= columnClick;
                }
                _lvwPackages = value;
                if (_lvwPackages != null)
                {
                    _lvwPackages.DoubleClick += doubleClick;
                    _lvwPackages.ColumnClick += columnClick;
                }
            }
        }

        private Button _btnRemovePackage;
        internal virtual Button btnRemovePackage
        {
            get { return _btnRemovePackage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnRemovePackage_Click;
                if (_btnRemovePackage != null)
                    _btnRemovePackage.Click -= handler;
                _btnRemovePackage = value;
                if (_btnRemovePackage != null)
                    _btnRemovePackage.Click += handler;
            }
        }

        internal virtual TabPage TabPage_Drivers { get; set; }
        internal virtual TabPage TabPage_Features { get; set; }
        internal virtual TabPage TabPage_Misc { get; set; }

        private Button _btnGetInfo;
        internal virtual Button btnGetInfo
        {
            get { return _btnGetInfo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetInfo_Click;
                if (_btnGetInfo != null)
                    _btnGetInfo.Click -= handler;
                _btnGetInfo = value;
                if (_btnGetInfo != null)
                    _btnGetInfo.Click += handler;
            }
        }

        internal virtual TabPage TabPage_Capture { get; set; }
        internal virtual TabPage TabPage_Apply { get; set; }

        private Button _btnDisableFeature;
        internal virtual Button btnDisableFeature
        {
            get { return _btnDisableFeature; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnDisableFeature_Click;
                if (_btnDisableFeature != null)
                    _btnDisableFeature.Click -= handler;
                _btnDisableFeature = value;
                if (_btnDisableFeature != null)
                    _btnDisableFeature.Click += handler;
            }
        }

        private ListView _lvwFeatures;
        internal virtual ListView lvwFeatures
        {
            get { return _lvwFeatures; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                ColumnClickEventHandler columnClick = lvw_ColumnClick;
                if (_lvwFeatures != null)
                    _lvwFeatures.ColumnClick -= columnClick;
                _lvwFeatures = value;
                if (_lvwFeatures != null)
                    _lvwFeatures.ColumnClick += columnClick;
            }
        }

        private Button _btnGetFeaturesOnline;
        internal virtual Button btnGetFeaturesOnline
        {
            get { return _btnGetFeaturesOnline; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetFeaturesOnline_Click;
                if (_btnGetFeaturesOnline != null)
                    _btnGetFeaturesOnline.Click -= handler;
                _btnGetFeaturesOnline = value;
                if (_btnGetFeaturesOnline != null)
                    _btnGetFeaturesOnline.Click += handler;
            }
        }

        private Button _btnGetFeatures;
        internal virtual Button btnGetFeatures
        {
            get { return _btnGetFeatures; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetFeatures_Click;
                if (_btnGetFeatures != null)
                    _btnGetFeatures.Click -= handler;
                _btnGetFeatures = value;
                if (_btnGetFeatures != null)
                    _btnGetFeatures.Click += handler;
            }
        }

        private Button _btnRemoveDriver;
        internal virtual Button btnRemoveDriver
        {
            get { return _btnRemoveDriver; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnRemoveDriver_Click;
                if (_btnRemoveDriver != null)
                    _btnRemoveDriver.Click -= handler;
                _btnRemoveDriver = value;
                if (_btnRemoveDriver != null)
                    _btnRemoveDriver.Click += handler;
            }
        }

        private ListView _lvwDrivers;
        internal virtual ListView lvwDrivers
        {
            get { return _lvwDrivers; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler doubleClick = lvwDrivers_DoubleClick;
                ColumnClickEventHandler columnClick = lvw_ColumnClick;
                if (_lvwDrivers != null)
                {
                    _lvwDrivers.DoubleClick -= doubleClick;
                    _lvwDrivers.ColumnClick -= columnClick;
                }
                _lvwDrivers = value;
                if (_lvwDrivers != null)
                {
                    _lvwDrivers.DoubleClick += doubleClick;
                    _lvwDrivers.ColumnClick += columnClick;
                }
            }
        }

        private Button _btnGetDriversOnline;
        internal virtual Button btnGetDriversOnline
        {
            get { return _btnGetDriversOnline; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetDriversOnline_Click;
                if (_btnGetDriversOnline != null)
                    _btnGetDriversOnline.Click -= handler;
                _btnGetDriversOnline = value;
                if (_btnGetDriversOnline != null)
                    _btnGetDriversOnline.Click += handler;
            }
        }

        private Button _btnGetDrivers;
        internal virtual Button btnGetDrivers
        {
            get { return _btnGetDrivers; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetDrivers_Click;
                if (_btnGetDrivers != null)
                    _btnGetDrivers.Click -= handler;
                _btnGetDrivers = value;
                if (_btnGetDrivers != null)
                    _btnGetDrivers.Click += handler;
            }
        }

        private Button _btnCheckImageHealth;
        internal virtual Button btnCheckImageHealth
        {
            get { return _btnCheckImageHealth; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnCheckImageHealth_Click;
                if (_btnCheckImageHealth != null)
                    _btnCheckImageHealth.Click -= handler;
                _btnCheckImageHealth = value;
                if (_btnCheckImageHealth != null)
                    _btnCheckImageHealth.Click += handler;
            }
        }

        internal virtual ProgressBar ProgressBar1 { get; set; }

        private CheckBox _chkboxThirdPartyOnly;
        internal virtual CheckBox chkboxThirdPartyOnly
        {
            get { return _chkboxThirdPartyOnly; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = ChkboxThirdPartyOnly_CheckedChanged;
                if (_chkboxThirdPartyOnly != null)
                    _chkboxThirdPartyOnly.CheckedChanged -= handler;
                _chkboxThirdPartyOnly = value;
                if (_chkboxThirdPartyOnly != null)
                    _chkboxThirdPartyOnly.CheckedChanged += handler;
            }
        }

        internal virtual TabPage TabPage_Capabilities { get; set; }

        private Button _btnRemoveCapability;
        internal virtual Button btnRemoveCapability
        {
            get { return _btnRemoveCapability; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnRemoveCapability_Click;
                if (_btnRemoveCapability != null)
                    _btnRemoveCapability.Click -= handler;
                _btnRemoveCapability = value;
                if (_btnRemoveCapability != null)
                    _btnRemoveCapability.Click += handler;
            }
        }

        private ListView _lvwCapabilities;
        internal virtual ListView lvwCapabilities
        {
            get { return _lvwCapabilities; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler doubleClick = lvwCapabilities_DoubleClick;
                ColumnClickEventHandler columnClick = lvw_ColumnClick;
                if (_lvwCapabilities != null)
                {
                    _lvwCapabilities.DoubleClick -= doubleClick;
                    _lvwCapabilities.ColumnClick -= columnClick;
                }
                _lvwCapabilities = value;
                if (_lvwCapabilities != null)
                {
                    _lvwCapabilities.DoubleClick += doubleClick;
                    _lvwCapabilities.ColumnClick += columnClick;
                }
            }
        }

        private Button _btnGetCapabilitiesOnline;
        internal virtual Button btnGetCapabilitiesOnline
        {
            get { return _btnGetCapabilitiesOnline; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetCapabilitiesOnline_Click;
                if (_btnGetCapabilitiesOnline != null)
                    _btnGetCapabilitiesOnline.Click -= handler;
                _btnGetCapabilitiesOnline = value;
                if (_btnGetCapabilitiesOnline != null)
                    _btnGetCapabilitiesOnline.Click += handler;
            }
        }

        private Button _btnGetCapabilities;
        internal virtual Button btnGetCapabilities
        {
            get { return _btnGetCapabilities; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetCapabilities_Click;
                if (_btnGetCapabilities != null)
                    _btnGetCapabilities.Click -= handler;
                _btnGetCapabilities = value;
                if (_btnGetCapabilities != null)
                    _btnGetCapabilities.Click += handler;
            }
        }

        private Button _btnGetLastErrorMessage;
        internal virtual Button btnGetLastErrorMessage
        {
            get { return _btnGetLastErrorMessage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetLastErrorMessage_Click;
                if (_btnGetLastErrorMessage != null)
                    _btnGetLastErrorMessage.Click -= handler;
                _btnGetLastErrorMessage = value;
                if (_btnGetLastErrorMessage != null)
                    _btnGetLastErrorMessage.Click += handler;
            }
        }

        private Button _btnRestoreImageHealth;
        internal virtual Button btnRestoreImageHealth
        {
            get { return _btnRestoreImageHealth; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnRestoreImageHealth_Click;
                if (_btnRestoreImageHealth != null)
                    _btnRestoreImageHealth.Click -= handler;
                _btnRestoreImageHealth = value;
                if (_btnRestoreImageHealth != null)
                    _btnRestoreImageHealth.Click += handler;
            }
        }

        internal virtual TabPage TabPage_ProvisionedPackages { get; set; }

        private Button _btnGetProvisionedPackagesOnline;
        internal virtual Button btnGetProvisionedPackagesOnline
        {
            get { return _btnGetProvisionedPackagesOnline; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetProvisionedPackagesOnline_Click;
                if (_btnGetProvisionedPackagesOnline != null)
                    _btnGetProvisionedPackagesOnline.Click -= handler;
                _btnGetProvisionedPackagesOnline = value;
                if (_btnGetProvisionedPackagesOnline != null)
                    _btnGetProvisionedPackagesOnline.Click += handler;
            }
        }

        private Button _btnGetProvisionedPackages;
        internal virtual Button btnGetProvisionedPackages
        {
            get { return _btnGetProvisionedPackages; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnGetProvisionedPackages_Click;
                if (_btnGetProvisionedPackages != null)
                    _btnGetProvisionedPackages.Click -= handler;
                _btnGetProvisionedPackages = value;
                if (_btnGetProvisionedPackages != null)
                    _btnGetProvisionedPackages.Click += handler;
            }
        }

        private Button _btnRemoveProvisionedPackage;
        internal virtual Button btnRemoveProvisionedPackage
        {
            get { return _btnRemoveProvisionedPackage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnRemoveProvisionedPackage_Click;
                if (_btnRemoveProvisionedPackage != null)
                    _btnRemoveProvisionedPackage.Click -= handler;
                _btnRemoveProvisionedPackage = value;
                if (_btnRemoveProvisionedPackage != null)
                    _btnRemoveProvisionedPackage.Click += handler;
            }
        }

        private ListView _lvwProvisionedPackages;
        internal virtual ListView lvwProvisionedPackages
        {
            get { return _lvwProvisionedPackages; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                ColumnClickEventHandler columnClick = lvw_ColumnClick;
                if (_lvwProvisionedPackages != null)
                    _lvwProvisionedPackages.ColumnClick -= columnClick;
                _lvwProvisionedPackages = value;
                if (_lvwProvisionedPackages != null)
                    _lvwProvisionedPackages.ColumnClick += columnClick;
            }
        }

        internal virtual Label lblProvisionedPackagesCount { get; set; }
        internal virtual Label lblPackagesCount { get; set; }
        internal virtual Label lblDriversCount { get; set; }
        internal virtual Label lblFeaturesCount { get; set; }
        internal virtual Label lblCapabilitiesCount { get; set; }

        private Button _btnCaptureImage;
        internal virtual Button btnCaptureImage
        {
            get { return _btnCaptureImage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnCaptureImage_Click;
                if (_btnCaptureImage != null)
                    _btnCaptureImage.Click -= handler;
                _btnCaptureImage = value;
                if (_btnCaptureImage != null)
                    _btnCaptureImage.Click += handler;
            }
        }

        private Button _btnApply;
        internal virtual Button btnApply
        {
            get { return _btnApply; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnApply_Click;
                if (_btnApply != null)
                    _btnApply.Click -= handler;
                _btnApply = value;
                if (_btnApply != null)
                    _btnApply.Click += handler;
            }
        }

        internal virtual TextBox tbCapture { get; set; }
        internal virtual Label Label3 { get; set; }
        internal virtual ComboBox cbCompressionType { get; set; }

        private CheckBox _chkboxVerifyImage_Capture;
        internal virtual CheckBox chkboxVerifyImage_Capture
        {
            get { return _chkboxVerifyImage_Capture; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = ChkboxVerifyImage_Capture_CheckedChanged;
                if (_chkboxVerifyImage_Capture != null)
                    _chkboxVerifyImage_Capture.CheckedChanged -= handler;
                _chkboxVerifyImage_Capture = value;
                if (_chkboxVerifyImage_Capture != null)
                    _chkboxVerifyImage_Capture.CheckedChanged += handler;
            }
        }

        internal virtual TextBox tbImageDescription { get; set; }
        internal virtual TextBox tbImageName { get; set; }
        internal virtual Label Label2 { get; set; }
        internal virtual Label Label1 { get; set; }

        private Button _btnCancelCapture;
        internal virtual Button btnCancelCapture
        {
            get { return _btnCancelCapture; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnCancelCreate_Click;
                if (_btnCancelCapture != null)
                    _btnCancelCapture.Click -= handler;
                _btnCancelCapture = value;
                if (_btnCancelCapture != null)
                    _btnCancelCapture.Click += handler;
            }
        }

        internal virtual Label Label5 { get; set; }
        internal virtual Label Label4 { get; set; }
    }
}
