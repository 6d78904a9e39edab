/*
 * A label that draws a horizontal line across its vertical middle, from just right of its text to
 * its right edge. The line colour can be set, and setting it repaints the control. AutoSize is
 * pinned to false so the control keeps the width the line needs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace smartUpdate
{
    [ToolboxBitmap(typeof(Splitter))]
    public class Seperator : Label
    {

        /// <summary>
        /// Matches the DefaultValue string below, so the designer shows this colour as the default.
        /// </summary>
        Color _sepCol = Color.FromArgb(204, 204, 204);
        [System.ComponentModel.Category("Seperator")]
        [System.ComponentModel.DefaultValue("204; 204; 204")]
        public Color SeperatorColor
        {
            get { return _sepCol; }
            set { _sepCol = value; this.Invalidate(); }
        }
        [System.ComponentModel.Browsable(false)]
        public override bool AutoSize
        {
            get
            {
                return false;
            }
            set
            {
                base.AutoSize = false;
            }
        }

        public Seperator() {
            // MeasureString measures from x = 0, so left-aligned text is needed for the line to
            // start just past the real text.
            TextAlign = ContentAlignment.MiddleLeft;
            this.Font = new Font("Segoe UI", 9F);
            }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base Label paints the text first, and the line is drawn over the remaining
            // width.
            base.OnPaint(e);

            // The line starts 5 pixels after the measured text width. With a height of 21, 21 /
            // 2.0 = 10.5 and Math.Round rounds half to even, so y = 10.
            var MeasuredText = e.Graphics.MeasureString(this.Text, this.Font);
            using (Pen p = new Pen(SeperatorColor))
                e.Graphics.DrawLine(p, new Point((int)Math.Round(MeasuredText.Width) + 5, (int)Math.Round(this.Height/ 2.0d)), new Point(this.Width, (int)Math.Round(this.Height / 2.0d)));
        }
        
    }
}
