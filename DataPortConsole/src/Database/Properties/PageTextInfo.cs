namespace DataPortConsole.Database.Properties
{
	/// <summary>
	/// The left, center and right texts of a printed page header or footer.
	/// </summary>
	public class PageTextInfo
	{
		private string m_strLeft;
		private string m_strCenter;
		private string m_strRight;

		public PageTextInfo()
			: this("", "", "")
		{
		}

		public PageTextInfo(string left, string center, string right)
		{
			m_strLeft = left;
			m_strCenter = center;
			m_strRight = right;
		}

		public string Left
		{
			get { return m_strLeft; }
			set { m_strLeft = value; }
		}

		public string Center
		{
			get { return m_strCenter; }
			set { m_strCenter = value; }
		}

		public string Right
		{
			get { return m_strRight; }
			set { m_strRight = value; }
		}
	}
}
