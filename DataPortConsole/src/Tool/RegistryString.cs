/*
 * Reads and writes one named value under a key in the current user's registry hive, and opens the
 * key afresh on each access.
 */
namespace DataPortConsole.Tool
{
	public class RegistryString
	{
		string m_strKey;
		string m_strName;

		public RegistryString(string strKey, string strName)
		{
			m_strKey = strKey;
			m_strName = strName;
		}

		public string Value
		{
			get
			{
				Microsoft.Win32.RegistryKey register = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(m_strKey);
				// A missing key or value reads as an empty string. Values that are not strings
				// come back through ToString.
				if (register == null)
					return "";
				object obj = register.GetValue(m_strName);
				register.Close();
				if (obj == null)
					return "";
				return obj.ToString();
			}
			set
			{
				// CreateSubKey makes the key if it is missing, so a write works on first use.
				Microsoft.Win32.RegistryKey register = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(m_strKey);
				if (register == null)
					return;
				register.SetValue(m_strName, value);
				register.Close();
			}
		}
	}
}
