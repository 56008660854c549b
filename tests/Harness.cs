/*
 * Runs every test body on one STA UI thread fed through a blocking queue, while a second
 * background thread polls the open forms and answers any dialog other than Form1 from the queued
 * Answers and Choices. The static constructor runs once before first use. It points Mono's
 * registry into a temporary folder for this run and puts stubs/bin ahead of PATH in both the
 * managed and the native environment. It then starts both threads and hooks cleanup of the run
 * folder and of the file dialog's remembered folder. Run clears Messages before the body and drops
 * unused answers after it. Tool wraps a Form1 started in its own working folder and reaches its
 * private members by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DISM_Tool.Tests
{
    // One UI thread for every test, the stand-ins on PATH, and a watcher that answers modal dialogs.
    internal static class Ui
    {
        /// <summary>
        /// Actions queued by Run and executed one at a time, in order, by the UI thread;
        /// GetConsumingEnumerable blocks that thread while the queue is empty.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        /// <summary>
        /// Forms already handed to Answer: Add returning false keeps the watcher from answering the
        /// same dialog again on a later 25 ms round while it is still open. Only the watcher thread
        /// touches it, and it is never cleared.
        /// </summary>
        private static readonly HashSet<Form> Answered = new HashSet<Form>();
        /// <summary>
        /// Static fields initialize in textual order before the static constructor body runs, so
        /// Root is set by the time the constructor builds PATH from it.
        /// </summary>
        internal static readonly string Root = FindRoot();
        // What file, folder and input dialogs get: a path or text, or an Action<Form>; none cancels.
        internal static readonly ConcurrentQueue<object> Answers = new ConcurrentQueue<object>();
        // What message boxes get; OK when empty.
        internal static readonly ConcurrentQueue<DialogResult> Choices = new ConcurrentQueue<DialogResult>();
        /// <summary>
        /// Text of every message box answered since the current Run began; the watcher adds to it,
        /// so every read takes the same lock.
        /// </summary>
        internal static readonly List<string> Messages = new List<string>();
        // The run's folders, and Mono's machine registry (mount records, loaded hives): removed at the end
        private static readonly string RunFolder = Path.Combine(Path.GetTempPath(), "dismtool-test-" + Guid.NewGuid().ToString("N"));
        // Mono's file dialogs open at the folder they showed last, and get stuck when it is gone: the user's comes back at the end
        private static readonly Type DialogSettings = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
        /// <summary>
        /// Read once at class initialization, before any test opens a file dialog; null means there
        /// was no saved value, and RemoveRunFolder then removes the key instead of setting it.
        /// </summary>
        private static readonly object LastFolder = DialogSettings.GetMethod("GetValue").Invoke(null, new object[] { "FileDialog", "LastFolder" });

        static Ui()
        {
            // Set before any registry access in this process, so the run works on an empty machine
            // registry under RunFolder that is deleted with it.
            SetVariable("MONO_REGISTRY_PATH", Path.Combine(RunFolder, "registry"));
            // Both events run the same cleanup; the Exists check makes a second call skip the
            // delete, though the dialog setting is written again.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => RemoveRunFolder();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => RemoveRunFolder();
            // Programs in stubs/bin are found before any others of the same name, for this process
            // and, through setenv, for every process the tool starts.
            SetVariable("PATH", Path.Combine(Root, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            // Path.GetTempPath ends in a separator; TEMP gets the folder without it.
            SetVariable("TEMP", Path.GetTempPath().TrimEnd('/'));
            var ui = new Thread(() =>
            {
                // Installed on the UI thread itself, so continuations posted by the tool's
                // handlers come back to this thread and run when Until or Pump pumps messages.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var action in Work.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            // Must be set before Start; it cannot be changed once the thread runs.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            new Thread(Watch) { IsBackground = true }.Start();
        }

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        // Mono starts programs with the native environment: set both
        internal static void SetVariable(string name, string value)
        {
            // The managed copy serves this process; setenv with overwrite 1 replaces any existing
            // native value.
            Environment.SetEnvironmentVariable(name, value);
            setenv(name, value, 1);
        }

        private static string FindRoot()
        {
            // Climbs from the test binaries' folder through its parents until one holds
            // stubs/SystemDrive; if none does, GetDirectoryName eventually returns null and
            // Path.Combine throws, failing class initialization.
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "SystemDrive"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        internal static void Run(Action body)
        {
            // The body runs on the UI thread while the calling thread waits on done; an exception
            // is caught there and rethrown here with its original stack trace, so the test fails
            // with the real error.
            Exception error = null;
            lock (Messages) Messages.Clear();
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { body(); } catch (Exception ex) { error = ex; } finally { done.Set(); }
                });
                done.Wait();
            }
            // Answers and Choices that no dialog consumed are thrown away, so they cannot be taken
            // by a dialog in the next test.
            while (Answers.TryDequeue(out _)) { }
            while (Choices.TryDequeue(out _)) { }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // Pumps the UI thread's messages until the condition holds.
        internal static void Until(Func<bool> condition, int seconds = 60)
        {
            // Must run on the UI thread, since DoEvents pumps the calling thread's queue. A
            // condition that already holds returns at once; otherwise it is checked about every 10
            // ms, and with seconds = 60 a TimeoutException comes about a minute after the call.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("Condition not met in " + seconds + " s");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        internal static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            // Pumps for at least the given time: with 50 ms the condition stays false for about
            // five of Until's 10 ms rounds, far below its 60 s limit.
            Until(() => DateTime.Now > end);
        }

        // Mono's registry keeps the keys a process has opened: forget the hives' temporary keys, which
        // cmd.exe's reg load and unload change from another process
        internal static void ForgetTempKeys()
        {
            // Mono's internal handler cache is reached by name; when the type is absent there is
            // nothing to forget.
            var handler = typeof(Microsoft.Win32.Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            if (handler == null) return;
            // Each cached handler whose folder path contains /temp_, in lower case, is removed, so
            // the next OpenSubKey reads those keys from disk again; each table is copied with
            // ToList first because a Hashtable cannot change while it is enumerated.
            lock (handler)
                foreach (var table in new[] { "key_to_handler", "dir_to_handler" }.Select(name => (System.Collections.Hashtable)handler.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)))
                    foreach (System.Collections.DictionaryEntry entry in table.Cast<System.Collections.DictionaryEntry>().ToList())
                        if (((string)handler.GetField("Dir").GetValue(entry.Value)).ToLowerInvariant().Contains("/temp_")) table.Remove(entry.Key);
        }

        internal static string LastMessage()
        {
            // Empty string rather than null when no message box was shown, so callers can apply
            // string asserts directly.
            lock (Messages) return Messages.LastOrDefault() ?? "";
        }

        internal static string NewFolder()
        {
            // A new GUID-named folder for each call, so tests never share files, and all are
            // removed with the run folder.
            var dir = Path.Combine(RunFolder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void RemoveRunFolder()
        {
            // Deletes every tool folder, mount and registry copy of the run recursively, then
            // restores the file dialog's LastFolder captured at startup and flushes MWFConfig so
            // the value is written out.
            if (Directory.Exists(RunFolder)) Directory.Delete(RunFolder, true);
            if (LastFolder == null)
                DialogSettings.GetMethod("RemoveClassValue").Invoke(null, new object[] { "FileDialog", "LastFolder" });
            else
                DialogSettings.GetMethod("SetValue").Invoke(null, new[] { "FileDialog", "LastFolder", LastFolder });
            DialogSettings.GetMethod("Flush").Invoke(null, null);
        }

        private static void Watch()
        {
            // Polls instead of hooking events because the dialogs are shown modally on the UI
            // thread by the tool's own handlers.
            while (true)
            {
                Thread.Sleep(25);
                Form[] forms;
                // OpenForms may change on the UI thread while it is copied here; the resulting
                // InvalidOperationException just skips this round.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                // A dialog qualifies once visible with a handle; the answer runs through
                // BeginInvoke on the UI thread inside the modal loop showing it, and any exception
                // from Answer cancels the dialog instead of leaving it open with Run waiting.
                foreach (var form in forms)
                    if (!(form is Form1) && form.Visible && form.IsHandleCreated && Answered.Add(form))
                        form.BeginInvoke((MethodInvoker)(() =>
                        {
                            try { Answer(form); } catch (Exception) { form.DialogResult = DialogResult.Cancel; }
                        }));
            }
        }

        /// <summary>
        /// Walks up through base types because GetField with NonPublic does not return private
        /// fields declared on a base class; null when no type in the chain has the field.
        /// </summary>
        private static object Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
                if (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) is FieldInfo field) return field.GetValue(target);
            return null;
        }

        private static void Answer(Form form)
        {
            // Mono's dialog forms hold their FileDialog or FolderBrowserDialog in a private owner
            // field; Field gives null for forms without one.
            object owner = Field(form, "owner");
            // A message box is recognized by its private msgbox_text field: its text is recorded
            // and it closes with the next queued choice, or OK, without taking anything from
            // Answers.
            if (Field(form, "msgbox_text") is string text)
            {
                lock (Messages) Messages.Add(text);
                form.DialogResult = Choices.TryDequeue(out var choice) ? choice : DialogResult.OK;
                return;
            }
            // An empty queue or a queued null both cancel, so a test that queues nothing sees the
            // user cancelling.
            if (!Answers.TryDequeue(out var answer) || answer == null)
            {
                form.DialogResult = DialogResult.Cancel;
                return;
            }
            // The path is typed into the file name box and Open or Save is clicked, so the dialog
            // takes the path through its own handling as for a user.
            if (owner is FileDialog)
            {
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = (string)answer;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            }
            else if (owner is FolderBrowserDialog folder)
            {
                // The folder browser is closed directly with the path set and OK.
                folder.SelectedPath = (string)answer;
                form.DialogResult = DialogResult.OK;
            }
            else
            {
                // Other dialogs, such as input boxes: an Action<Form> fills the form itself,
                // otherwise the text goes into the first TextBox; then AcceptButton is clicked,
                // and a form without a TextBox or an accept button throws and is cancelled by
                // Watch.
                if (answer is Action<Form> act) act(form);
                else form.Controls.OfType<TextBox>().First().Text = (string)answer;
                ((Button)form.AcceptButton).PerformClick();
            }
        }
    }

    // DISM Tool started in a folder of its own, as Program starts it.
    internal sealed class Tool : IDisposable
    {
        /// <summary>
        /// The tool's working folder; tests also place images and WIMs here, and DISM_Tool.ini is
        /// read from it by relative path.
        /// </summary>
        internal readonly string Folder;
        internal Form1 Form;

        internal Tool(string folder = null)
        {
            Folder = folder ?? Ui.NewFolder();
            // Set before Form1 is created, so files the tool opens by relative path land here; the
            // current directory is process-wide, so the last Tool created decides it.
            Directory.SetCurrentDirectory(Folder);
            Start();
        }

        internal void Start()
        {
            // Forgets cached temp keys before the form starts, so its startup sees hives that reg
            // loaded or unloaded in another process; the pump then lets its startup messages run
            // before the test goes on.
            Ui.ForgetTempKeys();
            Form = new Form1();
            Form.Show();
            Ui.Pump(50);
        }

        internal void Restart()
        {
            // Closes the form and starts a new Form1 in the same folder, so a test can check what
            // a fresh start finds on disk and in the registry.
            Form.Close();
            Start();
        }

        /// <summary>
        /// Reads a private instance field of Form1 by name; an unknown name throws
        /// NullReferenceException, a wrong T an InvalidCastException.
        /// </summary>
        internal T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        internal void Set(string field, object value) => typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);

        /// <summary>
        /// Invokes a method by name, public or not, on the current form; exceptions from the method
        /// arrive wrapped in TargetInvocationException.
        /// </summary>
        internal object Call(string method, params object[] args) => typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Form, args);

        // Clicks a button on its tab, as a user does
        internal void Press(Button button)
        {
            // Every TabPage among the button's ancestors is made TabControl1's selected tab, so
            // the click happens with the button's page showing.
            for (Control parent = button.Parent; parent != null; parent = parent.Parent)
                if (parent is TabPage page) Form.TabControl1.SelectedTab = page;
            button.PerformClick();
        }

        // Clicks a button and pumps until the handler has finished (the button is enabled again)
        internal void Click(Button button, Func<bool> done = null, int seconds = 60)
        {
            Press(button);
            // The default condition holds once the handler has re-enabled the button; for a
            // handler that finished before PerformClick returned it holds at once.
            Ui.Until(done ?? (() => button.Enabled), seconds);
        }

        public void Dispose()
        {
            // Closes and disposes only the current form.
            Form.Close();
            Form.Dispose();
        }
    }
}
