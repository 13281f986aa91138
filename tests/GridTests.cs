/*
 * Exercises the new-row line of a table window. A temporary database with one Customers row is
 * opened through the console form's explorer, and the grid is reached by reflection. Two rows are
 * typed in, the second is cancelled with Escape, and the file is reopened to check what reached
 * it. The constructor and Dispose point the XDG config and data folders into the test folder and
 * restore them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Controls;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// The new-row line of a table's grid (DataGridViewEx) as the user adds a row with it, in the
/// window the explorer opens for the table; configuration folders are temporary ones.
/// </summary>
public class GridTests : IDisposable
{
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "GridTests_" + Guid.NewGuid().ToString("N"));
    readonly string m_strConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string m_strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

    public GridTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_strFolder, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strFolder, "data"));
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_strConfig);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_strData);
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Moves to the given column of the current row, opens the editor, sets its text and requires
    /// EndEdit to accept the value.
    /// </summary>
    static void Type(DataGridView grid, int nColumn, string strValue)
    {
        grid.CurrentCell = grid[nColumn, grid.CurrentCellAddress.Y];
        grid.BeginEdit(true);
        grid.EditingControl.Text = strValue;
        Assert.True(grid.EndEdit());
    }

    [Fact]
    public void TheNewRowLineAddsOneRowWithTheTypedValuesAndEscapeDiscardsIt()
    {
        string strFile = Path.Combine(m_strFolder, "shop.sdf");
        Pipe pipe = new Pipe();
        Assert.Equal(PipeStatus.Success, pipe.TryOpenLocal());
        SqlCeDatabase db = new SqlCeDatabase(pipe, strFile);
        Assert.True(db.Create(true));
        foreach (string strSql in new[] { "CREATE TABLE Customers (Id int NOT NULL, Name nvarchar(40) NOT NULL)", "INSERT INTO Customers (Id, Name) VALUES (1, 'Ann')" })
        {
            using (SqlCeCmd cmd = new SqlCeCmd(db, strSql))
            {
                cmd.Execute();
            }
        }
        db.Close();

        ConsoleForm form = new ConsoleForm(new[] { strFile });
        form.Show();
        try
        {
            // Five levels below the tree's first root is the node of the Customers table, the only
            // table in the file.
            TreeNode node = form.DataExplorer.Controls.OfType<TreeView>().Single().Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            form.DataExplorer.TableUI.Open(node);
            TableGridForm gridForm = ((TableProperties)node.Tag).GridForm;
            DataGridViewEx grid = (DataGridViewEx)typeof(TableGridForm).GetField("gridTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gridForm);
            // The table loads asynchronously; the loop waits up to about 5 s for the existing row
            // plus the new-row line.
            for (int i = 0; i < 500 && grid.Rows.Count < 2; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // Any data error is rethrown so that a rejected value fails the test instead of being
            // handled quietly by the grid.
            grid.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { throw e.Exception; };

            // Column 0 of the grid is hidden; Id and Name follow. Leaving the row commits it, and
            // the window writes it to the database at once (auto commit).
            grid.CurrentCell = grid[1, grid.NewRowIndex];
            Type(grid, 1, "2");
            Type(grid, 2, "Bob");
            // Moving to the first row commits the new one; the three rows are Ann, Bob and the
            // new-row line.
            grid.CurrentCell = grid[1, 0];
            Assert.Equal(3, grid.Rows.Count);

            // A value typed on the new-row line and then Escape: the row goes, nothing is written.
            grid.CurrentCell = grid[1, grid.NewRowIndex];
            Type(grid, 1, "3");
            // ProcessDialogKey is protected, so Escape is sent through reflection.
            typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { Keys.Escape });
            grid.CurrentCell = grid[1, 0];
            Assert.Equal(3, grid.Rows.Count);
        }
        finally
        {
            form.Close();
        }

        // The database is reopened after the window is closed; only Ann and Bob may be stored, in
        // Id order.
        Assert.True(db.Open());
        using (SqlCeRowset rowset = new SqlCeCmd2(db, "SELECT Id, Name FROM Customers ORDER BY Id").ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Customers");
            rowset.LoadDataTable(table);
            Assert.Equal(new[] { "1 Ann", "2 Bob" }, table.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
        }
        db.Close();
        pipe.Close();
    }
}
