/*
 * Holds a view name, together with its database properties and tree node, for the property grid,
 * and builds the query that reads the view.
 */
namespace DataPortConsole.Database.Properties
{
	using System.Windows.Forms;
	using System.ComponentModel;

	public class ViewProperties : PropertyBase
	{
		#region Fields

		private DatabaseProperties m_dbProps;

		private string m_strViewName;

		#endregion

		#region Constructors

		internal ViewProperties (string strViewName, DatabaseProperties dbProps, TreeNode treeNode) 
			: base (treeNode)
		{
			m_dbProps = dbProps;
			m_strViewName = strViewName;
		}

		#endregion

		#region Properties

		[Category ("View"), Description ("View name.")]
		public string Name
		{
			get { return m_strViewName; }
		}

		[Category ("View"), Description ("View SQL command."), DisplayName ("SQL command")]
		public string SqlCommand
		{
			// The name is inserted as it is, without quoting, so view Customers gives "SELECT *
			// FROM Customers".
			get { return "SELECT * FROM " + m_strViewName; }
		}

		[Browsable (false)]
		public DatabaseProperties DatabaseProperties
		{
			get { return m_dbProps; }
		}

		#endregion
	}
}
