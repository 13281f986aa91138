/*
 * Tests the console's column-filter manager over a grid bound to an in-memory DataTable. It drives
 * the manager as a filter menu would: it assigns a filter to a column index, calls ShowPopup,
 * edits the popup's controls and clicks Apply. The manager type isn't public, so it is created by
 * reflection with the grid as the constructor argument. The popup is found among open forms by its
 * "Filter: " caption, and its controls by type, so each lookup needs exactly one match.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DgvFilterPopup;
using Xunit;

// The column filters of the query and table grids: ConsoleFilterManager over the DgvFilterPopup
// stand-in, driven as QueryForm's filter menu does (set the column's filter, ShowPopup, Apply).
public class StandInFilterTests
{
    private static DataGridView ShowGrid(Form form, DataTable table)
    {
        DataGridView grid = new DataGridView();
        // Without the new-row placeholder, Rows.Count and the cell values checked hold only data
        // rows.
        grid.AllowUserToAddRows = false;
        grid.Dock = DockStyle.Fill;
        form.Controls.Add(grid);
        form.Show();
        BindingSource bindSrc = new BindingSource();
        bindSrc.DataSource = table;
        grid.DataSource = bindSrc;
        // Pumping messages after binding lets the shown grid create its rows before they are read.
        Application.DoEvents();
        return grid;
    }

    private static DgvFilterManager NewConsoleFilterManager(DataGridView grid)
    {
        Type type = typeof(DataPortConsole.UpdateWizard).Assembly.GetType("DataPortConsole.ConsoleFilterManager");
        return (DgvFilterManager)Activator.CreateInstance(type, grid);
    }

    private static T Find<T>(Control parent) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            // The search is depth-first and returns the first match in control order, or null.
            T found = child as T ?? Find<T>(child);
            if (found != null)
                return found;
        }
        return null;
    }

    private static Form Popup()
    {
        return Application.OpenForms.Cast<Form>().Single(f => f.Text.StartsWith("Filter: "));
    }

    private static void Apply()
    {
        Popup().Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
    }

    [Fact]
    public void SelectionFilterNarrowsTheGridAndClearAllRestoresIt()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Qty", typeof(int));
        table.Rows.Add("bolt", 5);
        table.Rows.Add("nut", 7);
        table.Rows.Add("bolt", 9);
        table.Rows.Add(DBNull.Value, 1);
        using (Form form = new Form())
        {
            DataGridView grid = ShowGrid(form, table);
            DgvFilterManager manager = NewConsoleFilterManager(grid);

            manager[0] = new DgvComboBoxColumnFilter();
            manager.ShowPopup(0);
            ComboBox values = Find<ComboBox>(Popup());
            // The combo lists distinct values sorted, with the NULL first as "(null)". Index 1
            // selects "bolt".
            Assert.Equal(new object[] { "(null)", "bolt", "nut" }, values.Items.Cast<object>().ToArray());
            values.SelectedIndex = 1;
            Apply();

            // Only the two bolt rows remain, with Qty 5 and 9.
            Assert.Equal(new object[] { 5, 9 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToArray());

            manager.ActivateAllFilters(false);
            Assert.Equal(4, grid.Rows.Count);
        }
    }

    [Fact]
    public void TextFilterMatchesQuotesAndWildcardsLiterallyAndFiltersCombineWithAnd()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Qty", typeof(decimal));
        table.Rows.Add("O'Hara 100%", 5m);
        table.Rows.Add("O'Hara 1000", 7m);
        table.Rows.Add("O'Hara 100%", 20m);
        using (Form form = new Form())
        {
            DataGridView grid = ShowGrid(form, table);
            DgvFilterManager manager = NewConsoleFilterManager(grid);

            manager[0] = new DgvTextBoxColumnFilter();
            manager.ShowPopup(0);
            // The lowercase 'hara matches "O'Hara", so matching ignores case and finds substrings.
            // Rows 1 and 3 match, but "O'Hara 1000" doesn't, so % is taken literally.
            Find<TextBox>(Popup()).Text = "'hara 100%";
            Apply();
            Assert.Equal(2, grid.Rows.Count);

            manager[1] = new DgvNumRangeColumnFilter();
            manager.ShowPopup(1);
            TextBox[] bounds = Popup().Controls.OfType<DgvNumRangeColumnFilter>().Single().Controls.OfType<TextBox>().ToArray();
            // The second box is the upper bound, written in the current culture. Of the remaining
            // Qty 5 and 20 only 5 passes, so both filters apply together.
            bounds[1].Text = (7.5m).ToString();
            Apply();
            Assert.Equal(5m, grid.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);

            // A column's filter turned off leaves the others in force.
            manager.ActivateFilter(false, 1);
            Assert.Equal(2, grid.Rows.Count);
        }
    }
}
