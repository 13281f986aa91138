/*
 * Each test gets a fresh folder with a database created through a locally opened Pipe. It holds
 * Customers (Ann and Bob) and Orders (one order of customer 1), with its schema loaded; Dispose
 * closes the database and the pipe and removes the folder. Run executes statements and Query reads
 * results into a DataTable. Control, ClickOK and Answer reach private fields, run the private OK
 * handler and answer modal dialogs, and the other test classes use them too. The tests fill design
 * dialogs through their controls, then check the reloaded schema objects and that the engine
 * applies the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using Xunit;

/// <summary>
/// The design dialogs' statements and the table copy dialog, on a real database created through
/// the desktop pipe. The dialogs are filled through their controls and their OK handler is run
/// as a click would run it.
/// </summary>
public class DialogDesignTests : IDisposable
{
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "DialogTests_" + Guid.NewGuid().ToString("N"));
    readonly Pipe m_pipe = new Pipe();
    readonly SqlCeDatabase m_db;

    public DialogDesignTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
        m_db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "design.sdf"));
        Assert.True(m_db.Create(true));
        Run("CREATE TABLE Customers (Id int NOT NULL, Name nvarchar(40) NOT NULL, CONSTRAINT PK_Customers PRIMARY KEY (Id))");
        Run("CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, Total numeric(10,2), CONSTRAINT PK_Orders PRIMARY KEY (OrderId))");
        Run("INSERT INTO Customers (Id, Name) VALUES (1, 'Ann')");
        Run("INSERT INTO Customers (Id, Name) VALUES (2, 'Bob')");
        Run("INSERT INTO Orders (OrderId, CustomerId, Total) VALUES (10, 1, 5)");
        // Loaded after the tables exist so Table() finds them in m_db.Tables.
        m_db.LoadSchema();
    }

    public void Dispose()
    {
        m_db.Close();
        m_pipe.Close();
        Directory.Delete(m_strFolder, true);
    }

    void Run(string strSql)
    {
        using (SqlCeCmd cmd = new SqlCeCmd(m_db, strSql))
        {
            cmd.Execute();
        }
    }

    /// <summary>
    /// Builds the result table's columns from the rowset and then fills it; the command and the
    /// rowset are disposed before the table is returned.
    /// </summary>
    DataTable Query(string strSql)
    {
        using (SqlCeCmd2 cmd = new SqlCeCmd2(m_db, strSql))
        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            DataTable table = rowset.BuildDataTable("Result");
            rowset.LoadDataTable(table);
            return table;
        }
    }

    SqlCeTable Table(string strName)
    {
        return (SqlCeTable)m_db.Tables[strName];
    }

    /// <summary>
    /// Reads a private instance field declared on the form's own type. With a wrong name GetField
    /// gives null and the call fails with NullReferenceException.
    /// </summary>
    internal static T Control<T>(Form form, string strName)
    {
        return (T)form.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Runs the private btnOK_Click as a click would and returns the DialogResult the handler left
    /// on the form; the form is never shown.
    /// </summary>
    internal static DialogResult ClickOK(Form form)
    {
        form.GetType().GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form, new object[] { null, EventArgs.Empty });
        return form.DialogResult;
    }

    /// <summary>
    /// Runs action on the first form of type T that opens while the returned timer lives: this
    /// answers the modal dialogs that the code under test shows.
    /// </summary>
    internal static Timer Answer<T>(Action<T> action) where T : Form
    {
        // A Windows Forms timer ticks on the UI thread, so it fires only while messages are
        // pumped, as in a modal dialog's own loop. It stops on its first match, so the action runs
        // once; disposing the returned timer ends the wait if no such form appears.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is T)
                {
                    timer.Stop();
                    action((T)form);
                    return;
                }
            }
        };
        timer.Start();
        return timer;
    }

    static void SetColumns(Form form, params object[][] rows)
    {
        DataGridView grid = Control<DataGridView>(form, "gridColumns");
        // Clears the grid, including any rows the dialog loaded, then adds each given row as cell
        // values in column order.
        grid.Rows.Clear();
        foreach (object[] row in rows)
        {
            grid.Rows.Add(row);
        }
    }

    [Fact]
    public void IndexDialogCreatesAnIndexAndRecreatesItWhenChanged()
    {
        SqlCeTable orders = Table("Orders");
        IndexDesignDialog dlg = new IndexDesignDialog(orders, null);
        Control<TextBox>(dlg, "txtName").Text = "IX_Total";
        SetColumns(dlg, new object[] { "Total", "DESC" }, new object[] { "CustomerId", "ASC" });
        Assert.Equal(DialogResult.OK, ClickOK(dlg));

        SqlCeIndex index = (SqlCeIndex)orders.Indexes["IX_Total"];
        Assert.False(index.IsUnique);
        Assert.Equal(new[] { "Total", "CustomerId" }, index.Columns.ConvertAll(c => c.Name));
        Assert.Equal(SqlCeIndexCollation.Descending, index.Columns[0].Collation);

        // The edit dialog starts from the index; the changed index replaces it.
        IndexDesignDialog edit = new IndexDesignDialog(orders, index);
        // Rows.Count includes the new-row line, so minus one gives the two columns loaded from the
        // index.
        Assert.Equal(2, Control<DataGridView>(edit, "gridColumns").Rows.Count - 1);
        Control<TextBox>(edit, "txtName").Text = "IX_Customer";
        Control<CheckBox>(edit, "chkUnique").Checked = true;
        SetColumns(edit, new object[] { "CustomerId", "ASC" });
        Assert.Equal(DialogResult.OK, ClickOK(edit));

        // The old name is gone and the renamed index is unique: the edit dropped the old index and
        // created the new one.
        Assert.Null(orders.Indexes["IX_Total"]);
        Assert.True(((SqlCeIndex)orders.Indexes["IX_Customer"]).IsUnique);
    }

    [Fact]
    public void FailedChangeShowsTheErrorAndRestoresTheOldIndex()
    {
        SqlCeTable orders = Table("Orders");
        Run("CREATE INDEX IX_Total ON Orders (Total)");
        orders.LoadSchema();

        IndexDesignDialog edit = new IndexDesignDialog(orders, (SqlCeIndex)orders.Indexes["IX_Total"]);
        // A column that does not exist makes the re-creation fail.
        SetColumns(edit, new object[] { "NoSuchColumn", "ASC" });

        // The error dialog is modal: it is answered once it is up.
        int nShown = 0;
        DialogResult result;
        // Closing the error dialog lets the OK handler finish. The result must then not be OK, and
        // the dialog must appear exactly once.
        using (Answer<DbExceptionDialog>(delegate(DbExceptionDialog dlg) { nShown++; dlg.Close(); }))
        {
            result = ClickOK(edit);
        }

        Assert.NotEqual(DialogResult.OK, result);
        Assert.Equal(1, nShown);
        // Reloaded from the database to prove the old index on Total is back.
        orders.LoadSchema();
        Assert.Equal("Total", ((SqlCeIndex)orders.Indexes["IX_Total"]).Columns[0].Name);
    }

    [Fact]
    public void UniqueDialogAddsAConstraintTheEngineEnforces()
    {
        SqlCeTable customers = Table("Customers");
        UniqueDesignDialog dlg = new UniqueDesignDialog(customers, null);
        Control<TextBox>(dlg, "txtName").Text = "UQ_Name";
        SetColumns(dlg, new object[] { "Name" });
        Assert.Equal(DialogResult.OK, ClickOK(dlg));

        Assert.NotNull(customers.UniqueConstraints["UQ_Name"]);
        // A second 'Ann' breaks the new constraint, so the engine rejects the insert.
        Assert.Throws<SqlCeException>(() => Run("INSERT INTO Customers (Id, Name) VALUES (3, 'Ann')"));
    }

    [Fact]
    public void ForeignKeyDialogAddsAKeyWithItsRules()
    {
        SqlCeTable orders = Table("Orders");
        ForeignKeyDesignDialog dlg = new ForeignKeyDesignDialog(orders, null);
        Control<TextBox>(dlg, "txtName").Text = "FK_Orders_Customers";
        // Combo box items are chosen by their text.
        Control<ComboBox>(dlg, "cbxRefTable").SelectedItem = "Customers";
        Control<ComboBox>(dlg, "cbxDeleteRule").SelectedItem = "CASCADE";
        SetColumns(dlg, new object[] { "CustomerId", "Id" });
        Assert.Equal(DialogResult.OK, ClickOK(dlg));

        DbForeignKey fk = orders.ForeignKeys["FK_Orders_Customers"];
        Assert.Equal("Customers", fk.RefTable.Name);
        Assert.Equal(DbForeignKeyRule.Cascade, fk.DeleteRule);
        // The update rule, left unset, stays NoAction.
        Assert.Equal(DbForeignKeyRule.NoAction, fk.UpdateRule);

        // Deleting customer 1 cascades to its only order, leaving Orders empty.
        Run("DELETE FROM Customers WHERE Id = 1");
        Assert.Equal(0, Query("SELECT OrderId FROM Orders").Rows.Count);
    }

    [Fact]
    public void CopyProgressDialogCopiesTheRowsAndClosesWithOK()
    {
        Run("CREATE TABLE People (PersonId int NOT NULL, FullName nvarchar(40))");
        SqlCeTableCopy copy = new SqlCeTableCopy(m_db);
        copy.SourceName = "Customers";
        copy.TargetName = "People";
        copy.MapColumn("Id", "PersonId");
        copy.MapColumn("Name", "FullName");

        // ShowDialog runs the copy and must end with OK without any answer timer.
        Assert.Equal(DialogResult.OK, new TableCopyProgressDialog(copy).ShowDialog());
        DataTable people = Query("SELECT FullName FROM People ORDER BY PersonId");
        Assert.Equal(new object[] { "Ann", "Bob" }, new object[] { people.Rows[0][0], people.Rows[1][0] });
        // Both rows, mapped column by column, arrive in the order of their Id.
        Assert.Equal(2, people.Rows.Count);
    }
}
