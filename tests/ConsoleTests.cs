/*
 * Drives ConsoleForm the way the program starts it, with XDG_CONFIG_HOME and XDG_DATA_HOME pointed
 * into a temporary folder for each test instance, so the configuration file written on closing
 * lands there. The constructor swaps both variables, and Dispose puts the saved values back and
 * deletes the folder. CreateDatabase writes a one-table database through its own pipe and closes
 * it before a form opens it. Start builds and shows the form, Desktop reaches the explorer's
 * connection node, and Menu invokes a private click handler as if the menu were clicked. The
 * restart tests close one form and start another to read back what the first one saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// The main window as Program starts it: the explorer's roots, a database given on the command
/// line, and the configuration file that keeps each connection's databases across restarts. The
/// user's folders (configuration, the desktop agent's device GUID) are temporary ones.
/// </summary>
public class ConsoleTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each instance gets its own folder and
    /// runs never share files.
    /// </summary>
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "ConsoleTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Field initializers run before the constructor body, so these hold the process's own values
    /// (null when unset) before they are replaced.
    /// </summary>
    readonly string m_strConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string m_strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

    public ConsoleTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_strFolder, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strFolder, "data"));
    }

    public void Dispose()
    {
        // Passing null back when the variable was originally unset deletes it again, so the
        // environment ends as it was found.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_strConfig);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_strData);
        // The recursive delete also removes the databases and any configuration the form wrote
        // under the folder.
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Opens and closes its own pipe and closes the database, so the form is the only one holding
    /// the file. It returns the full path, which the tests compare against
    /// DatabaseProperties.FileName.
    /// </summary>
    string CreateDatabase(string strName)
    {
        string strFile = Path.Combine(m_strFolder, strName);
        Pipe pipe = new Pipe();
        Assert.Equal(PipeStatus.Success, pipe.TryOpenLocal());
        SqlCeDatabase db = new SqlCeDatabase(pipe, strFile);
        Assert.True(db.Create(true));
        using (SqlCeCmd cmd = new SqlCeCmd(db, "CREATE TABLE Customers (Id int NOT NULL, Name nvarchar(40))"))
        {
            cmd.Execute();
        }
        db.Close();
        pipe.Close();
        return strFile;
    }

    /// <summary>
    /// With no arguments the form starts as with an empty command line, so any databases it lists
    /// come from the saved configuration.
    /// </summary>
    static ConsoleForm Start(params string[] args)
    {
        ConsoleForm form = new ConsoleForm(args);
        form.Show();
        // Processes pending window messages so that work posted while the form was showing has run
        // before the test inspects the tree.
        Application.DoEvents();
        return form;
    }

    static TreeNode Desktop(ConsoleForm form)
    {
        // Single throws unless the explorer holds exactly one TreeView, so a changed layout fails
        // here and not with a confusing assertion later.
        TreeView tree = form.DataExplorer.Controls.OfType<TreeView>().Single();
        // The first child of the first root: "Desktop" under "Databases", as the first test
        // asserts.
        return tree.Nodes[0].Nodes[0];
    }

    [Fact]
    public void TheWindowStartsWithTheExplorerAndOpensTheDatabaseOfTheCommandLine()
    {
        string strFile = CreateDatabase("shop.sdf");
        ConsoleForm form = Start(strFile);
        try
        {
            TreeView tree = form.DataExplorer.Controls.OfType<TreeView>().Single();
            Assert.Equal(new[] { "Databases", "Desktop Sync" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Desktop", Desktop(form).Text);
            Assert.Equal("Microsoft Access", tree.Nodes[1].Nodes[0].Text);
            Assert.Contains(form.DataExplorer, form.DockPanel.Contents);
            Assert.Contains(form.PropertyEditor, form.DockPanel.Contents);
            Assert.Contains(form.MessageList, form.DockPanel.Contents);

            // Single fails if the command-line database was listed twice or not at all.
            TreeNode db = Desktop(form).Nodes.Cast<TreeNode>().Single();
            Assert.Equal(strFile, ((DatabaseProperties)db.Tag).FileName);
            Assert.True(((DatabaseProperties)db.Tag).Database.IsOpen);
            // The count in the label is 1 because CreateDatabase makes only the Customers table.
            Assert.Equal("Tables (1)", db.Nodes[0].Text);
            Assert.Equal("Customers", db.Nodes[0].Nodes[0].Text);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void EachConnectionKeepsItsDatabasesAcrossRestarts()
    {
        string strShop = CreateDatabase("shop.sdf");
        string strStock = CreateDatabase("stock.sdf");
        // The two databases are listed in command-line order, so Nodes[0] below is strShop.
        ConsoleForm form = Start(strShop, strStock);
        try
        {
            ((DatabaseProperties)Desktop(form).Nodes[0].Tag).Shortcut = "Shop";
            // Closing the form after the shortcut is set writes the configuration file checked
            // next.
            form.Close();
            Assert.True(File.Exists(ConsoleForm.ConfigFileName));

            // Listed again, closed, with the settings they were left with.
            form = Start();
            DatabaseProperties[] listed = Desktop(form).Nodes.Cast<TreeNode>().Select(n => (DatabaseProperties)n.Tag).ToArray();
            Assert.Equal(new[] { strShop, strStock }, listed.Select(p => p.FileName));
            // A database restored from the configuration comes back listed but closed, unlike one
            // named on the command line.
            Assert.False(listed[0].Database.IsOpen);
            Assert.Equal("Shop", listed[0].Shortcut);

            // A database removed from its connection stays removed.
            PipeConnection conn = ((PipeProperties)Desktop(form).Tag).PipeConnection;
            // Remove returns true only if the path was in the connection's list, which proves the
            // list holds the same full paths.
            Assert.True(conn.Databases.Remove(strShop));
            form.Close();
            form = Start();
            Assert.Equal(new[] { strStock }, Desktop(form).Nodes.Cast<TreeNode>().Select(n => ((DatabaseProperties)n.Tag).FileName));
        }
        finally
        {
            // The form variable always holds the last form started, because each earlier one was
            // closed before it was replaced.
            form.Close();
        }
    }

    static void Menu(ConsoleForm form, string strHandler)
    {
        // The handler is found by name among private instance methods, so a renamed handler makes
        // GetMethod return null and the Invoke fail. The null sender and EventArgs.Empty match a
        // click handler's signature.
        typeof(ConsoleForm).GetMethod(strHandler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(form, new object[] { null, EventArgs.Empty });
    }

    [Fact]
    public void OptionsAreKeptAcrossRestartsAndAboutShowsTheNotices()
    {
        // The settings object is looked up by name in ConsoleForm's assembly and read through its
        // static Default property.
        System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(ConsoleForm)
            .Assembly.GetType("DataPortConsole.Properties.Settings").GetProperty("Default").GetValue(null);
        // The option's value before the test, kept so the finally block can write it back.
        bool bNumbered = (bool)settings["NumberGridRows"];
        ConsoleForm form = Start();
        try
        {
            using (DialogDesignTests.Answer<OptionsDialog>(dlg =>
            {
                // The callback flips the option from its saved value, so the final assertion can
                // tell a kept change from the default.
                DialogDesignTests.Control<CheckBox>(dlg, "chkNumberGridRows").Checked = !bNumbered;
                DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
            }))
            {
                Menu(form, "menuToolsOptions_Click");
            }
            string strNotices = null;
            using (DialogDesignTests.Answer<CopyrightDialog>(dlg =>
            {
                // The about dialog is expected to hold exactly one TextBox, the one with the
                // notices.
                strNotices = dlg.Controls.OfType<TextBox>().Single().Text;
                dlg.Close();
            }))
            {
                Menu(form, "menuHelpAbout_Click");
            }
            Assert.Contains("DockPanelSuite", strNotices);

            // Closing the window saves the settings; read back, the option is kept.
            form.Close();
            // Reload discards the in-memory values and rereads the stored ones, so the assertion
            // checks what closing the form saved.
            settings.Reload();
            Assert.Equal(!bNumbered, settings["NumberGridRows"]);
        }
        finally
        {
            form.Close();
            // Restoring and saving the original value keeps the user's setting unchanged across
            // test runs.
            settings["NumberGridRows"] = bNumbered;
            settings.Save();
        }
    }
}
