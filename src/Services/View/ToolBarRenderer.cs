/*
 * Draws tool strips in the professional style, then a one-pixel solid line in the ButtonShadow
 * colour along the top edge. Left, right and bottom are drawn with width 0 or style None.
 */
using System.Drawing;
using System.Windows.Forms;
namespace TypePal.Services.View
{
    internal class ToolBarRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBorder(e);
            ControlPaint.DrawBorder(e.Graphics, e.AffectedBounds, SystemColors.Control, 0, ButtonBorderStyle.None, SystemColors.ButtonShadow, 1, ButtonBorderStyle.Solid, SystemColors.Control, 0, ButtonBorderStyle.None, SystemColors.Control, 0, ButtonBorderStyle.None);
        }
    }
}
