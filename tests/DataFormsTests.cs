/*
 * Exercises the explorer's property objects, tree nodes and dialogs on real databases, building
 * some of them directly and reaching their private fields and handlers by reflection. Each test
 * instance opens one local pipe in the constructor and closes it in Dispose before its temporary
 * folder is deleted. Create makes a database from Schema and loads its schema, Run executes a
 * statement, and Query reads a result into a DataTable. Error dialogs raised by the code under
 * test are answered through DialogDesignTests.Answer, which counts them and closes them.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// The data layer as the explorer's property objects, tree nodes and forms use it, on databases
/// created through the desktop pipe.
/// </summary>
public class DataFormsTests : IDisposable
{
    /// <summary>
    /// Six statements joined by ';'. There is no trailing ';', so the plain Split in Create yields
    /// no empty statement. IDENTITY (1,1) gives Ann the Id 1, which the order's CustomerId refers
    /// to, so the foreign key holds and each table has a row.
    /// </summary>
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, Code nchar(5), CONSTRAINT PK_Customers PRIMARY KEY (Id), CONSTRAINT UQ_Code UNIQUE (Code));" +
        "CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id);" +
        "CREATE INDEX IX_Customers_Name ON Customers (Name);" +
        "INSERT INTO Customers (Name, Code) VALUES ('Ann', 'A1');" +
        "INSERT INTO Orders (OrderId, CustomerId) VALUES (10, 1)";

    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DataFormsTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// One pipe serves every database a test creates; all of them go through it until Dispose
    /// closes it.
    /// </summary>
    readonly Pipe m_pipe = new Pipe();

    public DataFormsTests()
    {
        Directory.CreateDirectory(m_strFolder);
        // Asserting here fails every test at once if the local pipe cannot be opened.
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        // The pipe is closed before the folder is deleted.
        m_pipe.Close();
        Directory.Delete(m_strFolder, true);
    }

    SqlCeDatabase Create(string strName, string strPassword)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strName));
        db.Password = strPassword;
        Assert.True(db.Create(true));
        foreach (string strStatement in Schema.Split(';'))
        {
            Run(db, strStatement);
        }
        // The schema is loaded after the statements, so db.Tables lists both created tables.
        db.LoadSchema();
        return db;
    }

    static void Run(SqlCeDatabase db, string strSql)
    {
        using (SqlCeCmd cmd = new SqlCeCmd(db, strSql))
        {
            cmd.Execute();
        }
    }

    /// <summary>
    /// The rowset is disposed before returning, so the caller receives only the DataTable the rows
    /// were loaded into.
    /// </summary>
    static DataTable Query(SqlCeDatabase db, string strSql)
    {
        using (SqlCeRowset rowset = new SqlCeCmd2(db, strSql).ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Query");
            rowset.LoadDataTable(table);
            return table;
        }
    }

    [Fact]
    public void DatabasePropertiesAndTreeShowTheTablesAndTheViews()
    {
        // A password is set, which is why AskPassword is expected to be true.
        SqlCeDatabase db = Create("tree.sdf", "pw");
        DatabaseProperties props = new DatabaseProperties(db);
        bool bClosed = false;
        // The flag records the Closed event, checked after db.Close at the end.
        props.Closed += delegate { bClosed = true; };
        Assert.Equal("SQL Compact Edition 3.5", props.Version);
        Assert.Equal(2, props.TableCount);
        Assert.True(props.AskPassword);
        Assert.Contains(db.FileName, props.Connection);

        // The node type is looked up by name and built with the property object and two zeros as
        // its constructor takes them; Populate then fills its child folders.
        Type type = typeof(DatabaseProperties).Assembly.GetType("DataPortConsole.Database.TreeNodes.DatabaseTreeNode");
        TreeNode node = (TreeNode)Activator.CreateInstance(type, props, 0, 0);
        node.Tag = props;
        type.GetMethod("Populate").Invoke(node, null);
        Assert.Equal("Tables (2)", node.Nodes[0].Text);
        Assert.Equal("Customers", node.Nodes[0].Nodes[0].Text);
        // GetTableProperties wraps the very table instance of db.Tables, not a copy.
        Assert.Same(db.Tables[1], props.GetTableProperties((SqlCeTable)db.Tables[1]).Table);

        // Each view the tree lists opens as its query.
        Assert.Equal(7, node.Nodes[1].Nodes.Count);
        foreach (TreeNode view in node.Nodes[1].Nodes)
        {
            // Schema inserted one customer and one order, so every listed view is expected to
            // return at least one row.
            Assert.NotEmpty(Query(db, ((ViewProperties)view.Tag).SqlCommand).Rows);
        }

        // A table a query created joins the tree.
        Run(db, "CREATE TABLE Extra (Id int)");
        // The table was made by raw SQL, so the database is told of it, and the test expects the
        // tree's "Tables" label to follow with the new count.
        db.OnNewTable("Extra");
        Assert.Equal("Tables (3)", node.Nodes[0].Text);

        db.Close();
        // Closing the database raised the Closed event of the DatabaseProperties built on it.
        Assert.True(bClosed);
    }

    [Fact]
    public void TableDesignAltersATableAndRestoresItsKeys()
    {
        SqlCeDatabase db = Create("design.sdf", "");
        DatabaseProperties props = new DatabaseProperties(db);
        SqlCeTable customers = (SqlCeTable)db.Tables["Customers"];
        TableDesignDialog dlg = new TableDesignDialog(null, props, customers, TableDesignMode.Alter);
        // The dialog's private column table; its rows follow the table's columns, so row 0 is Id,
        // row 1 Name and row 2 Code.
        DataTable columns = (DataTable)typeof(TableDesignDialog).GetField("dtColumn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
        Assert.Equal("nvarchar(40)", columns.Rows[1]["colType"]);
        Assert.Equal(true, columns.Rows[0]["colIdentity"]);

        // Three changes in one alter: Name widened from 40 to 80, Code renamed to Zip, and a
        // nullable Phone column appended.
        columns.Rows[1]["colType"] = "nvarchar(80)";
        columns.Rows[2]["colName"] = "Zip";
        DataRow added = columns.NewRow();
        added["colName"] = "Phone";
        added["colType"] = "nvarchar(20)";
        added["colNull"] = true;
        columns.Rows.Add(added);

        bool bAltered;
        int nErrors = 0;
        string strErr = "";
        // Each error dialog is counted, its control texts are kept in strErr and it is closed, so
        // a failing alter shows the engine's message in the assertion below.
        using (DialogDesignTests.Answer<DbExceptionDialog>(delegate(DbExceptionDialog error) { nErrors++; strErr = Dump(error); error.Close(); }))
        {
            // AlterTable is private and returns whether the alter succeeded.
            bAltered = (bool)typeof(TableDesignDialog).GetMethod("AlterTable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, null);
        }
        Assert.True(strErr == "", strErr);
        Assert.True(bAltered);
        dlg.Dispose();

        // Both tables are reloaded from the database, since Orders' foreign key refers to
        // Customers and must survive the rebuild.
        customers.LoadSchema();
        SqlCeTable orders = (SqlCeTable)db.Tables["Orders"];
        orders.LoadSchema();
        Assert.Equal("nvarchar(80)", customers.Columns["Name"].FullSqlType);
        Assert.NotNull(customers.Columns["Zip"]);
        Assert.NotNull(customers.Columns["Phone"]);
        Assert.Equal("PK_Customers", customers.PrimaryKey.Name);
        Assert.NotNull(customers.Indexes["IX_Customers_Name"]);
        Assert.Single(customers.UniqueConstraints);
        Assert.Single(orders.ForeignKeys);
        // The existing row is still there after the alter.
        Assert.Equal("Ann", Query(db, "SELECT Name FROM Customers").Rows[0][0]);
    }

    /// <summary>
    /// Joins a control's text with those of all its descendants, depth first, separated by '|'.
    /// </summary>
    static string Dump(Control control)
    {
        string strText = control.Text;
        foreach (Control child in control.Controls)
            strText += "|" + Dump(child);
        return strText;
    }

    [Fact]
    public void TableDesignTakesATypeTypedInTheTypeBox()
    {
        SqlCeDatabase db = Create("typed.sdf", "");
        TableDesignDialog dlg = new TableDesignDialog(null, new DatabaseProperties(db), (SqlCeTable)db.Tables["Customers"], TableDesignMode.Alter);
        dlg.Show();
        Application.DoEvents();
        DataGridView grid = DialogDesignTests.Control<DataGridView>(dlg, "gridTable");
        string strError = null;
        grid.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { strError = e.Exception.Message; };
        // A failed commit shows its message in a box, which is closed for the assertion below.
        Timer timer = new Timer();
        // Each tick closes the first open form whose type name matches and returns at once, so the
        // OpenForms collection is not enumerated further after a form is closed.
        timer.Tick += delegate { foreach (Form form in Application.OpenForms) if (form.GetType().Name == "MessageBoxForm") { form.Close(); return; } };
        timer.Start();

        // Column 1 of row 1 is the Name row's type cell, the value the final assertion reads.
        grid.CurrentCell = grid[1, 1];
        grid.BeginEdit(true);
        ComboBox box = (ComboBox)grid.EditingControl;
        // Clearing the selection leaves the typed text, not a list item, as the box's value.
        box.SelectedIndex = -1;
        box.Text = "nvarchar(70)";
        // Moving to another cell ends the edit and commits the typed type, which is where a
        // DataError would be raised.
        grid.CurrentCell = grid[2, 1];
        // The timer is stopped before the assertions so it cannot close anything afterwards.
        timer.Stop();
        Assert.Null(strError);
        Assert.Equal("nvarchar(70)", grid[1, 1].Value);
        dlg.Close();
    }

    [Fact]
    public void StatisticsListTheIndexesOfTheDatabase()
    {
        SqlCeDatabase db = Create("stats.sdf", "");
        IndexStatsForm form = new IndexStatsForm(new DatabaseProperties(db), null, null);
        // The form's private table of statistics; column 1 of each row holds an index name.
        DataTable main = (DataTable)typeof(IndexStatsForm).GetField("m_dtMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        Assert.Contains(main.Select(), delegate(DataRow row) { return "IX_Customers_Name".Equals(row[1]); });
        form.Dispose();
    }

    [Fact]
    public void RepairRewritesTheFileWithItsRows()
    {
        // The database is closed before the repair and reopened with db.Open at the end to check
        // the rewritten file.
        SqlCeDatabase db = Create("repair.sdf", "");
        db.Close();
        // The connection gets its own pipe, closed at the end through conn.Pipe.
        LocalConnection conn = new LocalConnection(new DataSet());
        Assert.Equal(PipeStatus.Success, conn.TryConnect());
        RepairDatabaseDialog dlg = new RepairDatabaseDialog(conn);
        dlg.FileName = db.FileName;
        // The engine of the file's version (3.5): another refuses the file.
        DialogDesignTests.Control<ComboBox>(dlg, "cbxEngine").SelectedIndex = 1;

        int nErrors = 0;
        using (DialogDesignTests.Answer<DbExceptionDialog>(delegate(DbExceptionDialog error) { nErrors++; error.Close(); }))
        {
            // The repair button's private click handler, invoked with a null sender as Menu does
            // in ConsoleTests.
            typeof(RepairDatabaseDialog).GetMethod("btnRepair_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { null, EventArgs.Empty });
        }
        Assert.Equal(0, nErrors);
        // The test expects the repair to leave no ".tmp" file beside the database.
        Assert.False(File.Exists(db.FileName + ".tmp"));
        Assert.True(db.Open());
        Assert.Equal("Ann", Query(db, "SELECT Name FROM Customers").Rows[0][0]);
        dlg.Dispose();
        conn.Pipe.Close();
    }
}
