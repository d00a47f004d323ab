/*
 * Shows the side panel with one of its two views, or hides it: Init picks the find/replace view
 * for 0 or the clipboard manager for 2 (any other n hides both), and Open and Close collapse or
 * restore splitContainer's second pane.
 */
using TypePal.Services;

namespace TypePal.Modules.MainForm
{
    /// <summary>
    /// The side panel (splitContainer.Panel2): 0 find/replace, 2 the clipboard manager.
    /// </summary>
    internal class Panel
    {
        internal static void Init(int n)
        {
            Kernel.mainForm.FinderPanel.Visible = n == 0;
            Kernel.mainForm.CManagerPanel.Visible = n == 2;
        }

        internal static void Open()
        {
            Kernel.mainForm.splitContainer.Panel2Collapsed = false;
        }

        internal static void Close()
        {
            Kernel.mainForm.splitContainer.Panel2Collapsed = true;
        }
    }
}
