/*
 * Exercises the documentation window, the table scripts and the table compare window against SQL
 * Compact database files made in a per-test temporary folder over a locally opened pipe. Each test
 * builds its databases with Create, which runs a semicolon-separated script through Run and then
 * loads the schema of the database and of each table. The tests then drive the forms directly and
 * read their text box, query windows or grids. The constructor creates the folder and opens the
 * pipe, and Dispose closes the pipe before deleting the folder with its files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// Documentation, table scripts and table compare on databases created through the desktop pipe.
/// </summary>
public class SmallDatabaseTests : IDisposable
{
    /// <summary>
    /// Two tables are linked by a foreign key, with an identity column, a unique constraint on Code
    /// and a descending index, so documentation and scripts have each kind of key and index to
    /// show. Customers also covers int, nvarchar, nchar, datetime and varbinary columns.
    /// </summary>
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, Code nchar(5), Born datetime, Photo varbinary(8), CONSTRAINT PK_Customers PRIMARY KEY (Id), CONSTRAINT UQ_Code UNIQUE (Code));" +
        "CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, Total numeric(10,2), CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id);" +
        "CREATE INDEX IX_Orders_Total ON Orders (Total DESC)";

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder named by a fresh
    /// GUID and its own pipe.
    /// </summary>
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "SmallDatabaseTests_" + Guid.NewGuid().ToString("N"));
    readonly Pipe m_pipe = new Pipe();

    public SmallDatabaseTests()
    {
        Directory.CreateDirectory(m_strFolder);
        // The test fails at construction if the local pipe can't be opened.
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        m_pipe.Close();
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Creates strName in the test folder with an empty password, runs strSql, then loads the
    /// schemas so Tables and each table's keys, indexes and CreateCommand are filled in. An empty
    /// strSql yields an empty database, as the script test's target needs.
    /// </summary>
    SqlCeDatabase Create(string strName, string strSql)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strName));
        db.Password = "";
        Assert.True(db.Create(true));
        Run(db, strSql);
        db.LoadSchema();
        foreach (DbTable table in db.Tables)
            table.LoadSchema();
        return db;
    }

    /// <summary>
    /// Runs a script as the query window does: one statement per semicolon, the ? parameters
    /// given in order.
    /// </summary>
    static void Run(SqlCeDatabase db, string strScript, params object[] values)
    {
        // Every semicolon splits, so a statement can't hold one inside a literal. The empty pieces
        // left by a trailing semicolon or an empty script are skipped.
        foreach (string strStatement in strScript.Split(';'))
        {
            if (strStatement.Trim().Length == 0)
                continue;
            using (SqlCeCmd2 cmd = new SqlCeCmd2(db, strStatement))
            {
                // Prepare and GetParameterInfo come first so Parameters holds one entry per ? in
                // order. The same values go to every statement, matched by position, so a
                // statement with more ? than values throws.
                if (values.Length > 0)
                {
                    cmd.Prepare();
                    cmd.GetParameterInfo();
                    for (int i = 0; i < cmd.Parameters.Count; i++)
                        cmd.Parameters[i].Value = values[i];
                }
                cmd.Execute();
            }
        }
    }

    /// <summary>
    /// Copies the whole result into a DataTable whose columns BuildDataTable takes from the rowset,
    /// disposing command and rowset before returning.
    /// </summary>
    static DataTable Rows(SqlCeDatabase db, string strSql)
    {
        using (SqlCeCmd2 cmd = new SqlCeCmd2(db, strSql))
        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Rows");
            rowset.LoadDataTable(table);
            return table;
        }
    }

    [Fact]
    public void DocumentationNamesEachSelectedTableWithItsColumnsIndexesAndKeys()
    {
        SqlCeDatabase db = Create("doc.sdf", Schema);
        DocumentationSettings settings = new DocumentationSettings();
        settings.SelectedTables.Add(db.Tables["Orders"]);
        settings.ShowPrimaryKey = settings.ShowForeignKeys = settings.ShowIndexes = true;
        settings.ShowUniqueConstraints = settings.ShowSqlCreate = settings.CountRows = true;

        // As DatabaseUI's Document command does: the window generates the page and shows it.
        string strPage;
        // Constructing the form is enough to produce the page, which is read from its only TextBox
        // without showing the window.
        using (DocumentationForm form = new DocumentationForm(null, new DatabaseProperties(db), settings))
        {
            strPage = form.Controls.OfType<TextBox>().Single().Text;
        }

        foreach (string strName in new string[] { "Table: Orders", "OrderId", "CustomerId",
            "Total", "Primary Key: PK_Orders", "Foreign Key: FK_Orders_Customers",
            "Non-unique index: IX_Orders_Total" })
        {
            Assert.Contains(strName, strPage);
        }
        // A table left out of the selection gets no section.
        Assert.DoesNotContain("Table: Customers", strPage);
    }

    [Fact]
    public void TableScriptsRecreateATableAndItsRowsAndRunAsTemplates()
    {
        SqlCeDatabase source = Create("script.sdf", Schema);
        // The quote in the name, the milliseconds in the date and the byte 255 give the data
        // script values that must be quoted and formatted exactly.
        Run(source, "INSERT INTO Customers (Name, Code, Born, Photo) VALUES (?, ?, ?, ?)",
            "O'Hara", "OH", new DateTime(2021, 2, 3, 4, 5, 6, 789), new byte[] { 1, 255 });
        // The gap in the IDENTITY values must survive the copy.
        Run(source, "INSERT INTO Customers (Name) VALUES ('Bob'); INSERT INTO Customers (Name, Code) VALUES ('Cy', 'C')");
        // With IDENTITY (1,1), O'Hara gets 1, Bob 2 and Cy 3; deleting Bob leaves Ids 1 and 3.
        Run(source, "DELETE FROM Customers WHERE Name = 'Bob'");
        SqlCeDatabase target = Create("copy.sdf", "");

        DatabaseProperties props = new DatabaseProperties(source);
        TableProperties customers = props.NewTableProperties((SqlCeTable)source.Tables["Customers"]);
        // Each generator writes its script into a query window of this main form. LastScript reads
        // and closes that window, so each script is run before the next is generated.
        ConsoleForm mainForm = new ConsoleForm(new string[0]);
        customers.Generator.ScriptCreate(mainForm, props);
        Run(target, LastScript(mainForm));
        customers.Generator.ScriptInsertData(mainForm, props, customers);
        Run(target, LastScript(mainForm));

        target.LoadSchema();
        SqlCeTable copy = (SqlCeTable)target.Tables["Customers"];
        copy.LoadSchema();
        // The target's CREATE command must match the source's exactly, and the constraint names
        // must carry over.
        Assert.Equal(customers.Table.CreateCommand, copy.CreateCommand);
        Assert.Equal("PK_Customers", copy.PrimaryKey.Name);
        Assert.Equal("UQ_Code", copy.UniqueConstraints[0].Name);
        string strRows = "SELECT Id, Name, Code, Born, Photo FROM Customers ORDER BY Id";
        DataTable rows = Rows(source, strRows);
        Assert.Equal(2, rows.Rows.Count);
        // Comparing whole ItemArrays checks that Ids 1 and 3, including the gap, and every column
        // value were copied.
        for (int i = 0; i < 2; i++)
            Assert.Equal(rows.Rows[i].ItemArray, Rows(target, strRows).Rows[i].ItemArray);

        // The templates take the values of the columns, then the key, as ? parameters.
        customers.Generator.ScriptInsert(mainForm, props);
        // The insert template takes Name, Code, Born and Photo but not the identity Id.
        Run(target, LastScript(mainForm), "Dee", "D", DBNull.Value, DBNull.Value);
        customers.Generator.ScriptUpdate(mainForm, props);
        // The update template takes the same four values and then the key, so O'Hara's row (Id 1)
        // becomes Ed.
        Run(target, LastScript(mainForm), "Ed", "E", DBNull.Value, DBNull.Value, rows.Rows[0]["Id"]);
        customers.Generator.ScriptDelete(mainForm, props);
        // The delete template takes only the key, removing Cy (Id 3) and leaving Dee and Ed.
        Run(target, LastScript(mainForm), rows.Rows[1]["Id"]);
        DataTable names = Rows(target, "SELECT Name FROM Customers ORDER BY Name");
        Assert.Equal(2, names.Rows.Count);
        Assert.Equal("Dee", names.Rows[0][0]);
        Assert.Equal("Ed", names.Rows[1][0]);

        customers.Generator.ScriptDrop(mainForm, props);
        Run(target, LastScript(mainForm));
        Assert.DoesNotContain("Customers", target.GetTableNames());
        mainForm.Dispose();
    }

    /// <summary>
    /// The text of the query window a script was written into.
    /// </summary>
    static string LastScript(ConsoleForm mainForm)
    {
        // Query windows may be docked documents or MDI children, so both lists are searched and
        // the first QueryForm is taken. Closing and disposing it keeps it from being found by the
        // next call. If no query window exists, form is null and reading EditorText throws.
        List<object> windows = new List<object>(mainForm.DockPanel.Documents);
        windows.AddRange(mainForm.MdiChildren);
        QueryForm form = (QueryForm)windows.Find(delegate(object window) { return window is QueryForm; });
        string strScript = form.EditorText;
        form.Close();
        form.Dispose();
        return strScript;
    }

    [Fact]
    public void TableCompareListsRowsMissingOnEitherSideAndChangedRows()
    {
        string strTable = "CREATE TABLE Parts (Id int NOT NULL, Label nvarchar(20), Price float, CONSTRAINT PK_Parts PRIMARY KEY (Id))";
        SqlCeDatabase source = Create("left.sdf", strTable);
        // Only the column name differs (Caption for Label), so columns are paired by the spec
        // rather than by name.
        SqlCeDatabase target = Create("right.sdf", strTable.Replace("Label", "Caption"));
        Run(source, "INSERT INTO Parts VALUES (1, 'same', 1.5); INSERT INTO Parts VALUES (2, 'left', 2); INSERT INTO Parts VALUES (3, 'old', NULL)");
        // Source holds Ids 1, 2 and 3, and target holds 1, 3 and 4. Row 1 is equal, 2 is only in
        // source, 4 is only in target, and 3 differs in its label.
        Run(target, "INSERT INTO Parts VALUES (1, 'same', 1.5); INSERT INTO Parts VALUES (3, 'new', NULL); INSERT INTO Parts VALUES (4, 'right', 4)");

        DatabaseProperties props = new DatabaseProperties(source);
        TableProperties parts = props.NewTableProperties((SqlCeTable)source.Tables["Parts"]);
        TableDiffSpec spec = new TableDiffSpec();
        spec.Table.Source = spec.Table.Target = "Parts";
        foreach (string[] pair in new string[][] { new[] { "Id", "Id" }, new[] { "Label", "Caption" }, new[] { "Price", "Price" } })
        {
            DiffPair column = new DiffPair();
            column.Source = pair[0];
            column.Target = pair[1];
            spec.TableColumns.Add(column);
        }

        // Each grid row is its cells joined by spaces. The trailing space in the Changed rows is
        // the empty NULL Price cell.
        Assert.Equal(new string[] { "Only in source 2 left 2", "Changed: source 3 old ", "Changed: target 3 new ", "Only in target 4 right 4" },
            GridRows(new TableDiffForm(null, parts, spec, target)));

        // Without the key column rows are paired on all matched columns: a changed row is missing
        // on both sides.
        spec.TableColumns[0].Target = "";
        // Clearing the target of the Id pair drops the key. Row 1 still matches on all columns,
        // but row 3's two versions no longer pair, so they appear as missing on each side.
        Assert.Equal(new string[] { "Only in source left 2", "Only in source old ", "Only in target new ", "Only in target right 4" },
            GridRows(new TableDiffForm(null, parts, spec, target)));
    }

    /// <summary>
    /// Reads only the form's direct DataGridView children and disposes the form afterwards, so a
    /// form passed in can't be reused.
    /// </summary>
    static List<string> GridRows(Form form)
    {
        List<string> rows = new List<string>();
        foreach (Control control in form.Controls)
        {
            DataGridView grid = control as DataGridView;
            if (grid == null)
                continue;
            foreach (DataGridViewRow row in grid.Rows)
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataGridViewCell cell in row.Cells)
                    sb.Append(sb.Length > 0 ? " " : "").Append(cell.Value);
                rows.Add(sb.ToString());
            }
        }
        form.Dispose();
        return rows;
    }
}
