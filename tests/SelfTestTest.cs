/*
 * Checks that starting the app also opens the self-test window and that this window runs three
 * named self tests. Each self test gets a row that shows its result, name and time.
 */
using System.Linq;
using System.Windows.Forms;
using TypePal.Test.UI;
using Xunit;

namespace TypePal.Tests
{
    public class SelfTestTest
    {
        [Fact]
        public void DebugStartOpensTheSelfTestWindowAndRunsItsTests()
        {
            // Reading App.Form is enough to start the app.
            _ = App.Form;
            App.WaitFor(() => Application.OpenForms.OfType<TestForm>().Any(), "the self-test window");
            ListView list = App.Ui(() => Application.OpenForms.OfType<TestForm>().Last().listView);
            // The wait ends once all three rows show a final PASS or ERROR, and it may take up to
            // 30000 ms.
            App.WaitFor(() => list.Items.Count == 3 && list.Items.Cast<ListViewItem>().All(i => i.Text == "PASS" || i.Text == "ERROR"), "the self-test results", 30000);
            // The rows are keyed by the name in column 1, so their order does not matter.
            var rows = App.Ui(() => list.Items.Cast<ListViewItem>().ToDictionary(i => i.SubItems[1].Text));
            Assert.Equal(new[] { "ERROR", "PASS", "PASS" }, new[] { "基本功能", "基本界面交互", "菜单" }.Select(name => rows[name].Text));
            Assert.Equal(System.Drawing.Color.DarkRed, rows["基本功能"].BackColor);
            Assert.Equal(System.Drawing.Color.Green, rows["菜单"].ForeColor);
            Assert.EndsWith("ms", App.Ui(() => rows["菜单"].SubItems[3].Text));
        }
    }
}
