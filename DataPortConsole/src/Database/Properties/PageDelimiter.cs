/*
 * Holds a page delimiter's text as a PageTextInfo, created empty or from left, center and right
 * strings, plus a line color that defaults to gray.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DataPortConsole.Database.Properties
{
	public class PageDelimiter : Component
	{

		private PageTextInfo textInfo;
		private Color lineColor = Color.Gray;

		public PageDelimiter()
		{
			textInfo = new PageTextInfo();
		}

		public PageDelimiter(string left, string center, string right)
		{
			textInfo = new PageTextInfo(left, center, right);
		}

		public Color LineColor
		{
			get { return lineColor; }
			set { lineColor = value; }
		}

		public PageTextInfo Text
		{
			get { return textInfo; }
		}
	}
}
