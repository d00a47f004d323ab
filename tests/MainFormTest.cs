/*
 * Drives the main window through its own menus, toolbar buttons and context menu, then checks the
 * editor text, the window title, the clipboard, the saved files and the settings. Clicks that open
 * a modal dialog go through App.Post and are then answered with App.Answer or
 * App.AnswerFileDialog. All other access to controls runs through App.Ui. Most tests begin by
 * resetting the editor text with App.SetText, and App.Restart gives a new form so a test can check
 * what lasts across a restart. Files are written to the system temp folder under random names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TypePal.Services;
using Xunit;
using Action = TypePal.Services.Action;

namespace TypePal.Tests
{
    /// <summary>
    /// The everyday jobs of the main window, driven through its own controls.
    /// </summary>
    public class MainFormTest
    {
        /// <summary>
        /// This is a property rather than a stored field, so every use reads App.Form again.
        /// </summary>
        private static MainForm form => App.Form;

        private static string TempFile(string text, Encoding encoding)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call makes a new file
            // and tests never share one.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // Tests pass GB18030 or BOM-less UTF-8 here, so the app has to recognise the encoding
            // from the bytes alone.
            System.IO.File.WriteAllText(path, text, encoding);
            return path;
        }

        private static void Open(string path)
        {
            // The click is posted rather than run through App.Ui because it opens the open dialog,
            // which the next line answers with the path.
            App.Post(() => form.OpenToolStripMenuItem.PerformClick());
            App.AnswerFileDialog(path);
        }

        /// <summary>
        /// Opens a new UTF-8 file holding 原文 through the open dialog.
        /// </summary>
        private static string OpenOriginal()
        {
            // new UTF8Encoding(false) writes no byte order mark.
            string path = TempFile("原文", new UTF8Encoding(false));
            App.SetText("");
            Open(path);
            // This waits instead of asserting, because the text appears only after the posted
            // click and the dialog have been handled.
            App.WaitFor(() => form.richTextBox.Text == "原文", "the file's text");
            return path;
        }

        [Fact]
        public void StartShowsTheTitleAndTheColoursFromTheSettings()
        {
            App.SetText("");
            // The title must hold a version of three dotted numbers, for example 排版助手 TypePal
            // 1.2.3 内测版.
            Assert.Matches(@"^排版助手 TypePal \d+\.\d+\.\d+ 内测版$", App.Ui(() => form.Text));
            // The settings store each colour as a decimal ARGB integer in a string, which
            // int.Parse and Color.FromArgb turn back into the colour.
            Assert.Equal(Color.FromArgb(int.Parse(Config.Get("bgc"))), form.richTextBox.BackColor);
            Assert.Equal(Color.FromArgb(int.Parse(Config.Get("fgc"))), form.richTextBox.ForeColor);
        }

        [Fact]
        public void UndoAndRedoRestoreTheTextAndFollowTheBox()
        {
            App.SetText("");
            // ClearUndo leaves the insertion of "，续" at offset 3 (the end of 第一段) as the only undo
            // step, so undo has to give back 第一段 and not an empty box.
            App.Ui(() => { form.richTextBox.Text = "第一段"; form.richTextBox.ClearUndo(); form.richTextBox.Select(3, 0); form.richTextBox.SelectedText = "，续"; });
            // The toolbar button and the menu item must both follow the box's undo state.
            Assert.True(App.Ui(() => form.UndoToolStripButton.Enabled && form.UndoToolStripMenuItem.Enabled));
            App.Ui(() => form.UndoToolStripButton.PerformClick());
            Assert.Equal("第一段", App.Text);
            Assert.True(App.Ui(() => form.RedoToolStripButton.Enabled && form.RedoToolStripMenuItem.Enabled));
            // Redo runs through the menu item, so both entry points are covered.
            App.Ui(() => form.RedoToolStripMenuItem.PerformClick());
            Assert.Equal("第一段，续", App.Text);
        }

        [Fact]
        public void CutCopyAndPasteFollowTheSelectionAndTheClipboard()
        {
            App.SetText("甲乙丙");
            // The clipboard is cleared and then Action.CheckClipboard is called, so the paste
            // state is worked out again for the empty clipboard.
            App.Ui(() => { Clipboard.Clear(); Action.CheckClipboard(); });
            // With the caret at the end of 甲乙丙 and nothing selected, paste, copy and cut must all
            // be disabled.
            App.Select(3, 0);
            Assert.False(App.Ui(() => form.PasteToolStripButton.Enabled || form.CopyTextToolStripButton.Enabled || form.CutToolStripButton.Enabled));

            App.Select(0, 1);
            Assert.True(App.Ui(() => form.CopyTextToolStripButton.Enabled && form.CutToolStripButton.Enabled));
            App.Ui(() => form.CopyTextToolStripButton.PerformClick());
            // Once something has been copied, the clipboard holds it and paste becomes enabled.
            Assert.Equal("甲", App.Ui(() => Clipboard.GetText()));
            Assert.True(App.Ui(() => form.PasteToolStripButton.Enabled));

            App.Select(3, 0);
            App.Ui(() => form.PasteToolStripButton.PerformClick());
            // Pasting at offset 3 appends the copied 甲.
            Assert.Equal("甲乙丙甲", App.Text);
            App.Select(1, 1);
            // The selection (1, 1) is 乙, so cutting leaves 甲丙甲 and puts 乙 on the clipboard.
            App.Ui(() => form.CutToolStripButton.PerformClick());
            Assert.Equal("甲丙甲", App.Text);
            Assert.Equal("乙", App.Ui(() => Clipboard.GetText()));
        }

        [Fact]
        public void PastingACopiedFileInsertsItsText()
        {
            string path = TempFile("文件里的文字", Encoding.GetEncoding("GB18030"));
            App.SetText("");
            // Only the file's path goes on the clipboard, so pasting has to read the file and
            // decode its GB18030 text instead of inserting the path.
            App.Ui(() => Clipboard.SetFileDropList(new System.Collections.Specialized.StringCollection { path }));
            App.Ui(() => form.PasteToolStripMenuItem.PerformClick());
            Assert.Equal("文件里的文字", App.Text);
        }

        [Fact]
        public void WholeTextCommandsCopyCutClearAndPaste()
        {
            App.SetText("全文");
            App.Ui(() => form.CopyAllToolStripMenuItem.PerformClick());
            Assert.Equal("全文", App.Ui(() => Clipboard.GetText()));
            // Clearing the text does not touch the clipboard, so 全文 is still there for the
            // clear-and-paste on the next line.
            App.Ui(() => form.ClearToolStripMenuItem.PerformClick());
            Assert.Equal("", App.Text);
            // The 旧 typed first shows that clear-and-paste replaces the whole text instead of
            // inserting at the caret.
            App.Ui(() => { form.richTextBox.SelectedText = "旧"; form.ClearAndPasteToolStripMenuItem.PerformClick(); });
            Assert.Equal("全文", App.Text);
            App.Ui(() => { form.richTextBox.Text = "剪走"; form.CutAllToolStripMenuItem.PerformClick(); });
            Assert.Equal("", App.Text);
            Assert.Equal("剪走", App.Ui(() => Clipboard.GetText()));
        }

        [Fact]
        public void ContextMenuActsOnTheSelection()
        {
            App.SetText("甲乙");
            ContextMenuStrip menu = form.richTextBox.ContextMenuStrip;
            // The items are in the order cut, copy, paste, delete, and the indexes below depend on
            // that order.
            Assert.Equal(new[] { "剪切(&T)", "复制(&C)", "粘贴(&P)", "删除(&D)" }, App.Ui(() => new[] { menu.Items[0].Text, menu.Items[1].Text, menu.Items[2].Text, menu.Items[3].Text }));
            App.Select(0, 0);
            // With no selection, cut, copy and delete are disabled. Paste at index 2 is not
            // checked.
            Assert.False(App.Ui(() => menu.Items[0].Enabled || menu.Items[1].Enabled || menu.Items[3].Enabled));
            App.Select(0, 1);
            // Delete removes the selected 甲.
            App.Ui(() => menu.Items[3].PerformClick());
            Assert.Equal("乙", App.Text);
            App.Select(0, 1);
            App.Ui(() => menu.Items[1].PerformClick());
            App.Select(1, 0);
            // 乙 was copied and is pasted at offset 1, the end of the text, which gives 乙乙.
            App.Ui(() => menu.Items[2].PerformClick());
            Assert.Equal("乙乙", App.Text);
        }

        [Fact]
        public void OpenShowsGbkAndUtf8TextsWithThePathInTheTitle()
        {
            App.SetText("");
            foreach (Encoding encoding in new[] { Encoding.GetEncoding("GB18030"), new UTF8Encoding(false) })
            {
                // The file uses CRLF line breaks. The editor shows them as \n because RichTextBox
                // keeps line breaks as \n.
                string path = TempFile("中文文本，编码测试。\r\n第二行", encoding);
                Open(path);
                App.WaitFor(() => form.richTextBox.Text.StartsWith("中文"), "the file's text");
                Assert.Equal("中文文本，编码测试。\n第二行", App.Text);
                // After an open the title starts with the full path followed by " - 排版助手".
                Assert.StartsWith(path + " - 排版助手", App.Ui(() => form.Text));
            }
        }

        [Fact]
        public void AnEditMarksTheTitleAndSaveClearsTheMark()
        {
            string path = OpenOriginal();
            // Inserting 改 at offset 2, the end of 原文, changes the text to 原文改. The title then
            // shows " * " after the path.
            App.Ui(() => { form.richTextBox.Select(2, 0); form.richTextBox.SelectedText = "改"; });
            Assert.StartsWith(path + " * - ", App.Ui(() => form.Text));
            // Save writes back to the opened path with no dialog, and it clears both the mark and
            // Files.IsModified.
            App.Ui(() => form.SaveToolStripMenuItem.PerformClick());
            Assert.StartsWith(path + " - ", App.Ui(() => form.Text));
            Assert.False(Files.IsModified);
            Assert.Equal("原文改", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void SaveAsProposesTheFirstSentence()
        {
            App.SetText("第一句话。第二句话");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            App.Post(() => form.SaveAsToolStripMenuItem.PerformClick());
            // AnswerFileDialog returns the file name the dialog proposed: the text before the
            // first 。 plus .txt.
            Assert.Equal("第一句话.txt", App.AnswerFileDialog(path));
            App.WaitFor(() => form.Text.StartsWith(path + " - "), "the title");
            Assert.Equal("第一句话。第二句话", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void NewAndOpenOnAModifiedTextAskToSave()
        {
            string path = OpenOriginal();
            // The caret is at offset 0 after the open, so the edit gives 改原文.
            App.Ui(() => form.richTextBox.SelectedText = "改");

            App.Post(() => form.OpenToolStripMenuItem.PerformClick());
            // Cancelling the 提示 prompt stops the open: no file dialog appears and the edit stays.
            Assert.Equal("提示", App.Answer(DialogResult.Cancel));
            Assert.Equal("改原文", App.Text);

            App.Post(() => form.NewToolStripMenuItem.PerformClick());
            // Answering No throws the edit away without saving, so the file on disk still reads
            // 原文.
            Assert.Equal("提示", App.Answer(DialogResult.No));
            App.WaitFor(() => form.richTextBox.Text == "", "the new text");
            Assert.Equal("原文", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public void WordWrapTopmostAndSizeSurviveARestart()
        {
            App.SetText("");
            // The starting wrap state is recorded because it is a saved setting. The test checks
            // the flipped value, so it works from either state.
            bool wordWrap = App.Ui(() => form.richTextBox.WordWrap);
            App.Ui(() =>
            {
                form.WordWrapToolStripMenuItem.PerformClick();
                form.WindowTopMost.PerformClick();
                form.Size = new Size(1010, 640);
            });
            Assert.True(App.Ui(() => form.TopMost && form.WindowTopMostToolStripButton.Checked));

            MainForm restarted = App.Restart();
            Assert.Equal(!wordWrap, App.Ui(() => restarted.richTextBox.WordWrap && restarted.WordWrapToolStripMenuItem.Checked));
            // The scroll bars follow the new wrap state: Vertical when wrap is on, Both when it is
            // off.
            Assert.Equal(wordWrap ? RichTextBoxScrollBars.Both : RichTextBoxScrollBars.Vertical, restarted.richTextBox.ScrollBars);
            Assert.True(App.Ui(() => restarted.TopMost && restarted.WindowTopMost.Checked && restarted.WindowTopMostToolStripButton.Checked));
            Assert.Equal(new Size(1010, 640), App.Ui(() => restarted.Size));

            // Both settings are toggled back so that later tests start from the same state.
            App.Ui(() => { restarted.WordWrapToolStripMenuItem.PerformClick(); restarted.WindowTopMostToolStripButton.PerformClick(); });
            Assert.False(App.Ui(() => restarted.TopMost || restarted.WindowTopMost.Checked));
        }

        [Fact]
        public void HideTellsHowToComeBackAndHotkey100ShowsTheWindow()
        {
            // The click is posted because hiding shows a 提示 message that must be answered.
            App.Post(() => form.HideToolStripMenuItem.PerformClick());
            Assert.Equal("提示", App.Answer(DialogResult.OK));
            Assert.False(App.Ui(() => App.Form.Visible));
            // Sending message 0x0312 with 100 to the app must make the hidden window visible
            // again.
            App.Ui(() => App.Send(0x0312, 100));
            Assert.True(App.Ui(() => App.Form.Visible));
        }
    }
}
