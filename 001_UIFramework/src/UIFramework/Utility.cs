/*
 * Holds a group's caption and number, and defines a panel that paints one dashed line across its
 * top. The group's ToString returns the caption, so anything that formats a group shows its text,
 * or null if none was given. The panel draws with one pen that BorderColor swaps for a new one in
 * the chosen color, so the pen must exist before any set, which the constructor ensures.
 */
namespace PrinoVex.UIFramework
{
    using System;
    using System.ComponentModel;

    [TypeConverter(typeof(XPListViewGroupConverter))]
    public class XPListViewGroup
    {
        string _text = null;
        int _index;

        public XPListViewGroup()
        {
        }

        public XPListViewGroup(string text, int index)
        {
            this._text = text;
            this._index = index;
        }
        /// <summary>
        /// Without an index argument, GroupIndex stays 0.
        /// </summary>
        public XPListViewGroup(string text)
        {
            this._text = text;
        }

        public String GroupText
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public int GroupIndex
        {
            get { return this._index; }
            set { this._index = value; }
        }

        public override string ToString()
        {
            return this._text;
        }

    }

    class TopDottedLinePanel : System.Windows.Forms.Panel
    {
        private System.Drawing.Color _borderColor = System.Drawing.Color.Black;
        /// <summary>
        /// Shared width of 1 for every pen the panel creates.
        /// </summary>
        private static readonly float penWidth = 1;
        private System.Drawing.Pen pen;

        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                // The old pen is disposed before the new one replaces it, since each pen holds a
                // GDI+ handle.
                pen.Dispose();
                pen = new System.Drawing.Pen(_borderColor, penWidth);
                Invalidate();
            }
        }

        public TopDottedLinePanel()
        {
            pen = new System.Drawing.Pen(_borderColor, penWidth);
            _edge = 50;
            _borderColor = this.BorderColor;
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
            DrawSingleBorder(e.Graphics);
        }
        private int _edge;

        [System.ComponentModel.Browsable(true)]
        public int Edge
        {
            get { return this._edge; }
            set
            {
                this._edge = value;
                this.Invalidate();
            }
        }

        private void DrawSingleBorder(System.Drawing.Graphics graphics)
        {
            // Offset 3 shifts where the dash pattern starts; the line runs along y = 0 from x = 0
            // to Width.
            pen.DashOffset = 3;
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            graphics.DrawLine(pen, 0, 0, this.Width, 0);
        }
    }
}
