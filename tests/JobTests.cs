/*
 * Drives the data console's main window end to end. Each test starts a ConsoleForm on temporary
 * database files or on a local agent process. It then calls the explorer's private menu handlers
 * through reflection and answers the dialogs they show, with DialogDesignTests.Answer or with
 * polling timers for Mono's own boxes. The constructor moves the XDG folders into a fresh
 * temporary folder and opens a local pipe shared by the databases the tests build themselves;
 * Dispose closes the form, kills any agent, restores the variables and deletes the folder. Start
 * must run before Menu, MainMenu, Press or WaitWhileBusy, since all of them go through m_form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.Gui.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// Jobs run from the main window as a user runs them: the explorer's menu handlers on the
/// selected node, the dialogs they show answered as a user answers them. The user's folders
/// are temporary ones.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Four statements joined by semicolons, because Database splits on ';' and runs each piece;
    /// tests append ";INSERT ..." to it the same way. Customers.Id is an identity starting at 1, so
    /// the first customer inserted gets Id 1, which the Orders rows in later tests reference.
    /// Orders carries the foreign key and a descending index on Total that the script and index
    /// tests look for.
    /// </summary>
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, Code nchar(5), CONSTRAINT PK_Customers PRIMARY KEY (Id), CONSTRAINT UQ_Code UNIQUE (Code));" +
        "CREATE TABLE Orders (OrderId int NOT NULL, CustomerId int NOT NULL, Total numeric(10,2), CONSTRAINT PK_Orders PRIMARY KEY (OrderId));" +
        "ALTER TABLE Orders ADD CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id);" +
        "CREATE INDEX IX_Orders_Total ON Orders (Total DESC)";

    /// <summary>
    /// A new GUID makes the folder unique per test class instance, so runs don't see each other's
    /// files.
    /// </summary>
    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "JobTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The caller's values are kept here and put back in Dispose; if a variable was unset this
    /// holds null, and setting null removes the variable again.
    /// </summary>
    readonly string m_strConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string m_strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
    readonly string m_strDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
    /// <summary>
    /// Opened in the constructor and passed to every SqlCeDatabase the tests construct directly.
    /// </summary>
    readonly Pipe m_pipe = new Pipe();
    /// <summary>
    /// Set by Start; stays null in a test that never opens the window, which Dispose checks.
    /// </summary>
    ConsoleForm m_form;
    /// <summary>
    /// Set by StartDevice; only the device tests start it.
    /// </summary>
    Process m_agent;

    public JobTests()
    {
        // The folder must exist before it is named as the desktop folder below.
        Directory.CreateDirectory(m_strFolder);
        // Set before any ConsoleForm is built, so the window's settings and data land in the
        // temporary folder rather than the user's.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_strFolder, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strFolder, "data"));
        // Mono's file dialogs start in the desktop folder, which must exist.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strFolder);
        // A failed assert here fails the test before any window opens.
        Assert.Equal(PipeStatus.Ok, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        // Teardown order: the window first, then the agent it may be connected to, then the shared
        // pipe, and the folder last, once nothing still uses its files.
        if (m_form != null)
        {
            m_form.Close();
        }
        if (m_agent != null)
        {
            // Kill alone returns at once; WaitForExit holds teardown until the process is gone
            // before its device folder is deleted.
            m_agent.Kill();
            m_agent.WaitForExit();
        }
        m_pipe.Close();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_strConfig);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_strData);
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", m_strDesktop);
        // Recursive delete removes the databases, the device folder and anything the window wrote
        // under config and data.
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Opens the file, or creates it if it won't open, then runs each statement of strSql. Passing
    /// "" runs nothing, so a second call on the same name just reopens the file to inspect what the
    /// window did to it. LoadSchema comes last so Tables reflects the statements just run.
    /// </summary>
    SqlCeDatabase Database(string strName, string strSql)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strName));
        if (!db.Open())
        {
            Assert.True(db.Create(true));
        }
        // RemoveEmptyEntries drops the empty piece a trailing or doubled ';' would leave.
        foreach (string strStatement in strSql.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            using (SqlCeCmd cmd = new SqlCeCmd(db, strStatement))
            {
                cmd.Execute();
            }
        }
        db.LoadSchema();
        return db;
    }

    /// <summary>
    /// The args are database file names the window opens at start; the tests rely on them appearing
    /// under the first connection in the order given. Single fails unless the explorer holds
    /// exactly one TreeView.
    /// </summary>
    TreeView Start(params string[] args)
    {
        m_form = new ConsoleForm(args);
        m_form.Show();
        // Lets the newly shown window handle its queued messages before the tree is read.
        Application.DoEvents();
        return m_form.DataExplorer.Controls.OfType<TreeView>().Single();
    }

    /// <summary>Selects the node and runs the explorer's menu handler, as a click does.</summary>
    void Menu(TreeNode node, string strHandler)
    {
        // The handlers act on the selected node, so selection must come first; a null sender and
        // EventArgs.Empty stand for the click. A misspelt or renamed handler makes GetMethod
        // return null and the Invoke throw.
        node.TreeView.SelectedNode = node;
        typeof(DataExplorer).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(m_form.DataExplorer, new object[] { null, EventArgs.Empty });
        // Pumps the messages the handler posted, so the tree reflects its work when Menu returns.
        Application.DoEvents();
    }

    /// <summary>Runs a script menu of a database on all its tables (TableSelectDialog: All, OK).</summary>
    void Script(TreeNode node, string strHandler)
    {
        // The answer only applies while the using scope is open, so the Menu call that raises the
        // dialog must sit inside it.
        using (DialogDesignTests.Answer<TableSelectDialog>(dlg =>
        {
            DialogDesignTests.Control<Button>(dlg, "btnAll").PerformClick();
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Menu(node, strHandler);
        }
    }

    /// <summary>Clicks an item of the main window's menu, the active document's merged in.</summary>
    void MainMenu(string strMenu, string strItem)
    {
        // Items are matched on their exact text, mnemonic ampersand included, as in "&Tools".
        // Single fails if the merged menu has none or several with that text.
        ToolStripMenuItem menu = m_form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == strMenu);
        menu.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == strItem).PerformClick();
        // A click may start work that outlives it; waiting keeps the test from reading results too
        // early.
        WaitWhileBusy();
    }

    /// <summary>Presses a key in the query window's editor, as Mono hands a key press on.</summary>
    void Press(QueryForm form, Keys key)
    {
        // Taking Handle creates the editor's window if it has none yet, so the message has a real
        // target.
        Control editor = DialogDesignTests.Control<Control>(form, "textSql");
        // 0x100 is WM_KEYDOWN, with the key code as its wParam.
        Message msg = Message.Create(editor.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
        // ProcessCmdKey is protected, hence reflection; it receives the message and the key
        // together.
        typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(editor, new object[] { msg, key });
        WaitWhileBusy();
    }

    /// <summary>
    /// Pumps messages at least twice, even when IsBusy is already false, so work a click has only
    /// queued gets a chance to start. It then keeps going while the form is busy, up to 400 passes
    /// of 25 ms (about 10 seconds), and returns without failing if it is still busy. Example:
    /// IsBusy never set gives 2 passes, about 50 ms.
    /// </summary>
    void WaitWhileBusy()
    {
        for (int i = 0; i < 400 && (m_form.IsBusy || i < 2); i++)
        {
            Application.DoEvents();
            Thread.Sleep(25);
        }
    }

    [Fact]
    public void ScriptCreateAndDropOfADatabaseRunInTheQueryWindow()
    {
        // Closed so the window opens the file itself; copy.sdf is created empty as the target of
        // the create script.
        SqlCeDatabase shop = Database("shop.sdf", Schema);
        shop.Close();
        Database("copy.sdf", "").Close();
        TreeView tree = Start(shop.FileName, Path.Combine(m_strFolder, "copy.sdf"));
        // First connection, its first database: the shop file given first to Start.
        TreeNode shopNode = tree.Nodes[0].Nodes[0].Nodes[0];

        // Create: every table, then keys and indexes, then foreign keys; put in a query window
        // of the empty copy. Drop: the foreign keys first, then the tables.
        Script(shopNode, "menuDbScriptCreate_Click");
        // The newest document is last in Documents, so Last() is the window the script menu just
        // opened.
        QueryForm create = (QueryForm)m_form.DockPanel.Documents.Last();
        string strCreate = create.EditorText;
        create.Close();
        // Nodes[1] is the second file given to Start, the empty copy.
        Menu(tree.Nodes[0].Nodes[0].Nodes[1], "menuDbNewQuery_Click");
        QueryForm copyQuery = (QueryForm)m_form.DockPanel.Documents.Last();
        copyQuery.EditorText = strCreate;
        Script(shopNode, "menuDbScriptDrop_Click");
        QueryForm drop = (QueryForm)m_form.DockPanel.Documents.Last();

        // Back in the copy's window (its tab clicked), Tools > Execute runs its script.
        m_form.DockPanel.ActiveDocumentPane.ActiveContent = copyQuery;
        MainMenu("&Tools", "Execute");
        // Reopens the copy with no statements, to read back what the script made.
        SqlCeDatabase copy = Database("copy.sdf", "");
        Assert.Equal(new[] { "Customers", "Orders" }, copy.GetTableNames().OrderBy(s => s));
        SqlCeTable orders = (SqlCeTable)copy.Tables["Orders"];
        orders.LoadSchema();
        Assert.Equal("PK_Orders", orders.PrimaryKey.Name);
        Assert.Equal("FK_Orders_Customers", orders.ForeignKeys.Cast<DbForeignKey>().Single().Name);
        Assert.Contains("IX_Orders_Total", orders.Indexes.Cast<DbIndex>().Select(i => i.Name));
        // Closed before the drop script runs on the shop file in the other window.
        copy.Close();

        // In the drop script's window, F5 runs it.
        m_form.DockPanel.ActiveDocumentPane.ActiveContent = drop;
        Press(drop, Keys.F5);
        // The drop ran against the shop database behind the node, so it lists no tables
        // afterwards.
        Assert.Empty(((DatabaseProperties)shopNode.Tag).Database.GetTableNames());
    }

    /// <summary>Starts the agent program on a device folder (README) and returns its port.</summary>
    int StartDevice(string strFolder)
    {
        // The file tests work in "My Documents" on the device, so it must exist before the agent
        // starts.
        Directory.CreateDirectory(Path.Combine(strFolder, "My Documents"));
        ProcessStartInfo info = new ProcessStartInfo("mono", "agent.exe 0 \"" + strFolder + "\" Pocket");
        // The relative "agent.exe" resolves against the test output folder, and redirected output
        // needs UseShellExecute off.
        info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        // Kept in m_agent so Dispose can kill it.
        m_agent = Process.Start(info);
        // Blocks until the agent writes its first line. The port is the text after the last colon:
        // a line ending in ":50123" gives 50123, and int.Parse throws if anything follows it.
        string strLine = m_agent.StandardOutput.ReadLine();
        return int.Parse(strLine.Substring(strLine.LastIndexOf(':') + 1));
    }

    /// <summary>Opens a TCP/IP connection to the agent on the port, as the tool button does.</summary>
    TreeNode Connect(TreeView tree, int nPort)
    {
        using (DialogDesignTests.Answer<OpenSocketDialog>(dlg =>
        {
            // Mode index 0 with the loopback address and the agent's port.
            DialogDesignTests.Control<ComboBox>(dlg, "cbxMode").SelectedIndex = 0;
            DialogDesignTests.Control<TextBox>(dlg, "txtIpAddress").Text = "127.0.0.1";
            DialogDesignTests.Control<NumericUpDown>(dlg, "numPort").Value = nPort;
            DialogDesignTests.Control<Button>(dlg, "btnOk").PerformClick();
        }))
        {
            // The TCP/IP tool is run on the root node.
            Menu(tree.Nodes[0], "toolTcpIp_Click");
        }
        // The new connection is taken to be the root's second child, after the desktop one, so
        // only one device may be connected at a time.
        return tree.Nodes[0].Nodes[1];
    }

    /// <summary>
    /// Answers the next modal form with a button of that text: Mono's own message boxes and file
    /// and folder dialogs, which Answer&lt;T&gt; can't name.
    /// </summary>
    internal static System.Windows.Forms.Timer Click(string strButton)
    {
        // A Windows Forms timer ticks on the UI thread, and a modal dialog keeps pumping messages,
        // so it fires while the handler that opened the dialog is still blocked.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        // Each tick looks through all open forms for a modal one holding a button with exactly
        // this text. Only buttons directly on the form count, not ones in panels. The timer stops
        // before clicking, so it answers one dialog only.
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == strButton);
                if (form.Modal && button != null)
                {
                    timer.Stop();
                    button.PerformClick();
                    return;
                }
            }
        };
        // Started before the caller runs the handler; the caller wraps it in using so it ends with
        // that handler.
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Answers Mono's save dialog: hands on the file name that it offers, then saves as strFile.
    /// </summary>
    internal static System.Windows.Forms.Timer SaveAs(string strFile, Action<string> offered)
    {
        // Polls like Click, but finds the save dialog by its file-name box.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                // The exact type test excludes ComboBox subclasses, and DropDown style marks the
                // editable box, not the fixed lists.
                ComboBox name = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (form.Modal && name != null)
                {
                    timer.Stop();
                    // The name the dialog offered is passed out before it is overwritten, so a
                    // caller can check it.
                    offered(name.Text);
                    name.Text = strFile;
                    // Single fails unless exactly one "Save" button sits directly on the form.
                    form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    return;
                }
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Fills the new-database dialog and confirms it. nVersion is the version list index: 3 leads
    /// to SqlCe356 in the test below. The locale is chosen as the CultureInfo item itself.
    /// </summary>
    static void NewDatabase(SqlCeDatabaseDialog dlg, string strFile, string strPassword, int nVersion, string strLocale)
    {
        DialogDesignTests.Control<TextBox>(dlg, "txtFileName").Text = strFile;
        DialogDesignTests.Control<TextBox>(dlg, "txtPassword").Text = strPassword;
        DialogDesignTests.Control<ComboBox>(dlg, "cbxVersion").SelectedIndex = nVersion;
        DialogDesignTests.Control<ComboBox>(dlg, "cbxLocale").SelectedItem = CultureInfo.GetCultureInfo(strLocale);
        DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
    }

    [Fact]
    public void NewDatabaseCreatesTheFileOfTheChosenVersionPasswordAndLocale()
    {
        TreeView tree = Start();
        TreeNode desktop = tree.Nodes[0].Nodes[0];
        // Given without extension; the window adds ".sdf", as the assertion below checks.
        string strFile = Path.Combine(m_strFolder, "orders");
        using (DialogDesignTests.Answer<SqlCeDatabaseDialog>(dlg => NewDatabase(dlg, strFile, "pw", 3, "de-DE")))
        {
            Menu(desktop, "menuFileNew_Click");
        }
        // Single also proves that exactly one database was added under the desktop.
        DatabaseProperties props = (DatabaseProperties)desktop.Nodes.Cast<TreeNode>().Single().Tag;
        Assert.Equal(strFile + ".sdf", props.FileName);
        Assert.True(props.Database.IsOpen);
        // 1031 is the locale identifier of de-DE.
        Assert.Equal(1031, props.Database.Locale);
        // Giving a password yields AES-128 encryption here.
        Assert.Equal(SqlCeEncryptionMode.Encrypted_AES_128, props.Database.EncryptionMode);

        // The file keeps its version and password.
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, strFile + ".sdf");
        Assert.False(db.Open());
        db.Password = "pw";
        Assert.True(db.Open());
        Assert.Equal(SqlCeVersion.SqlCe356, db.Version);
        db.Close();
    }

    [Fact]
    public void TcpConnectionCreatesADatabaseOnTheDeviceAndKeepsItWhenClosedAndTimesOut()
    {
        string strDevice = Path.Combine(m_strFolder, "device");
        int nPort = StartDevice(strDevice);
        TreeView tree = Start();
        TreeNode device = Connect(tree, nPort);
        // The device name from the agent's command line, then the address used.
        Assert.Equal("Pocket (127.0.0.1)", device.Text);
        // A device path with backslashes; the agent maps it into its folder, as the File.Exists
        // check shows. Version index 2, no password.
        using (DialogDesignTests.Answer<SqlCeDatabaseDialog>(dlg => NewDatabase(dlg, @"\My Documents\stock.sdf", "", 2, "en-US")))
        {
            Menu(device, "menuFileNew_Click");
        }
        Assert.True(File.Exists(Path.Combine(strDevice, "My Documents", "stock.sdf")));

        // Closed and connected again, the connection lists the device's database.
        Menu(device, "menuFileCloseConnection_Click");
        // After closing, only the desktop connection is left under the root.
        Assert.Single(tree.Nodes[0].Nodes);
        device = Connect(tree, nPort);
        DatabaseProperties props = (DatabaseProperties)device.Nodes.Cast<TreeNode>().Single().Tag;
        // Reconnecting lists the database created before, under its device path.
        Assert.Equal(@"\My Documents\stock.sdf", props.FileName);

        // A request past the time-out asks the user; Abort fails it and closes the pipe.
        Pipe pipe = ((PipeProperties)device.Tag).PipeConnection.Pipe;
        SqlCeDatabase db = props.Database;
        Assert.True(db.Open());
        // Shortens this pipe's time-out so the query below outlasts it.
        pipe.Timeout = 100;
        // A recursive count to 20,000,000 takes long enough that no reply arrives within the
        // time-out.
        SqlCeCmd2 cmd = new SqlCeCmd2(db, "WITH RECURSIVE n(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM n WHERE x < 20000000) SELECT COUNT(*) FROM n");
        // The time-out dialog is answered with Abort, so ExecuteQuery throws and the pipe ends
        // closed.
        using (DialogDesignTests.Answer<PipeTimeoutDialog>(dlg => DialogDesignTests.Control<Button>(dlg, "btnAbort").PerformClick()))
        {
            Assert.Throws<Dallerex.Data.SqlCe.SqlCeException>(() => cmd.ExecuteQuery());
        }
        Assert.False(pipe.IsOpen);
    }

    [Fact]
    public void OpenAsksThePasswordAndCloseAndRemoveTakeTheDatabaseOff()
    {
        // The encrypted file is made outside the window, so opening it in the window needs the
        // password.
        SqlCeDatabase shop = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, "shop.sdf"));
        shop.Password = "pw";
        Assert.True(shop.Create(true));
        shop.Close();
        TreeView tree = Start();
        TreeNode desktop = tree.Nodes[0].Nodes[0];
        using (DialogDesignTests.Answer<SqlCeDatabaseDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtFileName").Text = shop.FileName;
            DialogDesignTests.Control<TextBox>(dlg, "txtPassword").Text = "pw";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Menu(desktop, "menuFileOpen_Click");
        }
        TreeNode node = desktop.Nodes[0];
        DatabaseProperties props = (DatabaseProperties)node.Tag;
        Assert.True(props.Database.IsOpen);
        // Opening with a password marks the database to ask for it the next time.
        Assert.True(props.AskPassword);
        Menu(node, "menuDbClose_Click");
        Assert.False(props.Database.IsOpen);

        // Opened again, the password is asked; a wrong one is refused with the engine's error.
        string strError = null;
        // Two answers are active at once: the password dialog gets the wrong password, then the
        // error dialog that follows is read and closed.
        using (DialogDesignTests.Answer<DatabasePasswordDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtPassword").Text = "guess";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        using (DialogDesignTests.Answer<DbExceptionDialog>(dlg =>
        {
            strError = DialogDesignTests.Control<TextBox>(dlg, "txtErrors").Text;
            dlg.Close();
        }))
        {
            Menu(node, "menuDbOpen_Click");
        }
        Assert.False(props.Database.IsOpen);
        // The dialog text carries the engine's native error code.
        Assert.Contains("Native error: 25028", strError);
        using (DialogDesignTests.Answer<DatabasePasswordDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtPassword").Text = "pw";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            Menu(node, "menuDbOpen_Click");
        }
        Assert.True(props.Database.IsOpen);

        // Removed from the connection, closed; the file stays.
        using (Click("Yes"))
        {
            Menu(node, "menuDbRemove_Click");
        }
        Assert.Empty(desktop.Nodes);
        // IndexOf returns -1: the file name is gone from the connection's list of databases.
        Assert.Equal(-1, ((PipeProperties)desktop.Tag).PipeConnection.Databases.IndexOf(shop.FileName));
        Assert.False(props.Database.IsOpen);
        // Removal only detaches the database; the file stays on disk.
        Assert.True(File.Exists(shop.FileName));
    }

    [Fact]
    public void ExploringTheDeviceFilesMakesRenamesAndDeletesFoldersAndCopiesFiles()
    {
        string strDevice = Path.Combine(m_strFolder, "device");
        TreeView tree = Start();
        TreeNode device = Connect(tree, StartDevice(strDevice));
        Menu(device, "menuFileExplore_Click");
        ServerFileExplorerForm explorer = (ServerFileExplorerForm)m_form.DockPanel.Documents.Single();
        TreeView folders = DialogDesignTests.Control<TreeView>(explorer, "treeFolder");
        ListView files = DialogDesignTests.Control<ListView>(explorer, "listFile");
        // Runs a private handler of the file explorer the way Menu does for the data explorer.
        Action<string> handler = delegate(string strName)
        {
            typeof(ServerFileExplorerForm).GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(explorer, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        };
        // The folder created by StartDevice, under the device's root folder.
        TreeNode documents = folders.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Documents");

        // New folder, renamed by editing its label.
        folders.SelectedNode = documents;
        using (DialogDesignTests.Answer<GetTextDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtText").Text = "Pics";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            // The new folder's name comes from the text dialog; it is asserted as the only child
            // of My Documents.
            handler("menuTreeNewFolder_Click");
        }
        TreeNode pics = documents.Nodes.Cast<TreeNode>().Single();
        // The label-edit handler is called directly with the new name, and the folder is renamed
        // on the device.
        typeof(ServerFileExplorerForm).GetMethod("treeFolder_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(explorer, new object[] { folders, new NodeLabelEditEventArgs(pics, "Photos") });
        Assert.True(Directory.Exists(Path.Combine(strDevice, "My Documents", "Photos")));

        // Upload into the folder: the file is listed with its properties; download it back.
        string strLocal = Path.Combine(m_strFolder, "a.bin");
        // Seed 1 makes the 300000 bytes the same on every run; the download is compared with them
        // byte for byte.
        byte[] data = new byte[300000];
        new Random(1).NextBytes(data);
        File.WriteAllBytes(strLocal, data);
        // Calling the handler doesn't change the node's text, so it is set by hand to match the
        // renamed folder.
        pics.Text = "Photos";
        // Selecting My Documents and then the folder makes it a fresh selection, so the explorer
        // acts on the folder under its new name.
        folders.SelectedNode = documents;
        folders.SelectedNode = pics;
        // The form's own dialog is primed with the path, and Click("Open") then accepts it.
        DialogDesignTests.Control<OpenFileDialog>(explorer, "openFileDlg").FileName = strLocal;
        using (Click("Open"))
        {
            handler("menuListUpload_Click");
        }
        // Selecting the file puts its FileProperties into the main window's property grid.
        files.Items[0].Selected = true;
        FileProperties properties = (FileProperties)m_form.PropertyEditor.Controls.OfType<PropertyGrid>().Single().SelectedObject;
        Assert.Equal("a.bin", properties.FileName);
        Assert.Equal(300000ul, properties.RawSize);
        string strBack = Path.Combine(m_strFolder, "back");
        Directory.CreateDirectory(strBack);
        // Primed the same way; Click("OK") accepts the folder, and the file is downloaded into it
        // under its own name.
        DialogDesignTests.Control<FolderBrowserDialog>(explorer, "folderBrowserDlg").SelectedPath = strBack;
        using (Click("OK"))
        {
            handler("menuListDownload_Click");
        }
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(strBack, "a.bin")));

        // Delete the file, then the folder.
        using (Click("Yes"))
        {
            handler("menuListDelete_Click");
        }
        Assert.Equal(0, files.Items.Count);
        using (Click("Yes"))
        {
            handler("menuTreeDelete_Click");
        }
        Assert.Empty(documents.Nodes);
        // Both the file and the folder are gone from the device's folder.
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(strDevice, "My Documents")));
    }

    [Fact]
    public void IndexMenuBrowsesTheTableInTheIndexOrderAndRenamesTheIndex()
    {
        // Customer Ann gets Id 1; order 1 totals 5 and order 2 totals 9.
        SqlCeDatabase db = Database("shop.sdf", Schema + ";INSERT INTO Customers (Name) VALUES ('Ann');INSERT INTO Orders VALUES (1, 1, 5);INSERT INTO Orders VALUES (2, 1, 9)");
        // Root, connection, database, then the tables folder, whose child "Orders" is wanted.
        TreeNode orders = Start(db.FileName).Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Orders");
        // Children are looked up only after expanding each node.
        orders.Expand();
        TreeNode indexes = orders.Nodes.Cast<TreeNode>().Single(n => n.Text == "Indexes");
        indexes.Expand();
        TreeNode index = indexes.Nodes.Cast<TreeNode>().Single(n => n.Text == "IX_Orders_Total");

        // Browse opens the table on the index (Total DESC): the larger total comes first.
        Menu(index, "menuIndexBrowse_Click");
        TableBrowserForm form = (TableBrowserForm)m_form.DockPanel.ActiveDocument;
        Assert.Equal("IX_Orders_Total", DialogDesignTests.Control<ToolStripComboBox>(form, "toolIndexSelect").Text);
        // With the index ordering Total descending, order 2 (total 9) comes before order 1 (total
        // 5).
        Assert.Equal("2", DialogDesignTests.Control<ListView>(form, "listData").Items[0].Text);

        // A new label renames the index in the file.
        index.TreeView.SelectedNode = index;
        typeof(DataExplorer).GetMethod("treeExplorer_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(m_form.DataExplorer, new object[] { index.TreeView, new NodeLabelEditEventArgs(index, "IX_Total") });
        // A name another index has is refused, and the index stays in the file.
        using (DialogDesignTests.Answer<DbExceptionDialog>(dlg => dlg.Close()))
        {
            // An edit is begun first, then ended with the name of the primary key, which already
            // exists; the error dialog is closed and the index keeps its name.
            index.BeginEdit();
            typeof(DataExplorer).GetMethod("treeExplorer_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_form.DataExplorer, new object[] { index.TreeView, new NodeLabelEditEventArgs(index, "PK_Orders") });
        }
        // Reads the index names from the file itself, so the check doesn't depend on the tree.
        using (SqlCeCmd2 cmd = new SqlCeCmd2(db, "SELECT INDEX_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = 'Orders' ORDER BY INDEX_NAME"))
        using (SqlCeRowset rowset = cmd.ExecuteQuery())
        {
            DataTable names = rowset.BuildDataTable("Names");
            rowset.LoadDataTable(names);
            // Only the successful rename took effect: IX_Total and the untouched PK_Orders.
            Assert.Equal(new object[] { "IX_Total", "PK_Orders" }, names.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
        }

        // A key, dropped and created again under the new name, is shown under that name.
        TreeNode key = indexes.Nodes.Cast<TreeNode>().Single(n => n.Text == "PK_Orders");
        typeof(DataExplorer).GetMethod("treeExplorer_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(m_form.DataExplorer, new object[] { key.TreeView, new NodeLabelEditEventArgs(key, "PK_Order") });
        // The node's IndexProperties takes the new name.
        Assert.Equal("PK_Order", ((IndexProperties)key.Tag).Name);

        // A dropped key leaves the table's schema: its script no longer creates it.
        SqlCeTable table = ((IndexProperties)key.Tag).Index.SqlCeTable;
        using (Click("Yes"))
        {
            Menu(key, "menuIndexDrop_Click");
        }
        // No primary key remains, and no index or unique constraint carries the dropped name.
        Assert.Null(table.PrimaryKey);
        Assert.DoesNotContain("PK_Order", table.Indexes.Concat(table.UniqueConstraints).Select(i => i.Name));
    }

    [Fact]
    public void GroupedTablesShowACopiedTableInTheGroupOfItsLetter()
    {
        SqlCeDatabase db = Database("shop.sdf", Schema);
        TreeNode database = Start(db.FileName).Nodes[0].Nodes[0].Nodes[0];
        ((ToolStripMenuItem)typeof(DataExplorer).GetField("menuTableFolderGroup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form.DataExplorer)).Checked = true;
        Menu(database.Nodes[0], "menuTableFolderGroup_Click");
        // The copy leaves out a column deleted in the designer.
        using (DialogDesignTests.Answer<TableDesignDialog>(dlg =>
        {
            ((DataTable)typeof(TableDesignDialog).GetField("dtColumn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Rows[2].Delete();
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            // With grouping on, Customers sits under its letter group, the first child of the
            // tables folder.
            Menu(database.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Customers"), "menuTableCopy_Click");
        }
        // Reloaded because the copy was made through the window; Tables would otherwise not list
        // it.
        db.LoadSchema();
        SqlCeTable copied = (SqlCeTable)db.Tables["Customers_Copy"];
        copied.LoadSchema();
        Assert.Equal(new[] { "Id", "Name" }, copied.Columns.Cast<SqlCeColumn>().Select(c => c.Name).ToArray());
        TreeNode tables = database.Nodes[0];
        // The folder counts three tables, but groups them under only two letters.
        Assert.Equal("Tables (3)", tables.Text);
        Assert.Equal(new[] { "C", "O" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        Assert.Equal(new[] { "Customers", "Customers_Copy" }, tables.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

        // So does a renamed table, once the tables are grouped again.
        TreeNode copy = tables.Nodes[0].Nodes[1];
        typeof(DataExplorer).GetMethod("treeExplorer_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(m_form.DataExplorer, new object[] { copy.TreeView, new NodeLabelEditEventArgs(copy, "Accounts") });
        // Grouping again places the renamed table under its new letter.
        Menu(database.Nodes[0], "menuTableFolderGroup_Click");
        Assert.Equal(new[] { "A", "C", "O" }, database.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
    }

    [Fact]
    public void TransferWizardExportsToXmlAgainAfterAStoppedRun()
    {
        SqlCeDatabase shop = Database("shop.sdf", Schema + ";INSERT INTO Customers (Name) VALUES ('Ann')");
        TreeNode db = Start(shop.FileName).Nodes[0].Nodes[0].Nodes[0];
        string strXml = Path.Combine(m_strFolder, "shop.xml");
        // The wizard's message boxes (aborted, completed) are closed as they come up.
        System.Windows.Forms.Timer boxes = new System.Windows.Forms.Timer();
        boxes.Tick += delegate { foreach (Form form in Application.OpenForms) if (form.GetType().Name == "MessageBoxForm") { form.Close(); return; } };
        using (DialogDesignTests.Answer<DbTransferWizard>(dlg =>
        {
            Gui.Wizard.Wizard wizard = DialogDesignTests.Control<Gui.Wizard.Wizard>(dlg, "wizard");
            BackgroundWorker worker = DialogDesignTests.Control<BackgroundWorker>(dlg, "transferThread");
            // Index 3 is the transfer entry this test uses to write XML.
            DialogDesignTests.Control<ListBox>(dlg, "listTransfer").SelectedIndex = 3;
            // Both timers run across this Next: the save dialog receives the XML path, and a box
            // with an OK button is accepted.
            using (SaveAs(strXml, name => { }))
            using (Click("OK"))
            {
                wizard.Next();
            }
            // All tables are selected before the next pages.
            DialogDesignTests.Control<CheckBox>(dlg, "chkSelectAll").Checked = true;
            wizard.Next();
            wizard.Next();
            // Started only now, so it closes the aborted and completed boxes of the runs and
            // nothing earlier.
            boxes.Start();
            // Stopped at once, the run ends aborted; Back and Next run the transfer once more.
            wizard.Next();
            DialogDesignTests.Control<Button>(dlg, "btnStop").PerformClick();
            while (worker.IsBusy) Application.DoEvents();
            // Deleting the file means the final assertion can only pass if the second run writes
            // it again.
            File.Delete(strXml);
            // Back then Next starts the transfer again after the stopped run.
            wizard.Back();
            wizard.Next();
            while (worker.IsBusy) Application.DoEvents();
            boxes.Stop();
            dlg.Close();
        }))
        {
            Menu(db, "menuDbTransferExport_Click");
        }
        Assert.Contains("<Name>Ann</Name>", File.ReadAllText(strXml));
    }

    [Fact]
    public void CompareToChosenInTheWizardShowsTheChangedRows()
    {
        SqlCeDatabase shop = Database("shop.sdf", Schema + ";INSERT INTO Customers (Name) VALUES ('Ann')");
        // Both files hold customer Id 1, named Ann in one and Anna in the other.
        SqlCeDatabase copy = Database("copy.sdf", Schema + ";INSERT INTO Customers (Name) VALUES ('Anna')");
        // Root, connection, first database (shop), then its tables folder.
        TreeNode tables = Start(shop.FileName, copy.FileName).Nodes[0].Nodes[0].Nodes[0].Nodes[0];
        // On the first start the desktop gets its device GUID; the wizard lists both databases.
        using (DialogDesignTests.Answer<TableDiffWizard>(dlg =>
        {
            Gui.Wizard.Wizard wizard = DialogDesignTests.Control<Gui.Wizard.Wizard>(dlg, "wizard");
            wizard.Next();
            TreeView databases = DialogDesignTests.Control<TreeView>(dlg, "treeDb");
            // The target is picked by file name, so the order of the listed databases doesn't
            // matter.
            databases.SelectedNode = databases.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((DatabaseProperties)n.Tag).FileName == copy.FileName);
            wizard.Next();
            // Only Customers is selected for the comparison.
            DialogDesignTests.Control<ListView>(dlg, "listTables").Items.Cast<ListViewItem>().Single(i => i.Text == "Customers").Selected = true;
            wizard.Next();
            wizard.Next();
        }))
        {
            Menu(tables.Nodes.Cast<TreeNode>().Single(n => n.Text == "Customers"), "menuTableCompareTo_Click");
        }
        TableDiffForm form = (TableDiffForm)m_form.DockPanel.ActiveDocument;
        // The same Id with a different Name counts as one changed row and nothing else.
        Assert.Equal("0 rows only in source, 0 only in target, 1 changed.", DialogDesignTests.Control<Label>(form, "lblSummary").Text);
    }
}
