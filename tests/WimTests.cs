/*
 * Drives capture, apply, export, info, split and cancel through Form1's own controls, and checks
 * the results with the wimlib-imagex command-line tool. Tree, Noise and Capture build source
 * folders and fill in the Capture tab; Wimlib runs wimlib-imagex and returns what it prints for
 * the asserts. Relative names such as image.wim and File_Exclusions.ini stand for the same files
 * as paths under tool.Folder, so the tests rely on the current directory being that folder. Some
 * tests call MyCallbackMethod directly, with messages built through non-public constructors, to
 * check progress and per-file handling without a real job.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Wim;
using Xunit;

namespace DISM_Tool.Tests
{
    public class WimTests
    {
        internal static string Wimlib(params string[] args)
        {
            // Every argument is wrapped in double quotes so that a path with spaces stays one
            // argument. Only standard output is captured, and it is read to its end.
            var info = new ProcessStartInfo("wimlib-imagex", string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
                return process.StandardOutput.ReadToEnd();
        }

        internal static string Tree(string folder, params string[] files)
        {
            foreach (var file in files)
            {
                // The parent folders of a nested name such as sub/b.txt are created first; folders
                // that already exist are left as they are.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                // Each file's text is its own relative name, so an applied file can be checked by
                // reading it back, as sub/b.txt is in the apply test.
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            return folder;
        }

        // Files of random bytes, which no compression shrinks
        internal static string Noise(string folder, int count, int size)
        {
            // The fixed seed of 1 gives the same bytes on every run; count files of size bytes
            // each are named 0.bin, 1.bin and so on.
            var random = new Random(1);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < count; i++)
            {
                var data = new byte[size];
                random.NextBytes(data);
                File.WriteAllBytes(Path.Combine(folder, i + ".bin"), data);
            }
            return folder;
        }

        // Captures a folder through the Capture tab, as the user fills it in
        internal static void Capture(Tool tool, string source, string wim, string name, bool append = false)
        {
            var form = tool.Form;
            form.tbCreateSource.Text = source;
            form.tbCreateDestination.Text = wim;
            form.tbImageName.Text = name;
            form.tbImageDescription.Text = name + " description";
            form.chkboxAppendExistingImage.Checked = append;
            tool.Click(form.btnCaptureImage);
            // Success means the Capture tab's log contains Completed; on failure, the log and the
            // last message shown go into the assert text.
            Assert.True(form.tbCapture.Text.Contains("Completed"), form.tbCapture.Text + Ui.LastMessage());
        }

        [Fact]
        public void CaptureExcludesWhatTheEditedExclusionListNames() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var source = Tree(Path.Combine(tool.Folder, "source"), "a.txt", "sub/b.txt", "sub/secret.txt");
                // Queues a step that fills the exclusion dialog's text box, so pressing Edit
                // Exclusion List saves exactly that one line to File_Exclusions.ini.
                Ui.Answers.Enqueue((Action<Form>)(dialog => ((ExclusionListDialog)dialog).tbExclusions.Text = "\\sub\\secret.txt"));
                tool.Press(tool.Form.btnEditExclusionList);
                Assert.Equal("\\sub\\secret.txt", File.ReadAllText("File_Exclusions.ini"));

                Capture(tool, source, Path.Combine(tool.Folder, "image.wim"), "First");

                var files = Wimlib("dir", "image.wim", "1");
                Assert.Contains("/sub/b.txt", files);
                // wimlib-imagex lists paths with forward slashes. The excluded file must be absent
                // while its sibling in sub is kept.
                Assert.DoesNotContain("secret.txt", files);
                var info = Wimlib("info", "image.wim", "1");
                Assert.Contains("First description", info);
                Assert.Contains("Product Name:", info);

                // An apply or export after the capture gets every file of the image
                var applied = (WimMessageProcess)Activator.CreateInstance(typeof(WimMessageProcess), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "C:\\target\\sub\\secret.txt" }, null);
                tool.Call("MyCallbackMethod", WimMessageType.Process, applied, null);
                Assert.True(applied.Process);
            }
        });

        [Fact]
        public void CaptureWithAppendAddsASecondImage() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var source = Tree(Path.Combine(tool.Folder, "source"), "a.txt");
                Capture(tool, source, "image.wim", "First");
                Capture(tool, source, "image.wim", "Second", append: true);
                // The spacing matches the info output of wimlib-imagex, so the count must read
                // exactly 2 after the appended capture.
                Assert.Contains("Image Count:    2", Wimlib("info", "image.wim"));

                // A destination whose folder is missing fails, and the tab is ready again
                tool.Form.tbCreateDestination.Text = Path.Combine(tool.Folder, "missing", "image.wim");
                tool.Click(tool.Form.btnCaptureImage);
                // The system error text follows an Operation failed line in the tab's log.
                Assert.Contains("Operation failed:\r\nThe system cannot find the path specified.", tool.Form.tbCapture.Text);
                Assert.DoesNotContain("Completed", tool.Form.tbCapture.Text);
            }
        });

        [Fact]
        public void TheTimeLeftIsEstimatedFromTheRateSoFar() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // Feeds one progress message of the given percent to the callback, and returns the
                // time-left label it then shows.
                Func<int, string> estimate = percent =>
                {
                    var progress = Activator.CreateInstance(typeof(WimMessageProgress), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { percent }, null);
                    tool.Call("MyCallbackMethod", WimMessageType.Progress, progress, null);
                    return tool.Form.lblEstimatedTimeRemaining.Text;
                };
                var stopwatch = tool.Get<System.Diagnostics.Stopwatch>("stopwatch");
                stopwatch.Start();
                // At 0 percent nothing can be estimated yet, and the label must read a dash.
                Assert.Equal("-", estimate(0));
                Thread.Sleep(500);
                var elapsed = stopwatch.Elapsed;
                var left = TimeSpan.Parse(estimate(25));
                // Time left is elapsed × (100 − percent) / percent. At 25 percent after about 0.5
                // s, that is 3 × 0.5 = 1.5 s. The bounds use the elapsed time read before and
                // after the call, with 0.01 s of slack, since the stopwatch keeps running in
                // between.
                Assert.InRange(left.TotalSeconds, 3 * elapsed.TotalSeconds - 0.01, 3 * stopwatch.Elapsed.TotalSeconds + 0.01);
                // The stopwatch is the form's own field, so it is reset before the tool is
                // disposed.
                stopwatch.Reset();
            }
        });

        [Fact]
        public void GetInfoAndApplySelectionShowTheCapturedImage() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var wim = Path.Combine(tool.Folder, "image.wim");
                // Max compression is chosen before the capture so that Get Info can be checked for
                // (Max).
                tool.Form.cbCompressionType.SelectedItem = "Max";
                Capture(tool, Tree(Path.Combine(tool.Folder, "source"), "a.txt", "b.txt"), wim, "First");
                // The Product Name in the info must equal the form's OSName field.
                var osName = tool.Get<string>("OSName");

                Ui.Answers.Enqueue(wim);
                tool.Press(tool.Form.btnGetInfo);
                var misc = tool.Form.tbMisc.Text;
                Assert.Contains("(Max)", misc);
                Assert.Contains("Image Name: First", misc);
                Assert.Contains("Files: 2", misc);
                Assert.Contains("Product Name: " + osName, misc);

                Ui.Answers.Enqueue(wim);
                tool.Press(tool.Form.btnSelectImage_Apply);
                Assert.Contains("Image Description: First description", tool.Form.tbApplySourceInformation.Text);
                // The index box holds numbers, not text, so its selected item must equal the int
                // 1.
                Assert.Equal(1, tool.Form.cbImageIndexApply.SelectedItem);
            }
        });

        [Fact]
        public void ApplyWritesTheImageIntoAnEmptyFolder() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // A WIM made elsewhere: the first job of this start is the apply
                Wimlib("capture", Tree(Path.Combine(tool.Folder, "source"), "a.txt", "sub/b.txt"), Path.Combine(tool.Folder, "image.wim"));
                var target = Directory.CreateDirectory(Path.Combine(tool.Folder, "target")).FullName;
                tool.Form.tbApplySource.Text = Path.Combine(tool.Folder, "image.wim");
                tool.Form.tbApplyDestination.Text = target;
                tool.Form.cbImageIndexApply.Items.Add(1);
                tool.Form.cbImageIndexApply.SelectedIndex = 0;
                tool.Click(tool.Form.btnApply);
                // Tree wrote each name as the file's content, so reading sub/b.txt back shows that
                // the folder structure was applied.
                Assert.Equal("sub/b.txt", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
                // An empty last message means no message box was shown for a successful apply.
                Assert.Equal("", Ui.LastMessage());

                // A source gone since it was chosen fails, and the tab is ready again
                File.Delete(tool.Form.tbApplySource.Text);
                tool.Click(tool.Form.btnApply);
                // The deleted source gives the system's file-not-found text as the message, and
                // the tab's log must not say Completed.
                Assert.Equal("The system cannot find the file specified.", Ui.LastMessage());
                Assert.DoesNotContain("Completed", tool.Form.tbApply.Text);
            }
        });

        [Fact]
        public void ApplyVerifiesByItsOwnIntegrityBoxNotCaptures() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                Capture(tool, Tree(Path.Combine(tool.Folder, "source"), "a.txt"), "image.wim", "First");
                var form = tool.Form;
                form.tbApplySource.Text = Path.Combine(tool.Folder, "image.wim");
                form.tbApplyDestination.Text = Directory.CreateDirectory(Path.Combine(tool.Folder, "target")).FullName;
                form.cbImageIndexApply.Items.Add(1);
                form.cbImageIndexApply.SelectedIndex = 0;
                // Only the Capture integrity box is ticked here, so ApplyFileOptions must stay
                // None; the next apply ticks only the Apply box and must get Verify.
                form.chkboxCheckIntegrity_Capture.Checked = true;
                tool.Click(form.btnApply);
                Assert.Equal(Microsoft.Wim.WimCreateFileOptions.None, tool.Get<Microsoft.Wim.WimCreateFileOptions>("ApplyFileOptions"));

                form.chkboxCheckIntegrity_Capture.Checked = false;
                form.chkboxCheckIntegrity_Apply.Checked = true;
                tool.Click(form.btnApply);
                Assert.Equal(Microsoft.Wim.WimCreateFileOptions.Verify, tool.Get<Microsoft.Wim.WimCreateFileOptions>("ApplyFileOptions"));
            }
        });

        [Fact]
        public void ExportWritesTheIndexIntoANewWimWithItsCompression() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var source = Tree(Path.Combine(tool.Folder, "source"), "a.txt");
                // An uncompressed source lets the assert below show that selecting it sets the
                // Export tab's compression to None.
                tool.Form.cbCompressionType.SelectedItem = "None";
                Capture(tool, source, "image.wim", "First");
                Capture(tool, source, "image.wim", "Second", append: true);

                Ui.Answers.Enqueue(Path.Combine(tool.Folder, "image.wim"));
                tool.Press(tool.Form.btnSelectSourceWIM_Export);
                Assert.Equal("None", tool.Form.cbCompressionType_Export.SelectedItem);
                tool.Form.tbExportDestination.Text = Path.Combine(tool.Folder, "export.wim");
                // Index 2 is the appended Second image, so the new WIM must hold one image, with
                // Second's description.
                tool.Form.NumericUpDown_ImageIndex_Export.Value = 2;
                tool.Click(tool.Form.btnExportImage);

                var info = Wimlib("info", "export.wim");
                Assert.Contains("Image Count:    1", info);
                Assert.Contains("Compression:    None", info);
                Assert.Contains("Second description", info);

                // A destination whose folder is missing fails, and the tab is ready again
                tool.Form.tbExportDestination.Text = Path.Combine(tool.Folder, "missing", "export.wim");
                tool.Click(tool.Form.btnExportImage);
                Assert.Equal("The system cannot find the path specified.", Ui.LastMessage());
                Assert.DoesNotContain("Completed", tool.Form.tbExport.Text);
            }
        });

        [Fact]
        public void SetInfoRenamesTheImage() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                Capture(tool, Tree(Path.Combine(tool.Folder, "source"), "a.txt"), "image.wim", "First");
                Ui.Answers.Enqueue(Path.Combine(tool.Folder, "image.wim"));
                // Answers are taken in queue order: the WIM to change, then its new name, then its
                // new description.
                Ui.Answers.Enqueue("Renamed");
                Ui.Answers.Enqueue("Renamed description");
                tool.Press(tool.Form.btnSetInfo);
                var info = Wimlib("info", "image.wim", "1");
                Assert.Contains("Name:                   Renamed", info);
                Assert.Contains("Description:            Renamed description", info);
            }
        });

        [Fact]
        public void SplitMakesPartsOfTheComputedSize() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                // Six files of 100,000 random bytes, stored uncompressed, give a WIM a little over
                // 600,000 bytes, large enough to split into several parts.
                var source = Noise(Path.Combine(tool.Folder, "source"), 6, 100000);
                tool.Form.cbCompressionType.SelectedItem = "None";
                Capture(tool, source, Path.Combine(tool.Folder, "image.wim"), "Big");

                Ui.Answers.Enqueue(Path.Combine(tool.Folder, "image.wim"));
                tool.Press(tool.Form.btnSplitWIM_SelectFile);
                tool.Form.NumericUpDown_SplitWIM.Value = 3;
                // The part size is the WIM length divided by the part count, rounded. For example,
                // a 600,300-byte file split in 3 gives 200,100.
                long partSize = tool.Get<long>("FileSplitSize");
                Assert.Equal((long)Math.Round(new FileInfo("image.wim").Length / 3.0), partSize);
                tool.Press(tool.Form.btnSplitWIM);

                // Parts land in an image-split folder beside the WIM. At least two must exist, and
                // none may exceed the part size by more than 5 percent.
                var parts = Directory.GetFiles(Path.Combine(tool.Folder, "image-split"));
                Assert.True(parts.Length >= 2, string.Join(", ", parts));
                Assert.All(parts, part => Assert.True(new FileInfo(part).Length <= partSize * 1.05));
            }
        });

        // Starts the work, and cancels it at its first percentage, once wimlib-imagex writes the data
        private static void CancelMidway(Tool tool, Button start, Button cancel)
        {
            // The progress label stays empty until the first percentage is shown.
            var label = tool.Form.lblProgressBar1;
            EventHandler atFirstPercent = null;
            // The handler removes itself before pressing cancel, so a later text change cannot
            // press cancel again.
            atFirstPercent = (sender, e) =>
            {
                if (label.Text == "") return;
                label.TextChanged -= atFirstPercent;
                tool.Press(cancel);
            };
            label.TextChanged += atFirstPercent;
            tool.Press(start);
            // The start button being enabled again marks the tab as ready; Ui.Until waits for
            // that, with a limit of 10.
            Ui.Until(() => start.Enabled, 10);
        }

        [Fact]
        public void CancelStopsACaptureApplyAndExportMidwayAndShowsThePathBeingProcessed() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                // A 124-character file name makes the full path too long for the processing label,
                // so the path it shows is shortened around " ... ".
                var longName = new string('x', 120) + ".txt";
                // Four files of 3,000,000 random bytes keep the job running long enough to be
                // cancelled before it finishes.
                var source = Noise(Tree(Path.Combine(tool.Folder, "source"), longName), 4, 3000000);
                var wim = Path.Combine(tool.Folder, "image.wim");
                var shown = new List<string>();
                form.lblProcessing.TextChanged += (s, e) => shown.Add(form.lblProcessing.Text);
                form.tbCreateSource.Text = source;
                form.tbCreateDestination.Text = wim;
                CancelMidway(tool, form.btnCaptureImage, form.btnCancelCapture);

                Assert.Contains("Operation cancelled", form.tbCapture.Text);
                Assert.DoesNotContain("Completed", form.tbCapture.Text);
                // A cancelled capture must leave no WIM behind.
                Assert.False(File.Exists(wim));
                var path = shown.First(t => t.Contains(" ... "));
                // The shown path keeps the first 40 characters of the full path and its end, and
                // is shorter than the full path; the full path is built with backslashes so the
                // two compare.
                var full = Path.Combine(source, longName).Replace('/', '\\');
                Assert.StartsWith(full.Substring(0, 40), path);
                Assert.EndsWith("xxx.txt", path);
                Assert.True(path.Length < full.Length);

                // The export and apply need a source WIM, made uncompressed by wimlib-imagex.
                Wimlib("capture", source, wim, "Noise", "--compress=none");
                form.tbExportSource.Text = wim;
                form.tbExportDestination.Text = Path.Combine(tool.Folder, "export.wim");
                CancelMidway(tool, form.btnExportImage, form.btnCancelExport);
                Assert.Equal("Operation cancelled", form.tbExport.Text);
                // Like the capture, a cancelled export must not leave its destination file.
                Assert.False(File.Exists(form.tbExportDestination.Text));

                form.tbApplySource.Text = wim;
                form.tbApplyDestination.Text = Directory.CreateDirectory(Path.Combine(tool.Folder, "target")).FullName;
                form.cbImageIndexApply.Items.Add(1);
                form.cbImageIndexApply.SelectedIndex = 0;
                CancelMidway(tool, form.btnApply, form.btnCancelApply);
                Assert.Equal("Operation cancelled", form.tbApply.Text);
            }
        });

        [Fact]
        public void CheckIntegrityCapturesAppliesAndExportsToTheEnd() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var form = tool.Form;
                // All three integrity boxes are set in one statement. Each job must then run
                // through to Completed, and both the captured and the exported WIM must carry
                // integrity info.
                form.chkboxCheckIntegrity_Capture.Checked = form.chkboxCheckIntegrity_Apply.Checked = form.chkboxCheckIntegrity_Export.Checked = true;
                Capture(tool, Noise(Path.Combine(tool.Folder, "source"), 2, 1000000), "image.wim", "First");
                var info = Wimlib("info", "image.wim");
                Assert.Contains("Integrity info", info);
                Assert.Contains("Name:                   First", info);
                Assert.Contains("Description:            First description", info);

                form.tbApplySource.Text = Path.Combine(tool.Folder, "image.wim");
                form.tbApplyDestination.Text = Directory.CreateDirectory(Path.Combine(tool.Folder, "target")).FullName;
                form.cbImageIndexApply.Items.Add(1);
                form.cbImageIndexApply.SelectedIndex = 0;
                tool.Click(form.btnApply);
                Assert.Contains("Completed", form.tbApply.Text);

                form.tbExportSource.Text = form.tbApplySource.Text;
                form.tbExportDestination.Text = Path.Combine(tool.Folder, "export.wim");
                tool.Click(form.btnExportImage);
                Assert.Contains("Completed", form.tbExport.Text);
                Assert.Contains("Integrity info", Wimlib("info", "export.wim"));
            }
        });
    }
}
