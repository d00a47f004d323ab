using System.Collections.Specialized;
using System.Windows.Forms;
using TypePal.Services;

namespace TypePal.UI.Widgets
{
    internal class ClipboardHelper
    {
        internal static bool IsClipboardDataAvailable()
        {
            return Clipboard.ContainsText() || Clipboard.ContainsFileDropList();
        }

        /// <summary>
        /// Pastes the clipboard's text at the caret. A copied file is read and its text pasted
        /// instead.
        /// </summary>
        internal static void GetText(RichTextBox textBox)
        {
            // Mono answers null here when the clipboard holds no file.
            StringCollection files = Clipboard.GetFileDropList();
            if (files != null && files.Count > 0)
            {
                textBox.SelectedText = Files.GetText(files[0], true);
            }
            else if (Clipboard.ContainsText())
            {
                textBox.SelectedText = Clipboard.GetText();
            }
        }
    }
}
