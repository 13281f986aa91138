using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// The documents the explorer opens, run from the main window as a user runs them (jobs 7, 9, 12
/// and 4): the query window, the table grid, the diagram and the property pane. Dialogs are
/// answered as a user answers them; the user's folders are temporary ones.
/// </summary>
public class JobDocumentTests : IDisposable
{
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, Code nchar(5), CONSTRAINT PK_Customers PRIMARY KEY (Id));" +
        "CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id);" +
        "INSERT INTO Customers (Name, Code) VALUES ('Ann', 'A1');INSERT INTO Customers (Name, Code) VALUES ('Bob', 'B2')";

    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "JobDocumentTests_" + Guid.NewGuid().ToString("N"));
    readonly string m_strConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string m_strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
    readonly string m_strDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
    readonly Pipe m_pipe = new Pipe();
    readonly string m_strFile;
    ConsoleForm m_form;

    public JobDocumentTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_strFolder, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strFolder, "data"));
        // Mono's file dialogs start in the desktop folder, which must exist.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strFolder);
        Assert.Equal(PipeStatus.Ok, m_pipe.TryOpenLocal());
        m_strFile = Path.Combine(m_strFolder, "shop.sdf");
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, m_strFile);
        Assert.True(db.Create(true));
        foreach (string strStatement in Schema.Split(';'))
        {
            using (SqlCeCmd cmd = new SqlCeCmd(db, strStatement))
            {
                cmd.Execute();
            }
        }
        db.Close();
    }

    public void Dispose()
    {
        if (m_form != null)
        {
            m_form.Close();
        }
        m_pipe.Close();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_strConfig);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_strData);
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strDesktop);
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>The main window with the database open; returns the database's node.</summary>
    TreeNode Start()
    {
        m_form = new ConsoleForm(new[] { m_strFile });
        m_form.Show();
        Application.DoEvents();
        return m_form.DataExplorer.Controls.OfType<TreeView>().Single().Nodes[0].Nodes[0].Nodes[0];
    }

    /// <summary>The main window with Customers open in a table window (table > Open).</summary>
    TableGridForm OpenCustomers()
    {
        TreeNode tables = Start().Nodes[0];
        tables.Expand();
        Menu(tables.Nodes.Cast<TreeNode>().Single(n => n.Text == "Customers"), "menuTableOpen_Click");
        return (TableGridForm)m_form.DockPanel.ActiveDocument;
    }

    /// <summary>Selects the node and runs the explorer's menu handler, as a click does.</summary>
    void Menu(TreeNode node, string strHandler)
    {
        node.TreeView.SelectedNode = node;
        Handler(m_form.DataExplorer, strHandler);
    }

    /// <summary>Runs a form's handler as a click does, then lets its background work end.</summary>
    void Handler(object target, string strHandler)
    {
        target.GetType().GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(target, new object[] { null, EventArgs.Empty });
        WaitWhileBusy();
    }

    void WaitWhileBusy()
    {
        for (int i = 0; i < 400 && (m_form.IsBusy || i < 2); i++)
        {
            Application.DoEvents();
            Thread.Sleep(25);
        }
    }

    static T Field<T>(object target, string strName)
    {
        return (T)target.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    DataTable Rows(string strSql)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, m_strFile);
        Assert.True(db.Open());
        using (SqlCeCmd2 cmd = new SqlCeCmd2(db, strSql))
        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Rows");
            rowset.LoadDataTable(table);
            db.Close();
            return table;
        }
    }

    string Names()
    {
        return string.Join(",", Rows("SELECT Name FROM Customers ORDER BY Id").Select().Select(r => r[0]));
    }

    [Fact]
    public void QueryWindowAsksParametersWritesRowsBackAndRunsBatches()
    {
        TreeNode tables = Start().Nodes[0];
        Menu(tables.Parent, "menuDbNewQuery_Click");
        QueryForm query = (QueryForm)m_form.DockPanel.ActiveDocument;

        // File > Open... of the main window is the query window's, which opens a .sql file.
        ToolStripMenuItem file = m_form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&File");
        Assert.Same(Field<ToolStripMenuItem>(query, "menuFileOpen"), file.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Open..."));

        // The parameters are asked for, also in a grid sorted by name, the row comes back in
        // the grid, and its edit is saved.
        query.EditorText = "SELECT Id, Name FROM Customers WHERE Name = @b AND Code = @a";
        using (DialogDesignTests.Answer<ParameterDialog>(dlg =>
        {
            DataGridView grid = DialogDesignTests.Control<DataGridView>(dlg, "gridParam");
            grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            foreach (int nRow in new[] { 0, 1 })
            {
                grid[3, nRow].Value = nRow == 0 ? "B2" : "Bob";
                dlg.GetType().GetMethod("gridParam_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dlg, new object[] { grid, new DataGridViewCellEventArgs(3, nRow) });
            }
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Handler(query, "menuQueryExecute_Click");
        }
        DataTable result = Field<DataTable>(query, "m_dataTable");
        Assert.Equal("Bob", result.Rows.Cast<DataRow>().Single()["Name"]);
        result.Rows[0]["Name"] = "Bea";
        Handler(query, "toolQueryUpdate_Click");
        Assert.Equal("Ann,Bea", Names());

        // A batch runs every statement; the failing one reports its error in its place.
        query.EditorText = "INSERT INTO Customers (Name) VALUES ('Cy'); SELECT * FROM Nope; DELETE FROM Customers WHERE Name = 'Ann'";
        Handler(query, "menuQueryExecute_Click");
        string strLog = DialogDesignTests.Control<TextBox>(query, "txtMsg").Text;
        Assert.Contains("SELECT * FROM Nope\r\nException   : The specified table does not exist.", strLog);
        Assert.EndsWith("*** END ***\r\n", strLog);
        Assert.Equal("Bea,Cy", Names());

        // A statement that fails alone is shown in the error dialog.
        query.EditorText = "SELECT * FROM Nope";
        int nErrors = 0;
        using (DialogDesignTests.Answer<DbExceptionDialog>(dlg => { nErrors++; dlg.Close(); }))
        {
            Handler(query, "menuQueryExecute_Click");
        }
        Assert.Equal(1, nErrors);

        // A table created in the window rebuilds the explorer's tables; one dropped then leaves it.
        foreach (string strSql in new[] { "CREATE TABLE Extra (Id int)", "DROP TABLE Orders" })
        {
            query.EditorText = strSql;
            Handler(query, "menuQueryExecute_Click");
        }
        Assert.Equal(new[] { "Customers", "Extra" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

        // After Save As of the script, Export to XML offers no file name of its own, so the rows
        // go to the file the user names and the script stays.
        string strScript = Path.Combine(m_strFolder, "q.sql");
        string strOffered = null;
        query.EditorText = "SELECT Name FROM Customers";
        Handler(query, "menuQueryExecute_Click");
        using (JobTests.SaveAs(strScript, name => { }))
        {
            Handler(query, "menuFileSaveAs_Click");
        }
        using (JobTests.SaveAs(Path.Combine(m_strFolder, "q.xml"), name => strOffered = name))
        {
            Handler(query, "toolExportToXML_Click");
        }
        Assert.Equal("", strOffered);
        Assert.Equal("SELECT Name FROM Customers", File.ReadAllText(strScript));
        Assert.Contains("<Name>Bea</Name>", File.ReadAllText(Path.Combine(m_strFolder, "q.xml")));

        // Typing in the editor marks the text changed, so closing offers to save it.
        DialogDesignTests.Control<Control>(query, "textSql").Text += " ";
        Assert.True(Field<bool>(query, "m_bDirtySQL"));
        query.EditorText = "";
    }

    [Fact]
    public void QueryWindowEditsASelectAfterAReadOnlyJoin()
    {
        Menu(Start(), "menuDbNewQuery_Click");
        QueryForm query = (QueryForm)m_form.DockPanel.ActiveDocument;
        DataGridView grid = DialogDesignTests.Control<DataGridView>(query, "gridQuery");
        query.EditorText = "SELECT c.Name, o.OrderId FROM Customers c JOIN Orders o ON o.CustomerId = c.Id";
        Handler(query, "menuQueryExecute_Click");
        Assert.True(grid.ReadOnly);
        query.EditorText = "SELECT Id, Name FROM Customers";
        Handler(query, "menuQueryExecute_Click");
        Assert.False(grid.ReadOnly);
    }

    [Fact]
    public void QueryWindowSavesADeletedRowAndTheRowsAfterIt()
    {
        Menu(Start(), "menuDbNewQuery_Click");
        QueryForm query = (QueryForm)m_form.DockPanel.ActiveDocument;
        query.EditorText = "SELECT Id, Name FROM Customers";
        Handler(query, "menuQueryExecute_Click");
        DataTable result = Field<DataTable>(query, "m_dataTable");
        result.Rows[0].Delete();
        result.Rows[1]["Name"] = "Bea";
        // A failed save shows its message in a box, which is closed for the assertions below.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Tick += delegate { foreach (Form form in Application.OpenForms) if (form.GetType().Name == "MessageBoxForm") { form.Close(); return; } };
        timer.Start();
        Handler(query, "toolQueryUpdate_Click");
        timer.Stop();
        Assert.Equal("Bea", Names());
        Assert.False(Field<bool>(query, "m_bDirtyData"));
    }

    [Fact]
    public void QueryWindowDeletesTheRowTheGridMarksAfterADelete()
    {
        Menu(Start(), "menuDbNewQuery_Click");
        QueryForm query = (QueryForm)m_form.DockPanel.ActiveDocument;
        query.EditorText = "INSERT INTO Customers (Name) VALUES ('Cy')";
        Handler(query, "menuQueryExecute_Click");
        query.EditorText = "SELECT Id, Name FROM Customers";
        Handler(query, "menuQueryExecute_Click");
        // After Ann's delete the grid marks Bob, and the navigator's second delete takes Bob.
        Field<BindingNavigator>(query, "bindNav").DeleteItem.PerformClick();
        Field<BindingNavigator>(query, "bindNav").DeleteItem.PerformClick();
        Handler(query, "toolQueryUpdate_Click");
        Assert.Equal("Cy", Names());
    }

    [Fact]
    public void TableGridDeletesARowWhileItsCellIsEdited()
    {
        TableGridForm form = OpenCustomers();
        DataGridView grid = DialogDesignTests.Control<DataGridView>(form, "gridTable");
        Field<ToolStripButton>(form, "toolAutoCommit").Checked = false;
        Handler(form, "toolAutoCommit_Click");
        // Ann's row goes with the name being edited in it; Bob's row stays as it was.
        grid.CurrentCell = grid["Name", 0];
        grid.BeginEdit(true);
        grid.EditingControl.Text = "Anna";
        Field<BindingNavigator>(form, "bindNav").DeleteItem.PerformClick();
        // The arrow keys start from Bob's row, which the grid marks.
        Assert.Equal(grid.CurrentCell.RowIndex, grid.CurrentCellAddress.Y);
        Handler(form, "toolSave_Click");
        Assert.Equal("Bob", Names());
    }

    [Fact]
    public void TableGridKeepsARowWhoseDeleteIsAnsweredNo()
    {
        TableGridForm form = OpenCustomers();
        ToolStripButton autoCommit = Field<ToolStripButton>(form, "toolAutoCommit");
        autoCommit.Checked = true;
        Handler(form, "toolAutoCommit_Click");
        // Auto commit asks before a delete; No keeps Ann's row, also through a later Save.
        using (JobTests.Click("No"))
        {
            Field<BindingNavigator>(form, "bindNav").DeleteItem.PerformClick();
        }
        autoCommit.Checked = false;
        Handler(form, "toolAutoCommit_Click");
        Assert.Equal(2, Field<BindingSource>(form, "bindSrc").Count);
        Field<DataTable>(form, "m_dataTable").Rows[1]["Name"] = "Bo";
        Handler(form, "toolSave_Click");
        Assert.Equal("Ann,Bo", Names());
    }

    [Fact]
    public void TableGridAddsAndEditsRowsInBothCommitModes()
    {
        TableGridForm grid = OpenCustomers();
        DataTable data = Field<DataTable>(grid, "m_dataTable");
        BindingSource rows = Field<BindingSource>(grid, "bindSrc");
        ToolStripButton autoCommit = Field<ToolStripButton>(grid, "toolAutoCommit");
        Assert.Equal(2, data.Rows.Count);

        // Deferred: a row added with the navigator and an edit are written by Save.
        autoCommit.Checked = false;
        Handler(grid, "toolAutoCommit_Click");
        Field<BindingNavigator>(grid, "bindNav").AddNewItem.PerformClick();
        // Mono's BindingSource stays on the current row: the user clicks the added one (README).
        rows.Position = rows.Count - 1;
        ((DataRowView)rows.Current)["Name"] = "Cy";
        rows.EndEdit();
        data.Rows[0]["Name"] = "Anna";
        Assert.Equal("Ann,Bob", Names());
        Handler(grid, "toolSave_Click");
        Assert.Equal("Anna,Bob,Cy", Names());
        // The grid shows each row once (Mono's DataView reports an added row twice).
        Application.DoEvents();
        Assert.Equal(3, DialogDesignTests.Control<DataGridView>(grid, "gridTable").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));

        // The last row, deleted with the navigator, leaves the file and the grid, which adds no row.
        rows.Position = 2;
        Field<BindingNavigator>(grid, "bindNav").DeleteItem.PerformClick();
        Handler(grid, "toolSave_Click");
        Assert.Equal("Anna,Bob", Names());
        Assert.Equal(2, rows.Count);

        // Auto commit: an edit is written at once.
        autoCommit.Checked = true;
        Handler(grid, "toolAutoCommit_Click");
        data.Rows[1]["Name"] = "Bo";
        Assert.Equal("Anna,Bo", Names());

        // Reload reads the rows again; its button stays off until the load has ended, so a second
        // click starts no load on the busy worker.
        ToolStripButton reload = Field<ToolStripButton>(grid, "toolReload");
        reload.PerformClick();
        Assert.False(reload.Enabled);
        WaitWhileBusy();
        Assert.True(reload.Enabled);
        Assert.Equal("Bo", Field<DataTable>(grid, "m_dataTable").Rows[1]["Name"]);
    }

    [Fact]
    public void TableGridFiltersAColumnFromItsHeaderAndEditsALongValue()
    {
        TableGridForm form = OpenCustomers();
        DataGridView grid = DialogDesignTests.Control<DataGridView>(form, "gridTable");

        // A right click on the Name header, as Mono's grid reports it, opens the filter menu.
        typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid,
            new object[] { new DataGridViewCellMouseEventArgs(grid.Columns["Name"].Index, -1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
        ContextMenuStrip menu = Field<ContextMenuStrip>(form, "menuFilter");
        Assert.True(menu.Visible);
        menu.Close();
        Handler(form, "menuFilterFree_Click");
        Form popup = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Filter: Name");
        popup.Controls.OfType<DgvFilterPopup.DgvTextBoxColumnFilter>().Single().Controls.OfType<TextBox>().Single().Text = "nn";
        popup.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
        Assert.Equal(new object[] { "Ann" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Name"].Value).ToArray());

        // The long-value editor writes the edited text into the cell, saved when the row is left.
        grid.ClearSelection();
        grid.Rows[0].Cells["Code"].Selected = true;
        using (DialogDesignTests.Answer<EditValueDialog>(dlg => { dlg.ValueText = "Z9"; dlg.DialogResult = DialogResult.OK; }))
        {
            Handler(form, "menuGridEditText_Click");
        }
        Assert.Equal("Z9", grid.Rows[0].Cells["Code"].Value);
        Field<BindingSource>(form, "bindSrc").EndEdit();
        Assert.Equal("Z9", Rows("SELECT Code FROM Customers WHERE Name = 'Ann'").Rows[0][0].ToString().Trim());
    }

    [Fact]
    public void DiagramDrawsTablesAndRelationsAndIsKept()
    {
        Menu(Start(), "menuDbNewDiagram_Click");
        RelDiagramForm diagram = (RelDiagramForm)m_form.DockPanel.ActiveDocument;
        using (DialogDesignTests.Answer<TableSelectDialog>(dlg =>
        {
            DialogDesignTests.Control<Button>(dlg, "btnAll").PerformClick();
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Handler(diagram, "menuCtxAddTable_Click");
        }
        object canvas = Field<object>(diagram, "m_canvas");
        Assert.Equal(2, Field<System.Collections.IList>(canvas, "m_tables").Count);
        Assert.Equal("FK_Orders_Customers", Field<System.Collections.IList>(canvas, "m_connections").Cast<ForeignKeyProperties>().Single().Name);

        // Design from the diagram: the table drawn shows the column added.
        TableProperties orders = Field<System.Collections.IList>(canvas, "m_tables").Cast<TableProperties>().Single(t => t.Name == "Orders");
        canvas.GetType().GetProperty("SelectedTable").SetValue(canvas, orders);
        using (DialogDesignTests.Answer<TableDesignDialog>(dlg =>
        {
            DataTable columns = Field<DataTable>(dlg, "dtColumn");
            columns.Rows.Add("Note", "nvarchar(20)", true, false, false, 1, 1, false, "");
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Handler(diagram, "menuTableProperties_Click");
        }
        Assert.True(orders.Table.Columns.Contains("Note"));

        Handler(diagram, "toolSave_Click");
        m_form.Close();

        // Listed under the database again, and opened with its tables (page setup needs a
        // printer: README, "Printing").
        TreeNode diagrams = Start().Nodes[2];
        diagrams.Expand();
        Menu(diagrams.Nodes.Cast<TreeNode>().Single(), "menuDiagramOpen_Click");
        DiagramProperties props = (DiagramProperties)diagrams.Nodes[0].Tag;
        Assert.Equal(new[] { "Customers", "Orders" }, props.Tables.Select(t => t.Name).OrderBy(s => s));
        Assert.Equal(2, Field<System.Collections.IList>(Field<object>(m_form.DockPanel.ActiveDocument, "m_canvas"), "m_tables").Count);
    }

    [Fact]
    public void PropertyPaneEditsTheSelectedNode()
    {
        TreeNode db = Start();
        TreeView tree = db.TreeView;
        PropertyGrid pane = DialogDesignTests.Control<PropertyGrid>(m_form.PropertyEditor, "gridProperties");

        tree.SelectedNode = db;
        Assert.Same(db.Tag, pane.SelectedObject);
        Set(pane, "Shortcut", "Shop");
        Set(pane, "UseShortcut", true);
        Assert.Equal("Shop", db.Text);

        db.Nodes[0].Expand();
        tree.SelectedNode = db.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Orders");
        Set(pane, "Name", "Sales");
        Assert.Equal("Sales", tree.SelectedNode.Text);
        Assert.Contains("Sales", Rows("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES").Select().Select(r => r[0]));

        tree.SelectedNode = db.Parent;
        Set(pane, "Timeout", 4000);
        Assert.Equal(4000, ((PipeProperties)db.Parent.Tag).PipeConnection.Pipe.Timeout);
    }

    /// <summary>Sets a property of the object the pane shows, as an edit in the pane does.</summary>
    static void Set(PropertyGrid pane, string strName, object value)
    {
        TypeDescriptor.GetProperties(pane.SelectedObject)[strName].SetValue(pane.SelectedObject, value);
        pane.Refresh();
    }
}
