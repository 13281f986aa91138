/*
 * Runs index commands from the console's tree view, acting only when the selected node's Tag is an
 * IndexProperties. Each command re-reads m_tree.SelectedNode and returns quietly if nothing
 * suitable is selected. Drop asks for confirmation, runs the index's DROP command on the owning
 * SQL CE database, then removes the node and the index from the table. Edit opens a
 * unique-constraint or index design dialog and refreshes the explorer on OK, but refuses primary
 * keys. ShowStatistics opens a stats form as an MDI child or as a docked document, depending on
 * the dock panel style.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Gui;

using DataPortConsole.Database.Properties;

namespace DataPortConsole.Database.UI
{
  public class IndexUI : BaseUI
  {
    public IndexUI(ConsoleForm main, TreeView tree)
      : base(main, tree)
    { }

    public override bool IsSelected
    {
      get
      {
        TreeNode node = m_tree.SelectedNode;

        if (node != null && node.Tag is IndexProperties)
        {
          // Side effect of a true result: the node text is stored in m_strName, so that field
          // holds the selected index's name only after this getter has run.
          m_strName = node.Text;
          return true;
        }

        return false;
      }
    }

    public void Drop()
    {
      TreeNode node = m_tree.SelectedNode;
      if (node == null)
        return;

      if (node.Tag is IndexProperties)
      {
        IndexProperties ndxProps = node.Tag as IndexProperties;

        DialogResult result = MessageBox.Show(
          new StringBuilder("Index ")
            .Append(ndxProps.Name)
            .Append(" is about to be dropped. Are you sure?")
            .ToString(),
          "Warning",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question);
        if (result == DialogResult.Yes)
        {
          SqlCeDatabase db = ndxProps.Index.SqlCeTable.SqlCeDatabase;
          SqlCeCmd command = new SqlCeCmd(db, ndxProps.Index.DropCommand);
          try
          {
            // The tree and the schema are changed only after Execute succeeds. If it throws, the
            // catch shows the error and both stay as they were.
            command.Execute();
            node.Parent.Nodes.Remove(node); // remove from the tree
            // and from the table's schema, as a dropped foreign key is
            ndxProps.Index.SqlCeTable.RemoveIndex(ndxProps.Index);
          }
          catch (DbException e)
          {
            DbExceptionDialog dialog = new DbExceptionDialog(e);
            dialog.ShowDialog();
          }
          finally
          {
            // Disposed in finally so the command is released whether the drop succeeded or failed.
            command.Dispose();
          }
        }
      }
    }

    public void Rename()
    {
      TreeNode node = m_tree.SelectedNode;
      if (node == null)
        return;

      if (node.Tag is IndexProperties)
        node.BeginEdit();
    }

    public void Edit()
    {
      TreeNode node = m_tree.SelectedNode;
      if (node == null)
        return;

      if (node.Tag is IndexProperties)
      {
        IndexProperties ndxProps = node.Tag as IndexProperties;

        // The unique-constraint test runs first, so an index flagged as both unique constraint and
        // primary key opens the unique dialog.
        if (ndxProps.Index.IsUniqueConstraint)
        {
          UniqueDesignDialog dialog
            = new UniqueDesignDialog(ndxProps.Index.SqlCeTable, ndxProps.Index);
          if (dialog.ShowDialog() == DialogResult.OK)
            m_mainForm.DataExplorer.RefreshView();
        }
        else if (ndxProps.Index.IsPrimaryKey)
        {
          MessageBox.Show(
            "Primary key properties are changed through the table design dialog.",
            "Warning",
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
        }
        else
        {
          IndexDesignDialog dialog
            = new IndexDesignDialog(ndxProps.Index.SqlCeTable, ndxProps.Index);
          if (dialog.ShowDialog() == DialogResult.OK)
            m_mainForm.DataExplorer.RefreshView();
        }
      }
    }

    public void ShowStatistics()
    {
      TreeNode node = m_tree.SelectedNode;
      if (node == null)
        return;

      if (node.Tag is IndexProperties)
      {
        IndexProperties ndxProps = node.Tag as IndexProperties;

        IndexStatsForm form = new IndexStatsForm(ndxProps.DatabaseProperties, null, ndxProps);
        // SystemMdi style needs a real MDI child of the main form. Every other style shows the
        // form inside the dock panel.
        if (m_mainForm.DockPanel.DocumentStyle == DocumentStyle.SystemMdi)
        {
          form.MdiParent = m_mainForm;
          form.Show();
        }
        else
          form.Show(m_mainForm.DockPanel);
      }
    }
  }
}
