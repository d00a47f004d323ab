/*
 * Locks or unlocks editing in one call. False makes the text box read-only and disables the menu
 * bar, format button, toolbar and context menu; true undoes all five.
 */
using TypePal.Services;

namespace TypePal.Modules.MainForm
{
    internal class Common
    {
        /// <summary>
        /// 切换编辑器
        /// </summary>
        /// <param name="enable"></param>
        internal static void ToggleEditor(bool enable)
        {
            Kernel.textBox.ReadOnly = !enable;
            Kernel.mainForm.menuStrip.Enabled = enable;
            Kernel.mainForm.FormatToolStripButton.Enabled = enable;
            Kernel.mainForm.toolStrip.Enabled = enable;
            Kernel.textBox.ContextMenuStrip.Enabled = enable;
        }
    }
}
