/*
 * Holds the state of the single open document in static properties and wraps the open, save and
 * save-as dialogs around it. Load reads the chosen file through GetText, which records the path
 * and, unless byClip is set, the detected encoding. OriginalContent keeps the text last loaded or
 * written. Save writes to the recorded path when that file exists and otherwise falls back to
 * AsSave. A cancelled open dialog throws CException(0); read and write errors show a message box
 * and then throw CException(-1).
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using TypePal.SimpleHelpers;
using TypePal.Utils;
using StatusStrip = TypePal.Services.View.StatusStrip;
using File = System.IO.File;

namespace TypePal.Services
{
    internal class Files
    {
        public static string? Name { get; private set; }
        public static string? Text { get; set; }
        public static string? Path { get; private set; }
        public static Encoding? encoding { get; private set; }
        public static string? OriginalContent { get; set; }
        public static bool IsModified { get; set; }

        /// <summary>
        /// Clears name, path, text and the modified flag; OriginalContent and encoding keep their
        /// values.
        /// </summary>
        public static void Close()
        {
            Text = "";
            Name = "";
            Path = "";
            IsModified = false;
        }
        /// <summary>
        /// Returns whether the caller may go on. It is true when nothing changed, when the user
        /// picks No, or after Yes has run the save; it is false only on Cancel.
        /// </summary>
        public static bool CheckSave()
        {
            if (IsModified)
            {
                DialogResult dialogResult = MessageBox.Show("文件已被修改，是否保存？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                {
                    Action.SaveFile();
                }
                else if (dialogResult == DialogResult.No)
                {
                    return true;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }
        public static void AsSave(string content)
        {
            // The proposed name is the content's first sentence with .txt appended, then run
            // through String.SanitizeFileName.
            string FileName = String.GetFirstSentence(content);
            FileName = String.SanitizeFileName(FileName + ".txt");

            SaveFileDialog saveFileDialog = new();
            saveFileDialog.Filter = "文本文件|*.txt|所有文件|*.*";
            saveFileDialog.FileName = FileName;
            // Path changes only when the user confirms; on Cancel nothing is written and nothing
            // is thrown.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Path = saveFileDialog.FileName;
                WriteTextToFile(Path, content);
                return;
            }
            return;
        }
        public static void Save(string content)
        {
            if (File.Exists(Path))
            {
                // Overwritten in place: a write that cannot open the file leaves it as it was.
                WriteTextToFile(Path, content);
                return;
            }
            // File.Exists is false for a null or empty path, so a new or closed document also
            // arrives here.
            AsSave(content);
        }
        private static void WriteTextToFile(string path, string content)
        {
            try
            {
                File.WriteAllText(Path!, content);
                // OriginalContent moves only after the write returns, so a failed save keeps the
                // earlier baseline.
                OriginalContent = content;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("保存文件时出现错误: " + ex.Message);
                throw new CException(-1);
            }
        }
        public static string Load()
        {
            OpenFileDialog openFileDialog = new()
            {
                Filter = "文本文件|*.txt|所有文件|*.*"
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                StatusStrip.Show("加载中...", "", true);
                OriginalContent = GetText(openFileDialog.FileName);
                return OriginalContent;
            }
            else
            {
                throw new CException(0);
            }
        }
        public static string GetText(string filePath, bool byClip = false)
        {
            // The path is recorded before reading, so it stays set even if the read fails; a null
            // path throws CException(0).
            Path = filePath ?? throw new CException(0);
            try
            {
                if (!byClip)
                {
                    encoding = FileEncoding.DetectFileEncoding(filePath);
                }
                return FileEncoding.TryLoadFile(filePath, "");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "加载文件时出现错误");
                throw new CException(-1);
            }
        }
        public void Delete()
        {

        }
        public void SaveAll()
        {

        }
        public void LoadAll()
        {

        }
        public void CloseAll()
        {

        }
    }
}
