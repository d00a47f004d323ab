/*
 * Static command handlers act on Kernel.mainForm and its richTextBox, so Kernel.Init must have run
 * before any of them is called. CheckClipboard and CheckSelection keep the toolbar buttons and the
 * context-menu items enabled or disabled to match the clipboard and the current selection. The
 * clipboard commands re-run CheckClipboard after they finish. The file commands run inside
 * CException.Handle, and Open and New replace the text only when Files.CheckSave returns true.
 * Format sends the text to a background worker while the editor is locked. CheckFileModified
 * compares the text with Files.OriginalContent to set the title's star and Files.IsModified.
 */
using System;
using System.Windows.Forms;
using TypePal.UI.Widgets;
using TypePal.Utils;
using TypePal.Services.View;

namespace TypePal.Services {
    internal class Action {
        internal static void CheckClipboard() {
            // The paste button and the paste menu item both follow the clipboard. The menu item is
            // touched only when it exists.
            Kernel.mainForm.PasteToolStripButton.Enabled = ClipboardHelper.IsClipboardDataAvailable();
            if (RichTextBoxContextMenuManager.PasteMenuItem != null)
            {
                RichTextBoxContextMenuManager.PasteMenuItem.Enabled = ClipboardHelper.IsClipboardDataAvailable();
            }
        }

        internal static void CheckSelection() {
            Kernel.mainForm.CopyTextToolStripButton.Enabled = Kernel.mainForm.richTextBox.SelectionLength > 0;
            // Cut mirrors Copy, so both are enabled exactly when the selection is non-empty.
            Kernel.mainForm.CutToolStripButton.Enabled = Kernel.mainForm.CopyTextToolStripButton.Enabled;

            if (RichTextBoxContextMenuManager.CutMenuItem != null)
            {
                // CutMenuItem being non-null is taken to mean the whole menu exists, so the Copy
                // and Delete items are set alongside it.
                RichTextBoxContextMenuManager.CutMenuItem.Enabled = Kernel.mainForm.richTextBox.SelectionLength > 0;
                RichTextBoxContextMenuManager.CopyMenuItem.Enabled = Kernel.mainForm.richTextBox.SelectionLength > 0;
                RichTextBoxContextMenuManager.DeleteMenuItem.Enabled = Kernel.mainForm.richTextBox.SelectionLength > 0;
            }
        }

        internal static void Paste() {
            ClipboardHelper.GetText(Kernel.mainForm.richTextBox);
            // Rechecks the clipboard so the paste controls reflect its state after the paste.
            CheckClipboard();
        }

        internal static void ClearAndPaste() {
            // The box is emptied first, so the pasted text replaces the whole content instead of
            // being inserted at the caret.
            Kernel.SetText(string.Empty);
            Paste();
        }

        internal static void Clear() {
            Kernel.SetText(string.Empty);
        }
        internal static void OpenFile() {
            CException.Handle(() => {
                // When CheckSave returns false the current text and title are kept. Exceptions
                // thrown here are passed to CException.Handle.
                if (Files.CheckSave()) {
                    Kernel.mainForm.richTextBox.Text = Files.Load();
                    Kernel.SetFormTitle(Files.Path);
                    View.StatusStrip.Show("就绪", "", false);
                    Kernel.mainForm.DoResize(EventArgs.Empty);
                }
            });
        }

        internal static void CreateFile() {
            CException.Handle(() => {
                if (Files.CheckSave()) {
                    // The document is closed before the text is cleared. An empty title shows only
                    // the app name.
                    Files.Close();
                    Kernel.mainForm.richTextBox.Text = "";
                    Kernel.SetFormTitle("");
                }
            });
        }

        internal static void SaveFile() {
            CException.Handle(() => {
                Files.Save(Kernel.mainForm.richTextBox.Text);
                // Recomputes the title star and IsModified against Files.OriginalContent.
                CheckFileModified();
            });
        }

        internal static void SaveAs() {
            CException.Handle(() => {
                Files.AsSave(Kernel.mainForm.richTextBox.Text);
                // The title takes the new path before CheckFileModified runs, so the star is added
                // to the new path.
                Kernel.SetFormTitle(Files.Path);
                CheckFileModified();
            });
        }

        internal static void AppExit() {
            Application.Exit();
        }

        internal static void ToggleWindowTopmost() {
            // Three things are kept in step: the toolbar button, the form's TopMost, and the menu
            // item. Kernel.Destructor later saves TopMost.
            if (Kernel.mainForm.WindowTopMostToolStripButton.CheckState == CheckState.Checked) {
                Kernel.mainForm.WindowTopMostToolStripButton.CheckState = CheckState.Unchecked;
                Kernel.mainForm.TopMost = false;
                Kernel.mainForm.WindowTopMost.Checked = false;
            } else {
                Kernel.mainForm.WindowTopMostToolStripButton.CheckState = CheckState.Checked;
                Kernel.mainForm.TopMost = true;
                Kernel.mainForm.WindowTopMost.Checked = true;
            }
        }

        internal static void CopyText() {
            if (Kernel.mainForm.richTextBox.SelectionLength > 0) {
                Kernel.mainForm.richTextBox.Copy();
            }
            CheckClipboard();
        }

        internal static void CopyAllText() {
            // The whole text stays selected after the copy.
            Kernel.mainForm.richTextBox.SelectAll();
            Kernel.mainForm.richTextBox.Copy();
            CheckClipboard();
        }

        internal static void CutText() {
            if (Kernel.mainForm.richTextBox.SelectionLength > 0) {
                Kernel.mainForm.richTextBox.Cut();
            }
            CheckClipboard();
        }

        internal static void CutAllText() {
            // Skips an empty box, so nothing is cut and the clipboard is left as it is.
            if (Kernel.mainForm.richTextBox.Text != string.Empty) {
                Kernel.mainForm.richTextBox.SelectAll();
                Kernel.mainForm.richTextBox.Cut();
            }
            CheckClipboard();
        }

        internal static void Undo() {
            UndoRedoManager.Undo();
        }

        internal static void Redo() {
            UndoRedoManager.Redo();
        }

        internal static void ToggleMainForm() {
            if (Kernel.mainForm.Visible) {
                Kernel.mainForm.Focus();
                // The message box appears after the window is hidden. Kernel registers Alt+H as
                // hotkey 100.
                Kernel.mainForm.Hide();
                _ = MessageBox.Show("已隐藏，请按下快捷键 Alt+H 来重新显示", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Kernel.mainForm.Show();
        }

        /// <summary>
        /// 一键排版: TextProcessor.Main runs on a worker while the editor is locked; its result
        /// replaces the text as one undo step.
        /// </summary>
        internal static void Format() {
            // Order: optional clear-and-paste, then a snapshot of the text, then the editor is
            // locked. On success the result is set as one undo step, the editor is unlocked, and
            // the post-actions run. If both copy and cut are on, the text is copied and then the
            // box is emptied.
            if (Config.GetStatus("clearAndPasteBeforeAction")) {
                ClearAndPaste();
            }
            // The worker only sees this local string, taken on the UI thread with "\r\n" turned
            // into "\n", never the control itself.
            string text = Kernel.textBox.Text.Replace("\r\n", "\n");
            Modules.MainForm.Common.ToggleEditor(false);
            View.StatusStrip.Show("排版中...", "", true);
            new BackgroundWorkerHelper((worker, e) => e.Result = TextProcessor.Main.Run(text), result => {
                Kernel.SetText((string)result);
                Modules.MainForm.Common.ToggleEditor(true);
                View.StatusStrip.Show("就绪");
                if (Config.GetStatus("copyAllTextAfterAction")) {
                    CopyAllText();
                }
                if (Config.GetStatus("cutAllTextAfterAction")) {
                    CutAllText();
                }
                if (Config.GetStatus("minimizeAfterAction")) {
                    Kernel.mainForm.WindowState = FormWindowState.Minimized;
                }
                NotifyPopup.Show("排版完成");
            }, null, error => {
                // On error the editor is unlocked and the status reset, and the text is left as it
                // was before formatting.
                Modules.MainForm.Common.ToggleEditor(true);
                View.StatusStrip.Show("就绪");
                MessageBox.Show(error.Message, "排版出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }).Start();
        }

        /// <summary>
        /// Converts the whole text, taken with line breaks as "\n", as one undo step.
        /// </summary>
        internal static void TransformText(Func<string, string> transform) {
            // For example, "a\r\nb" reaches the transform as "a\nb".
            Kernel.SetText(transform(Kernel.textBox.Text.Replace("\r\n", "\n")));
        }

        internal static void CheckFileModified() {
            // With no path (an unsaved new document) neither the title nor IsModified changes.
            if (Files.Path != null && Files.Path != "") {
                // For example, if the saved content is "abc" and the box holds "abcd", the title
                // becomes "path *" and IsModified becomes true.
                if (Kernel.mainForm.richTextBox.Text == Files.OriginalContent) {
                    Kernel.SetFormTitle(Files.Path);
                    Files.IsModified = false;
                } else {
                    Kernel.SetFormTitle(Files.Path + " *");
                    Files.IsModified = true;
                }
            }
        }
    }
}
