// Stand-in for Gui.Wizard.InfoContainer: the welcome area of a wizard page, an image down the left
// side and a large page title; the page's own controls go on the right.
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public class InfoContainer : UserControl
    {
        private const int ImageWidth = 164;
        private string m_strPageTitle = "";
        private Image m_image;

        public InfoContainer()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string PageTitle
        {
            get { return m_strPageTitle; }
            set { m_strPageTitle = value; this.Invalidate(); }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_image != null)
                e.Graphics.DrawImage(m_image, new Rectangle(0, 0, ImageWidth, this.Height));
            using (Font fontTitle = new Font(this.Font.FontFamily, 12, FontStyle.Bold))
            {
                e.Graphics.DrawString(m_strPageTitle, fontTitle, SystemBrushes.ControlText, new RectangleF(ImageWidth + 8, 8, this.Width - ImageWidth - 16, 48));
            }
        }
    }
}
