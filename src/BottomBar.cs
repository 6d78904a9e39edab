/*
 * A bottom-docked panel, 40 pixels high with a light grey background, that draws a slightly darker
 * one-pixel line along its top edge each time it paints, setting it off from the content above.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Xml.Serialization;

namespace smartUpdate
{
    [ToolboxBitmap(typeof(StatusStrip))]
    public class BottomBar : Panel
    {
        public BottomBar()
        {
            Paint += new PaintEventHandler(BottomBar_Paint);
            
            BackColor = Color.FromArgb(240, 240, 240);
           
            Height = 40;
            
            Dock = DockStyle.Bottom;
            
        }


        private void BottomBar_Paint(object sender, PaintEventArgs e)
        {
            Color col = Color.FromArgb(223, 223, 223);

            Graphics g = e.Graphics;
            Pen p = new Pen(col);
            Point p1 = new Point(0, 0);
            // Width is read on each paint, so the line spans the bar's current width.
            Point p2 = new Point(this.Width, 0);
            g.DrawLine(p, p1, p2);
            p.Dispose();

        }
    }
}
