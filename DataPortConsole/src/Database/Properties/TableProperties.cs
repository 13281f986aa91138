using System.ComponentModel;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Design;
using Dallerex.Data.Gui;

namespace DataPortConsole.Database.Properties
{
  /// <summary>
  /// Define properties for a database table
  /// </summary>
  public class TableProperties
  {
    /// <summary>
    /// Property-grid wrapper around a table; attributes control what the grid shows and unbrowsable
    /// members serve other code.
    /// </summary>
    private DbTable m_table;
    private DatabaseProperties m_dbProps;
    TableScriptGenerator m_generator;
    TableGridForm m_formGrid;

    /// <summary>
    /// Create the properties to manage a table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="dbProps">The database properties.</param>
    internal TableProperties(DbTable table, DatabaseProperties dbProps)
    {
      m_table = table;
      m_dbProps = dbProps;
      m_generator = new TableScriptGenerator(table);
    }

    /// <summary>
    /// Returns the underlying table object.
    /// </summary>
    [Browsable(false)]
    public DbTable Table
    {
      get { return m_table; }
    }

    /// <summary>
    /// Returns the underlying table object as a SqlCeTable.
    /// </summary>
    [Browsable(false)]
    public SqlCeTable SqlCeTable
    {
      // Returns null when the table is not a SqlCeTable.
      get { return m_table as SqlCeTable; }
    }

    /// <summary>
    /// Table schema.
    /// </summary>
    [Description("Table schema.")]
    [Category("Table")]
    public string Schema
    {
      get { return m_table.Schema; }
    }

    /// <summary>
    /// Table name. You can rename the table by entering a new name in this property.
    /// </summary>
    [Description("Table name. You can rename the table by entering a new name in this property.")]
    [Category("Table")]
    public string Name
    {
      get { return m_table.Name; }
      // Renaming goes through the table; database errors are shown in a dialog and not rethrown,
      // so the grid keeps working.
      set
      {
        try
        {
          m_table.Rename(value);
        }
        catch (DbException e)
        {
          DbExceptionDialog dialog = new DbExceptionDialog(e);
          dialog.ShowDialog();
        }
      }
    }

    /// <summary>
    /// CREATE command.
    /// </summary>
    [DisplayName("SQL CREATE command")]
    [Description("SQL CREATE command for this table.")]
    [Category("SQL")]
    public string CreateCommand
    {
      get
      {
        // Zero columns means the schema has not been loaded yet, so a prompt is shown instead of
        // an empty CREATE statement.
        if (m_table.Columns.Count == 0)
          return "<Load schema>";

        return m_table.CreateCommand;
      }
    }

    /// <summary>
    /// DROP command.
    /// </summary>
    [DisplayName("SQL DROP command")]
    [Description("SQL DROP command for this table.")]
    [Category("SQL")]
    public string DropCommand
    {
      get { return m_table.DropCommand; }
    }

    /// <summary>
    /// Number of columns in the table.
    /// </summary>
    [DisplayName("Number of columns")]
    [Description("Number of columns in the table.")]
    [Category("Schema")]
    public int ColumnCount
    {
      get { return m_table.Columns.Count; }
    }

    /// <summary>
    /// Returns the TableScriptGenerator for this table.
    /// </summary>
    [Browsable(false)]
    public TableScriptGenerator Generator
    {
      get { return m_generator; }
    }

    /// <summary>
    /// Returns the DatabaseProperties.
    /// </summary>
    [Browsable(false)]
    public DatabaseProperties DatabaseProperties
    {
      get { return m_dbProps; }
    }

    /// <summary>
    /// Returns the open grid form, if any.
    /// </summary>
    [Browsable(false)]
    public TableGridForm GridForm
    {
      get { return m_formGrid; }
      set { m_formGrid = value; }
    }

    public override string ToString()
    {
      return m_table.Name;
    }
  }
}
