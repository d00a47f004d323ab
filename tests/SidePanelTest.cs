/*
 * Covers the side panel of the main window: find and replace, the clipboard history manager, and
 * format on copy. It also calls the static helpers behind them directly. The clipboard history is
 * read from the list view and is filled asynchronously by the clipboard watcher, so tests wait for
 * it instead of asserting at once. Settings changed here are switched back at the end of each
 * test. The case option and the history are checked again after App.Restart to show that they
 * persist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.Services.TextProcessor;
using TypePal.Utils;
using Xunit;

namespace TypePal.Tests
{
    /// <summary>
    /// The side panel: find/replace, the clipboard manager and the clipboard watcher.
    /// </summary>
    public class SidePanelTest
    {
        private static MainForm form => App.Form;

        /// <summary>
        /// Column 1 of each row holds a copy's full text, with the newest copy first.
        /// </summary>
        private static string[] History => App.Ui(() => form.CManagerListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());

        private static void Copy(string text)
        {
            App.Ui(() => Clipboard.SetText(text));
            // This waits until the clipboard watcher has put the copy at the top of the list.
            App.WaitFor(() => History.FirstOrDefault() == text, "the copy to be listed");
        }

        [Fact]
        public void FindStepsThroughMatchesWrapsAndSaysWhenNothingIsFound()
        {
            App.SetText("文字一文字二");
            App.Ui(() => { TextFinder.replaceUIEnabled = false; form.FindToolStripMenuItem.PerformClick(); });
            Assert.True(App.Ui(() => !form.splitContainer.Panel2Collapsed && form.FinderPanel.Visible && !form.CManagerPanel.Visible));
            App.Ui(() => form.finderBox.Text = "文字");
            // 文字 is found at 0 and then at 3, each time two characters long, and the third search
            // wraps around to 0.
            foreach (int start in new[] { 0, 3, 0 })
            {
                App.Ui(() => form.FindNextButton.PerformClick());
                Assert.Equal(new[] { start, 2 }, App.Ui(() => new[] { form.richTextBox.SelectionStart, form.richTextBox.SelectionLength }));
            }
            App.Ui(() => form.finderBox.Text = "没有");
            // This is posted because an unsuccessful search shows a 查找结果 message box.
            App.Post(() => form.FindNextButton.PerformClick());
            Assert.Equal("查找结果", App.Answer(DialogResult.OK));
            App.Ui(() => form.FindToolStripMenuItem.PerformClick());
            // Clicking Find again while the panel is open collapses it.
            Assert.True(App.Ui(() => form.splitContainer.Panel2Collapsed));
        }

        [Fact]
        public void CaseOptionIsKeptAndReplaceAllReplacesEveryMatch()
        {
            App.SetText("ABC abc ABC");
            App.Ui(() => { TextFinder.Open(); form.FinderCaseSensitive.Checked = true; form.finderBox.Text = "ABC"; form.replaceBox.Text = "甲"; });
            App.Ui(() => form.ReplaceAllButton.PerformClick());
            // With case sensitivity on, only the upper-case ABC matches, so the abc in the middle
            // stays.
            Assert.Equal("甲 abc 甲", App.Text);

            MainForm restarted = App.Restart();
            // The option must come back after the restart as the boolean true.
            Assert.True(App.Ui(() => restarted.FinderCaseSensitive.Checked && TextFinder.Options["caseSensitive"].Equals(true)));
            App.SetText("ABC");
            App.Ui(() => { TextFinder.Open(); form.finderBox.Text = "abc"; });
            // Still case sensitive, abc does not match ABC, so the not-found message appears.
            App.Post(() => form.FindNextButton.PerformClick());
            Assert.Equal("查找结果", App.Answer(DialogResult.OK));
            App.Ui(() => form.FinderCaseSensitive.Checked = false);
            App.Ui(() => form.FindNextButton.PerformClick());
            Assert.Equal("ABC", App.Ui(() => form.richTextBox.SelectedText));
        }

        [Fact]
        public void CopiesAreListedSearchedPickedAndKept()
        {
            App.SetText("");
            App.Ui(() => { Config.SetStatus("clipboardMonitor", true); form.ClipboardManagerToolStripMenuItem.PerformClick(); });
            // The preview stays hidden until an entry is clicked.
            Assert.True(App.Ui(() => form.CManagerPanel.Visible && !form.splitContainer.Panel2Collapsed && !form.CManagerPanelPreview.Visible));
            // At 150 characters, this copy is longer than the 100 the list shows.
            string longText = new string('长', 150);
            foreach (string text in new[] { "第一条", "第二条", longText })
            {
                Copy(text);
            }
            Assert.Equal(new[] { longText, "第二条", "第一条" }, History.Take(3));
            // The first column shows 100 characters plus "...", while column 1 keeps the full
            // text.
            Assert.Equal(new string('长', 100) + "...", App.Ui(() => form.CManagerListView.Items[0].Text));

            App.Ui(() => form.CManagerTextBox.Text = "第一");
            // Typing in the search box filters the list down to the matching entry.
            App.WaitFor(() => History.SequenceEqual(new[] { "第一条" }), "the search");
            App.Ui(() => form.CManagerListView.Items[0].Selected = true);
            // App.Raise calls the protected OnClick, and a single click shows the entry in the
            // preview.
            App.Raise(form.CManagerListView, "OnClick", EventArgs.Empty);
            Assert.Equal("第一条", App.Ui(() => form.CManagerPanelPreview.Visible && form.CManagerTextBoxPreview.Visible ? form.CManagerTextBoxPreview.Text : null));
            // A double click inserts the entry into the editor and moves it to the top of the
            // history.
            App.Raise(form.CManagerListView, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal("第一条", App.Text);
            App.WaitFor(() => History.Take(2).SequenceEqual(new[] { "第一条", longText }), "the picked copy on top");

            MainForm restarted = App.Restart();
            // The reordered history is still there after the restart.
            Assert.Equal(new[] { "第一条", longText, "第二条" }, History.Take(3));
            App.Ui(() => Config.SetStatus("clipboardMonitor", false));
        }

        [Fact]
        public void CopyingFormatsTheTextWhenAutoFormatIsOn()
        {
            App.SetText("");
            App.Ui(() => { Config.SetStatus("AutoFormatOnCopy", true); Clipboard.SetText("  复制的文字,完"); });
            // The two leading half-width spaces become two ideographic spaces and the ASCII comma
            // becomes a full-width comma. The editor must not be left ReadOnly.
            App.WaitFor(() => form.richTextBox.Text == "　　复制的文字，完" && !form.richTextBox.ReadOnly, "the copy formatted in the editor");
            App.Ui(() => Config.SetStatus("AutoFormatOnCopy", false));
        }

        [Fact]
        public void HistoryStorageKeepsTextsNewestFirst()
        {
            _ = App.Form;
            var storage = new FileStorage();
            // A GUID key makes sure the searches below match only the records written here.
            string key = Guid.NewGuid().ToString("N");
            // The record holds both a real CRLF and a literal backslash-n, and both must come back
            // unchanged.
            string multiLine = key + "\r\n第二行\\n";
            storage.SaveRecord(key + "旧");
            storage.SaveRecord(multiLine);
            Assert.Equal(multiLine, storage.ReadRecords(1).Single().Value);
            Assert.Equal(new[] { multiLine, key + "旧" }, storage.SearchRecords(key).Select(r => r.Value));
            // A record's key is its Unix time in seconds, so a record saved just now falls within
            // the last minute.
            Assert.InRange(storage.ReadRecords(1)[0].Key, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            storage.DeleteRecords(multiLine);
            Assert.Equal(new[] { key + "旧" }, storage.SearchRecords(key).Select(r => r.Value));
        }

        [Fact]
        public void FindIndexHonoursTheStartAndOnlyABooleanCaseOption()
        {
            var sensitive = new Dictionary<string, object> { { "caseSensitive", true } };
            // Here the option is the string "true", not a boolean, so the search is not case
            // sensitive.
            var text = new Dictionary<string, object> { { "caseSensitive", "true" } };
            // Starting at 1 skips AB at 0, and the case-sensitive search finds ab at 4.
            Assert.Equal(4, TextFinder.FindIndex("ab", "AB, ab", 1, sensitive));
            Assert.Equal(0, TextFinder.FindIndex("ab", "AB, ab", 0, text));
            Assert.Equal(-1, TextFinder.FindIndex("ab", "AB, ab", 5, text));
            // An empty pattern matches at the start index itself.
            Assert.Equal(2, TextFinder.FindIndex("", "AB", 2, text));
        }
    }
}
