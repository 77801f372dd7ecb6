/*
 * A panel that paints dashed gray lines along its top and bottom edges, with a color property that
 * recolours its single pen and repaints.
 */
namespace PrinoVex.UIFramework
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    class TopBottomLinePanel : System.Windows.Forms.Panel
    {
        private Pen pen;
        
        private Color borderColor;
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                // The pen is recoloured in place rather than recreated, so it is disposed only
                // once, together with the panel.
                pen.Color = value;
                Invalidate();
            }
        }

        public TopBottomLinePanel()
        {
            this.pen = new Pen(Color.Gray);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                pen.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // The lines are skipped only when both scroll bars are showing.
            if (!this.VScroll || !this.HScroll)
            {
                pen.DashOffset = 3;
                pen.DashStyle = DashStyle.Dash;
                e.Graphics.DrawLine(pen, 0, 1, this.Width - 1, 1);
                e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            }
        }
    }
}
