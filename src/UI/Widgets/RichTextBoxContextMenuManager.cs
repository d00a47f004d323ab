/*
 * Builds the editor's context menu of cut, copy, paste and delete, and keeps the four items in
 * static fields so other code can enable or disable them. Init must run before those fields are
 * read. Each call replaces both the text box's menu and the fields.
 */
using System.Windows.Forms;
using TypePal.Services;

namespace TypePal.UI.Widgets
{
    /// <summary>
    /// The text box's context menu. Action.CheckClipboard and CheckSelection enable its items.
    /// </summary>
    internal class RichTextBoxContextMenuManager
    {
        /// <summary>
        /// Null until Init runs.
        /// </summary>
        internal static ToolStripMenuItem CutMenuItem;
        internal static ToolStripMenuItem CopyMenuItem;
        internal static ToolStripMenuItem PasteMenuItem;
        internal static ToolStripMenuItem DeleteMenuItem;

        internal static void Init(RichTextBox textBox)
        {
            CutMenuItem = new ToolStripMenuItem("剪切(&T)", null, (s, e) => Action.CutText());
            CopyMenuItem = new ToolStripMenuItem("复制(&C)", null, (s, e) => Action.CopyText());
            PasteMenuItem = new ToolStripMenuItem("粘贴(&P)", null, (s, e) => Action.Paste());
            // Delete empties the selection directly rather than going through Action; with nothing
            // selected the text is unchanged.
            DeleteMenuItem = new ToolStripMenuItem("删除(&D)", null, (s, e) => textBox.SelectedText = "");
            textBox.ContextMenuStrip = new ContextMenuStrip();
            textBox.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { CutMenuItem, CopyMenuItem, PasteMenuItem, DeleteMenuItem });
        }
    }
}
