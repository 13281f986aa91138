/*
 * Tree-view handler for relationship diagram nodes, which are recognised by a DiagramProperties
 * tag. IsSelected also records the selected node's text in m_strName. Open shows the node's
 * diagram form and reuses one already attached to the diagram. Delete asks the user to confirm,
 * then removes the diagram from both the tree and its database's diagram list.
 */
namespace DataPortConsole.Database.UI
	{
	using System.Windows.Forms;
	using Dallerex.Data.SqlCe.Core;
    using Dallerex.Data.Gui;
	using Dallerex.Data.Gui.SqlCe;
	using System.Collections.Generic;
    using DataPortConsole.Database.Properties;
    using WeifenLuo.WinFormsUI.Docking;


	/// <summary>
	/// DiagramUI class.
	///  Provides browser user interface (UI) for Microsoft SQL server compact edition diagram. 
	/// </summary>
	public class DiagramUI : BaseUI
		{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public DiagramUI(ConsoleForm main, TreeView tree) : base(main, tree) 
			{
			}
		#endregion

		/// <summary>
		/// Indicates whether a sub-folder of the tree view is selected.
		/// </summary>
		public override bool IsSelected
			{
			get { 
				TreeNode node = m_tree.SelectedNode;
				if (node != null && node.Tag as DiagramProperties != null)
					{
					m_strName = node.Text;
					return true;
					}
				return false;
				}
			}

        /// <summary>
        /// Called to open the diagram.
        /// </summary>
        /// <param name="node">The tree node</param>
        public void Open(TreeNode node)
        {
            if (node == null)
                return;

            if (node.Tag as DiagramProperties != null)
                {
                DiagramProperties diagramProps = node.Tag as DiagramProperties;
                // The parent node's tag supplies the database properties; the as cast gives null
                // when the tag holds another type.
                DatabaseProperties dbProps = node.Parent.Tag as DatabaseProperties;

                RelDiagramForm diagramForm = diagramProps.Form;
                if (diagramForm == null)
                    diagramForm = new RelDiagramForm(m_mainForm, dbProps, diagramProps);

                // In system MDI style the form becomes an MDI child of the main form; otherwise it
                // is shown as a document in the main form's dock panel.
                if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
                    {
                    diagramForm.MdiParent = (Form)m_mainForm;
                    diagramForm.Show();
                    return;
                    }
                else
                    diagramForm.Show(m_mainForm.DockPanel);
                }
        }

        /// <summary>
        /// Opens the diagram on the currently selected node; a null or non-diagram selection does
        /// nothing.
        /// </summary>
        public void Open()
		{
			Open(m_tree.SelectedNode);
			}


		/// <summary>
		/// Called to delete the diagram 
		/// </summary>
		public void Delete()
		{
			TreeNode node = m_tree.SelectedNode;
			if (node == null)
				return;

			if (node.Tag as DiagramProperties != null)
				{
				DiagramProperties diagramProps = node.Tag as DiagramProperties;
				DialogResult dlgResult = MessageBox.Show("Are you sure you want to delete diagram " + diagramProps.Name + " ?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dlgResult == DialogResult.Yes) 
					{
                    // OnDeleting runs before the node and the list entry are removed, so the
                    // diagram is still in the database's list while it runs.
                    diagramProps.OnDeleting();
                    node.Parent.Nodes.Remove(node);
                    diagramProps.DatabaseProperties.Diagrams.Remove(diagramProps);
					}
				}
		}
		}
	}
