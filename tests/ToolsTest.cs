/*
 * Clicks the items of the Tools menu and checks that each one rewrites the editor text in a single
 * undo step, inserts text at the caret, or reports statistics in a message box. The conversion
 * helpers behind the menu are also called directly.
 */
using System.Linq;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.Utils;
using Xunit;
using String = TypePal.Utils.String;

namespace TypePal.Tests
{
    /// <summary>
    /// The tools menu, and the conversions behind it.
    /// </summary>
    public class ToolsTest
    {
        private static MainForm form => App.Form;

        private static void Click(string item)
        {
            // Items are found by exact text, and First throws if no item has that text.
            App.Ui(() => form.ToolsToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick());
        }

        [Theory]
        [InlineData("转为全角", "abc123,!", "ａｂｃ１２３，！")]
        [InlineData("转为半角", "ａｂｃ１２３，！", "abc123,!")]
        [InlineData("删除重复行", "a\r\nb\r\na", "a\nb")]
        [InlineData("去除 HTML 标签", "<p>你好<script>x</script></p>", "你好")]
        [InlineData("去除 UBB 标签", "[b]粗[/b]", "粗")]
        public void ConversionsReplaceTheWholeText(string item, string text, string expected)
        {
            App.SetText(text);
            Click(item);
            Assert.Equal(expected, App.Text);
        }

        [Fact]
        public void AConversionIsOneUndoStep()
        {
            App.SetText("abc");
            Click("转为全角");
            App.Ui(() => form.UndoToolStripMenuItem.PerformClick());
            Assert.Equal("abc", App.Text);
        }

        [Fact]
        public void RandomStringsOf16AreInsertedAtTheCaret()
        {
            App.SetText("前后");
            App.Ui(() => form.richTextBox.Select(1, 0));
            Click("插入随机字符串");
            Click("插入随机字符串");
            string text = App.Text;
            // The two 16-character strings both go at offset 1, between the original two
            // characters: 2 + 16 + 16 = 34.
            Assert.Equal(34, text.Length);
            Assert.True(text[0] == '前' && text[33] == '后');
            Assert.NotEqual(text.Substring(1, 16), text.Substring(17, 16));
        }

        [Fact]
        public void StatisticsAreShownInAMessageBox()
        {
            App.SetText("你好 world 42");
            App.Post(() => Click("字数统计"));
            Assert.Equal("字数统计", App.Answer(DialogResult.OK));
            string info = TextStatistics.Info("你好 world 42");
            Assert.Contains("汉　字： 2", info);
            Assert.Contains("英文词： 1", info);
            Assert.Contains("数　字： 2", info);
            Assert.Contains("段落数： 1", info);
        }

        [Fact]
        public void ConversionRulesAndTheirLimits()
        {
            // The round trip shows that 。 and the curly quotes come back as their ASCII forms .
            // and ".
            Assert.Equal("a b.\"\"", HalfFullCharTrans.ToHalf(HalfFullCharTrans.ToFull("a b。“”")));
            // Called directly, RemoveDuplicates keeps the CRLF line breaks.
            Assert.Equal("a\r\nb", RemoveDuplicates.Do("a\r\nb\r\na"));
            Assert.Equal("粗", String.RemoveHtmlTags("<style>b{}</style><b>粗</b>"));
            // The second argument picks the character set: 1 gives digits, 8 gives ASCII
            // punctuation, and 0 gives an empty string.
            Assert.Matches("^[0-9]{40}$", String.GenerateRandomString(40, 1));
            Assert.Matches("^[!-/:-@\\[-`{-~]{40}$", String.GenerateRandomString(40, 8));
            Assert.Equal("", String.GenerateRandomString(40, 0));
        }
    }
}
