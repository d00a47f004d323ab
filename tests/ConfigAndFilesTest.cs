/*
 * Checks the settings file round trip, a locked settings file, encoding detection for Chinese
 * text, and how CException.Handle treats each code. All cases run against the shared window from
 * App.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TypePal.Services;
using TypePal.SimpleHelpers;
using TypePal.Utils;
using Xunit;

namespace TypePal.Tests
{
    /// <summary>
    /// The settings file, the encodings of opened files and the error codes the file commands use.
    /// </summary>
    public class ConfigAndFilesTest
    {
        [Fact]
        public void SettingsWithLineBreaksAndBackslashesSurviveSaveAndLoad()
        {
            _ = App.Form;
            // Mixes CR/LF, a literal backslash-n and an '=' so every escape rule is needed; the
            // file check expects the escaped line, with its doubled backslash.
            const string signature = "\r\n——完，转载请注明\\n\r\n=#YYYY";
            App.Ui(() => { Config.Set("articleSignature_after", signature); Config.Save(); Config.items = null; });
            Assert.Equal(signature, App.Ui(() => Config.Get("articleSignature_after")));
            Assert.Contains("articleSignature_after=\\r\\n——完，转载请注明\\\\n\\r\\n=#YYYY\n", System.IO.File.ReadAllText(Config.filePath));
            // Puts the empty signature back, since later tests share these settings.
            App.Ui(() => Config.Set("articleSignature_after", ""));
        }

        [Fact]
        public void ALockedSettingsFileGivesTheDefaultsAndResetKeepsThem()
        {
            _ = App.Form;
            string indent = App.Ui(() =>
            {
                var settings = Config.items;
                // FileShare.None holds the file locked while settings are reloaded and changed.
                using (new FileStream(Config.filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Config.items = null;
                    Config.Set("trimParagraphSpacesChars", Config.Get("trimParagraphSpacesChars") + "x");
                }
                // Runs after the lock is released; the saved settings object is put back
                // afterwards so other tests are unaffected.
                Config.Reset();
                string value = Config.Get("trimParagraphSpacesChars");
                Config.items = settings;
                return value;
            });
            // The default is two full-width spaces.
            Assert.Equal("　　", indent);
        }

        [Theory]
        [InlineData("GB18030", "你好")]
        [InlineData("GB18030", "排版助手把中文文本整理成段落分明、标点规范的文章，适合在发表之前使用。")]
        [InlineData("UTF-8", "排版助手把中文文本整理成段落分明、标点规范的文章，适合在发表之前使用。")]
        public void ChineseFilesLoadInTheirEncoding(string encoding, string text)
        {
            string path = Path.GetTempFileName();
            System.IO.File.WriteAllText(path, text, encoding == "UTF-8" ? new UTF8Encoding(false) : Encoding.GetEncoding(encoding));
            // Both the bare detector and TryLoadFile must give back the exact text; the
            // two-character case gives the detector very little data.
            Assert.Equal(text, new StreamReader(path, FileEncoding.DetectFileEncoding(path)).ReadToEnd());
            Assert.Equal(text, FileEncoding.TryLoadFile(path, null));
        }

        [Fact]
        public void CancelledAndReportedErrorsEndQuietlyAndOthersAreShown()
        {
            _ = App.Form;
            bool quiet = false;
            // Post, not Ui: a wrong code would open a modal box and a blocking Invoke would hang.
            App.Post(() =>
            {
                CException.Handle(() => throw new CException(0));
                CException.Handle(() => throw new CException(-1));
                quiet = true;
            });
            // A dialog from either quiet code would block before quiet is set, so this wait would
            // fail after 3 s.
            App.WaitFor(() => quiet, "the quiet codes to end without a dialog", 3000);
            App.Post(() => CException.Handle(() => throw new IOException("磁盘已满")));
            // Any other exception shows an error box; Answer closes it with OK and returns its
            // caption.
            Assert.Equal("错误", App.Answer(DialogResult.OK));
        }
    }
}
