/*
 * Keeps a clipboard history in a FileStorage and shows it in CManagerListView. Each new clipboard
 * text is saved, and then up to 100 records are reread and the list is rebuilt from scratch. Each
 * row shows a short preview and keeps the full text in its second subitem, which the click
 * handlers read. Search is debounced through a one-shot timer and runs SearchRecords on one reused
 * BackgroundWorker, and its results go through the same RenderListView. Choosing an item deletes
 * stored copies of its text, puts it on the clipboard and inserts it at the editor's caret.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using TypePal.Utils;

namespace TypePal.Services {
    internal class ClipboardManager {
        /// <summary>
        /// Mirrors the stored "clipboardManager" status and is written only by Toggle.
        /// </summary>
        private static bool enabled = false;
        /// <summary>
        /// One storage object serves saving, reading, deleting and the worker-thread searches.
        /// </summary>
        private static readonly FileStorage _storage = new FileStorage();

        public static void Init() {
            List<KeyValuePair<uint, string>> items = GetListData();
            RenderListView(items);
        }

        /// <summary>
        /// 切换剪贴板管理器（显示或者隐藏面板）
        /// </summary>
        public static void Toggle() {
            // The new state is the inverse of the saved status, not of this field. Kernel.InitUI
            // sets the status to false at start, so the first toggle opens the panel.
            enabled = !Config.GetStatus("clipboardManager");
            Modules.MainForm.Panel.Init(2);
            if (enabled) {
                Modules.MainForm.Panel.Open();
                Kernel.mainForm.CManagerTextBox.Focus();
            } else {
                Modules.MainForm.Panel.Close();
            }
            Config.SetStatus("clipboardManager", enabled);
        }

        /// <summary>
        /// 在剪贴板变化时保存到存储文件
        /// </summary>
        /// <param name="clipboardText"></param>
        public static void GetNewItem(string clipboardText) {
            // Null or empty clipboard text is ignored, so nothing is stored and the list stays as
            // it is.
            if (string.IsNullOrEmpty(clipboardText)) {
                return;
            }
            // The whole list is reread and rebuilt after every save; no row is inserted on its
            // own.
            _storage.SaveRecord(clipboardText);
            List<KeyValuePair<uint, string>> items = GetListData();
            RenderListView(items);
        }

        private static List<KeyValuePair<uint, string>> GetListData(int limit = 100) {
            return _storage.ReadRecords(limit);
        }

        private static void RenderListView(List<KeyValuePair<uint, string>> items) {

            // 确保UI更新在UI线程上执行
            if (Kernel.mainForm.InvokeRequired) {
                // Re-enters this method on the UI thread and returns, because the search worker
                // can call it from another thread.
                Kernel.mainForm.Invoke(new MethodInvoker(() => RenderListView(items)));
                return;
            }

            ListViewItem[] listViewItems = new ListViewItem[items.Count];
            int i = 0;
            foreach (KeyValuePair<uint, string> kvp in items) {
                TypePal.Utils.String.TimestampToTimeAgo(kvp.Key);
                string text = kvp.Value;

                // For example, a 150-character text shows its first 100 trimmed characters plus
                // "...", while SubItems[1] keeps all 150.
                string previewStr = text.Trim();
                // 限制预览文本的长度
                previewStr = previewStr.Length > 100
                    ? previewStr.Substring(0, 100) + "..."
                    : previewStr;

                ListViewItem item = new ListViewItem(previewStr);
                item.SubItems.Add(text);
                listViewItems[i] = item;
                i++;
            }
            // Clearing and adding inside BeginUpdate/EndUpdate makes the list redraw once instead
            // of once per item.
            Kernel.mainForm.CManagerListView.BeginUpdate();
            Kernel.mainForm.CManagerListView.Items.Clear();
            Kernel.mainForm.CManagerListView.Items.AddRange(listViewItems);
            Kernel.mainForm.CManagerListView.EndUpdate();
            System.Console.WriteLine("RenderListView Done");
        }
        private static string _lastSearchKey; // 记录上次搜索的字符串
        private static System.Threading.Timer _searchTimer;    // 计时器
        /// <summary>
        /// Created on the first timer callback and reused for every later search.
        /// </summary>
        private static BackgroundWorker _searchWorker; // 后台线程
        /// <summary>
        /// Timer callbacks run on pool threads and may overlap; this lock serializes checking and
        /// starting the worker.
        /// </summary>
        private static readonly object _searchLock = new object(); // 计时器回调逐个启动搜索

        public static void Search(string key) {
            // Each call stops the timer and restarts it at 100 ms. Typing "abc" quickly therefore
            // runs one search, for "abc", 100 ms after the last key.
            _lastSearchKey = key;

            if (_searchTimer == null) {
                // The timer is created with an infinite due time, so it never fires until Change
                // arms it.
                _searchTimer = new System.Threading.Timer(ExecuteSearch, null, Timeout.Infinite, Timeout.Infinite);
            } else {
                _searchTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            _searchTimer.Change(100, Timeout.Infinite);
        }

        // 执行搜索的方法
        private static void ExecuteSearch(object state) {
            // Runs on a thread-pool timer thread. The worker and its handlers are created once and
            // reused. Timer callbacks can overlap, so one at a time checks and starts the worker.
            lock (_searchLock) {
                if (_searchWorker == null) {
                    _searchWorker = new BackgroundWorker();
                    _searchWorker.WorkerSupportsCancellation = true;

                    // 设置后台线程的工作
                    _searchWorker.DoWork += (sender, e) => {
                        var key = (string)e.Argument;
                        var items = _storage.SearchRecords(key);
                        e.Result = items;
                    };

                    // 后台线程完成后，更新 UI
                    _searchWorker.RunWorkerCompleted += (sender, e) => {
                        // A cancelled or failed search renders nothing. The worker is started from
                        // a pool thread, so this handler can run off the UI thread, and
                        // RenderListView marshals the update itself.
                        if (!e.Cancelled && e.Error == null) {
                            var items = (List<KeyValuePair<uint, string>>)e.Result;
                            RenderListView(items);
                        }
                    };
                }

                // 如果后台线程正在工作，取消它
                if (_searchWorker.IsBusy) {
                    _searchWorker.CancelAsync(); // 取消上一个搜索任务
                    // Requests cancellation and waits 100 ms before IsBusy is checked again.
                    Thread.Sleep(100); // 稍作延迟，以确保之前的搜索任务被取消
                }

                // 确保线程已被取消后才启动新的任务
                if (!_searchWorker.IsBusy) {
                    // Reads _lastSearchKey now, so the newest key is used even if several calls
                    // came in during the delay.
                    _searchWorker.RunWorkerAsync(_lastSearchKey); // 启动新任务
                } else {
                    // 如果线程仍在忙碌，延长计时器
                    _searchTimer.Change(400, Timeout.Infinite); // 延长计时器以避免过多的异步请求
                }
            }
        }
        public static void ListViewResize() {
            try {
                if (Kernel.mainForm == null)
                    return;
                int width = Kernel.mainForm.CManagerListView.ClientSize.Width;
                int scrollBarWidth = SystemInformation.VerticalScrollBarWidth; // 获取垂直滚动条的宽度
                // The single column fills the visible width less a scroll bar. For example, 300 -
                // 17 gives 283.
                Kernel.mainForm.CManagerListView.Columns[0].Width = width - scrollBarWidth;
                Kernel.mainForm.CManagerListView.Update();
            } catch (Exception) {
                System.Console.WriteLine("ListViewResize Error");
            }
        }

        public static void ListViewItemClick() {
            if (Kernel.mainForm.CManagerListView.SelectedItems.Count > 0) {
                string fullText = Kernel.mainForm.CManagerListView.SelectedItems[0].SubItems[1].Text;
                // For example, an 800-character text previews its first 500 characters.
                int limitChars = fullText.Length > 500 ? 500 : fullText.Length;
                Kernel.mainForm.CManagerTextBoxPreview.Text = fullText.Substring(0, limitChars);
                Kernel.mainForm.CManagerTextBoxPreview.Visible = true;
                Kernel.mainForm.CManagerPanelPreview.Visible = true;
            }
            return;
        }

        public static void CopySelectedItemToClipboardAndRichTextBox() {
            if (Kernel.mainForm.CManagerListView.SelectedItems.Count > 0) {
                View.StatusStrip.Show("加载中...", "", true);
                string selectedText = Kernel.mainForm.CManagerListView.SelectedItems[0].SubItems[1].Text;
                if (!string.IsNullOrEmpty(selectedText)) {
                    // 将内容复制到剪贴板
                    // 避免剪贴板中的某个文本自动置顶时自身也被删除。
                    if (selectedText != Clipboard.GetText()) {
                        DeleteDuplicateRecords(selectedText);
                        Clipboard.SetText(selectedText);
                    }

                    // 确保 UI 更新在 UI 线程上执行
                    if (Kernel.mainForm.InvokeRequired) {
                        _ = Kernel.mainForm.Invoke((MethodInvoker)(() => {
                            // Replaces the current selection, or inserts at the caret, through
                            // Invoke when off the UI thread.
                            Kernel.mainForm.richTextBox.SelectedText = selectedText;
                            Kernel.mainForm.richTextBox.Update();
                            _ = Kernel.mainForm.richTextBox.Focus();
                        }));
                    } else {
                        Kernel.mainForm.richTextBox.SelectedText = selectedText;
                        Kernel.mainForm.richTextBox.Update();
                        _ = Kernel.mainForm.richTextBox.Focus();
                    }
                    // The search box is cleared, and focus moves to Kernel.textBox, which
                    // Kernel.Init sets to this same richTextBox.
                    Kernel.mainForm.CManagerTextBox.Text = "";
                    _ = Kernel.textBox.Focus();
                    Kernel.textBox.Update();

                    View.StatusStrip.Show("就绪", "", false);
                }
            }
        }
        private static void DeleteDuplicateRecords(string text) {
            _storage.DeleteRecords(text);
        }
    }
}
