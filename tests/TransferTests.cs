/*
 * Builds a SQL Compact database with identity columns, defaults, an index, a cascading foreign
 * key, binary data, nulls and quoted text, then moves it through the export, import and sync
 * engines and checks what arrives. Each test creates its files in its own temporary folder. It
 * puts the already-open target or source into the engine's private fields by reflection and checks
 * every table and column as the wizard does. It then calls TransferData and Close and inspects
 * Errors. xUnit builds a new instance for each test, so the constructor opens the pipe and Dispose
 * removes everything. Dump and Format turn a whole database into ordered text, so two databases
 * compare by one string equality.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Dallerex;
using Dallerex.Data;
using Dallerex.Data.Jet;
using Dallerex.Data.OleDb;
using Dallerex.Data.Sql;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole.Database.Transfer;
using Xunit;

/// <summary>
/// The transfers of Database/Transfer between SQL Compact, Access, SQL Server
/// and XML, on real files in a temporary folder. Each target or source is set as the class's
/// dialog step leaves it (the private fields its CreateTarget/OpenTarget/OpenSource fill after
/// the dialog), and the tables and columns are selected as the transfer wizard's tree does.
/// </summary>
public class TransferTests : IDisposable
{
    /// <summary>
    /// CreateSqlCe splits these statements on ';', so no statement or literal may hold a semicolon.
    /// Orders counts from 100 by 5, so its second row is 105, which the XML test checks. The second
    /// customer holds a double quote, a doubled single quote and a non-ASCII letter, with null
    /// Joined and Photo. The second order is null in every optional column.
    /// </summary>
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL DEFAULT 'none', Joined datetime DEFAULT getdate(), Photo image, CONSTRAINT PK_Customers PRIMARY KEY (Id));" +
        "CREATE TABLE Orders (OrderId int IDENTITY (100,5) NOT NULL, CustomerId int NOT NULL, Total money, Note ntext, Code varbinary(16), CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id) ON DELETE CASCADE;" +
        "CREATE INDEX IX_Customers_Name ON Customers (Name DESC);" +
        "INSERT INTO Customers (Name, Joined, Photo) VALUES ('Ann', '2020-01-02 03:04:05', 0x0102FF);" +
        "INSERT INTO Customers (Name, Joined, Photo) VALUES ('Zoë \"Z\" O''Neil', NULL, NULL);" +
        "INSERT INTO Orders (CustomerId, Total, Note, Code) VALUES (1, 12.5, 'first order', 0xABCD);" +
        "INSERT INTO Orders (CustomerId, Total, Note, Code) VALUES (2, NULL, NULL, NULL)";

    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a folder of
    /// its own.
    /// </summary>
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "TransferTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// One pipe serves every SqlCeDatabase a test builds. It is opened in the constructor and
    /// closed in Dispose.
    /// </summary>
    readonly Pipe m_pipe = new Pipe();
    /// <summary>
    /// Passed to the Access, SQL Server and sync engines. The SQL Compact engines get null here,
    /// and the XML engine takes none.
    /// </summary>
    readonly ProductLicense m_license = new ProductLicense();

    public TransferTests()
    {
        Directory.CreateDirectory(m_strFolder);
        // If the pipe cannot be opened, the test fails here before any database is built.
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        m_pipe.Close();
        // The recursive delete removes every .sdf, .mdb and XML file the test wrote. It runs after
        // the pipe is closed.
        Directory.Delete(m_strFolder, true);
    }

    SqlCeDatabase CreateSqlCe(string strName, string strSql)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strName));
        Assert.True(db.Create(true));
        // RemoveEmptyEntries makes an empty script build an empty database, and lets a script be
        // extended as Schema + ";DELETE ..." without a blank statement.
        foreach (string strStatement in strSql.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            new SqlCeCmd(db, strStatement).Execute();
        }
        // The caller owns the returned database. Some tests Close it so that an engine or a fresh
        // object can open the file again.
        return db;
    }

    JetDatabase OpenJet(string strName, bool bCreate)
    {
        JetDatabase db = new JetDatabase(Path.Combine(m_strFolder, strName));
        // Every Access file here gets the same file password, so OpenJet(name, false) can reopen a
        // file this method created. AccessChecksPasswordAndWorkgroupLogin relies on that value.
        db.FilePassword = "pw";
        // With bCreate false the file must already exist, as when the import side reopens the file
        // the export wrote.
        if (bCreate)
            db.Create();
        db.Open();
        return db;
    }

    /// <summary>
    /// What the wizard's tree does: the schema loaded, new options for each table, every table
    /// and column checked.
    /// </summary>
    static void SelectAll(DbDatabase db)
    {
        db.LoadSchema();
        foreach (DbTable table in db.Tables)
        {
            table.LoadSchema();
            // A fresh TableTransferOptions carries no WHERE clause. Tests that need one, or that
            // uncheck a table through UserInt = 0, must do so after this call, or it is
            // overwritten.
            table.UserData = new TableTransferOptions();
            table.UserInt = 1;
            foreach (DbColumn column in table.Columns)
            {
                column.UserInt = 1;
            }
        }
    }

    static void Set(object engine, string strField, object value)
    {
        // GetField with NonPublic | Instance looks the name up on the engine's runtime type. A
        // misspelled name returns null, and SetValue then throws, so the test fails at once.
        engine.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, value);
    }

    static DataTable Query(SqlCeDatabase db, string strSql)
    {
        // The using block disposes the rowset once its rows are copied into the DataTable, which
        // lives on without it.
        using (SqlCeRowset rowset = new SqlCeCmd2(db, strSql).ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Rows");
            rowset.LoadDataTable(table);
            return table;
        }
    }

    static DataTable Rows(OleDbDatabase db, string strSql)
    {
        // The OLE DB counterpart of Query, used to read Access files.
        OleDbRowset rowset = new OleDbCommand(db, strSql).ExecuteRowset();
        DataTable table = rowset.BuildDataTable("Rows");
        rowset.LoadDataTable(table);
        return table;
    }

    /// <summary>
    /// Example: the bytes {1, 2, 255} become "01-02-FF" and then "0x0102FF", the same text as the
    /// Schema literal. A DateTime prints in the sortable "s" form, such as 2020-01-02T03:04:05.
    /// Other values use the invariant culture, so the money 12.5 prints as "12.5" under any locale.
    /// </summary>
    static string Format(object value)
    {
        if (value is DBNull)
            return "NULL";
        if (value is byte[])
            return "0x" + BitConverter.ToString((byte[])value).Replace("-", "");
        if (value is DateTime)
            return ((DateTime)value).ToString("s");
        return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A SQL Compact database's schema and rows as text.
    /// </summary>
    static string Dump(SqlCeDatabase db)
    {
        StringBuilder sb = new StringBuilder();
        db.LoadSchema();
        // Tables are sorted by name, so the order the engine created them in does not change the
        // text.
        foreach (SqlCeTable table in db.Tables.OrderBy(t => t.Name))
        {
            table.LoadSchema();
            sb.AppendLine("TABLE " + table.Name);
            foreach (SqlCeColumn c in table.Columns)
            {
                // Default.Length is read directly, so a column with no default must give an empty
                // string here, not null.
                sb.AppendLine("  " + c.Name + " " + c.FullSqlType + (c.IsNullable ? "" : " NOT NULL") +
                    (c.IsIdentity ? " IDENTITY(" + c.Seed + "," + c.Increment + ")" : "") + (c.Default.Length > 0 ? " DEFAULT " + c.Default : ""));
            }
            // Indexes and unique constraints are merged and sorted by name. A primary key is
            // tagged PK even if it is also unique.
            foreach (SqlCeIndex index in table.Indexes.Concat(table.UniqueConstraints).OrderBy(i => i.Name))
            {
                sb.AppendLine("  INDEX " + index.Name + (index.IsPrimaryKey ? " PK" : index.IsUnique ? " UNIQUE" : "") + " (" +
                    string.Join(", ", index.Columns.Select(c => c.Name + " " + c.Collation)) + ")");
            }
            // Foreign keys print in the order LoadSchema returns them, with both rules, so a lost
            // ON DELETE CASCADE shows up as a difference.
            foreach (SqlCeForeignKey fk in table.ForeignKeys)
            {
                sb.AppendLine("  FK " + fk.Name + " (" + string.Join(", ", fk.Columns.Select(c => c.Name)) + ") " + fk.RefTable.Name +
                    " (" + string.Join(", ", fk.RefColumns.Select(c => c.Name)) + ") " + fk.UpdateRule + " " + fk.DeleteRule);
            }
            // ORDER BY 1 sorts on the first column, the identity key in Schema, so the physical
            // row order in either file does not matter.
            foreach (DataRow row in Query(db, "SELECT * FROM [" + table.Name + "] ORDER BY 1").Rows)
            {
                sb.AppendLine("  " + string.Join(" | ", row.ItemArray.Select(Format)));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// The connection the wizard hands on (LocalConnection) serves only the classes' dialogs, so
    /// the target or source that the dialog would open is set in its place.
    /// </summary>
    [Fact]
    public void SqlCeExportAndImportMoveSchemaAndRows()
    {
        // The source fills copy.sdf through the export, and copy.sdf fills back.sdf through the
        // import. Comparing back.sdf with the source checks both directions at once.
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToSqlCe export = new ExportToSqlCe(source, null);
        // An empty target stands where the target dialog's database would be.
        Set(export, "m_dbSqlCeTgt", CreateSqlCe("copy.sdf", ""));
        SelectAll(export.DbDatabase);
        export.TransferData();
        export.Close();
        Assert.Empty(export.Errors);

        SqlCeDatabase back = CreateSqlCe("back.sdf", "");
        ImportFromSqlCe import = new ImportFromSqlCe(back, null);
        // copy.sdf is opened through a new object to serve as the import's source.
        SqlCeDatabase copy = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "copy.sdf"));
        Assert.True(copy.Open());
        Set(import, "m_dbSqlCeSrc", copy);
        // Both source fields refer to the same open copy, as the dialog would leave them.
        Set(import, "m_export", new SqlCeExport(copy));
        SelectAll(import.DbDatabase);
        import.TransferData();
        import.Close();
        Assert.Empty(import.Errors);
        // Equal dumps mean seeds, increments, defaults, the index, both foreign key rules and
        // every row survived the round trip.
        Assert.Equal(Dump(source), Dump(back));
    }

    /// <summary>
    /// A transfer into related tables that exist empties and fills them again, though the
    /// target's foreign key keeps the rows of its referenced table, whatever the tables' names.
    /// </summary>
    [Fact]
    public void TransferIntoRelatedTablesThatExistRefillsThem()
    {
        // Replace changes every occurrence, so the constraint also becomes FK_Baskets_Customers,
        // and the child table now sorts before its parent by name. Without ON DELETE CASCADE,
        // emptying Customers in the target does not remove the baskets.
        string strSchema = Schema.Replace("Orders", "Baskets").Replace(" ON DELETE CASCADE", "");
        SqlCeDatabase source = CreateSqlCe("source.sdf", strSchema);
        // The target already has both tables, minus customer 1's basket, so it differs from the
        // source before the transfer. Closing it frees the file for the object opened below.
        CreateSqlCe("copy.sdf", strSchema + ";DELETE FROM Baskets WHERE CustomerId = 1").Close();
        ExportToSqlCe export = new ExportToSqlCe(source, null);
        SqlCeDatabase copy = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "copy.sdf"));
        Assert.True(copy.Open());
        Set(export, "m_dbSqlCeTgt", copy);
        SelectAll(export.DbDatabase);
        export.TransferData();
        export.Close();
        Assert.Empty(export.Errors);
        // A new object reads the file as the export left it after Close.
        copy = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "copy.sdf"));
        Assert.True(copy.Open());
        // Equal dumps show that both target tables were emptied and refilled with the source's
        // identity values, despite the existing foreign key.
        Assert.Equal(Dump(source), Dump(copy));
    }

    [Fact]
    public void AccessExportAndImportMoveSchemaAndRows()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToAccess export = new ExportToAccess(source, m_license);
        JetDatabase access = OpenJet("shop.mdb", true);
        // The target and the importer share one open Access database, as the dialog step leaves
        // them.
        Set(export, "m_dbAccess", access);
        Set(export, "m_import", new JetImport(access));
        List<DataTransferAction> steps = new List<DataTransferAction>();
        int nRows = 0;
        export.TransferProgress += delegate(object sender, DataTransferCancelEventArgs e) { steps.Add(e.Action); };
        // Each table has two rows, so every event reports a RowCount of 2. The count of 4 then
        // means one event per row across the two tables.
        export.RowProgress += delegate(object sender, RowTransferCancelEventArgs e) { nRows++; Assert.Equal(2, e.RowCount); };
        SelectAll(export.DbDatabase);
        export.TransferData();
        export.Close();
        Assert.Empty(export.Errors);
        Assert.Equal(4, nRows);
        // Joining both sequences into strings makes a mismatch show the whole order. Indexes and
        // the foreign key come only after every table has been created and filled, between Start
        // and Stop.
        Assert.Equal(string.Join(",", new[] { DataTransferAction.Start, DataTransferAction.CreateTable, DataTransferAction.Transfer, DataTransferAction.CreateTable,
            DataTransferAction.Transfer, DataTransferAction.CreateIndex, DataTransferAction.CreateIndex, DataTransferAction.CreateForeignKey, DataTransferAction.Stop }), string.Join(",", steps));

        SqlCeDatabase back = CreateSqlCe("back.sdf", "");
        ImportFromAccess import = new ImportFromAccess(back, m_license);
        // The import reopens the file the export wrote, so OpenJet is called without create.
        JetDatabase access2 = OpenJet("shop.mdb", false);
        Set(import, "m_dbAccess", access2);
        Set(import, "m_export", new JetExport(access2));
        SelectAll(import.DbDatabase);
        import.TransferData();
        import.Close();
        Assert.Empty(import.Errors);
        Assert.Equal(Dump(source), Dump(back));
    }

    [Fact]
    public void SqlServerExportAndImportMoveSchemaAndRows()
    {
        // Settings.Default is fetched by reflection from the console assembly. SqlSrvDataFolder is
        // pointed into the test folder before the SQL Server target is created. This instance is
        // static, so the change stays set for the rest of the process.
        SettingsBase settings = (SettingsBase)typeof(ExportToSql).Assembly.GetType("DataPortConsole.Properties.Settings").GetProperty("Default").GetValue(null);
        settings["SqlSrvDataFolder"] = Path.Combine(m_strFolder, "server");
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToSql export = new ExportToSql(source, m_license);
        // A database named Shop on the local server. It is created and opened before the engine
        // receives it.
        SqlDatabase server = new SqlDatabase("localhost", "Shop");
        server.Create();
        server.Open();
        Set(export, "m_dbSql", server);
        Set(export, "m_import", new SqlImport(server));
        SelectAll(export.DbDatabase);
        export.TransferData();
        export.Close();
        Assert.Empty(export.Errors);

        SqlCeDatabase back = CreateSqlCe("back.sdf", "");
        ImportFromSql import = new ImportFromSql(back, m_license);
        // The import side uses a second object over the same server database, read through
        // OleDbExport.
        SqlDatabase server2 = new SqlDatabase("localhost", "Shop");
        server2.Open();
        Set(import, "m_dbSql", server2);
        Set(import, "m_export", new OleDbExport(server2));
        SelectAll(import.DbDatabase);
        // Tables read back from SQL Server carry the dbo schema.
        Assert.Equal("dbo", import.DbDatabase.Tables[0].Schema);
        import.TransferData();
        import.Close();
        Assert.Empty(import.Errors);
        Assert.Equal(Dump(source), Dump(back));
    }

    [Fact]
    public void XmlExportWritesDataSetWithSchemaAndRows()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        string strFile = Path.Combine(m_strFolder, "shop.xml");
        ExportToXml export = new ExportToXml(source);
        // The file name stands where the save dialog's choice would be. No Close is called for
        // this engine.
        Set(export, "m_strXmlFileName", strFile);
        SelectAll(export.DbDatabase);
        export.TransferData();
        Assert.Empty(export.Errors);

        DataSet ds = new DataSet();
        ds.ReadXml(strFile);
        DataTable customers = ds.Tables["Customers"];
        Assert.Equal(new[] { "Id" }, customers.PrimaryKey.Select(c => c.ColumnName));
        // The identity column Id becomes an AutoIncrement column, and nvarchar(40) becomes a
        // MaxLength of 40.
        Assert.True(customers.Columns["Id"].AutoIncrement);
        Assert.Equal(typeof(DateTime), customers.Columns["Joined"].DataType);
        Assert.Equal(40, customers.Columns["Name"].MaxLength);
        // The image value 0x0102FF comes back as the same three bytes.
        Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])customers.Rows[0]["Photo"]);
        Assert.Equal("Zoë \"Z\" O'Neil", customers.Rows[1]["Name"]);
        Assert.True(customers.Rows[1].IsNull("Joined"));
        DataRelation relation = ds.Relations["FK_Orders_Customers"];
        Assert.Equal(Rule.Cascade, relation.ChildKeyConstraint.DeleteRule);
        // Seed 100 plus increment 5 gives 105 for the second order.
        Assert.Equal(105, ds.Tables["Orders"].Rows[1]["OrderId"]);
        // The second order's CustomerId of 2 resolves through the relation to the second customer
        // row.
        Assert.Equal(customers.Rows[1], ds.Tables["Orders"].Rows[1].GetParentRow(relation));
    }

    [Fact]
    public void SchemaOnlyCreatesTablesKeysAndIndexesWithoutRows()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToAccess export = new ExportToAccess(source, m_license);
        JetDatabase access = OpenJet("shop.mdb", true);
        Set(export, "m_dbAccess", access);
        Set(export, "m_import", new JetImport(access));
        SelectAll(export.DbDatabase);
        // Set after SelectAll and before TransferData, so tables, keys and indexes are created but
        // no rows are copied.
        export.SchemaOnly = true;
        export.TransferData();

        access.LoadSchema();
        foreach (DbTable table in access.Tables)
        {
            table.LoadSchema();
            Assert.Equal(0, Rows(access, "SELECT * FROM [" + table.Name + "]").Rows.Count);
        }
        // Names are sorted because the index order of the Access schema is not fixed.
        Assert.Equal(new[] { "IX_Customers_Name", "PK_Customers" }, access.Tables["Customers"].Indexes.Select(i => i.Name).OrderBy(n => n));
        Assert.Equal("FK_Orders_Customers", access.Tables["Orders"].ForeignKeys[0].Name);
        export.Close();
    }

    /// <summary>
    /// Rows that the target refuses (keys already there, appended to) are errors; with
    /// StopOnError the first one ends the transfer by its exception, without it the others go on.
    /// </summary>
    [Fact]
    public void StopOnErrorEndsAtTheFirstRefusedRow()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        foreach (bool bStop in new[] { true, false })
        {
            // bool.ToString names the files True.mdb and False.mdb, so each pass gets a new Access
            // file.
            JetDatabase access = OpenJet(bStop + ".mdb", true);
            // The target table exists beforehand and already holds Id 1, which the source's first
            // customer also uses.
            new OleDbCommand(access, "CREATE TABLE [Customers] ([Id] LONG NOT NULL PRIMARY KEY, [Name] TEXT(40), [Joined] DATETIME, [Photo] LONGBINARY)").ExecuteRowset();
            new OleDbCommand(access, "INSERT INTO [Customers] ([Id], [Name]) VALUES (1, 'Old')").ExecuteRowset();

            ExportToAccess export = new ExportToAccess(source, m_license);
            Set(export, "m_dbAccess", access);
            Set(export, "m_import", new JetImport(access));
            SelectAll(export.DbDatabase);
            // Orders is unchecked, so only Customers is transferred.
            export.DbDatabase.Tables["Orders"].UserInt = 0;
            // Append mode keeps the existing row, so inserting source row 1 collides with it on
            // the primary key.
            export.AppendMode = true;
            export.StopOnError = bStop;
            // With StopOnError the DbException escapes TransferData. Without it, TransferData
            // returns normally.
            if (bStop)
                Assert.Throws<DbException>(() => export.TransferData());
            else
                export.TransferData();

            // Either way exactly one error is recorded: the refused row Id 1.
            Assert.Single(export.Errors);
            Assert.Equal("Customers", export.Errors[0].Table);
            DataTable rows = Rows(access, "SELECT [Name] FROM [Customers] ORDER BY [Id]");
            // When stopped, row 2 is never inserted. Otherwise it follows the old row.
            Assert.Equal(bStop ? new[] { "Old" } : new[] { "Old", "Zoë \"Z\" O'Neil" }, rows.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            export.Close();
        }
    }

    /// <summary>
    /// An import from SQL Compact with Stop on error: a WHERE clause the source refuses ends it.
    /// </summary>
    [Fact]
    public void ImportFromSqlCeStopsAtAnInvalidWhereClause()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ImportFromSqlCe import = new ImportFromSqlCe(CreateSqlCe("back.sdf", ""), null);
        // The source database itself serves as the import's source, in place of a dialog choice.
        Set(import, "m_dbSqlCeSrc", source);
        Set(import, "m_export", new SqlCeExport(source));
        SelectAll(import.DbDatabase);
        ((TableTransferOptions)import.DbDatabase.Tables["Customers"].UserData).WhereClause = "WHERE NoSuchColumn = 1";
        import.StopOnError = true;
        // ThrowsAny also accepts exceptions derived from DbException.
        Assert.ThrowsAny<DbException>(() => import.TransferData());
        // The error is recorded even though the exception ends the transfer.
        Assert.Single(import.Errors);
        import.Close();
    }

    /// <summary>
    /// The wizard's error count comes from the row events: an error outside the rows (the WHERE
    /// clause of the last table) is counted there too.
    /// </summary>
    [Fact]
    public void RowEventsCountAnErrorOutsideTheRows()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToSqlCe export = new ExportToSqlCe(source, null);
        Set(export, "m_dbSqlCeTgt", CreateSqlCe("copy.sdf", ""));
        SelectAll(export.DbDatabase);
        ((TableTransferOptions)export.DbDatabase.Tables["Orders"].UserData).WhereClause = "WHERE NoSuchColumn = 1";
        // Without stopping, the transfer goes on past the refused query and ends normally.
        export.StopOnError = false;
        int nErrors = 0;
        // Keeps only the last count seen. Only one error is expected, and it does not come from
        // any row.
        export.RowProgress += delegate(object sender, RowTransferCancelEventArgs e) { nErrors = e.ErrorCount; };
        export.TransferData();
        export.Close();
        Assert.Single(export.Errors);
        // The last row event reports 1, so a count taken from row events includes the failed WHERE
        // clause.
        Assert.Equal(1, nErrors);
    }

    /// <summary>
    /// A desktop sync client starts as a copy of the Access source: Access's keys stay, the
    /// client's identity columns count from its own seed, Access's system tables stay behind.
    /// </summary>
    [Fact]
    public void SyncFromAccessGivesTheClientItsOwnIdentitySeed()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        JetDatabase access = OpenJet("shop.mdb", true);
        // Checking the source's own tables is enough, because JetImport.ImportDatabase takes the
        // database directly, with no engine in between.
        SelectAll(source);
        new JetImport(access).ImportDatabase(source);
        access.Prepare(delegate { });
        // Closing the Access file lets the sync engine open it itself through OpenSource.
        access.Close();

        SqlCeDatabase client = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "client.sdf"));
        Assert.True(client.Create(false));
        // An unopened object with only the password set. OpenSource(null) opens it in place of the
        // dialog.
        JetDatabase accDb = new JetDatabase(Path.Combine(m_strFolder, "shop.mdb"));
        accDb.FilePassword = "pw";
        SyncFromAccess sync = new SyncFromAccess(accDb, client, m_license);
        // The asserts below bear this out: the client's first new Customers value is -1, and the
        // Orders identity steps by -10.
        sync.OverrideIdentity(-1, -10);
        Assert.True(sync.OpenSource(null));
        SelectAll(sync.DbDatabase);
        sync.TransferData();
        sync.Close();
        Assert.Empty(sync.Errors);

        // Names starting with MSys are filtered out before comparing, so the check reads only the
        // user tables.
        Assert.Equal(new[] { "Customers", "Orders" }, client.GetTableNames().Where(n => !n.StartsWith("MSys")));
        new SqlCeCmd(client, "INSERT INTO Customers (Name) VALUES ('New')").Execute();
        // The Access rows keep their ids 1 and 2, and the client's own insert takes -1, so it
        // cannot collide with them.
        Assert.Equal(new object[] { -1, 1, 2 }, Query(client, "SELECT Id FROM Customers ORDER BY Id").Rows.Cast<DataRow>().Select(r => r[0]));
        client.LoadSchema();
        SqlCeTable orders = (SqlCeTable)client.Tables["Orders"];
        orders.LoadSchema();
        Assert.Equal(-10, ((SqlCeColumn)orders.Columns["OrderId"]).Increment);
    }

    /// <summary>
    /// A table's options as the wizard's pages set them: its WHERE clause picks the rows, a
    /// default changed on the default values page is the target's; a table left unchecked is
    /// not created.
    /// </summary>
    [Fact]
    public void TableOptionsPickRowsAndDefaults()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToAccess export = new ExportToAccess(source, m_license);
        JetDatabase access = OpenJet("shop.mdb", true);
        Set(export, "m_dbAccess", access);
        Set(export, "m_import", new JetImport(access));
        SelectAll(export.DbDatabase);
        DbTable customers = export.DbDatabase.Tables["Customers"];
        ((TableTransferOptions)customers.UserData).WhereClause = "WHERE [Name] <> 'Ann'";
        // The changed default lives on the source column object, and the target takes 'nobody' in
        // place of Schema's 'none'.
        customers.Columns["Name"].Default = "'nobody'";
        // An unchecked table is neither created nor filled.
        export.DbDatabase.Tables["Orders"].UserInt = 0;
        export.TransferData();
        Assert.Empty(export.Errors);

        access.LoadSchema();
        Assert.Equal(new[] { "Customers" }, access.Tables.Select(t => t.Name));
        access.Tables[0].LoadSchema();
        Assert.Equal("'nobody'", access.Tables[0].Columns["Name"].Default);
        // Only Id 2 passes the WHERE clause, and it keeps its source value rather than being
        // renumbered.
        Assert.Equal(new object[] { 2 }, Rows(access, "SELECT [Id] FROM [Customers]").Rows.Cast<DataRow>().Select(r => r[0]));
        export.Close();
    }

    /// <summary>
    /// Rows whose parent a WHERE clause left out: the target refuses the foreign key over them,
    /// and that is an error of the transfer, the rows copied all the same.
    /// </summary>
    [Fact]
    public void AForeignKeyOverRowsWithoutTheirParentIsAnError()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        ExportToSqlCe export = new ExportToSqlCe(source, null);
        SqlCeDatabase copy = CreateSqlCe("copy.sdf", "");
        Set(export, "m_dbSqlCeTgt", copy);
        SelectAll(export.DbDatabase);
        ((TableTransferOptions)export.DbDatabase.Tables["Customers"].UserData).WhereClause = "WHERE [Id] > 1";
        export.StopOnError = false;
        export.TransferData();
        export.Close();
        // The description is the foreign key's name and table followed by the provider's message.
        Assert.Equal("Foreign key FK_Orders_Customers of Orders: A foreign key value cannot be inserted because a corresponding primary key value does not exist. [ Foreign key constraint name = FK_Orders_Customers ]",
            Assert.Single(export.Errors).Description);
        Assert.True(copy.Open());
        // Both orders are there even though their foreign key failed.
        Assert.Equal(2, Query(copy, "SELECT * FROM Orders").Rows.Count);
    }

    /// <summary>
    /// The check of an OLE DB source before its transfer: a foreign key to a table that is not
    /// selected is reported, and the transfer leaves that key out.
    /// </summary>
    [Fact]
    public void ValidateReportsForeignKeysToTablesLeftOut()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        JetDatabase access = OpenJet("shop.mdb", true);
        SelectAll(source);
        // The Access file is filled straight from the source, foreign key included.
        new JetImport(access).ImportDatabase(source);

        SqlCeDatabase back = CreateSqlCe("back.sdf", "");
        ImportFromAccess import = new ImportFromAccess(back, m_license);
        Set(import, "m_dbAccess", access);
        Set(import, "m_export", new JetExport(access));
        SelectAll(import.DbDatabase);
        import.DbDatabase.Tables["Customers"].UserInt = 0;
        // Validate runs over the import's source database. Its one error names the Orders table,
        // and a null Column marks it as an error of the table rather than of one column.
        IList<OleDbExportError> errors = new OleDbExport((OleDbDatabase)import.DbDatabase).Validate();
        Assert.Equal("Orders", errors.Single().Table.Name);
        Assert.Null(errors[0].Column);
        import.TransferData();
        Assert.Empty(import.Errors);
        // The key is skipped rather than failed, so Errors stays empty and only the event log
        // mentions it.
        Assert.Contains("Foreign key FK_Orders_Customers skipped", import.DbTransfer.EventLog);
        back.LoadSchema();
        Assert.Equal(new[] { "Orders" }, back.GetTableNames());
        import.Close();
    }

    /// <summary>
    /// A progress handler that cancels stops the transfer at once; the end step says so.
    /// </summary>
    [Fact]
    public void CancelStopsTheTransfer()
    {
        SqlCeDatabase source = CreateSqlCe("source.sdf", Schema);
        string strFile = Path.Combine(m_strFolder, "shop.xml");
        ExportToXml export = new ExportToXml(source);
        Set(export, "m_strXmlFileName", strFile);
        string strEnd = null;
        // Every row event cancels, so the first one ends the transfer.
        export.RowProgress += delegate(object sender, RowTransferCancelEventArgs e) { e.Cancel = true; };
        export.TransferProgress += delegate(object sender, DataTransferCancelEventArgs e) { if (e.Action == DataTransferAction.Stop) strEnd = e.Description; };
        SelectAll(export.DbDatabase);
        export.TransferData();

        Assert.Equal("Transfer cancelled.", strEnd);
        DataSet ds = new DataSet();
        ds.ReadXml(strFile);
        // Only one Customers row reached the file, and Orders was never written.
        Assert.Single(ds.Tables["Customers"].Rows);
        Assert.Null(ds.Tables["Orders"]);
    }

    /// <summary>
    /// Access checks the database password, and a user other than Admin needs a workgroup file.
    /// </summary>
    [Fact]
    public void AccessChecksPasswordAndWorkgroupLogin()
    {
        // The file is created with the usual password, then closed so a new object can try to open
        // it.
        OpenJet("shop.mdb", true).Close();
        JetDatabase db = new JetDatabase(Path.Combine(m_strFolder, "shop.mdb"));
        db.FilePassword = "wrong";
        DbException e = Assert.Throws<DbException>(() => db.Open());
        // The unchecked cast turns the 32-bit constant, which is larger than int.MaxValue, into
        // the negative int that HResult holds.
        Assert.Equal(unchecked((int)0x80040E4D), e.Errors[0].HResult);
        // A failed Open leaves the database closed.
        Assert.False(db.IsOpen);

        db.FilePassword = "pw";
        // With the right password, a user other than Admin still fails without a workgroup file,
        // with the same HResult.
        db.UserName = "Mary";
        Assert.Equal(unchecked((int)0x80040E4D), Assert.Throws<DbException>(() => db.Open()).Errors[0].HResult);
        // The path names a workgroup file that does not exist, and the error message says so.
        db.SystemDatabase = Path.Combine(m_strFolder, "none.mdw");
        Assert.Contains("workgroup information file", Assert.Throws<DbException>(() => db.Open()).Message);
    }
}
