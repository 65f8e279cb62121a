/*
 * Makes a button that shows a down-arrow glyph by default. When visual styles are on, it takes the
 * size and look of the themed combo-box drop-down button. Mouse-down, mouse-up, enter and leave
 * set two flags that pick the themed state part. A renderer is built from that part each time the
 * button is sized or painted.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace Bramelio.LongList.Swf 
{
    public class ComboBoxButton : Button
    {
        /// <summary>
        /// Overridden only to declare the arrow as the default value, matching the constructor, so
        /// the designer does not store it.
        /// </summary>
        [DefaultValueAttribute("▼")]
        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        private bool _mouse_down = false;
        private bool _hot = false;

        public ComboBoxButton()
        {
            base.Text = "▼"; 
        }

        /// <summary>
        /// With visual styles on, the result is a square whose side is the larger dimension of the
        /// theme part. For example, a 17×20 part gives 20×20. Without visual styles, the base
        /// button size is used.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!Application.RenderWithVisualStyles) 
                return base.GetPreferredSize(proposedSize);

            var normal_size = Size.Empty;
            using (Graphics grfx = this.CreateGraphics())
            {
                normal_size = this.Renderer.GetPartSize(grfx, ThemeSizeType.True);
            }

            var max_dim = Math.Max(normal_size.Width, normal_size.Height);
            return new Size(max_dim, max_dim);
        }

        /// <summary>
        /// The themed background is drawn over the base painting across the display rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (Application.RenderWithVisualStyles)
            {
                this.Renderer.DrawBackground(pevent.Graphics, this.DisplayRectangle);
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            _mouse_down = true;
        }

        /// <summary>
        /// Repaints so the pressed look goes away after release.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            _mouse_down = false;
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _hot = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hot = false;
        }

        private VisualStyleRenderer Renderer
        {
            get
            {
                return new VisualStyleRenderer(this.CurrentElement);
            }
        }

        /// <summary>
        /// Disabled takes priority over pressed, pressed over hot, and hot over normal.
        /// </summary>
        private VisualStyleElement CurrentElement
        {
            get
            {
                if (!Enabled) return VisualStyleElement.ComboBox.DropDownButton.Disabled;
                if (_mouse_down) return VisualStyleElement.ComboBox.DropDownButton.Pressed;
                if (_hot) return VisualStyleElement.ComboBox.DropDownButton.Hot;
                return VisualStyleElement.ComboBox.DropDownButton.Normal;
            }
        }

    }
}
