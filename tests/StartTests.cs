using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DISM_Tool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHoldsItsTabsWithDebugHidden() => Ui.Run(() =>
        {
            using (var tool = new Tool())
            {
                var tabs = tool.Form.TabControl1.TabPages.Cast<TabPage>().Select(t => t.Text).ToList();
                Assert.Equal(new[] { "Mount/Unmount", "Capture", "Apply", "Export", "Packages", "Provisioned Packages", "Drivers", "Features", "Capabilities", "Misc", "DiskPart", "Registry", "About" }, tabs);
                Assert.True(tool.Form.Visible);
            }
        });
    }
}
