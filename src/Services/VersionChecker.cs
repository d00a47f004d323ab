/*
 * Runs the update check and shows its result. CheckUpdateAsync refreshes the version fields on a
 * pool thread, compares the running assembly's version with the fetched one, and hands the outcome
 * to the main form's thread for the status strip. When IsCheckFormOpen and upgradeForm are both
 * set, it also calls RefreshFormUI("end"). RefreshFormUI puts a checking message or the release
 * notes into a small HTML page for the window's browser control and sets its buttons and label.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using TypePal.Services;
using Version = TypePal.Services.API.Version;
using StatusStrip = TypePal.Services.View.StatusStrip;
using TypePal.UI;

namespace TypePal.Services
{
    /// <summary>
    /// 版本检查器
    /// </summary>
    class VersionChecker
    {
        /// <summary>
        /// 菜单窗口是否已经打开
        /// </summary>
        public static bool IsCheckFormOpen = false;
        /// <summary>
        /// 菜单 UI
        /// </summary>
        public static UpgradeForm upgradeForm;
        /// <summary>
        /// 当前版本 JSON
        /// </summary>
        public static string currentVersion;

        /// <summary>
        /// 刷新菜单 UI
        /// </summary>
        /// <param name="type">状态</param>
        public static void RefreshFormUI(string type = "start")
        {
            // The template hides the body until load and blocks the context menu, text selection,
            // and Ctrl with the wheel or zoom keys; #content# is swapped for the page body.
            string htmlTpl = "<html><head><style>body {cursor: default; overflow: auto; background-color: #ffffff; padding: 0px 16px; margin: 0px; font-size: 12px; font-family: '宋体'; line-height: 1.5} h1 {padding: 0px;margin: 12px 0px 6px 0px;font-size:14px} p{margin:0px;}</style></head><body style=\"display: none;\" oncontextmenu=\"return false;\" onselectstart=\"return false;\">#content#<script>/*防止滚轮和键盘快捷键放大页面*/document.attachEvent('onmousewheel', function (e) {e = e || window.event;if (e.ctrlKey) {e.returnValue = false;}});document.attachEvent('onkeydown', function(e) {e = e || window.event; if (e.ctrlKey && (e.keyCode === 107 || e.keyCode === 109 || e.keyCode === 187 || e.keyCode === 189)) { e.returnValue = false; }});window.onload = function() {document.body.style.display = '';};</script></body></html>";
            if (type == "start")
            {
                // Invoke runs the updates on the main form's thread and waits for them; when
                // already on that thread, it runs them directly.
                Kernel.mainForm.Invoke(new MethodInvoker(() =>
                {
                    upgradeForm.CheckUpdateBtn.Enabled = false;
                    upgradeForm.DownloadBtn.Enabled = false;
                    upgradeForm.CheckUpdateBtn.Text = "检查中...";
                    upgradeForm.NewVersionLabel.Text = "";
                    upgradeForm.webBrowser.DocumentText = htmlTpl.Replace("#content#", "<br><h1>检查中...</h1>");
                }));
                return;
            }
            else if (type == "end")
            {
                Kernel.mainForm.Invoke(new MethodInvoker(() =>
                {
                    upgradeForm.CheckUpdateBtn.Enabled = true;
                    upgradeForm.CheckUpdateBtn.Text = "检查更新(&R)";
                    string t = Version.LastVersion;
                    // An empty LastVersion, as left by a failed fetch, becomes 0.0.0 so the
                    // constructor does not throw. The page then says the current version is the
                    // latest.
                    if (t == "")
                    {
                        t = "0.0.0";
                    }
                    System.Version LatestVersion = new(t);
                    t = string.Format("{0}.{1}.{2}", LatestVersion.Major, LatestVersion.Minor, LatestVersion.Build);
                    System.Version CurrentVersion = new(GetVersion());
                    string ctx = "";
                    // Empty notes are treated as no update even if the fetched version is newer,
                    // and the download button is then not enabled.
                    if (Version.Content == "" || CurrentVersion >= LatestVersion)
                    {
                        upgradeForm.NewVersionLabel.Text = "当前已是最新版本";
                        ctx = "<br><h1>恭喜，您使用的是最新版本！</h1>";
                    }
                    else
                    {
                        upgradeForm.NewVersionLabel.Text = "最新版本：" + t;
                        ctx = "<br>" + Version.Content;
                        upgradeForm.DownloadBtn.Enabled = true;
                    }
                    upgradeForm.webBrowser.DocumentText = htmlTpl.Replace("#content#", ctx);
                }));
            }
        }

        /// <summary>
        /// 异步检查是否有新版本
        /// </summary>
        public static void CheckUpdateAsync()
        {
            StatusStrip.Show("正在检查...");
            // The network call runs on a pool thread so the form stays responsive; every control
            // update goes back through Invoke.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    Version.Refresh();
                    System.Version CurrentVersion = new(GetVersion());
                    // An empty or malformed LastVersion throws here and lands in the outer catch,
                    // which resets the status text and still refreshes the window.
                    System.Version LatestVersion = new(Version.LastVersion);
                    // A negative result means the running build is older, and the status message
                    // then links to DownloadUrl.
                    int versionComparison = CurrentVersion.CompareTo(LatestVersion);
                    Kernel.mainForm.Invoke(new MethodInvoker(() =>
                    {
                        if (versionComparison < 0)
                        {
                            StatusStrip.Show("发现新版本，请前往下载", Version.DownloadUrl);
                        }
                        else
                        {
                            StatusStrip.Show("当前已是最新版本");
                        }
                        try
                        {
                            if (IsCheckFormOpen && upgradeForm != null)
                            {
                                RefreshFormUI("end"); // 当菜单存在时刷新
                            }
                        }
                        catch(Exception){}
                    }));
                }
                catch (Exception)
                {
                    Kernel.mainForm.Invoke(new MethodInvoker(() =>
                    {
                        StatusStrip.Show("就绪");
                        try
                        {
                            if (IsCheckFormOpen && upgradeForm != null)
                            {
                                RefreshFormUI("end"); // 当菜单存在时刷新
                            }
                        }
                        catch (Exception) { }
                    }));
                }
            });
        }

        /// <summary>
        /// 获取当前版本
        /// </summary>
        public static string GetVersion()
        {
            // Reads the executing assembly's version; both callers in this class parse the string
            // back with System.Version.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version!.ToString();
        }
    }
}
