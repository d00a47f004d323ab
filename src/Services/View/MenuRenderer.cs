/*
 * Draws tool strips in the professional style, then adds a one-pixel solid line in the ButtonFace
 * colour along the top edge only. The other three sides have style None.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TypePal.Services.View
{

    internal class MenuRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBorder(e);
            ControlPaint.DrawBorder(e.Graphics, e.AffectedBounds, SystemColors.Control, 0, ButtonBorderStyle.None, SystemColors.ButtonFace, 1, ButtonBorderStyle.Solid, SystemColors.Control, 0, ButtonBorderStyle.None, SystemColors.Control, 1, ButtonBorderStyle.None);
        }
    }
}
