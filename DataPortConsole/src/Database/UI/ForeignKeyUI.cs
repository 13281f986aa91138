/*
 * Runs foreign-key actions for the node selected in the schema tree; a node counts when its Tag
 * holds ForeignKeyProperties. Drop asks for confirmation, executes the key's drop command, and
 * only then removes the node and the key from its table. Edit opens the design dialog with the
 * table and the current key, and refreshes the explorer view when the user confirms.
 */
namespace DataPortConsole.Database.UI
{
	using System.Collections.Generic;
	using System.Text;
	using System.Windows.Forms;

	using Dallerex.Data;
	using Dallerex.Data.SqlCe.Core;

	using DataPortConsole.Database.Properties;

	public class ForeignKeyUI : BaseUI
	{
		#region Constructors

		public ForeignKeyUI (ConsoleForm main, TreeView tree)
			: base (main, tree)
		{
		}

		#endregion

		#region Properties

		public override bool IsSelected
		{
			// Reading this has a side effect: when it matches, it stores the node text in
			// m_strName.
			get
			{
				TreeNode node = m_tree.SelectedNode;
				if (node != null && node.Tag is ForeignKeyProperties)
				{
					m_strName = node.Text;
					return true;
				}

				return false;
			}
		}

		#endregion

		#region Methods

		public void Drop ()
		{
			TreeNode node = m_tree.SelectedNode;
			if (node == null) return;

			if (node.Tag is ForeignKeyProperties)
			{
				ForeignKeyProperties fkProps = node.Tag as ForeignKeyProperties;

				DialogResult dr;

				StringBuilder sb = new StringBuilder ();
				sb.Append ("Foreign key ");
				sb.Append (fkProps.Name);
				sb.Append (" is about to be dropped. Are you sure?");

				dr = MessageBox.Show (sb.ToString (), 
					"Warning", 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question);
			
				if (dr == DialogResult.Yes)
				{
					SqlCeTable table = fkProps.ForeignKey.Table as SqlCeTable;
					SqlCeDatabase database = table.SqlCeDatabase;
					SqlCeCmd cmd = new SqlCeCmd (database, fkProps.ForeignKey.DropCommand);

					// The node and the key are removed only after Execute returns, so a
					// DbException leaves both the tree and the table's key list as they were.
					try
					{
						cmd.Execute ();

						node.Parent.Nodes.Remove (node);
						table.ForeignKeys.Remove (fkProps.ForeignKey);
					}
					catch (DbException dbe)
					{
						Dallerex.Data.Gui.DbExceptionDialog errorDialog = new Dallerex.Data.Gui.DbExceptionDialog (dbe);
						errorDialog.ShowDialog ();
					}
					finally
					{
						// Runs on both success and failure, so the command is disposed either way.
						cmd.Dispose ();
					}
				}
			}
		}

		public void Edit ()
		{
			TreeNode node = m_tree.SelectedNode;
			if (node == null) return;

			if (node.Tag is ForeignKeyProperties)
			{
				ForeignKeyProperties fkProps = node.Tag as ForeignKeyProperties;
				SqlCeTable table = fkProps.ForeignKey.Table as SqlCeTable;
				SqlCeForeignKey oldFK = fkProps.ForeignKey as SqlCeForeignKey;

				ForeignKeyDesignDialog design = new ForeignKeyDesignDialog (table, oldFK);
				// On OK the whole explorer view is refreshed rather than this node alone; on
				// Cancel nothing is refreshed.
				if (design.ShowDialog () == DialogResult.OK)
				{
					m_mainForm.DataExplorer.RefreshView ();
				}
			}
		}

		#endregion
	}
}
