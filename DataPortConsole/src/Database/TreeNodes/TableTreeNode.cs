/*
 * Tree node that mirrors a DbTable. It starts with the table's name, leaves its parent when the
 * table raises Dropped, and takes the new name when the table raises Renamed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dallerex.Data;

namespace DataPortConsole.Database.TreeNodes
{
  public class TableTreeNode : TreeNode
  {
    public TableTreeNode(DbTable table, int iImage, int iSelectedImage)
      : base(table.Name, iImage, iSelectedImage)
    {
      table.Dropped += new EventHandler<EventArgs>(table_Dropped);
      table.Renamed += new EventHandler<TableRenamedEventArgs>(table_Renamed);
    }

    void table_Dropped(object sender, EventArgs e)
    {
      // The node may already be detached when the table is dropped.
      if (this.Parent != null)
        this.Parent.Nodes.Remove(this);
    }

    void table_Renamed(object sender, TableRenamedEventArgs e)
    {
      this.Text = e.NewName;
    }
  }
}
