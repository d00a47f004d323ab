/*
 * Checks the update check against a version server run by a local Python script. The test first
 * points the versionApiUrl setting at a free port with nothing listening there, then at servers
 * that report a newer and an older version. After each check it reads the upgrade form's label and
 * download button and the main window's status label. It finally closes the upgrade form and
 * restores App.NoServer so that other tests start with no server. Version.ParseJson is also tested
 * directly on flat JSON objects.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TypePal.Services;
using TypePal.Services.API;
using Xunit;

namespace TypePal.Tests
{
    /// <summary>
    /// The update check against the stand-in version server of stubs/.
    /// </summary>
    public class UpdateCheckTest
    {
        private static MainForm form => App.Form;

        private static Process StartServer(int port, string version)
        {
            string script = Path.Combine(Path.GetDirectoryName(typeof(UpdateCheckTest).Assembly.Location), "version_server.py");
            // The script is given the port, the version to report, release notes and a download
            // URL on that same port.
            var server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" --port {port} --version {version} --notes \"<p>新功能</p>\" --download-url http://127.0.0.1:{port}/TypePal.zip")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Reading the first output line blocks until the server reports that it is listening,
            // so the check never runs before the server is up.
            Assert.StartsWith("listening", server.StandardOutput.ReadLine());
            return server;
        }

        private static void CheckAgain(string label)
        {
            App.Ui(() => VersionChecker.upgradeForm.CheckUpdateBtn.PerformClick());
            // The check is finished once the button is enabled again and the label shows the
            // expected text.
            App.WaitFor(() => VersionChecker.upgradeForm.CheckUpdateBtn.Enabled && VersionChecker.upgradeForm.NewVersionLabel.Text == label, label);
        }

        [Fact]
        public void TheCheckFollowsTheServerNamedInTheSettings()
        {
            // Binding to port 0 makes the system pick a free port. Stopping the listener leaves
            // that port free with nothing listening, which is the server-down case.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            App.Ui(() => Config.Set("versionApiUrl", $"http://127.0.0.1:{port}/typepal/version"));

            App.Ui(() => form.CheckUpdateToolStripMenuItem.PerformClick());
            App.WaitFor(() => VersionChecker.IsCheckFormOpen && VersionChecker.upgradeForm.CheckUpdateBtn.Enabled, "the check with the server down");
            // When the server cannot be reached, the status stays 就绪 and the form still says it is
            // the newest version.
            Assert.Equal("就绪", App.Ui(() => form.statusLabel.Text));
            Assert.Equal("当前已是最新版本", App.Ui(() => VersionChecker.upgradeForm.NewVersionLabel.Text));

            using (Process server = StartServer(port, "9.9.9"))
            {
                CheckAgain("最新版本：9.9.9");
                // Version 9.9.9 counts as newer, so downloading is enabled and the status label
                // turns into a link.
                Assert.True(App.Ui(() => VersionChecker.upgradeForm.DownloadBtn.Enabled && form.statusLabel.IsLink));
                Assert.Equal("发现新版本，请前往下载", App.Ui(() => form.statusLabel.Text));
                Assert.Equal($"http://127.0.0.1:{port}/TypePal.zip", Version.DownloadUrl);
                // The server is killed before the using block ends, so the next server can bind
                // the same port.
                server.Kill();
            }
            using (Process server = StartServer(port, "1.0.0"))
            {
                CheckAgain("当前已是最新版本");
                Assert.False(App.Ui(() => VersionChecker.upgradeForm.DownloadBtn.Enabled));
                Assert.Equal("当前已是最新版本", App.Ui(() => form.statusLabel.Text));
                server.Kill();
            }
            App.Ui(() => { VersionChecker.upgradeForm.Close(); Config.Set("versionApiUrl", App.NoServer); });
            Assert.False(VersionChecker.IsCheckFormOpen);
        }

        [Fact]
        public void VersionAnswersAreReadAsFlatObjects()
        {
            var data = Version.ParseJson(" {\"last_version\": \"2.1.0\", \"download_url\":\"https:\\/\\/example.org\\/a.zip\"} ");
            Assert.Equal("2.1.0", data["last_version"]);
            Assert.Equal("https://example.org/a.zip", data["download_url"]);
            // Surrounding spaces are accepted, escaped slashes come back as plain /, and empty
            // input gives an empty result.
            Assert.Empty(Version.ParseJson(""));
        }
    }
}
