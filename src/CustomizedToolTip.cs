using System.Drawing;
using System.Windows.Forms;

namespace belratec
{
    /// <summary>
    /// A tooltip that draws its text in its own Font and, unless AutoSize is set, in its own Size.
    /// </summary>
    public class CustomizedToolTip : ToolTip
    {
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public bool AutoSize { get; set; } = true;
        public Size Size { get; set; }
        private IWin32Window _shownOn;

        public CustomizedToolTip()
        {
            OwnerDraw = true;
            Popup += OnPopup;
            Draw += OnDraw;
        }

        /// <summary>
        /// Removes all tip texts and hides the tip last shown, which Mono's RemoveAll leaves up.
        /// </summary>
        public new void RemoveAll()
        {
            if (_shownOn != null) Hide(_shownOn);
            base.RemoveAll();
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            _shownOn = e.AssociatedWindow;
            e.ToolTipSize = AutoSize
                ? TextRenderer.MeasureText(GetToolTip(e.AssociatedControl), Font) + new Size(8, 8)
                : Size;
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, Font, Rectangle.Inflate(e.Bounds, -4, -4), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
