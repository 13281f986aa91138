// Stand-in for Gui.Wizard.Header: the band at the top of a wizard page with a bold title, a
// description below it and an image on the right.
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public class Header : UserControl
    {
        private string m_strTitle = "";
        private string m_strDescription = "";
        private Image m_image;

        public Header()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; this.Invalidate(); }
        }

        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; this.Invalidate(); }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int nTextWidth = this.Width - 24;
            if (m_image != null)
            {
                e.Graphics.DrawImage(m_image, this.Width - m_image.Width - 8, (this.Height - m_image.Height) / 2);
                nTextWidth -= m_image.Width + 8;
            }
            using (Font fontBold = new Font(this.Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(m_strTitle, fontBold, SystemBrushes.ControlText, new RectangleF(8, 8, nTextWidth, fontBold.Height));
                e.Graphics.DrawString(m_strDescription, this.Font, SystemBrushes.ControlText, new RectangleF(24, 12 + fontBold.Height, nTextWidth - 16, this.Height - 16 - fontBold.Height));
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, this.Height - 2, this.Width, this.Height - 2);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, this.Height - 1, this.Width, this.Height - 1);
        }
    }
}
