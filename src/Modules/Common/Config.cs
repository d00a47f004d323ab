using System.Windows.Forms;
using TypePal.Services;

namespace TypePal.Modules.Common
{
    internal class Config
    {
        /// <summary>
        /// Checks each menu item whose Tag names an on/off setting as that setting says.
        /// </summary>
        internal static void SyncControls()
        {
            Sync(Kernel.mainForm.menuStrip.Items);
        }

        private static void Sync(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem menuItem)
                {
                    if (menuItem.Tag is string key)
                    {
                        menuItem.Checked = Services.Config.GetStatus(key);
                    }
                    Sync(menuItem.DropDownItems);
                }
            }
        }
    }
}
