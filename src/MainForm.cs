/*
 * The main window's code-behind passes menu, toolbar, hotkey, timer and panel events to static
 * services (Action, Kernel, Config, TextFinder, ClipboardManager) and keeps almost no state of its
 * own. The constructor builds the controls, attaches the editor's context menu, lets Kernel.Init
 * apply the settings, then snapshots the clipboard and starts a 500 ms poll. On each tick a
 * changed clipboard text is reported to Action, may be added to the clipboard history, and may be
 * loaded and formatted. Settings items carry their key in Tag and write their checked state back
 * through Config.SetStatus.
 */
using System;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.Services.TextProcessor;
using TypePal.UI;
using TypePal.UI.Widgets;
using TypePal.Utils;
using Action = TypePal.Services.Action;

namespace TypePal {
    /// <summary>
    /// The main window. Kernel.Init sets it up from the settings; the commands live in Action.
    /// </summary>
    internal partial class MainForm : Form {
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Last clipboard text the poll has seen. It is compared by value, so copying the same text
        /// twice counts as one change.
        /// </summary>
        private string lastClipboardText;

        public MainForm() {
            InitializeComponent();
            RichTextBoxContextMenuManager.Init(richTextBox);
            Kernel.Init(this);
            // Seeding this before the timer starts keeps text already on the clipboard at launch
            // from being handled as a new copy on the first tick, which could otherwise
            // auto-format it.
            lastClipboardText = Clipboard.GetText();
            clipboardTimer.Start();
        }

        /// <summary>
        /// Lays the window out again, as after a resize.
        /// </summary>
        internal void DoResize(EventArgs e) {
            OnResize(e);
        }

        /// <summary>
        /// The hotkeys that Kernel.InitUI registers: 100 is Alt+H, 101 Alt+Q.
        /// </summary>
        protected override void WndProc(ref Message m) {
            // WParam carries the id given at registration. The message still reaches base.WndProc
            // afterwards.
            if (m.Msg == WM_HOTKEY && m.WParam.ToInt32() == 100) {
                Action.ToggleMainForm();
            } else if (m.Msg == WM_HOTKEY && m.WParam.ToInt32() == 101) {
                Action.Format();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// A checkable item of the settings menu; its Tag names the setting.
        /// </summary>
        private ToolStripMenuItem SettingItem(string key, string text) {
            // With CheckOnClick, Checked is toggled before Click is raised, so
            // SettingToolStripMenuItem_Click reads the new state.
            var item = new ToolStripMenuItem(text) { CheckOnClick = true, Tag = key };
            item.Click += new EventHandler(this.SettingToolStripMenuItem_Click);
            return item;
        }

        private void SettingToolStripMenuItem_Click(object sender, EventArgs e) {
            var item = (ToolStripMenuItem)sender;
            // The Tag is the key passed to SettingItem, for example "MergeLineBreaks". The value
            // stored is the item's state after the click.
            Config.SetStatus((string)item.Tag, item.Checked);
        }

        private void FormatToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.Format();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            Kernel.Destructor(e);
        }

        private void NewToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.CreateFile();
        }

        private void OpenToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.OpenFile();
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.SaveFile();
        }

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.SaveAs();
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.AppExit();
        }

        private void UndoToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.Undo();
        }

        private void RedoToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.Redo();
        }

        private void CutToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.CutText();
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.CopyText();
        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.Paste();
        }

        private void CutAllToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.CutAllText();
        }

        private void CopyAllToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.CopyAllText();
        }

        private void ClearToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.Clear();
        }

        private void ClearAndPasteToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.ClearAndPaste();
        }

        private void RichTextBox_SelectionChanged(object sender, EventArgs e) {
            Action.CheckSelection();
        }

        private void WordWrapToolStripMenuItem_Click(object sender, EventArgs e) {
            richTextBox.WordWrap = !richTextBox.WordWrap;
            // Horizontal scrolling is only needed when long lines do not wrap.
            richTextBox.ScrollBars = richTextBox.WordWrap ? RichTextBoxScrollBars.Vertical : RichTextBoxScrollBars.Both;
            // The check mark is set from the box's actual state, not toggled, so the menu and the
            // editor cannot drift apart.
            WordWrapToolStripMenuItem.Checked = richTextBox.WordWrap;
            Config.SetStatus("wordWrap", richTextBox.WordWrap);
        }

        private void WindowTopMost_Click(object sender, EventArgs e) {
            Action.ToggleWindowTopmost();
        }

        private void HideToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.ToggleMainForm();
        }

        /// <summary>
        /// Watches the clipboard's text by polling: Windows' clipboard messages do not reach Mono.
        /// </summary>
        private void ClipboardTimer_Tick(object sender, EventArgs e) {
            string text;
            try {
                text = Clipboard.GetText();
            } catch (Exception) {
                // The clipboard can be busy (Windows) or hold data Mono cannot read; the next tick
                // tries again.
                return;
            }
            // An unchanged text returns here, so each new clipboard text is handled on exactly one
            // tick.
            if (text == lastClipboardText) {
                return;
            }
            lastClipboardText = text;
            // Runs on every change, whatever the settings say. The history and auto-format steps
            // below each depend on their own setting.
            Action.CheckClipboard();
            if (Config.GetStatus("clipboardMonitor")) {
                ClipboardManager.GetNewItem(text);
            }
            // The editor's own text, copied by 复制全部 or after a format, is not formatted again.
            if (Config.GetStatus("AutoFormatOnCopy") && text != "" && text.Replace("\r\n", "\n") != richTextBox.Text.Replace("\r\n", "\n")) {
                // The editor's contents are replaced before formatting. If the format then copies
                // its result, the next tick finds that text equal to the editor's and stops.
                Kernel.SetText(text);
                Action.Format();
            }
        }

        private void ToFullToolStripMenuItem_Click(object sender, EventArgs e) {
            // The conversion type is read from settings on each click. ToHalf uses the same key,
            // so both directions cover the same character set.
            Action.TransformText(text => HalfFullCharTrans.ToFull(text, Config.GetInt("HalfFullCharTransType")));
        }

        private void ToHalfToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.TransformText(text => HalfFullCharTrans.ToHalf(text, Config.GetInt("HalfFullCharTransType")));
        }

        private void RemoveDuplicatesToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.TransformText(RemoveDuplicates.Do);
        }

        private void RemoveHtmlTagsToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.TransformText(Utils.String.RemoveHtmlTags);
        }

        private void RemoveUBBTagsToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.TransformText(Utils.String.RemoveUBBTags);
        }

        private void RandomStringToolStripMenuItem_Click(object sender, EventArgs e) {
            // Inserts 16 characters at the caret and replaces any selection. This edits the box
            // directly instead of going through Action.TransformText. The character set comes from
            // the "GenerateRandomStringType" setting.
            richTextBox.SelectedText = Utils.String.GenerateRandomString(16, Config.GetInt("GenerateRandomStringType"));
        }

        private void StatisticsToolStripMenuItem_Click(object sender, EventArgs e) {
            // Any "\r\n" is collapsed to "\n" first, so each line break counts once in the
            // statistics.
            MessageBox.Show(TextStatistics.Info(richTextBox.Text.Replace("\r\n", "\n")), "字数统计", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CheckUpdateToolStripMenuItem_Click(object sender, EventArgs e) {
            // Only one update window exists at a time. If one is already open, it is brought
            // forward instead of a second being created.
            if (VersionChecker.IsCheckFormOpen) {
                VersionChecker.upgradeForm.Activate();
                return;
            }
            // Shown owned by this form, so it stays above the main window.
            new UpgradeForm().Show(this);
        }

        private void FindToolStripMenuItem_Click(object sender, EventArgs e) {
            TextFinder.Toggle();
        }

        private void FindNextButton_Click(object sender, EventArgs e) {
            // The search text is read from the box at click time. Case sensitivity comes from
            // TextFinder.Options, which FinderCaseSensitive_CheckedChanged sets.
            TextFinder.Find(finderBox.Text);
        }

        private void ReplaceAllButton_Click(object sender, EventArgs e) {
            TextFinder.ReplaceAll(finderBox.Text, replaceBox.Text);
        }

        private void FinderCaseSensitive_CheckedChanged(object sender, EventArgs e) {
            // Applied to the finder at once and also stored under "caseSensitive", so it survives
            // a restart.
            TextFinder.Options["caseSensitive"] = FinderCaseSensitive.Checked;
            Config.SetStatus("caseSensitive", FinderCaseSensitive.Checked);
        }

        private void ClipboardManagerToolStripMenuItem_Click(object sender, EventArgs e) {
            ClipboardManager.Toggle();
        }

        private void CManagerTextBox_TextChanged(object sender, EventArgs e) {
            ClipboardManager.Search(CManagerTextBox.Text);
        }

        private void CManagerListView_Click(object sender, EventArgs e) {
            ClipboardManager.ListViewItemClick();
        }

        private void CManagerListView_DoubleClick(object sender, EventArgs e) {
            ClipboardManager.CopySelectedItemToClipboardAndRichTextBox();
        }

        private void CManagerListView_KeyDown(object sender, KeyEventArgs e) {
            // Enter copies the selected item just as a double-click does; other keys are ignored.
            if (e.KeyCode == Keys.Enter) {
                ClipboardManager.CopySelectedItemToClipboardAndRichTextBox();
            }
        }

        private void CManagerListView_Resize(object sender, EventArgs e) {
            ClipboardManager.ListViewResize();
        }
    }
}
