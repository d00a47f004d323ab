/*
 * Drives the format action through the real window and checks several things: the locked editor
 * during the run, the result, undo, the done notice, saved toggles, signatures and the hotkey
 * path. It also calls some processor functions directly. Toggles a test changes are clicked back,
 * because all tests share one window and one settings store.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.Services.TextProcessor;
using TypePal.Utils;
using Xunit;

namespace TypePal.Tests
{
    /// <summary>
    /// The format action (一键排版), its settings, and the processor rules its defaults reach.
    /// </summary>
    public class FormatTest
    {
        /// <summary>
        /// Leading spaces, an ASCII comma, three dots, three line breaks and straight quotes;
        /// Formatted shows each fixed, with one blank line between the paragraphs.
        /// </summary>
        private const string Raw = "  第一段,文字...\r\n\r\n\r\n   第二段\"引号\"";
        private const string Formatted = "　　第一段，文字…\n\n　　第二段“引号”";

        private static MainForm form => App.Form;

        /// <summary>
        /// Formatting counts as done once the editor is writable again and the status shows the
        /// ready text.
        /// </summary>
        private static void WaitForFormat()
        {
            App.WaitFor(() => !form.richTextBox.ReadOnly && form.statusLabel.Text == "就绪", "the format action");
        }

        private static ToolStripMenuItem Setting(MainForm window, string key)
        {
            // Settings items are found by their Tag key, the same key Config.SyncControls reads.
            return window.SettingsToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>().First(i => (string)i.Tag == key);
        }

        [Fact]
        public void FormatButtonLocksTheEditorFormatsAndCanBeUndone()
        {
            // One line: Mono's text box loses characters when it undoes a change across lines.
            App.SetText("  第一段,文字...");
            Assert.True(App.Ui(() =>
            {
                // Checked in the same Invoke as the click, so the locked state is seen before the
                // background work can finish.
                form.FormatToolStripButton.PerformClick();
                return form.richTextBox.ReadOnly && !form.menuStrip.Enabled && !form.toolStrip.Enabled && form.statusLabel.Text == "排版中...";
            }));
            WaitForFormat();
            Assert.Equal("　　第一段，文字…", App.Text);
            App.Ui(() => form.UndoToolStripMenuItem.PerformClick());
            Assert.Equal("  第一段,文字...", App.Text);

            // The done notice closes by itself and the window answers while it shows.
            var watch = Stopwatch.StartNew();
            long slowest = 0;
            // Each poll runs on the UI thread. The longest gap between polls shows how long the
            // window stopped answering, which must stay under 500 ms.
            App.WaitFor(() =>
            {
                slowest = Math.Max(slowest, watch.ElapsedMilliseconds);
                watch.Restart();
                return !Application.OpenForms.OfType<NotifyPopup>().Any();
            }, "the done notice to close", 5000);
            Assert.InRange(slowest, 0, 500);
        }

        [Fact]
        public void ASettingTurnedOffChangesTheResultAndSurvivesARestart()
        {
            // Turns punctuation fixing off, so the ASCII comma stays in the result.
            App.Ui(() => Setting(form, "PunctuatorFix").PerformClick());
            App.SetText("文字,完");
            App.Ui(() => form.FormatToolStripMenuItem.PerformClick());
            WaitForFormat();
            Assert.Equal("　　文字,完", App.Text);

            // Closing saves the settings and the new window reads them, so the item must still be
            // unchecked; clicking it restores the default.
            MainForm restarted = App.Restart();
            Assert.False(App.Ui(() => Setting(restarted, "PunctuatorFix").Checked));
            App.Ui(() => Setting(restarted, "PunctuatorFix").PerformClick());
            Assert.True(Config.GetStatus("PunctuatorFix"));
        }

        [Fact]
        public void FormattingTwiceKeepsOneSignature()
        {
            // The signature setting is switched on with both texts; a second format must replace
            // the old signature, not add another.
            App.Ui(() =>
            {
                Config.Set("articleSignature_before", "【转载】\r\n");
                Config.Set("articleSignature_after", "\r\n——完");
                Setting(form, "articleSignature").PerformClick();
            });
            App.SetText("正文");
            for (int i = 0; i < 2; i++)
            {
                App.Ui(() => form.FormatToolStripButton.PerformClick());
                WaitForFormat();
            }
            App.Ui(() => Setting(form, "articleSignature").PerformClick());
            Assert.Equal("【转载】\n　　正文\n——完", App.Text);
        }

        [Fact]
        public void HotkeyFormatsTheClipboardAndCopiesTheResult()
        {
            App.Ui(() =>
            {
                Setting(form, "clearAndPasteBeforeAction").PerformClick();
                Setting(form, "copyAllTextAfterAction").PerformClick();
                Clipboard.SetText(Raw);
            });
            App.SetText("旧文字");
            // Sends WM_HOTKEY (0x0312) with id 101, as a registered hotkey would.
            App.Ui(() => App.Send(0x0312, 101));
            WaitForFormat();
            App.Ui(() =>
            {
                Setting(form, "clearAndPasteBeforeAction").PerformClick();
                Setting(form, "copyAllTextAfterAction").PerformClick();
            });
            // The clipboard may hold CRLF, so it is normalised before comparing.
            Assert.Equal(Formatted, App.Ui(() => Clipboard.GetText()).Replace("\r\n", "\n"));
        }

        [Theory]
        [InlineData(Raw, Formatted)]
        [InlineData("OK, go... 好,对", "　　OK, go… 好，对")]
        [InlineData("等等......。。", "　　等等……")]
        [InlineData("他说”你好”", "　　他说“你好”")]
        public void DefaultSettingsIndentMergeAndFixPunctuation(string text, string expected)
        {
            _ = App.Form;
            // Calls the processor without the window's action; the input is given LF breaks and
            // the output normalised back to LF.
            Assert.Equal(expected, Main.Run(text.Replace("\r\n", "\n")).Replace("\r\n", "\n"));
        }

        [Fact]
        public void ProcessorRulesBehindTheOtherSettings()
        {
            string text = "“甲\n“乙”";
            // An opening quote left open on its line is closed at the line end; the second,
            // already closed line is unchanged.
            PunctuatorFixer.QuotesFix(ref text);
            Assert.EndsWith("“乙”", text);
            text = "“甲\r\n‘乙\n“丙";
            PunctuatorFixer.QuotesFix(ref text);
            Assert.Equal("“甲”\r\n‘乙’\n“丙”", text);

            text = "甲~~乙～丙";
            PunctuatorFixer.FixTildeToDash(ref text);
            Assert.Equal("甲——乙——丙", text);

            text = "\n甲\n\n\n乙\n";
            // Level 1 drops leading and trailing breaks and joins each run into one CRLF; level 2
            // leaves one blank line between paragraphs, also with CRLF.
            MergeLineBreaks.Action(ref text, 1);
            Assert.Equal("甲\r\n乙", text);
            text = "甲\n乙\n\n";
            MergeLineBreaks.Action(ref text, 2);
            Assert.Equal("甲\r\n\r\n乙", text);

            text = " 甲 \n乙";
            TrimParagraphSpaces.Action(ref text, "　　", false);
            Assert.Equal("甲\n乙", text);

            text = "头\n正文\n尾";
            // Remove strips the old header and footer even though the text uses LF; Action then
            // adds a header whose #YYYY becomes the current year.
            ArticleSignature.Remove(ref text, "头\r\n", "\r\n尾");
            ArticleSignature.Action(ref text, "#YYYY年\n", "");
            Assert.Equal(System.DateTime.Now.Year + "年\n正文", text);

            // Only the digits become full width, because CharType.Number is chosen; letters and
            // punctuation stay.
            Assert.Equal("abc１２３,!", HalfFullCharTrans.Replace(true, "abc123,!", (int)CharType.Number));
        }
    }
}
