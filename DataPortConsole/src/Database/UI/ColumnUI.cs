namespace DataPortConsole.Database.UI
	{
	using System.Windows.Forms;
	using Dallerex.Data.SqlCe.Core;
    using Dallerex.Data.Gui;
	using Dallerex.Data.Gui.SqlCe;
    using DataPortConsole.Database.Properties;

	/// <summary>
	/// Summary description for ColumnUI.
	/// </summary>
	public class ColumnUI : BaseUI
		{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ColumnUI(ConsoleForm main, TreeView tree) : base(main, tree) 
			{
			}
		#endregion

		/// <summary>
		/// Indicates whether a sub-folder of the tree view is selected.
		/// </summary>
		public override bool IsSelected
			{
			// Reading this property also stores the node text in m_strName. Callers that use the
			// name must read IsSelected first.
			get { 
				TreeNode node = m_tree.SelectedNode;
				if (node != null && node.Tag as ColumnProperties != null)
					{
					m_strName = node.Text;
					return true;
					}
				return false;
				}
			}

		/// <summary>
		/// Called when dropping the column.
		/// </summary>
		public void Drop()
			{
			TreeNode node = m_tree.SelectedNode;
			if (node == null)
				return;

			if (node.Tag as ColumnProperties != null)
				{
				ColumnProperties colProps = node.Tag as ColumnProperties;
				DialogResult dlgResult = MessageBox.Show("Column " + colProps.Name + " is about to be dropped. Are you sure?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Yes) 
					{
					SqlCeDatabase dbSqlCe = colProps.Column.Table.SqlCeDatabase;
					// The column supplies its own drop statement. The command is disposed in the
					// finally block whether or not it succeeds.
					SqlCeCmd sqlCeCmd = new SqlCeCmd(dbSqlCe, colProps.Column.DropCommand);
					try
						{
						sqlCeCmd.Execute();
						// The tree node and the table's column are removed only after Execute
						// succeeds. On a DbException the node stays and the error dialog is shown.
						node.Parent.Nodes.Remove(node);
						colProps.Column.Table.Columns.Remove(colProps.Column);
						}
					catch(Dallerex.Data.DbException ex)
						{
						DbExceptionDialog dlg = new DbExceptionDialog(ex);
						dlg.ShowDialog();
						}
					finally
						{
						sqlCeCmd.Dispose();
						}
					}
				}
			}

		/// <summary>
		/// Called when renaming the column.
		/// </summary>
		public void Rename()
			{
			TreeNode node = m_tree.SelectedNode;
			if (node == null)
				return;

			if (node.Tag as ColumnProperties != null)
				{
				ColumnProperties colProps = node.Tag as ColumnProperties;
				// The label edit starts from the column's stored name, not from whatever text the
				// node shows.
				node.Text = colProps.Name;
				node.BeginEdit();
				}	
			}
		}
	}
