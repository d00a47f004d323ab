using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TypePal.Modules.Common;
using TypePal.Services.View;
using TypePal.Test;
using TypePal.Utils;

namespace TypePal.Services {
    /// <summary>
    /// Global access to the main form and its text box. Init must run before Action or
    /// ClipboardManager use them.
    /// </summary>
    internal class Kernel {
        public static MainForm mainForm;
        public static RichTextBox textBox;
        public static BackgroundWorker bgw;

        internal static void Init(MainForm form) {
            mainForm = form;
            textBox = form.richTextBox;
            // Config is read lazily, so the first Get inside InitUI loads it.
            InitConfig();
            InitClasses();
            InitUI();

            // 创建 BackgroundWorker
            bgw = new BackgroundWorker();
#if DEBUG
            // Debug builds open the self-test window a second after the main window.
            bgw.WorkerReportsProgress = true;
            bgw.DoWork += BackgroundWorker_DoWork;
            bgw.ProgressChanged += BackgroundWorker_ProgressChanged;
            bgw.RunWorkerAsync();
#endif


            // 异步检查更新
            VersionChecker.CheckUpdateAsync();
        }

        private static void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            Thread.Sleep(1000);

            // 向 UI 线程报告任务完成
            bgw.ReportProgress(-10);
        }

        private static void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            if (e.ProgressPercentage == -10) {
                TestMain.start();
            }
        }

        private static void InitClasses() {
            UndoRedoManager.Init();
        }

        internal static void InitConfig() {

        }

        /// <summary>
        /// Replaces the whole content through the selection; an empty string clears the box.
        /// </summary>
        internal static void SetText(string text) {
            textBox.SelectAll();
            textBox.SelectedText = text;
            textBox.Update();
            _ = textBox.Focus();
        }

        internal static void InitUI() {
            mainForm.menuStrip.Renderer = new MenuRenderer();
            mainForm.toolStrip.Renderer = new ToolBarRenderer();
            mainForm.Size = new Size(Config.GetInt("WindowWidth"), Config.GetInt("WindowHeight"));
            mainForm.TopMost = Config.GetStatus("WindowTopmost");
            mainForm.WindowTopMostToolStripButton.CheckState = Config.GetStatus("WindowTopmost")
                ? CheckState.Checked
                : CheckState.Unchecked;
            if (Config.GetStatus("windowMaximized")) {
                mainForm.WindowState = FormWindowState.Maximized;
            }
            mainForm.StartPosition = FormStartPosition.CenterScreen;

            // init textbox
            string font = Config.Get("font");
            // Stored as "name,size,style", for example "宋体,9,Regular". "font" has no default, so
            // an unset value leaves the designer font in place.
            if (font != null && font != "") {
                string[] font_arr = font.Split(',');
                mainForm.richTextBox.Font = new Font(font_arr[0], float.Parse(font_arr[1]), (FontStyle)Enum.Parse(typeof(FontStyle), font_arr[2]));
            }
            try {
                // Colours are stored as decimal ARGB integers. If either fails to parse, both keys
                // are reset in the config and apply from the next start.
                mainForm.richTextBox.BackColor = Color.FromArgb(int.Parse(Config.Get("bgc")));
                mainForm.richTextBox.ForeColor = Color.FromArgb(int.Parse(Config.Get("fgc")));
            } catch (Exception) {
                // 重置坏掉的初始值
                Config.Set("bgc", Color.Black.ToArgb().ToString());
                Config.Set("fgc", Color.White.ToArgb().ToString());
            }
            mainForm.richTextBox.WordWrap = Config.GetStatus("wordWrap");
            mainForm.richTextBox.EnableAutoDragDrop = false;
            mainForm.WordWrapToolStripMenuItem.Checked = Config.GetStatus("wordWrap");

            // With word wrap on only a vertical bar is needed; with it off the text can also
            // scroll sideways.
            mainForm.richTextBox.ScrollBars = mainForm.richTextBox.WordWrap
                ? RichTextBoxScrollBars.Vertical
                : RichTextBoxScrollBars.Both;


            // Marking Ctrl+wheel as handled stops the RichTextBox from zooming.
            mainForm.richTextBox.MouseWheel += delegate (object sender, MouseEventArgs e) {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control) {
                    ((HandledMouseEventArgs)e).Handled = true;
                }
            };

            // 300 px is the minimum width of the side panel.
            int width = 300;
            mainForm.splitContainer.Panel2Collapsed = true;
            // The side panel always starts collapsed, so its panel flags are reset to match.
            Config.SetStatus("replaceUIEnabled", false);
            Config.SetStatus("clipboardManager", false);
            Config.SetStatus("batchReplace", false);
            ClipboardManager.Init();
            mainForm.FinderCaseSensitive.Checked = Config.GetStatus("caseSensitive");

            // Widens the window so the splitter position plus 300 fits. For example, a splitter at
            // 800 and a width of 1000 give 1100.
            if (mainForm.Size.Width < mainForm.splitContainer.SplitterDistance + width) {
                mainForm.Size = new Size(mainForm.splitContainer.SplitterDistance + width, Config.GetInt("WindowHeight"));
            }
            mainForm.splitContainer.Panel2MinSize = width;
            // Gives the side panel its saved width; for example, 1000 - 200 puts the splitter at
            // 800.
            mainForm.splitContainer.SplitterDistance = mainForm.Size.Width - Config.GetInt("panel2Width");
            SetFormTitle();
            Action.CheckClipboard();
            Action.CheckSelection();
            TypePal.Modules.Common.Config.SyncControls();
            // Windows API 热键注册函数
            HotKey.RegisterHotKey(mainForm.Handle, 100, HotKey.KeyModifiers.Alt, Keys.H);
            HotKey.RegisterHotKey(mainForm.Handle, 101, HotKey.KeyModifiers.Alt, Keys.Q);
        }
        internal static void SetFormTitle(string title = "") {
            Version ver = Assembly.GetEntryAssembly().GetName().Version;
            mainForm.Text = $"排版助手 TypePal {ver.Major}.{ver.Minor}.{ver.Build} {Config.verName}";
            // Gives "path - 排版助手 TypePal x.y.z 内测版"; with no path only the app part is shown.
            if (title != "") {
                mainForm.Text = title + " - " + mainForm.Text;
            }
        }

        /// <summary>
        /// Cancel aborts the close and skips saving settings. Yes saves the file, and No discards
        /// changes; both then continue.
        /// </summary>
        internal static void Destructor(FormClosingEventArgs e) {
            if (Files.IsModified) {
                DialogResult result = MessageBox.Show("文件已被修改，是否保存？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes) {
                    Action.SaveFile();
                } else if (result == DialogResult.Cancel) {
                    e.Cancel = true;
                    return;
                }
            }

            // The size is saved only when not maximized, so the restored size survives a maximized
            // session.
            if (mainForm.WindowState == FormWindowState.Maximized) {
                Config.SetStatus("windowMaximized", true);
            } else {
                Config.SetStatus("windowMaximized", false);
                Config.Set("WindowWidth", mainForm.Size.Width.ToString());
                Config.Set("WindowHeight", mainForm.Size.Height.ToString());
            }
            // The panel width is saved only while the panel is visible.
            if (!mainForm.splitContainer.Panel2Collapsed) {
                Config.SetInt("panel2Width", mainForm.splitContainer.Panel2.Width);
            }
            Config.Set("WindowTopmost", mainForm.TopMost ? "1" : "0");
            Config.Save();
        }
    }
}
