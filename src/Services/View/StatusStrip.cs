/*
 * Shows a message in the main form's status label from any thread. A call made off the UI thread
 * re-runs itself through Invoke. The click handler of an earlier message is then removed, and the
 * text is shown as an underlined link when a URL is given, in red when showUp is set, or in black
 * otherwise. Update repaints the form at once, so the text appears even during long work on the UI
 * thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using TypePal.Services;

namespace TypePal.Services.View
{
    internal class StatusStrip
    {
        // 用于存储当前的Click事件处理器
        private static EventHandler? currentClickHandler;

        /// <summary>
        /// 展示状态栏
        /// </summary>
        /// <param name="message"></param>
        /// <param name="url"></param>
        /// <param name="showUp"></param>
        public static void Show(string message, string url = "", bool showUp = false)
        {
            if (Kernel.mainForm.InvokeRequired)
            {
                Kernel.mainForm.Invoke(new MethodInvoker(() =>
                {
                    Show(message, url, showUp);
                }));
                return;
            }
            var statusText = Kernel.mainForm.statusLabel;
            // 移除之前的Click事件处理器
            if (currentClickHandler != null)
            {
                // Without this step, an old link's click would still open its URL after a plain
                // message had replaced it.
                statusText.Click -= currentClickHandler;
                currentClickHandler = null;
            }
            if (url != "")
            {
                statusText.Text = message;
                statusText.IsLink = true;
                statusText.LinkVisited = false;
                statusText.LinkBehavior = LinkBehavior.AlwaysUnderline;
                // 创建新的Click事件处理器
                currentClickHandler = (sender, e) =>
                {
                    // Only an absolute http or https address is opened; any other value makes the
                    // click do nothing.
                    if (Uri.TryCreate(url, UriKind.Absolute, out Uri? uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(url);
                    }
                };
                statusText.Click += currentClickHandler;
            }
            else if (showUp)
            {
                statusText.Text = message;
                statusText.IsLink = false;
                statusText.ForeColor = Color.IndianRed;
            }
            else
            {
                statusText.Text = message;
                statusText.IsLink = false;
                statusText.ForeColor = Color.Black;
            }
            Kernel.mainForm.Update();
        }
    }
}
