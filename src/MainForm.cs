using System;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.UI.Widgets;
using Action = TypePal.Services.Action;

namespace TypePal {
    /// <summary>
    /// The main window. Kernel.Init sets it up from the settings; the commands live in Action.
    /// </summary>
    internal partial class MainForm : Form {
        private const int WM_HOTKEY = 0x0312;

        public MainForm() {
            InitializeComponent();
            RichTextBoxContextMenuManager.Init(richTextBox);
            Kernel.Init(this);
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
            var item = new ToolStripMenuItem(text) { CheckOnClick = true, Tag = key };
            item.Click += new EventHandler(this.SettingToolStripMenuItem_Click);
            return item;
        }

        private void SettingToolStripMenuItem_Click(object sender, EventArgs e) {
            var item = (ToolStripMenuItem)sender;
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
            richTextBox.ScrollBars = richTextBox.WordWrap ? RichTextBoxScrollBars.Vertical : RichTextBoxScrollBars.Both;
            WordWrapToolStripMenuItem.Checked = richTextBox.WordWrap;
            Config.SetStatus("wordWrap", richTextBox.WordWrap);
        }

        private void WindowTopMost_Click(object sender, EventArgs e) {
            Action.ToggleWindowTopmost();
        }

        private void HideToolStripMenuItem_Click(object sender, EventArgs e) {
            Action.ToggleMainForm();
        }
    }
}
