using System;
using System.Drawing;
using System.Windows.Forms;

namespace TypePal {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;
        internal MenuStrip menuStrip;
        internal ToolStripMenuItem FileToolStripMenuItem;
        internal ToolStripMenuItem NewToolStripMenuItem;
        internal ToolStripMenuItem OpenToolStripMenuItem;
        internal ToolStripMenuItem SaveToolStripMenuItem;
        internal ToolStripMenuItem SaveAsToolStripMenuItem;
        internal ToolStripMenuItem ExitToolStripMenuItem;
        internal ToolStripMenuItem EditToolStripMenuItem;
        internal ToolStripMenuItem UndoToolStripMenuItem;
        internal ToolStripMenuItem RedoToolStripMenuItem;
        internal ToolStripMenuItem CutToolStripMenuItem;
        internal ToolStripMenuItem CopyToolStripMenuItem;
        internal ToolStripMenuItem PasteToolStripMenuItem;
        internal ToolStripMenuItem CutAllToolStripMenuItem;
        internal ToolStripMenuItem CopyAllToolStripMenuItem;
        internal ToolStripMenuItem ClearToolStripMenuItem;
        internal ToolStripMenuItem ClearAndPasteToolStripMenuItem;
        internal ToolStripMenuItem FindToolStripMenuItem;
        internal ToolStripMenuItem FormatToolStripMenuItem;
        internal ToolStripMenuItem ToolsToolStripMenuItem;
        internal ToolStripMenuItem ToFullToolStripMenuItem;
        internal ToolStripMenuItem ToHalfToolStripMenuItem;
        internal ToolStripMenuItem RemoveDuplicatesToolStripMenuItem;
        internal ToolStripMenuItem RemoveHtmlTagsToolStripMenuItem;
        internal ToolStripMenuItem RemoveUBBTagsToolStripMenuItem;
        internal ToolStripMenuItem RandomStringToolStripMenuItem;
        internal ToolStripMenuItem StatisticsToolStripMenuItem;
        internal ToolStripMenuItem SettingsToolStripMenuItem;
        internal ToolStripMenuItem WindowToolStripMenuItem;
        internal ToolStripMenuItem WordWrapToolStripMenuItem;
        internal ToolStripMenuItem WindowTopMost;
        internal ToolStripMenuItem HideToolStripMenuItem;
        internal ToolStripMenuItem ClipboardManagerToolStripMenuItem;
        internal ToolStripMenuItem HelpToolStripMenuItem;
        internal ToolStripMenuItem CheckUpdateToolStripMenuItem;
        internal ToolStrip toolStrip;
        internal ToolStripButton FormatToolStripButton;
        internal ToolStripButton UndoToolStripButton;
        internal ToolStripButton RedoToolStripButton;
        internal ToolStripButton CutToolStripButton;
        internal ToolStripButton CopyTextToolStripButton;
        internal ToolStripButton PasteToolStripButton;
        internal ToolStripButton WindowTopMostToolStripButton;
        internal SplitContainer splitContainer;
        internal RichTextBox richTextBox;
        internal System.Windows.Forms.Panel FinderPanel;
        internal Label FinderLabel;
        internal TextBox finderBox;
        internal Label ReplaceLabel;
        internal TextBox replaceBox;
        internal Button FindNextButton;
        internal Button ReplaceAllButton;
        internal CheckBox FinderCaseSensitive;
        internal System.Windows.Forms.Panel CManagerPanel;
        internal TextBox CManagerTextBox;
        internal ListView CManagerListView;
        internal System.Windows.Forms.Panel CManagerPanelPreview;
        internal TextBox CManagerTextBoxPreview;
        internal StatusStrip statusStrip;
        internal ToolStripStatusLabel statusLabel;
        internal Timer clipboardTimer;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.FileToolStripMenuItem = new ToolStripMenuItem();
            this.NewToolStripMenuItem = new ToolStripMenuItem();
            this.OpenToolStripMenuItem = new ToolStripMenuItem();
            this.SaveToolStripMenuItem = new ToolStripMenuItem();
            this.SaveAsToolStripMenuItem = new ToolStripMenuItem();
            this.ExitToolStripMenuItem = new ToolStripMenuItem();
            this.EditToolStripMenuItem = new ToolStripMenuItem();
            this.UndoToolStripMenuItem = new ToolStripMenuItem();
            this.RedoToolStripMenuItem = new ToolStripMenuItem();
            this.CutToolStripMenuItem = new ToolStripMenuItem();
            this.CopyToolStripMenuItem = new ToolStripMenuItem();
            this.PasteToolStripMenuItem = new ToolStripMenuItem();
            this.CutAllToolStripMenuItem = new ToolStripMenuItem();
            this.CopyAllToolStripMenuItem = new ToolStripMenuItem();
            this.ClearToolStripMenuItem = new ToolStripMenuItem();
            this.ClearAndPasteToolStripMenuItem = new ToolStripMenuItem();
            this.FindToolStripMenuItem = new ToolStripMenuItem();
            this.FormatToolStripMenuItem = new ToolStripMenuItem();
            this.ToolsToolStripMenuItem = new ToolStripMenuItem();
            this.ToFullToolStripMenuItem = new ToolStripMenuItem();
            this.ToHalfToolStripMenuItem = new ToolStripMenuItem();
            this.RemoveDuplicatesToolStripMenuItem = new ToolStripMenuItem();
            this.RemoveHtmlTagsToolStripMenuItem = new ToolStripMenuItem();
            this.RemoveUBBTagsToolStripMenuItem = new ToolStripMenuItem();
            this.RandomStringToolStripMenuItem = new ToolStripMenuItem();
            this.StatisticsToolStripMenuItem = new ToolStripMenuItem();
            this.SettingsToolStripMenuItem = new ToolStripMenuItem();
            this.WindowToolStripMenuItem = new ToolStripMenuItem();
            this.WordWrapToolStripMenuItem = new ToolStripMenuItem();
            this.WindowTopMost = new ToolStripMenuItem();
            this.HideToolStripMenuItem = new ToolStripMenuItem();
            this.ClipboardManagerToolStripMenuItem = new ToolStripMenuItem();
            this.HelpToolStripMenuItem = new ToolStripMenuItem();
            this.CheckUpdateToolStripMenuItem = new ToolStripMenuItem();
            this.toolStrip = new ToolStrip();
            this.FormatToolStripButton = new ToolStripButton();
            this.UndoToolStripButton = new ToolStripButton();
            this.RedoToolStripButton = new ToolStripButton();
            this.CutToolStripButton = new ToolStripButton();
            this.CopyTextToolStripButton = new ToolStripButton();
            this.PasteToolStripButton = new ToolStripButton();
            this.WindowTopMostToolStripButton = new ToolStripButton();
            this.splitContainer = new SplitContainer();
            this.richTextBox = new RichTextBox();
            this.FinderPanel = new System.Windows.Forms.Panel();
            this.FinderLabel = new Label();
            this.finderBox = new TextBox();
            this.ReplaceLabel = new Label();
            this.replaceBox = new TextBox();
            this.FindNextButton = new Button();
            this.ReplaceAllButton = new Button();
            this.FinderCaseSensitive = new CheckBox();
            this.CManagerPanel = new System.Windows.Forms.Panel();
            this.CManagerTextBox = new TextBox();
            this.CManagerListView = new ListView();
            this.CManagerPanelPreview = new System.Windows.Forms.Panel();
            this.CManagerTextBoxPreview = new TextBox();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.clipboardTimer = new Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
                this.FileToolStripMenuItem,
                this.EditToolStripMenuItem,
                this.ToolsToolStripMenuItem,
                this.SettingsToolStripMenuItem,
                this.WindowToolStripMenuItem,
                this.HelpToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.NewToolStripMenuItem,
                this.OpenToolStripMenuItem,
                this.SaveToolStripMenuItem,
                this.SaveAsToolStripMenuItem,
                new ToolStripSeparator(),
                this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Text = "文件(&F)";
            this.NewToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            this.NewToolStripMenuItem.Text = "新建(&N)";
            this.NewToolStripMenuItem.Click += new EventHandler(this.NewToolStripMenuItem_Click);
            this.OpenToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.OpenToolStripMenuItem.Text = "打开(&O)...";
            this.OpenToolStripMenuItem.Click += new EventHandler(this.OpenToolStripMenuItem_Click);
            this.SaveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            this.SaveToolStripMenuItem.Text = "保存(&S)";
            this.SaveToolStripMenuItem.Click += new EventHandler(this.SaveToolStripMenuItem_Click);
            this.SaveAsToolStripMenuItem.Text = "另存为(&A)...";
            this.SaveAsToolStripMenuItem.Click += new EventHandler(this.SaveAsToolStripMenuItem_Click);
            this.ExitToolStripMenuItem.Text = "退出(&X)";
            this.ExitToolStripMenuItem.Click += new EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.FormatToolStripMenuItem,
                new ToolStripSeparator(),
                this.UndoToolStripMenuItem,
                this.RedoToolStripMenuItem,
                new ToolStripSeparator(),
                this.CutToolStripMenuItem,
                this.CopyToolStripMenuItem,
                this.PasteToolStripMenuItem,
                new ToolStripSeparator(),
                this.CutAllToolStripMenuItem,
                this.CopyAllToolStripMenuItem,
                this.ClearToolStripMenuItem,
                this.ClearAndPasteToolStripMenuItem,
                new ToolStripSeparator(),
                this.FindToolStripMenuItem});
            this.EditToolStripMenuItem.Text = "编辑(&E)";
            this.FormatToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Q";
            this.FormatToolStripMenuItem.Text = "一键排版(&Q)";
            this.FormatToolStripMenuItem.Click += new EventHandler(this.FormatToolStripMenuItem_Click);
            this.UndoToolStripMenuItem.Enabled = false;
            this.UndoToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Z;
            this.UndoToolStripMenuItem.Text = "撤销(&U)";
            this.UndoToolStripMenuItem.Click += new EventHandler(this.UndoToolStripMenuItem_Click);
            this.RedoToolStripMenuItem.Enabled = false;
            this.RedoToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Y;
            this.RedoToolStripMenuItem.Text = "重做(&R)";
            this.RedoToolStripMenuItem.Click += new EventHandler(this.RedoToolStripMenuItem_Click);
            this.CutToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.X;
            this.CutToolStripMenuItem.Text = "剪切(&T)";
            this.CutToolStripMenuItem.Click += new EventHandler(this.CutToolStripMenuItem_Click);
            this.CopyToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.CopyToolStripMenuItem.Text = "复制(&C)";
            this.CopyToolStripMenuItem.Click += new EventHandler(this.CopyToolStripMenuItem_Click);
            this.PasteToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            this.PasteToolStripMenuItem.Text = "粘贴(&P)";
            this.PasteToolStripMenuItem.Click += new EventHandler(this.PasteToolStripMenuItem_Click);
            this.CutAllToolStripMenuItem.Text = "剪切全部";
            this.CutAllToolStripMenuItem.Click += new EventHandler(this.CutAllToolStripMenuItem_Click);
            this.CopyAllToolStripMenuItem.Text = "复制全部";
            this.CopyAllToolStripMenuItem.Click += new EventHandler(this.CopyAllToolStripMenuItem_Click);
            this.ClearToolStripMenuItem.Text = "清空";
            this.ClearToolStripMenuItem.Click += new EventHandler(this.ClearToolStripMenuItem_Click);
            this.ClearAndPasteToolStripMenuItem.Text = "清空并粘贴";
            this.ClearAndPasteToolStripMenuItem.Click += new EventHandler(this.ClearAndPasteToolStripMenuItem_Click);
            this.FindToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.FindToolStripMenuItem.Text = "查找/替换(&F)";
            this.FindToolStripMenuItem.Click += new EventHandler(this.FindToolStripMenuItem_Click);
            // 
            // ToolsToolStripMenuItem
            // 
            this.ToolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.ToFullToolStripMenuItem,
                this.ToHalfToolStripMenuItem,
                this.RemoveDuplicatesToolStripMenuItem,
                this.RemoveHtmlTagsToolStripMenuItem,
                this.RemoveUBBTagsToolStripMenuItem,
                new ToolStripSeparator(),
                this.RandomStringToolStripMenuItem,
                this.StatisticsToolStripMenuItem});
            this.ToolsToolStripMenuItem.Text = "工具(&T)";
            this.ToFullToolStripMenuItem.Text = "转为全角";
            this.ToFullToolStripMenuItem.Click += new EventHandler(this.ToFullToolStripMenuItem_Click);
            this.ToHalfToolStripMenuItem.Text = "转为半角";
            this.ToHalfToolStripMenuItem.Click += new EventHandler(this.ToHalfToolStripMenuItem_Click);
            this.RemoveDuplicatesToolStripMenuItem.Text = "删除重复行";
            this.RemoveDuplicatesToolStripMenuItem.Click += new EventHandler(this.RemoveDuplicatesToolStripMenuItem_Click);
            this.RemoveHtmlTagsToolStripMenuItem.Text = "去除 HTML 标签";
            this.RemoveHtmlTagsToolStripMenuItem.Click += new EventHandler(this.RemoveHtmlTagsToolStripMenuItem_Click);
            this.RemoveUBBTagsToolStripMenuItem.Text = "去除 UBB 标签";
            this.RemoveUBBTagsToolStripMenuItem.Click += new EventHandler(this.RemoveUBBTagsToolStripMenuItem_Click);
            this.RandomStringToolStripMenuItem.Text = "插入随机字符串";
            this.RandomStringToolStripMenuItem.Click += new EventHandler(this.RandomStringToolStripMenuItem_Click);
            this.StatisticsToolStripMenuItem.Text = "字数统计";
            this.StatisticsToolStripMenuItem.Click += new EventHandler(this.StatisticsToolStripMenuItem_Click);
            // 
            // SettingsToolStripMenuItem
            // 
            this.SettingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.SettingItem("clearAndPasteBeforeAction", "排版前清空并粘贴"),
                new ToolStripSeparator(),
                this.SettingItem("clearStartEndNoise", "去除行首尾半角字符"),
                this.SettingItem("removeWordCountLineBreaks", "合并段中断行"),
                this.SettingItem("trimParagraphSpaces", "去除段前空格"),
                this.SettingItem("switchParaIndent", "段首缩进"),
                this.SettingItem("MergeLineBreaks", "合并换行"),
                this.SettingItem("addSpacesInEmptyLines", "空行插入空格"),
                this.SettingItem("PunctuatorFix", "标点修正"),
                this.SettingItem("QuotesFix", "引号修正"),
                this.SettingItem("fixTildeToDash", "波浪号改为破折号"),
                this.SettingItem("HalfFullCharTrans", "半全角转换"),
                this.SettingItem("HalfFullCharTrans_ToFull", "转换为全角"),
                this.SettingItem("articleSignature", "添加文章前后缀"),
                new ToolStripSeparator(),
                this.SettingItem("copyAllTextAfterAction", "排版后复制全部"),
                this.SettingItem("cutAllTextAfterAction", "排版后剪切全部"),
                this.SettingItem("minimizeAfterAction", "排版后最小化"),
                new ToolStripSeparator(),
                this.SettingItem("clipboardMonitor", "监控剪贴板"),
                this.SettingItem("AutoFormatOnCopy", "复制时自动排版")});
            this.SettingsToolStripMenuItem.Text = "设置(&S)";
            // 
            // WindowToolStripMenuItem
            // 
            this.WindowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.WordWrapToolStripMenuItem,
                this.WindowTopMost,
                this.HideToolStripMenuItem,
                new ToolStripSeparator(),
                this.ClipboardManagerToolStripMenuItem});
            this.WindowToolStripMenuItem.Text = "窗口(&W)";
            this.WordWrapToolStripMenuItem.Text = "自动换行(&W)";
            this.WordWrapToolStripMenuItem.Click += new EventHandler(this.WordWrapToolStripMenuItem_Click);
            this.WindowTopMost.Tag = "WindowTopmost";
            this.WindowTopMost.Text = "窗口置顶(&T)";
            this.WindowTopMost.Click += new EventHandler(this.WindowTopMost_Click);
            this.HideToolStripMenuItem.ShortcutKeyDisplayString = "Alt+H";
            this.HideToolStripMenuItem.Text = "隐藏窗口(&H)";
            this.HideToolStripMenuItem.Click += new EventHandler(this.HideToolStripMenuItem_Click);
            this.ClipboardManagerToolStripMenuItem.Text = "剪贴板管理器(&B)";
            this.ClipboardManagerToolStripMenuItem.Click += new EventHandler(this.ClipboardManagerToolStripMenuItem_Click);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.CheckUpdateToolStripMenuItem });
            this.HelpToolStripMenuItem.Text = "帮助(&H)";
            this.CheckUpdateToolStripMenuItem.Text = "检查更新(&U)...";
            this.CheckUpdateToolStripMenuItem.Click += new EventHandler(this.CheckUpdateToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.FormatToolStripButton,
                new ToolStripSeparator(),
                this.UndoToolStripButton,
                this.RedoToolStripButton,
                new ToolStripSeparator(),
                this.CutToolStripButton,
                this.CopyTextToolStripButton,
                this.PasteToolStripButton,
                new ToolStripSeparator(),
                this.WindowTopMostToolStripButton});
            this.toolStrip.Name = "toolStrip";
            this.FormatToolStripButton.Text = "一键排版";
            this.FormatToolStripButton.Click += new EventHandler(this.FormatToolStripMenuItem_Click);
            this.UndoToolStripButton.Enabled = false;
            this.UndoToolStripButton.Text = "撤销";
            this.UndoToolStripButton.Click += new EventHandler(this.UndoToolStripMenuItem_Click);
            this.RedoToolStripButton.Enabled = false;
            this.RedoToolStripButton.Text = "重做";
            this.RedoToolStripButton.Click += new EventHandler(this.RedoToolStripMenuItem_Click);
            this.CutToolStripButton.Text = "剪切";
            this.CutToolStripButton.Click += new EventHandler(this.CutToolStripMenuItem_Click);
            this.CopyTextToolStripButton.Text = "复制";
            this.CopyTextToolStripButton.Click += new EventHandler(this.CopyToolStripMenuItem_Click);
            this.PasteToolStripButton.Text = "粘贴";
            this.PasteToolStripButton.Click += new EventHandler(this.PasteToolStripMenuItem_Click);
            this.WindowTopMostToolStripButton.Text = "置顶";
            this.WindowTopMostToolStripButton.Click += new EventHandler(this.WindowTopMost_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Panel1.Controls.Add(this.richTextBox);
            this.splitContainer.Panel2.Controls.Add(this.CManagerPanel);
            this.splitContainer.Panel2.Controls.Add(this.FinderPanel);
            this.splitContainer.Size = new Size(984, 510);
            this.splitContainer.SplitterDistance = 680;
            this.splitContainer.Name = "splitContainer";
            // 
            // richTextBox
            // 
            this.richTextBox.BorderStyle = BorderStyle.None;
            this.richTextBox.Dock = DockStyle.Fill;
            this.richTextBox.Font = Services.Config.textFont;
            this.richTextBox.HideSelection = false;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.SelectionChanged += new EventHandler(this.RichTextBox_SelectionChanged);
            // 
            // FinderPanel
            // 
            this.FinderPanel.Controls.Add(this.FinderLabel);
            this.FinderPanel.Controls.Add(this.finderBox);
            this.FinderPanel.Controls.Add(this.ReplaceLabel);
            this.FinderPanel.Controls.Add(this.replaceBox);
            this.FinderPanel.Controls.Add(this.FinderCaseSensitive);
            this.FinderPanel.Controls.Add(this.FindNextButton);
            this.FinderPanel.Controls.Add(this.ReplaceAllButton);
            this.FinderPanel.Dock = DockStyle.Fill;
            this.FinderLabel.AutoSize = true;
            this.FinderLabel.Location = new Point(8, 10);
            this.FinderLabel.Text = "查找内容：";
            this.finderBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.finderBox.Location = new Point(8, 30);
            this.finderBox.Name = "finderBox";
            this.finderBox.Size = new Size(280, 23);
            this.ReplaceLabel.AutoSize = true;
            this.ReplaceLabel.Location = new Point(8, 62);
            this.ReplaceLabel.Text = "替换为：";
            this.replaceBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.replaceBox.Location = new Point(8, 82);
            this.replaceBox.Name = "replaceBox";
            this.replaceBox.Size = new Size(280, 23);
            this.FinderCaseSensitive.AutoSize = true;
            this.FinderCaseSensitive.Location = new Point(8, 114);
            this.FinderCaseSensitive.Text = "区分大小写";
            this.FinderCaseSensitive.CheckedChanged += new EventHandler(this.FinderCaseSensitive_CheckedChanged);
            this.FindNextButton.Location = new Point(8, 144);
            this.FindNextButton.Size = new Size(100, 26);
            this.FindNextButton.Text = "查找下一个";
            this.FindNextButton.Click += new EventHandler(this.FindNextButton_Click);
            this.ReplaceAllButton.Location = new Point(116, 144);
            this.ReplaceAllButton.Size = new Size(100, 26);
            this.ReplaceAllButton.Text = "全部替换";
            this.ReplaceAllButton.Click += new EventHandler(this.ReplaceAllButton_Click);
            // 
            // CManagerPanel
            // 
            this.CManagerPanel.Controls.Add(this.CManagerListView);
            this.CManagerPanel.Controls.Add(this.CManagerPanelPreview);
            this.CManagerPanel.Controls.Add(this.CManagerTextBox);
            this.CManagerPanel.Dock = DockStyle.Fill;
            this.CManagerPanel.Visible = false;
            this.CManagerTextBox.Dock = DockStyle.Top;
            this.CManagerTextBox.Name = "CManagerTextBox";
            this.CManagerTextBox.TextChanged += new EventHandler(this.CManagerTextBox_TextChanged);
            this.CManagerListView.Columns.Add("剪贴板历史", 280);
            this.CManagerListView.Dock = DockStyle.Fill;
            this.CManagerListView.FullRowSelect = true;
            this.CManagerListView.HeaderStyle = ColumnHeaderStyle.None;
            this.CManagerListView.MultiSelect = false;
            this.CManagerListView.Name = "CManagerListView";
            this.CManagerListView.View = View.Details;
            this.CManagerListView.Click += new EventHandler(this.CManagerListView_Click);
            this.CManagerListView.DoubleClick += new EventHandler(this.CManagerListView_DoubleClick);
            this.CManagerListView.KeyDown += new KeyEventHandler(this.CManagerListView_KeyDown);
            this.CManagerListView.Resize += new EventHandler(this.CManagerListView_Resize);
            this.CManagerPanelPreview.Controls.Add(this.CManagerTextBoxPreview);
            this.CManagerPanelPreview.Dock = DockStyle.Bottom;
            this.CManagerPanelPreview.Height = 150;
            this.CManagerPanelPreview.Visible = false;
            this.CManagerTextBoxPreview.Dock = DockStyle.Fill;
            this.CManagerTextBoxPreview.Multiline = true;
            this.CManagerTextBoxPreview.ReadOnly = true;
            this.CManagerTextBoxPreview.ScrollBars = ScrollBars.Vertical;
            this.CManagerTextBoxPreview.Visible = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabel });
            this.statusStrip.Name = "statusStrip";
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Text = "就绪";
            // 
            // clipboardTimer
            // 
            this.clipboardTimer.Interval = 500;
            this.clipboardTimer.Tick += new EventHandler(this.ClipboardTimer_Tick);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(984, 581);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
