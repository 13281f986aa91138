/*
 * Runs the data layer directly on real databases: schema loading, generated CREATE commands,
 * renames and drops as tree nodes show them, column edits, index ranges, statement parameters,
 * engine errors, rebuilding keys around an ALTER, and writing rows back through the table adapter
 * and the command builder. Each test instance opens one local pipe and a unique temporary folder
 * and releases both in Dispose. Create builds a database from semicolon-separated SQL and loads
 * its schema, and Run executes one statement.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using DataPortConsole.Database.TreeNodes;
using Xunit;

/// <summary>
/// The data layer on real databases created through the desktop pipe in a temporary folder.
/// </summary>
public class DataTests : IDisposable
{
    /// <summary>
    /// Four statements: two tables, a foreign key with ON DELETE CASCADE, and a descending index.
    /// The tests below rely on Total's DEFAULT 0, the ntext Note and the nchar(5) Code.
    /// </summary>
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, Code nchar(5), CONSTRAINT PK_Customers PRIMARY KEY (Id), CONSTRAINT UQ_Code UNIQUE (Code));" +
        "CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, Total numeric(10,2) DEFAULT 0, Note ntext, CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id) ON DELETE CASCADE;" +
        "CREATE INDEX IX_Orders_Total ON Orders (Total DESC)";

    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));
    readonly Pipe m_pipe = new Pipe();

    public DataTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        m_pipe.Close();
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Empty entries are dropped, so an empty string creates a database with no tables, as the
    /// target in CreateCommandsRecreateTheSchemaInANewDatabase needs.
    /// </summary>
    SqlCeDatabase Create(string strName, string strPassword, string strSql)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strName));
        db.Password = strPassword;
        Assert.True(db.Create(true));
        foreach (string strStatement in strSql.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            new SqlCeCmd(db, strStatement).Execute();
        }
        // The schema is loaded after the statements have run, so Tables lists what they created.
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

    [Fact]
    public void OpenLoadsTablesColumnsKeysAndIndexes()
    {
        // The database is created with a password and closed at once, so the test goes through the
        // Open path with the same password.
        Create("shop.sdf", "secret", Schema).Close();

        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "shop.sdf"));
        db.Password = "secret";
        Assert.True(db.Open());
        db.LoadSchema();
        // Names come back in the order Customers, Orders.
        Assert.Equal(new string[] { "Customers", "Orders" }, db.GetTableNames());
        Assert.Equal(2, db.Tables.Count);

        // "customers" in lower case: the test expects table lookup by name to ignore case.
        SqlCeTable customers = (SqlCeTable)db.Tables["customers"];
        SqlCeTable orders = (SqlCeTable)db.Tables["Orders"];
        orders.LoadSchema();
        customers.LoadSchema();

        // Column 0 is Id, declared first.
        SqlCeColumn id = (SqlCeColumn)customers.Columns[0];
        Assert.True(id.IsIdentity && id.IsKey && !id.IsNullable);
        Assert.Equal("nvarchar(40)", customers.Columns["Name"].FullSqlType);
        Assert.Equal("numeric(10,2)", orders.Columns["Total"].FullSqlType);
        // The ntext column is reported as long, the only such column in the schema.
        Assert.True(((SqlCeColumn)orders.Columns["Note"]).IsLong);
        Assert.Equal("PK_Customers", customers.PrimaryKey.Name);
        Assert.Equal("UQ_Code", customers.UniqueConstraints[0].Name);
        // A unique constraint is held as an index flagged as a constraint.
        Assert.True(((SqlCeIndex)customers.UniqueConstraints[0]).IsUniqueConstraint);

        SqlCeIndex index = (SqlCeIndex)orders.Indexes["IX_Orders_Total"];
        Assert.False(index.IsUnique);
        // DESC in the index statement shows as the column's Descending collation.
        Assert.Equal(SqlCeIndexCollation.Descending, index.Columns[0].Collation);

        ForeignKeyProperties fkProps = new ForeignKeyProperties(orders.ForeignKeys[0]);
        Assert.Equal("FK_Orders_Customers", fkProps.Name);
        Assert.Equal("Orders", fkProps.Table);
        Assert.Equal("Customers", fkProps.RefTable);
        Assert.Equal("CASCADE", fkProps.OnDelete);
        // No ON UPDATE clause was given, so the rule reads "NO ACTION".
        Assert.Equal("NO ACTION", fkProps.OnUpdate);
        // The referenced table resolves to the same loaded Customers object, not to a new
        // instance.
        Assert.Same(customers, orders.ForeignKeys[0].RefTable);
        SqlCeForeignKey fk = (SqlCeForeignKey)orders.ForeignKeys[0];
        // Pairs the foreign key's column with the column it references, here CustomerId with Id.
        FkColumnProperties fkColumn = new FkColumnProperties((SqlCeColumn)fk.Columns[0], (SqlCeColumn)fk.RefColumns[0]);
        Assert.Equal("CustomerId", fkColumn.Name);
        Assert.Equal("Id", fkColumn.RefName);
        db.Close();
    }

    [Fact]
    public void CreateCommandsRecreateTheSchemaInANewDatabase()
    {
        SqlCeDatabase source = Create("a.sdf", "", Schema);
        SqlCeDatabase target = Create("b.sdf", "", "");

        // In the order DatabaseUI.ScriptCreate writes them: tables, keys and indexes, then
        // foreign keys.
        foreach (SqlCeTable table in source.Tables)
        {
            // The schema is loaded before CreateCommand is read, and the two loops below use the
            // same loaded tables.
            table.LoadSchema();
            Run(target, table.CreateCommand);
        }
        foreach (SqlCeTable table in source.Tables)
        {
            foreach (SqlCeIndex index in table.Indexes)
                Run(target, index.CreateCommand);
            foreach (SqlCeIndex index in table.UniqueConstraints)
                Run(target, index.CreateCommand);
        }
        // Foreign keys run last, once every table they name exists in the target.
        foreach (SqlCeTable table in source.Tables)
        {
            foreach (SqlCeForeignKey fk in table.ForeignKeys)
                Run(target, fk.CreateCommand);
        }

        // Reloading picks up the tables the raw statements created in the target.
        target.LoadSchema();
        foreach (SqlCeTable table in source.Tables)
        {
            SqlCeTable copy = (SqlCeTable)target.Tables[table.Name];
            copy.LoadSchema();
            // A round trip: the copy must produce exactly the same CREATE text as its source.
            Assert.Equal(table.CreateCommand, copy.CreateCommand);
            Assert.Equal(table.Indexes.Count, copy.Indexes.Count);
            Assert.Equal(table.UniqueConstraints.Count, copy.UniqueConstraints.Count);
            Assert.Equal(table.ForeignKeys.Count, copy.ForeignKeys.Count);
            // Foreign keys are compared by position, so both tables must list them in the same
            // order.
            for (int i = 0; i < table.ForeignKeys.Count; i++)
                Assert.Equal(table.ForeignKeys[i].CreateCommand, copy.ForeignKeys[i].CreateCommand);
        }
    }

    [Fact]
    public void RenamingAndDroppingATableFollowInItsTreeNode()
    {
        SqlCeDatabase db = Create("rename.sdf", "", Schema);
        SqlCeTable orders = (SqlCeTable)db.Tables["Orders"];
        // The node is put under a folder so the drop can be seen as its removal from the folder's
        // nodes.
        TreeNode folder = new TreeNode("Tables");
        TableTreeNode node = new TableTreeNode(orders, 0, 0);
        folder.Nodes.Add(node);

        // The test expects the node to follow the rename without being told.
        orders.Rename("Sales");
        Assert.Equal("Sales", node.Text);
        Assert.Contains("Sales", db.GetTableNames());

        // Dropping through OpenDatabaseProperties removes the table from db.Tables and its node
        // from the folder.
        new OpenDatabaseProperties(db).DropTable(orders);
        Assert.Empty(folder.Nodes);
        Assert.Equal(1, db.Tables.Count);
        Assert.Equal(new string[] { "Customers" }, db.GetTableNames());
    }

    [Fact]
    public void ColumnPropertiesRenameAColumnAndSetItsDefault()
    {
        SqlCeDatabase db = Create("column.sdf", "", Schema);
        SqlCeTable customers = (SqlCeTable)db.Tables["Customers"];
        customers.LoadSchema();
        TreeNode node = new TreeNode("Code (nchar(5))");
        // The property type is looked up by name and built with the column and the node that shows
        // it.
        Type type = typeof(OpenDatabaseProperties).Assembly.GetType("DataPortConsole.Database.Properties.ColumnProperties");
        object props = Activator.CreateInstance(type, customers.Columns["Code"], node);

        type.GetProperty("Name").SetValue(props, "Zip");
        // The default is given as a SQL literal, quotes included; the value read back below has no
        // quotes.
        type.GetProperty("Default").SetValue(props, "'00000'");
        Assert.Equal("Zip", node.Text);
        // The unique constraint on the column names it anew without a reload.
        Assert.Equal("Zip", ((SqlCeIndex)customers.UniqueConstraints[0]).Columns[0].Name);

        // Reloading shows the rename and the default were written to the database, not only to the
        // objects.
        customers.LoadSchema();
        Assert.Equal("'00000'", customers.Columns["Zip"].Default);
        Assert.Null(customers.Columns["Code"]);
        // No Zip value is given, so the row takes the default set above.
        Run(db, "INSERT INTO Customers (Name) VALUES ('Ann')");
        using (SqlCeRowset rowset = new SqlCeCmd2(db, "SELECT Zip FROM Customers").ExecuteQuery())
        {
            // Fetches at most one row into the rowset; GetNextRow then moves onto it.
            rowset.GetRows(1);
            Assert.True(rowset.GetNextRow());
            Assert.Equal("00000", rowset.GetObject(0));
        }
    }

    [Fact]
    public void AnIndexRangeLimitsTheRowsOfATable()
    {
        SqlCeDatabase db = Create("range.sdf", "", Schema);
        // One customer, who gets Id 1, so each order's CustomerId 1 meets the foreign key.
        Run(db, "INSERT INTO Customers (Name) VALUES ('c')");
        // Twenty orders, each with Total equal to its OrderId, 1 to 20.
        for (int i = 1; i <= 20; i++)
            Run(db, "INSERT INTO Orders (OrderId, CustomerId, Total) VALUES (" + i + ", 1, " + i + ")");
        SqlCeTable orders = (SqlCeTable)db.Tables["Orders"];
        orders.LoadSchema();

        IndexRangeDialog dlg = new IndexRangeDialog(orders, (SqlCeIndex)orders.Indexes["PK_Orders"]);
        // The range runs from key 5 to key 8 with the dialog's range options; the count of 4 below
        // shows both ends are included: 5, 6, 7, 8.
        dlg.IniValues[0] = 5;
        dlg.EndValues[0] = 8;

        using (SqlCeRowset rowset = orders.Open("PK_Orders"))
        {
            // Before the range is set, all twenty rows are counted.
            Assert.Equal(20, rowset.GetRowCount());
            rowset.SetRange(dlg.RangeOptions, dlg.IniValues, dlg.EndValues);
            Assert.Equal(4, rowset.GetRowCount());
            Assert.True(rowset.MoveFirst());
            // Asks for up to 10 rows; only the 4 in the range come back.
            rowset.GetRows(10);
            int nRows = 0;
            while (rowset.GetNextRow())
            {
                // Column 1 is OrderId, so the rows come in key order from 5 upward.
                Assert.Equal(5 + nRows++, rowset.GetObject(1));
                Assert.False(rowset.IsNull(0));
            }
            Assert.Equal(4, nRows);
            Assert.Equal("OrderId", rowset.Columns[1].Name);
        }
        dlg.Dispose();
    }

    [Fact]
    public void ParametersOfAStatementAreAskedAndBound()
    {
        SqlCeDatabase db = Create("param.sdf", "", Schema);
        Run(db, "INSERT INTO Customers (Name, Code) VALUES ('Ann', 'A1')");
        Run(db, "INSERT INTO Customers (Name, Code) VALUES ('Bob', 'B1')");

        // The "?" is a positional parameter, filled in from the Code column.
        SqlCeCmd2 cmd = new SqlCeCmd2(db, "SELECT Name FROM Customers WHERE Code = ?");
        cmd.Prepare();
        // The parameters are read from the prepared statement: NChar of size 5, taken from Code
        // nchar(5).
        cmd.GetParameterInfo();
        // The dialog is built on the parameter list but not shown; the value is set directly
        // below.
        ParameterDialog dlg = new ParameterDialog(cmd.Parameters);
        Assert.Equal(1, cmd.Parameters.Count);
        Assert.Equal(SqlDbType.NChar, cmd.Parameters[0].SqlDbType);
        Assert.Equal(5, cmd.Parameters[0].Size);
        cmd.Parameters[0].Value = "B1";

        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Query");
            rowset.LoadDataTable(table);
            Assert.Equal("Bob", table.Rows[0]["Name"]);
            Assert.Equal(1, table.Rows.Count);
        }
        dlg.Dispose();
        // A statement without rows run as a query reports the rows it affected.
        cmd.CommandText = "UPDATE Customers SET Name = ? WHERE Code = ?";
        // The parameters are read again for the new text, which has two: the new name first, then
        // the code.
        cmd.GetParameterInfo();
        cmd.Parameters[0].Value = "Bea";
        cmd.Parameters[1].Value = "B1";
        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            Assert.Empty(rowset.Columns);
            // No columns, and RowCount holds the one row the UPDATE changed, Bob's.
            Assert.Equal(1, rowset.RowCount);
        }

    }

    [Fact]
    public void AFailingStatementReportsTheEnginesErrors()
    {
        SqlCeDatabase db = Create("errors.sdf", "pw", Schema);
        // The misspelled keyword makes the engine reject the statement.
        SqlCeCmd2 cmd = new SqlCeCmd2(db, "SELEC * FROM Customers");
        DbException e = Assert.Throws<SqlCeException>(delegate { cmd.ExecuteQuery(); });
        // The first error's HResult and the native error number are carried by the exception as
        // the engine reports them.
        Assert.Equal(unchecked((int)0x80040E14), e.Errors[0].HResult);
        Assert.Equal(25501, e.NativeError);
        // The test expects no errors left counted on the pipe after the exception is thrown.
        Assert.Equal(0, m_pipe.ErrorCount);

        cmd.CommandText = "INSERT INTO Missing VALUES (1)";
        // TryExecute returns -1 instead of throwing and keeps the exception in cmd.Exception;
        // Validate then throws it.
        Assert.Equal(-1, cmd.TryExecute());
        Assert.Equal(25503, ((SqlCeException)cmd.Exception).Errors[0].NativeError);
        Assert.Throws<SqlCeException>(delegate { cmd.Validate(); });
        db.Close();

        // The same file opened with the wrong password: Open returns false, and the pipe's last
        // error is wrapped into an exception.
        SqlCeDatabase wrong = new SqlCeDatabase(m_pipe, db.FileName);
        wrong.Password = "other";
        Assert.False(wrong.Open());
        SqlCeException open = new SqlCeException(m_pipe.GetError());
        Assert.Equal(unchecked((int)0x80040E4D), open.HResult);
    }

    [Fact]
    public void DisconnectAndReconnectRestoreKeysAndIndexes()
    {
        SqlCeDatabase db = Create("alter.sdf", "", Schema);
        SqlCeTable customers = (SqlCeTable)db.Tables["Customers"];
        customers.LoadSchema();

        // The whole rebuild runs in one transaction: disconnect, ALTER, reconnect, then commit.
        SqlCeTransaction tx = db.BeginTransaction();
        db.DisconnectTable(customers);
        Run(db, "ALTER TABLE Customers ALTER COLUMN Name nvarchar(80) NOT NULL");
        // A fresh table object reads the catalog anew, so it shows that the foreign key from
        // Orders is gone while Customers is disconnected.
        SqlCeTable check = new SqlCeTable(db, "Orders");
        check.LoadSchema();
        Assert.Empty(check.ForeignKeys);
        // Reconnecting is expected to recreate the keys and indexes the disconnect removed, as the
        // checks after the commit show.
        db.ReconnectTable(customers);
        tx.Commit();

        check.LoadSchema();
        customers.LoadSchema();
        Assert.Single(check.ForeignKeys);
        Assert.Equal("PK_Customers", customers.PrimaryKey.Name);
        Assert.Single(customers.UniqueConstraints);
        Assert.Equal("nvarchar(80)", customers.Columns["Name"].FullSqlType);
    }

    [Fact]
    public void TheTableAdapterWritesGridChangesBack()
    {
        SqlCeDatabase db = Create("grid.sdf", "", Schema);
        SqlCeTable customers = (SqlCeTable)db.Tables["Customers"];
        // With AutoUpgradeColumns the fill gives four columns: the table's three plus the bookmark
        // at position 0, so Id is column 1 and Name column 2.
        SqlCeTableAdapter adapter = new SqlCeTableAdapter(customers);
        DataTable table = new DataTable("Customers");
        adapter.Fill(table, "", SqlCeTableAdapterFillMode.AutoUpgradeColumns);
        Assert.Equal(4, table.Columns.Count);
        // As TableGridForm's grid does: the bookmark and the identity may stay empty.
        table.Columns[0].AllowDBNull = true;
        table.Columns[1].AllowDBNull = true;

        DataRow row = table.NewRow();
        row[2] = "Carl";
        table.Rows.Add(row);
        // Inserting the row fills in its identity, 1 as the first value of IDENTITY (1,1), and
        // leaves it Unchanged.
        adapter.Update(row, DataRowAction.Add);
        Assert.Equal(1, row[1]);
        Assert.Equal(DataRowState.Unchanged, row.RowState);

        row[2] = "Carla";
        // The update runs inside a transaction that is rolled back. The row is left Unchanged in
        // memory, but the database keeps "Carl", as the reread shows.
        SqlCeTransaction tx = db.BeginTransaction();
        adapter.Update(table);
        tx.Rollback();
        Assert.Equal(DataRowState.Unchanged, row.RowState);

        DataTable reread = new DataTable("Customers");
        new SqlCeTableAdapter(customers).Fill(reread, "", SqlCeTableAdapterFillMode.AutoUpgradeColumns);
        Assert.Equal("Carl", reread.Rows[0][2]);

        // Deleting the row and updating removes it from the database, so the reread finds no rows.
        row.Delete();
        adapter.Update(table);
        reread.Clear();
        new SqlCeTableAdapter(customers).Fill(reread, "", SqlCeTableAdapterFillMode.AutoUpgradeColumns);
        Assert.Equal(0, reread.Rows.Count);

        // A row with Id 99, which is not in the database, made to look unchanged and then edited.
        // The update throws, and the test expects the edit to be undone, leaving "x".
        DataRow ghost = table.NewRow();
        ghost[1] = 99;
        ghost[2] = "x";
        table.Rows.Add(ghost);
        ghost.AcceptChanges();
        ghost[2] = "y";
        Assert.Throws<SqlCeException>(delegate { adapter.Update(ghost, DataRowAction.Change); });
        Assert.Equal("x", ghost[2]);
    }

    [Fact]
    public void TheCommandBuilderWritesQueryRowsBackByKey()
    {
        SqlCeDatabase db = Create("query.sdf", "", Schema);
        Run(db, "INSERT INTO Customers (Name) VALUES ('Ann')");
        // The builder derives the write statements from the adapter's SELECT on one table with its
        // key.
        SqlCeCommandBuilder builder = new SqlCeCommandBuilder(new SqlCeDataAdapter("SELECT Id, Name FROM Customers", new SqlCeConnection(db)));
        // OverwriteChanges puts only the key in the WHERE clause, as the expected UPDATE text
        // shows.
        builder.ConflictOption = ConflictOption.OverwriteChanges;
        // The quote characters set here are the brackets around the names in the expected text.
        builder.QuotePrefix = "[";
        builder.QuoteSuffix = "]";

        SqlCeCommand update = builder.GetUpdateCommand();
        Assert.Equal("UPDATE [Customers] SET [Name] = ? WHERE [Id] = ?", update.CommandText);
        update.Parameters[0].Value = "Anna";
        update.Parameters[1].Value = 1;
        // Parameter 1 is the key: the update matches Ann's row, Id 1, and reports one row changed.
        Assert.Equal(1, update.ExecuteNonQuery());

        // A SELECT over two tables, for which the builder cannot derive an INSERT and throws
        // InvalidOperationException.
        SqlCeCommandBuilder joined = new SqlCeCommandBuilder(new SqlCeDataAdapter("SELECT c.Name, o.Total FROM Customers c, Orders o", new SqlCeConnection(db)));
        Assert.Throws<InvalidOperationException>(delegate { joined.GetInsertCommand(); });
    }
}
