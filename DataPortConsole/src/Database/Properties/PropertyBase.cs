/*
 * Base class for property objects tied to a TreeNode; the node is exposed read-only and hidden
 * from property grids by Browsable(false).
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace DataPortConsole.Database.Properties
{
    public class PropertyBase
    {
		protected TreeNode			m_treeNode;

		public PropertyBase( TreeNode treeNode)
		{
			m_treeNode = treeNode;
		}

		[Browsable(false)]
		public TreeNode		TreeNode
		{
			get { return m_treeNode; }
		}
	}
}
