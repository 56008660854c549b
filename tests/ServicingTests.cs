/*
 * Drives the Mount tab and the image content tabs end to end through clicks and queued dialog
 * answers. Tests copy stubs/SystemDrive as a sample Windows image and pass it to WimTests.Wimlib
 * for capture and listing. ServicingTests covers selecting, mounting, saving, unmounting, the
 * default mount folder and cleanup after a restart, checking the WIM and the mount folder
 * afterwards. ImageContentTests points SystemDrive at its own copy as the online image and checks
 * packages, provisioned apps, features, drivers, capabilities and health through list contents,
 * tbMisc and message box texts. Every answer is queued before the click that opens its dialog, in
 * the order the dialogs appear, since Answer takes them first in, first out.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DISM_Tool.Tests
{
    public class ServicingTests
    {
        // A copy of the sample image folder
        internal static string Image(string folder)
        {
            // Copies the whole sample tree into the folder, which may already exist; a file
            // already present makes File.Copy throw, since overwriting is not allowed.
            Copy(Path.Combine(Ui.Root, "stubs", "SystemDrive"), folder);
            return folder;
        }

        private static void Copy(string from, string to)
        {
            // Depth first: files of this folder, then each subfolder, so empty subfolders are
            // recreated too.
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        // A WIM of the sample image, mounted in an empty folder (or the default mount folder) through the Mount tab
        internal static string Mount(Tool tool, string wim, bool defaultFolder = false)
        {
            // Drops WIMMount records in the run's registry, so the mount starts with none
            // recorded.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\WIMMount", false);
            // The sample is copied to image under the tool's folder and captured into the WIM
            // before any dialog is answered.
            WimTests.Wimlib("capture", Image(Path.Combine(tool.Folder, "image")), wim, "Sample", "--compress=none");
            // With defaultFolder the tool restores its own default folder; otherwise a new mount
            // folder is created and its path queued for the folder dialog the select button opens.
            if (defaultFolder)
                tool.Press(tool.Form.btnRestoreDefaultMountFolder);
            else
            {
                Ui.Answers.Enqueue(Directory.CreateDirectory(Path.Combine(tool.Folder, "mount")).FullName);
                tool.Press(tool.Form.btnSelectMountFolder);
            }
            // Queued after the folder answer, in dialog order: the image picker takes the WIM
            // path.
            Ui.Answers.Enqueue(wim);
            tool.Press(tool.Form.btnSelectImageToMount);
            // Waits until the mount button is enabled again, then returns the path the tool
            // recorded in TempMountPath.
            tool.Click(tool.Form.btnMountImage);
            return tool.Get<string>("TempMountPath");
        }

        [Fact]
        public void SelectingAnImageShowsItsInfoAndIndexRange() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var wim = Path.Combine(tool.Folder, "image.wim");
                // Two images in one WIM: capture makes index 1, named One, and append adds index
                // 2, named Two, so the index box's maximum must become 2.
                WimTests.Wimlib("capture", Image(Path.Combine(tool.Folder, "image")), wim, "One");
                WimTests.Wimlib("append", Path.Combine(tool.Folder, "image"), wim, "Two");
                Ui.Answers.Enqueue(wim);
                tool.Press(tool.Form.btnSelectImageToMount);
                Assert.Contains("Image Count: 2", tool.Form.tbMount.Text);
                Assert.Contains("Image Name: Two", tool.Form.tbMount.Text);
                Assert.Equal(2, tool.Form.NumericUpDown_ImageIndex.Maximum);
                Assert.True(tool.Form.btnMountImage.Enabled);
                // Read from the current directory, which is the tool's folder; the folder holding
                // the selected WIM is saved as the last mount path.
                var ini = new IniFile();
                ini.Load("DISM_Tool.ini", false);
                Assert.Equal(tool.Folder, ini.GetKeyValue("MOUNT", "LastImageMountedPath"));
            }
        });

        [Fact]
        public void MountListSaveAndUnmountWithAndWithoutCommit() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var wim = Path.Combine(tool.Folder, "image.wim");
                // Mounts into tool.Folder/mount and returns that path.
                var mount = Mount(tool, wim);
                Assert.True(Directory.Exists(Path.Combine(mount, "Windows", "servicing")));
                tool.Click(tool.Form.btnListMounted);
                // Listing goes to tbMisc, with the mount path and an Ok status.
                Assert.Contains("Mount Path: " + mount, tool.Form.tbMisc.Text);
                Assert.Contains("Mount Status: Ok", tool.Form.tbMisc.Text);

                File.WriteAllText(Path.Combine(mount, "saved.txt"), "x");
                // Save's end is taken from tbMount showing changes saved rather than from the
                // button state.
                tool.Click(tool.Form.btnSaveChanges, () => tool.Form.tbMount.Text.Contains("changes saved"));
                // Listing index 1 of the WIM: a saved file shows with a leading slash.
                Assert.Contains("/saved.txt", WimTests.Wimlib("dir", wim, "1"));

                File.WriteAllText(Path.Combine(mount, "discarded.txt"), "x");
                // No to the commit question: the new file is left out of the WIM and the mount
                // folder ends empty.
                Ui.Choices.Enqueue(DialogResult.No);
                tool.Click(tool.Form.btnUnmountImage, () => tool.Form.tbMount.Text.Contains("unmounted"));
                Assert.DoesNotContain("discarded.txt", WimTests.Wimlib("dir", wim, "1"));
                Assert.Empty(Directory.GetFileSystemEntries(mount));

                // A second mount into the same folder is refused, and the first can still be unmounted
                tool.Click(tool.Form.btnMountImage);
                // The first click mounts into the empty folder again; the second finds it full and
                // is refused with DISM's message, while unmount stays enabled for the first mount.
                tool.Click(tool.Form.btnMountImage);
                Assert.StartsWith("The directory is not empty", Ui.LastMessage());
                Assert.True(tool.Form.btnUnmountImage.Enabled);
                Ui.Choices.Enqueue(DialogResult.No);
                tool.Click(tool.Form.btnUnmountImage, () => tool.Form.tbMount.Text.Contains("unmounted"));
                Assert.Empty(Directory.GetFileSystemEntries(mount));

                // Remounts, then Yes to the commit question writes committed.txt into the WIM.
                tool.Click(tool.Form.btnMountImage);
                File.WriteAllText(Path.Combine(mount, "committed.txt"), "x");
                Ui.Choices.Enqueue(DialogResult.Yes);
                tool.Click(tool.Form.btnUnmountImage, () => tool.Form.tbMount.Text.Contains("unmounted"));
                Assert.Contains("/committed.txt", WimTests.Wimlib("dir", wim, "1"));
                tool.Click(tool.Form.btnListMounted);
                Assert.Contains("No images mounted", tool.Form.tbMisc.Text);

                // A mount that fails leaves the image tabs as they were
                File.WriteAllText(Path.Combine(mount, "left.txt"), "x");
                // left.txt keeps the folder non-empty, so this mount fails from a state with
                // nothing mounted.
                tool.Click(tool.Form.btnMountImage);
                Assert.StartsWith("The directory is not empty", Ui.LastMessage());
                Assert.False(tool.Form.btnUnmountImage.Enabled || tool.Form.btnAddPackage.Enabled || tool.Form.btnEnableFeature.Enabled);
                // No image content was listed, so the shown path stays empty.
                Assert.Equal("", tool.Get<string>("PackagesCurrentlyShownPath"));
            }
        });

        [Fact]
        public void TheDefaultMountFolderHoldsTheMountAndIsDeletedAfterTheUnmount() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // With the default folder the mount lands in MountTemp under the temp folder, the
                // TEMP the harness set.
                Mount(tool, Path.Combine(tool.Folder, "image.wim"), true);
                var mount = Path.Combine(Path.GetTempPath(), "MountTemp");
                Assert.True(Directory.Exists(Path.Combine(mount, "Windows", "servicing")));

                // With this box checked the unmount also removes the folder, and tbMount says
                // deleted, which ends the wait.
                tool.Form.chkDeleteMountFolderAfterUnmount.Checked = true;
                Ui.Choices.Enqueue(DialogResult.No);
                tool.Click(tool.Form.btnUnmountImage, () => tool.Form.tbMount.Text.Contains("deleted"));
                Assert.False(Directory.Exists(mount));
            }
        });

        [Fact]
        public void StartFindsAMountFromAnEarlierRunAndCleanupDropsAGoneOne() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var mount = Mount(tool, Path.Combine(tool.Folder, "image.wim"));
                // The image stays mounted across the restart: the new Form1 must report it in
                // tbMount and enable unmount.
                tool.Restart();
                Assert.Contains("is mounted to\r\n" + mount, tool.Form.tbMount.Text);
                Assert.True(tool.Form.btnUnmountImage.Enabled);

                // The mount folder disappears without an unmount; Clean Mount Points drops the
                // stale record, so listing finds no image.
                Directory.Delete(mount, true);
                tool.Click(tool.Form.btnCleanMountPoints);
                tool.Click(tool.Form.btnListMounted);
                Assert.Contains("No images mounted", tool.Form.tbMisc.Text);
            }
        });
    }

    public class ImageContentTests
    {
        /// <summary>
        /// Copy of the sample image used as the online system, one per test.
        /// </summary>
        private readonly string online;

        public ImageContentTests()
        {
            // xUnit builds a new instance for every test, so each test gets a fresh online copy;
            // SetVariable changes the native environment too, so processes the tool starts see the
            // new SystemDrive.
            online = ServicingTests.Image(Path.Combine(Ui.NewFolder(), "online"));
            Ui.SetVariable("SystemDrive", online);
        }

        /// <summary>
        /// Text of one column for every row, in list order; column 0 is the item's own text.
        /// </summary>
        private static string[] Column(ListView list, int column = 0) => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();

        private static void Select(ListView list, string text)
        {
            // Clears the selection first so only the named item is selected; First throws when no
            // item has that text.
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
        }

        // The DISM stand-in's log, which the tool starts beside itself
        private static readonly string DismLog = Path.Combine(Application.StartupPath, "dism.log");

        // The DISM sessions that the stand-in's log shows opened after that length of it, and not closed
        private static int OpenSessions(long from)
        {
            // Opened with FileShare.ReadWrite so reading works while the log is still open for
            // writing.
            using (var log = new FileStream(DismLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Counts from the given offset: each CloseSession line is -1, each
                // OpenOfflineSession line +1 unless the next line holds an Error; for example
                // open, failed open, close gives 1 + 0 - 1 = 0.
                log.Position = from;
                var lines = new StreamReader(log).ReadToEnd().Split('\n');
                return Enumerable.Range(0, lines.Length).Sum(i => lines[i].Contains(" CloseSession ") ? -1
                    : lines[i].Contains(" OpenOfflineSession ") && !(i + 1 < lines.Length && lines[i + 1].Contains(" Error: ")) ? 1 : 0);
            }
        }

        /// <summary>
        /// Taken before an action, so OpenSessions reads only the log lines that action writes.
        /// </summary>
        private static long LogLength() => new FileInfo(DismLog).Length;

        private const string NoImage = "The specified image path does not hold a Windows image";

        private const string KB = "Package_for_KB5005565~31bf3856ad364e35~amd64~~19041.1237.1.8";

        [Fact]
        public void PackagesListAddRemoveAndDetails() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                // The online copy holds two packages.
                tool.Click(form.btnGetPackagesOnline);
                Assert.Equal(2, form.lvwPackages.Items.Count);

                var image = ServicingTests.Image(Path.Combine(tool.Folder, "image"));
                Ui.Answers.Enqueue(image);
                // The queued image path answers the folder dialog; the list then shows the image's
                // packages.
                tool.Click(form.btnGetPackages);
                Assert.Contains(KB, Column(form.lvwPackages));
                Assert.Equal("2 package(s) found", form.lblPackagesCount.Text);

                var cab = Path.Combine(tool.Folder, "Package_for_KB9999999.cab");
                File.WriteAllText(cab, "cab");
                Ui.Answers.Enqueue(cab);
                // Adding to the shown image puts a .mum file into its servicing Packages folder
                // and refreshes the list with the new package.
                tool.Click(form.btnAddPackage);
                Assert.Contains("Package_for_KB9999999", Column(form.lvwPackages));
                Assert.True(File.Exists(Path.Combine(image, "Windows", "servicing", "Packages", "Package_for_KB9999999.mum")));

                Select(form.lvwPackages, KB);
                // The double-click handler is called directly on the selected package; its details
                // come up in a message box.
                tool.Call("lvwPackages_DoubleClick", null, EventArgs.Empty);
                Assert.Contains("Company: Microsoft Corporation", Ui.LastMessage());
                Assert.Contains("Release Type: SecurityUpdate", Ui.LastMessage());

                Select(form.lvwPackages, KB);
                tool.Click(form.btnRemovePackage);
                Assert.DoesNotContain(KB, Column(form.lvwPackages));
                // Still two: one added, one removed.
                Assert.Equal(2, form.lvwPackages.Items.Count);

                // Online, the refresh lists the online image again
                tool.Click(form.btnGetPackagesOnline);
                // The add and remove now go to the online copy, and the refreshed list is the
                // online one.
                Ui.Answers.Enqueue(cab);
                tool.Click(form.btnAddPackage);
                Assert.Contains("Package_for_KB9999999", Column(form.lvwPackages));
                Select(form.lvwPackages, KB);
                tool.Click(form.btnRemovePackage);
                // Sorted because only the names are asserted, not their order.
                Assert.Equal(new[] { "Microsoft-Windows-Client-LanguagePack-Package~31bf3856ad364e35~amd64~en-US~10.0.19041.1", "Package_for_KB9999999" }, Column(form.lvwPackages).OrderBy(n => n));
                // No message box during the whole test contained ONLINE.
                lock (Ui.Messages) Assert.DoesNotContain(Ui.Messages, m => m.Contains("ONLINE"));
            }
        });

        [Fact]
        public void ProvisionedAppsListAndRemove() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                tool.Click(form.btnGetProvisionedPackagesOnline);
                // Columns 1, 2 and 4 of the first row, compared with the expected text.
                Assert.Equal(new[] { "Microsoft.WindowsCalculator", "AMD64", "10.2103.8.0" }, new[] { 1, 2, 4 }.Select(c => Column(form.lvwProvisionedPackages, c)[0]));

                var image = ServicingTests.Image(Path.Combine(tool.Folder, "image"));
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnGetProvisionedPackages);
                // The full package name is the item text; after removal the list is empty and
                // WindowsApps holds no folders.
                Select(form.lvwProvisionedPackages, "Microsoft.WindowsCalculator_10.2103.8.0_x64__8wekyb3d8bbwe");
                tool.Click(form.btnRemoveProvisionedPackage);
                Assert.Equal(0, form.lvwProvisionedPackages.Items.Count);
                Assert.Empty(Directory.GetDirectories(Path.Combine(image, "Program Files", "WindowsApps")));
            }
        });

        [Fact]
        public void FeaturesListEnableAndDisable() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                Ui.Answers.Enqueue(ServicingTests.Image(Path.Combine(tool.Folder, "image")));
                tool.Click(form.btnGetFeatures);
                // All three subitems of the first row: name, display text and state.
                Assert.Equal(new[] { "NetFx3", ".NET Framework 3.5 (includes .NET 2.0 and 3.0)", "Staged" }, form.lvwFeatures.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));

                Select(form.lvwFeatures, "NetFx3");
                tool.Click(form.btnEnableFeature);
                // Rows are matched by position: NetFx3 is first, TelnetClient second.
                Assert.Equal("Installed", Column(form.lvwFeatures, 2)[0]);
                Select(form.lvwFeatures, "TelnetClient");
                tool.Click(form.btnDisableFeature);
                Assert.Equal("Staged", Column(form.lvwFeatures, 2)[1]);

                // The image shown is gone, a folder without one is chosen, or the online image cannot be reached
                Directory.Move(Path.Combine(tool.Folder, "image"), Path.Combine(tool.Folder, "gone"));
                Select(form.lvwFeatures, "TelnetClient");
                tool.Click(form.btnEnableFeature);
                Assert.StartsWith(NoImage, Ui.LastMessage());
                // The tool folder holds no image, so listing it fails the same way.
                Ui.Answers.Enqueue(tool.Folder);
                tool.Click(form.btnGetFeatures);
                Assert.StartsWith(NoImage, Ui.LastMessage());
                // Online case: SystemDrive points at the imageless tool folder.
                Ui.SetVariable("SystemDrive", tool.Folder);
                tool.Click(form.btnGetFeaturesOnline);
                Assert.StartsWith(NoImage, Ui.LastMessage());
            }
        });

        [Fact]
        public void DriversListAddRemoveAndDetails() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                var image = ServicingTests.Image(Path.Combine(tool.Folder, "image"));
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnGetDrivers);
                // Third-party drivers only, the default: just oem0.inf, with the published name in
                // column 3, the original in column 4, grouped under Net.
                Assert.Equal(new[] { "oem0.inf" }, Column(form.lvwDrivers, 3));
                Assert.Equal("rt640x64.inf", Column(form.lvwDrivers, 4)[0]);
                Assert.Equal("Net", form.lvwDrivers.Items[0].Group.Header);

                // The first double-click runs with nothing selected; Select then matches the Net
                // item by its text.
                tool.Call("lvwDrivers_DoubleClick", null, EventArgs.Empty);
                Select(form.lvwDrivers, "Net");
                tool.Call("lvwDrivers_DoubleClick", null, EventArgs.Empty);
                Assert.Contains("Hardware ID: PCI\\VEN_10EC&DEV_8168", Ui.LastMessage());
                Assert.Contains("Server Name: rt640x64", Ui.LastMessage());
                // A driver no longer in the image: DISM's message, and the session closed
                var inf = Path.Combine(image, "Windows", "INF", "oem0.inf");
                File.Move(inf, inf + ".away");
                var from = LogLength();
                // With oem0.inf moved away DISM reports the driver as not present, and
                // OpenSessions must be 0: the session opened for the details is closed again.
                tool.Call("lvwDrivers_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("The driver package rt640x64.inf is not present in the image.", Ui.LastMessage());
                Assert.Equal(0, OpenSessions(from));
                File.Move(inf + ".away", inf);

                // drivers holds top.inf and sub/deep.inf: the single add, the folder add and the
                // recursive add contribute top, top, then top and deep, five names with rt640x64.
                var drivers = Directory.CreateDirectory(Path.Combine(tool.Folder, "drivers", "sub")).Parent.FullName;
                File.Copy(Path.Combine(image, "Windows", "INF", "machine.inf"), Path.Combine(drivers, "top.inf"));
                File.Copy(Path.Combine(image, "Windows", "INF", "machine.inf"), Path.Combine(drivers, "sub", "deep.inf"));
                Ui.Answers.Enqueue(Path.Combine(drivers, "top.inf"));
                tool.Click(form.btnAddDriver);
                Ui.Answers.Enqueue(drivers);
                tool.Click(form.btnAddDriversFolder);
                Ui.Answers.Enqueue(drivers);
                tool.Click(form.btnAddDriversFolderRecurse);
                Assert.Equal(new[] { "deep.inf", "rt640x64.inf", "top.inf", "top.inf", "top.inf" }, Column(form.lvwDrivers, 4).OrderBy(n => n));

                Select(form.lvwDrivers, "System");
                // Published name of the selected System driver, checked gone after removal.
                var removed = form.lvwDrivers.SelectedItems[0].SubItems[3].Text;
                tool.Click(form.btnRemoveDriver);
                Assert.DoesNotContain(removed, Column(form.lvwDrivers, 3));

                // With third-party only off, inbox drivers such as machine.inf appear and both
                // classes get groups.
                form.chkboxThirdPartyOnly.Checked = false;
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnGetDrivers);
                Assert.Contains("machine.inf", Column(form.lvwDrivers, 3));
                Assert.Equal(new[] { "Net", "System" }, form.lvwDrivers.Groups.Cast<ListViewGroup>().Select(g => g.Header).OrderBy(h => h));

                // Online, adding a driver is refused with that message, and the list still shows
                // the online copy's oem0.inf.
                tool.Click(form.btnGetDriversOnline);
                Ui.Answers.Enqueue(Path.Combine(drivers, "top.inf"));
                tool.Click(form.btnAddDriver);
                lock (Ui.Messages) Assert.Equal("Drivers cannot be added to online image", Ui.Messages.Last());
                Assert.Contains("oem0.inf", Column(form.lvwDrivers, 3));
            }
        });

        [Fact]
        public void CapabilitiesListAddRemoveAndDetails() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                Ui.Answers.Enqueue(ServicingTests.Image(Path.Combine(tool.Folder, "image")));
                tool.Click(form.btnGetCapabilities);
                // The two capabilities' states in list order.
                Assert.Equal(new[] { "Installed", "NotPresent" }, Column(form.lvwCapabilities, 1));

                Select(form.lvwCapabilities, "OpenSSH.Client~~~~0.0.1.0");
                tool.Call("lvwCapabilities_DoubleClick", null, EventArgs.Empty);
                Assert.Contains("Display Name: OpenSSH Client", Ui.LastMessage());
                // The size is checked through ShowTotalFileSize, so it matches the tool's own
                // formatting.
                Assert.Contains("Download Size: " + Form1.ShowTotalFileSize(1314816), Ui.LastMessage());

                // Adds the still-selected OpenSSH.Client, the second row.
                tool.Click(form.btnAddCapability);
                Assert.Equal("Installed", Column(form.lvwCapabilities, 1)[1]);
                Select(form.lvwCapabilities, "Language.Basic~~~en-US~0.0.1.0");
                tool.Click(form.btnRemoveCapability);
                Assert.Equal("NotPresent", Column(form.lvwCapabilities, 1)[0]);
            }
        });

        [Fact]
        public void HealthCheckScanAndRestore() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                var image = ServicingTests.Image(Path.Combine(tool.Folder, "image"));
                Ui.Answers.Enqueue(image);
                // The queued path answers the folder dialog before the check runs.
                tool.Click(form.btnCheckImageHealth);
                Assert.Contains("The image is not corrupted", form.tbMisc.Text);

                // Without WinSxS the scan finds corruption it reports as repairable.
                Directory.Delete(Path.Combine(image, "Windows", "WinSxS"), true);
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnScanImageHealth);
                Assert.Contains("Scanning health", form.tbMisc.Text);
                Assert.Contains("corrupted but can be repaired", form.tbMisc.Text);

                // Restore asks twice: the image first, then the repair source, here the online
                // copy.
                Ui.Answers.Enqueue(image);
                Ui.Answers.Enqueue(online);
                tool.Click(form.btnRestoreImageHealth);
                Assert.True(Directory.Exists(Path.Combine(image, "Windows", "WinSxS", "Manifests")));
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnCheckImageHealth);
                Assert.Contains("The image is not corrupted", form.tbMisc.Text);

                // Without servicing as well, the check reports that the image cannot be repaired.
                Directory.Delete(Path.Combine(image, "Windows", "WinSxS"), true);
                Directory.Delete(Path.Combine(image, "Windows", "servicing"), true);
                Ui.Answers.Enqueue(image);
                tool.Click(form.btnCheckImageHealth);
                Assert.Contains("cannot be repaired", form.tbMisc.Text);

                // A folder with no image: tbMisc must show NoImage and no success text.
                Ui.Answers.Enqueue(tool.Folder);
                tool.Click(form.btnCheckImageHealth);
                Assert.Contains(NoImage, form.tbMisc.Text);
                Assert.DoesNotContain("No component store corruption detected", form.tbMisc.Text);
            }
        });

        [Fact]
        public void AFolderWithoutAnImageIsRefusedAndLeavesTheLastError() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                Ui.Answers.Enqueue(tool.Folder);
                tool.Click(tool.Form.btnGetPackages);
                // The folder without an image is refused when listing packages.
                Assert.StartsWith("Path does not appear to contain a mounted image or offline OS", Ui.LastMessage());

                // Adding a package to the folder shown is refused with DISM's message
                var cab = Path.Combine(tool.Folder, "Package_for_KB9999999.cab");
                File.WriteAllText(cab, "cab");
                Ui.Answers.Enqueue(cab);
                tool.Click(tool.Form.btnAddPackage);
                // Messages[1] is the second message box since Run began; the first is the refusal
                // above.
                lock (Ui.Messages) Assert.StartsWith(NoImage, Ui.Messages[1]);
                // The last error shown in tbMisc names the refused folder.
                tool.Click(tool.Form.btnGetLastErrorMessage);
                Assert.Contains(tool.Folder, tool.Form.tbMisc.Text);
            }
        });
    }
}
