/*
 * Exposes a SyncClient to a property grid, grouping its values under Client, Synchronization and
 * Database categories and hiding the raw object from the grid with Browsable(false). Only Name and
 * FileName can be written. Each setter assigns the new value to the client and calls Update to
 * persist it. If Update returns true, the bound tree node is relabelled; if it returns false, the
 * old value is put back. A DbException is shown in a DbExceptionDialog rather than propagated.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.Sql;
using Dallerex.Data.Sync;
using Dallerex.Data.Design;

namespace DataPortConsole.Database.Properties
{
  public class SyncClientProperties : PropertyBase
  {
    /// <summary>
    /// The wrapped client. Every property reads or writes through it, so a null here makes each
    /// property throw.
    /// </summary>
    SyncClient m_syncCli;

    public SyncClientProperties(SyncClient syncCli, TreeNode node)
      : base(node)
    {
      m_syncCli = syncCli;
    }

    [Browsable(false)]
    public SyncClient Client
    {
      get { return m_syncCli; }
    }

    [Category("Client")]
    public string Name
    {
      get { return m_syncCli.Name; }
      set
      {
        // Saved so that a false result from Update can roll the in-memory name back, leaving the
        // object in step with what was stored.
        string strOldName = m_syncCli.Name;

        try
        {
          m_syncCli.Name = value;
          // The node caption changes only after Update succeeds, so the tree never shows a name
          // that failed to persist.
          if (m_syncCli.Update())
            m_treeNode.Text = value;
          else
            m_syncCli.Name = strOldName;
        }
        catch (DbException e)
        {
          Dallerex.Data.Gui.DbExceptionDialog dialog
            = new Dallerex.Data.Gui.DbExceptionDialog(e);
          dialog.ShowDialog();
        }
      }
    }

    [Category("Client")]
    [Description("Client name.")]
    public Guid ID
    {
      get { return m_syncCli.Guid; }
    }

    [Category("Synchronization")]
    [Description("Synchronization generation number.")]
    public int Generation
    {
      get { return m_syncCli.Generation; }
    }

    [Category("Synchronization")]
    [Description("Last sinchronization time.")]
    public DateTime Time
    {
      get { return m_syncCli.Time; }
    }

    [Category("Synchronization")]
    [Description("Initial synchronization IDENTITY seed.")]
    public int Seed
    {
      get { return m_syncCli.Seed; }
    }

    [Category("Database")]
    [Description("Database file name on client.")]
    public string FileName
    {
      get { return m_syncCli.FileName; }
      set
      {
        // Same rollback pattern as Name. On success the tree node caption is set to the new file
        // name value.
        string strOldName = m_syncCli.FileName;

        try
        {
          m_syncCli.FileName = value;
          if (m_syncCli.Update())
            m_treeNode.Text = value;
          else
            m_syncCli.FileName = strOldName;
        }
        catch (DbException e)
        {
          Dallerex.Data.Gui.DbExceptionDialog dialog
            = new Dallerex.Data.Gui.DbExceptionDialog(e);
          dialog.ShowDialog();
        }
      }
    }

    [Category("Database")]
    [Description("Connection string to open the client database.")]
    public string Connection
    {
      get { return m_syncCli.Connection; }
    }
  }
}
