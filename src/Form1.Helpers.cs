/*
 * Form-wide helpers: closing the form shuts the DISM API down, progress bar style changes are
 * moved onto the control's thread, list views are grouped or sorted by a column, and drive and
 * process checks wrap System.IO and System.Diagnostics.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Dism;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every form close, so the DISM API's lifetime ends with the main window.
            DismApi.Shutdown();
        }

        // Threaded text delegate - change progressbar style
        private void Change_progressbar(ProgressBar progressbarname, ProgressBarStyle style)
        {
            if (progressbarname.InvokeRequired)
            {
                // Re-enters this method on the UI thread, where InvokeRequired is false and the
                // else branch runs; Invoke waits for it to finish.
                progressbarname.Invoke(new Action<ProgressBar, ProgressBarStyle>(Change_progressbar), new object[] { progressbarname, style });
            }
            else
            {
                progressbarname.Style = style;
                progressbarname.Refresh();
            }
        }

        // One group for each distinct text of the column
        private void GroupListView(ListView lvw, int column)
        {
            lvw.Groups.Clear();
            foreach (ListViewItem item in lvw.Items)
            {
                string text = item.SubItems[column].Text;
                // The name lookup returns null for a text not yet seen, so Add runs once per text:
                // rows Enabled, Disabled, Enabled give two groups.
                item.Group = lvw.Groups[text] ?? lvw.Groups.Add(text, text);
            }
            lvw.ShowGroups = true;
        }

        // Sort by the clicked column, the other way round when it is clicked again
        private void lvw_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView lvw = (ListView)sender;
            ColumnHeader new_sorting_column = lvw.Columns[e.Column];
            SortOrder sort_order = SortOrder.Ascending;
            if (m_SortingColumn != null)
            {
                if (new_sorting_column == m_SortingColumn && m_SortingColumn.Text.StartsWith("> "))
                    sort_order = SortOrder.Descending;
                // Removes the two-character marker from the old header before the new one gets its
                // prefix; descending is chosen only when the same column is clicked while it shows
                // "> ", so a third click returns to ascending.
                m_SortingColumn.Text = m_SortingColumn.Text.Substring(2);
            }
            m_SortingColumn = new_sorting_column;
            m_SortingColumn.Text = (sort_order == SortOrder.Ascending ? "> " : "< ") + m_SortingColumn.Text;
            lvw.ListViewItemSorter = new ListViewComparer(e.Column, sort_order);
            lvw.Sort();
        }

        private DriveType GetDrivetype(string path)
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).DriveType;
        }

        // Under Mono a managed program's process bears Mono's name: its command line names the program
        private bool CheckIfRunning(string name)
        {
            // On Windows no /proc files exist, so only the lookup by name counts there.
            return Process.GetProcessesByName(name).Length > 0 || Process.GetProcesses().Any(p =>
                File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0').Any(arg => Path.GetFileName(arg).Equals(name + ".exe", StringComparison.OrdinalIgnoreCase)));
        }
    }
}
