using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.Jet;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data.Sync;
using Dallerex.Data.Transfer;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using DataPortConsole.Database.Transfer;
using Microsoft.Win32;
using StandIn.OleDb;
using Xunit;

/// <summary>
/// Desktop Sync (job 17) as the explorer and SyncProgressDialog drive it: an Access database
/// (the OLE DB stand-in) is prepared, a SQL Compact client on the desktop pipe gets its copy,
/// and rows changed on either side are tracked and synchronized.
/// </summary>
public class SyncTests : IDisposable
{
    const string Schema =
        "CREATE TABLE Customers (Id int IDENTITY (1,1) NOT NULL, Name nvarchar(40) NOT NULL, CONSTRAINT PK_Customers PRIMARY KEY (Id));" +
        "CREATE TABLE Orders (OrderId int IDENTITY (1,1) NOT NULL, CustomerId int NOT NULL, Total numeric(10,2), CONSTRAINT PK_Orders PRIMARY KEY (OrderId), " +
        "CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES Customers (Id));" +
        "INSERT INTO Customers (Name) VALUES ('Ann');INSERT INTO Customers (Name) VALUES ('Bob');INSERT INTO Customers (Name) VALUES ('Eve');" +
        "INSERT INTO Orders (CustomerId, Total) VALUES (1, 10.5)";

    readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "SyncTests_" + Guid.NewGuid().ToString("N"));
    readonly string m_strKey = @"SOFTWARE\Dallerex\DataPortConsoleTests\Sync_" + Guid.NewGuid().ToString("N");
    readonly Pipe m_pipe = new Pipe();
    readonly ConsoleLicense m_license = new ConsoleLicense();

    public SyncTests()
    {
        Directory.CreateDirectory(m_strFolder);
        Assert.Equal(PipeStatus.Success, m_pipe.TryOpenLocal());
    }

    public void Dispose()
    {
        m_pipe.Close();
        Registry.CurrentUser.DeleteSubKeyTree(m_strKey, false);
        Directory.Delete(m_strFolder, true);
    }

    /// <summary>
    /// Access itself: creates or changes the file outside the program.
    /// </summary>
    void Access(string strSql)
    {
        using (OleDbDataSource source = OleDbDataSource.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(m_strFolder, "shop.mdb")))
        {
            foreach (string strStatement in strSql.Split(';'))
            {
                source.Execute(strStatement, new object[0]);
            }
        }
    }

    static void Run(SqlCeDatabase db, string strSql)
    {
        bool bOpened = !db.IsOpen && db.Open();
        foreach (string strStatement in strSql.Split(';'))
        {
            new SqlCeCmd(db, strStatement).Execute();
        }
        if (bOpened)
            db.Close();
    }

    /// <summary>
    /// The rows of both tables, in key order, as text.
    /// </summary>
    static string Rows(SqlCeDatabase db)
    {
        bool bOpened = !db.IsOpen && db.Open();
        StringBuilder sb = new StringBuilder();
        foreach (string strSql in new string[] { "SELECT Id, Name FROM Customers ORDER BY Id", "SELECT OrderId, CustomerId, Total FROM Orders ORDER BY OrderId" })
        {
            using (SqlCeRowset rowset = new SqlCeCmd2(db, strSql).ExecuteQuery())
            {
                DataTable table = rowset.BuildDataTable("Rows");
                rowset.LoadDataTable(table);
                Append(sb, table);
            }
        }
        if (bOpened)
            db.Close();
        return sb.ToString();
    }

    string Rows(SyncSource syncSrc)
    {
        JetDatabase db = syncSrc.Database as JetDatabase;
        db.Open();
        SyncFromAccess engine = new SyncFromAccess(db, null, m_license);
        StringBuilder sb = new StringBuilder();
        Append(sb, engine.GetSourceCommandData("SELECT Id, Name FROM Customers ORDER BY Id"));
        Append(sb, engine.GetSourceCommandData("SELECT OrderId, CustomerId, Total FROM Orders ORDER BY OrderId"));
        db.Close();
        return sb.ToString();
    }

    static void Append(StringBuilder sb, DataTable table)
    {
        foreach (DataRow row in table.Rows)
        {
            sb.Append(string.Join("|", Array.ConvertAll(row.ItemArray, value => value is decimal
                ? ((decimal)value).ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture)))).Append('\n');
        }
    }

    /// <summary>
    /// Explorer: Desktop Sync > Microsoft Access > Add (menuSyncFolderAdd_Click and the prepare
    /// worker): the database is prepared and kept as a selected source.
    /// </summary>
    SyncSource AddSource(SyncSourceList sources)
    {
        JetDatabase jetDb = new JetDatabase(Path.Combine(m_strFolder, "shop.mdb"));
        jetDb.License = m_license;
        int nSteps = 0;
        jetDb.Prepare(delegate(int nState, int nData) { if (nState == (int)PrepareState.Progress) nSteps = nData; });
        Assert.Equal(2, nSteps);

        SyncSource syncSrc = sources.NewSyncSource();
        syncSrc.Name = Path.GetFileNameWithoutExtension(jetDb.FileName);
        syncSrc.FileName = jetDb.FileName;
        syncSrc.UserName = jetDb.UserName;
        syncSrc.Password = jetDb.Password;
        syncSrc.FilePassword = jetDb.FilePassword;
        syncSrc.Workgroup = jetDb.SystemDatabase;
        syncSrc.IsSelected = true;
        syncSrc.SyncSourceType = SyncSourceType.JetAccess;
        syncSrc.Save();
        sources.Add(syncSrc);
        return syncSrc;
    }

    /// <summary>
    /// Explorer: the source's Add Client (menuSyncSourceAddClient_Click): the device is
    /// registered with the source, and the transfer wizard runs SyncFromAccess into its database.
    /// </summary>
    SyncClient AddClient(SyncSource syncSrc, string strFile, string strWithoutGuid = null)
    {
        SqlCeDatabase db = new SqlCeDatabase(m_pipe, Path.Combine(m_strFolder, strFile));
        Assert.True(db.Create(false));

        SqlCeSyncClient device = new SqlCeSyncClient(m_pipe);
        if (!device.HasGuid)
            device.Guid = Guid.NewGuid();
        int identity = -(syncSrc.Clients.Count + 1);
        SyncClient client = syncSrc.UpdateClient(device.Guid, "Desktop", db, identity);

        SyncFromAccess engine = new SyncFromAccess(syncSrc.Database as JetDatabase, db, m_license);
        engine.OverrideIdentity(identity, -10);
        Assert.True(engine.OpenSource(null));
        engine.DbDatabase.LoadSchema();
        foreach (DbTable table in engine.DbDatabase.Tables)
        {
            // The wizard's tree: every table and column checked, but s_guid of one table.
            table.LoadSchema();
            table.UserData = new TableTransferOptions();
            table.UserInt = 1;
            foreach (DbColumn column in table.Columns)
                column.UserInt = table.Name == strWithoutGuid && column.Name == "s_guid" ? 0 : 1;
        }
        engine.TransferData();
        Assert.Empty(engine.Errors);
        db.Close();
        return client;
    }

    /// <summary>
    /// SyncProgressDialog: Start creates both trackers (the client's generation is its last
    /// one), the workers track (the source all rows, the client as the option says), Merge
    /// synchronizes; closing disposes both databases.
    /// </summary>
    static void Synchronize(SyncSource syncSrc, SyncClient client, Pipe pipe, DatabaseTrackOption clientOption,
        out JetDatabaseTracker trackerAccess, out SqlCeDatabaseTracker trackerSqlCe)
    {
        trackerAccess = new JetDatabaseTracker(syncSrc.Database as JetDatabase);
        Assert.Equal(2, trackerAccess.LoadTrackedTables());
        if (syncSrc.Clients.Count == 0)
            syncSrc.LoadClients();
        int nGeneration = syncSrc.Clients[syncSrc.FindClient(client.Guid)].Generation;

        SqlCeDatabase dbCli = new SqlCeDatabase(pipe);
        new SqlCeConnectionString().Parse(client.Connection, dbCli);
        Assert.True(dbCli.Open());
        dbCli.LoadSchema();
        Assert.NotEqual(-1, dbCli.Tables.IndexOf("MSysSyncTables"));
        trackerSqlCe = new SqlCeDatabaseTracker(dbCli);
        trackerSqlCe.LoadTrackedTables();
        nGeneration = trackerSqlCe.LastGeneration();

        trackerAccess.TrackOption = DatabaseTrackOption.AllRows;
        trackerAccess.TrackChanges(nGeneration);
        trackerSqlCe.TrackOption = clientOption;
        trackerSqlCe.TrackChanges(nGeneration);

        int nSteps = 0;
        trackerAccess.Database.Open();
        JetDatabaseSync dbSync = new JetDatabaseSync(trackerAccess, trackerSqlCe, nGeneration);
        dbSync.SynchronizingJetRow += delegate { nSteps++; };
        dbSync.SynchronizingSqlCeRow += delegate { nSteps++; };
        dbSync.Synchronize();
        Assert.Equal(trackerAccess.Rows.Count + trackerSqlCe.Rows.Count, nSteps);

        trackerAccess.Database.Dispose();
        trackerSqlCe.Database.Dispose();
    }

    [Fact]
    public void AccessSourceAndClientSynchronize()
    {
        new JetDatabase(Path.Combine(m_strFolder, "shop.mdb")).Create();
        Access(Schema);

        SyncSourceList sources = new SyncSourceList(m_strKey, "default", m_license);
        SyncSource syncSrc = AddSource(sources);
        SyncClient client = AddClient(syncSrc, "client.sdf");
        Assert.Equal(1, client.Generation);
        Assert.Equal(-1, client.Seed);
        Assert.Equal(Rows(syncSrc), Rows(new SqlCeDatabase(m_pipe, client.FileName)));

        // The source's properties are saved with the list.
        SyncProperties syncProps = new SyncProperties(syncSrc, new TreeNode(syncSrc.Name));
        syncProps.Selected = false;
        SyncSourceList loaded = new SyncSourceList(m_strKey, "default", m_license);
        loaded.Load();
        Assert.Single(loaded);
        Assert.Equal("shop", loaded[0].Name);
        Assert.False(loaded[0].IsSelected);
        Assert.Equal("Microsoft Access", new SyncProperties(loaded[0], new TreeNode()).DatabaseType);

        // Both sides change rows: Access updates Ann and adds Cid; the client adds Dee (its own
        // negative key), changes the order and deletes Bob.
        Access("UPDATE Customers SET Name = 'Anna' WHERE Id = 1;INSERT INTO Customers (Name) VALUES ('Cid')");
        Run(new SqlCeDatabase(m_pipe, client.FileName), "INSERT INTO Customers (Name) VALUES ('Dee');UPDATE Orders SET Total = 20 WHERE OrderId = 1;DELETE FROM Customers WHERE Id = 2");

        JetDatabaseTracker trackerAccess;
        SqlCeDatabaseTracker trackerSqlCe;
        Synchronize(syncSrc, client, m_pipe, DatabaseTrackOption.AllRows, out trackerAccess, out trackerSqlCe);
        Assert.Equal(new int[] { 1, 1, 0 }, new int[] { trackerAccess.Rows.InsertCount, trackerAccess.Rows.UpdateCount, trackerAccess.Rows.DeleteCount });
        Assert.Equal(new int[] { 1, 1, 1 }, new int[] { trackerSqlCe.Rows.InsertCount, trackerSqlCe.Rows.UpdateCount, trackerSqlCe.Rows.DeleteCount });
        using (SyncTrackDialog details = new SyncTrackDialog(trackerSqlCe))
        {
            // The client's Details button: the changed rows listed.
            details.Show();
            Assert.Equal(3, ((ListView)details.Controls["listRows"]).Items.Count);
        }

        string strClient = Rows(new SqlCeDatabase(m_pipe, client.FileName));
        Assert.Equal("-1|Dee\n1|Anna\n3|Eve\n4|Cid\n1|1|20\n", strClient);
        Assert.Equal(strClient, Rows(syncSrc));

        // The client's generation and time are kept with the source.
        syncSrc.LoadClients();
        Assert.Equal(2, syncSrc.Clients[syncSrc.FindClient(client.Guid)].Generation);
        Assert.Equal(2, syncSrc.Database.Tables["Customers"].UserInt);

        // Remove the source, taking the tracking out of the database.
        JetDatabase db = syncSrc.Database as JetDatabase;
        db.Open();
        db.Unprepare(delegate { });
        db.LoadSchema();
        Assert.Equal(-1, db.Tables.IndexOf("MSysSyncTables"));
        db.Tables["Customers"].LoadSchema();
        Assert.Equal(-1, db.Tables["Customers"].Columns.IndexOf("s_guid"));
        syncSrc.Delete();
        loaded.Load();
        Assert.Empty(loaded);
    }

    [Fact]
    public void ConflictsDeletionsAndMarkedRows()
    {
        new JetDatabase(Path.Combine(m_strFolder, "shop.mdb")).Create();
        Access(Schema);
        SyncSourceList sources = new SyncSourceList(m_strKey, "default", m_license);
        SyncSource unprepared = sources.NewSyncSource();
        unprepared.FileName = Path.Combine(m_strFolder, "shop.mdb");
        Assert.Throws<DbException>(() => unprepared.LoadClients());

        SyncSource syncSrc = AddSource(sources);
        SyncClient clientA = AddClient(syncSrc, "a.sdf");
        SyncClient clientB = AddClient(syncSrc, "b.sdf", "Orders");
        SqlCeDatabase dbA = new SqlCeDatabase(m_pipe, clientA.FileName);
        SqlCeDatabase dbB = new SqlCeDatabase(m_pipe, clientB.FileName);
        JetDatabaseTracker trackerAccess;
        SqlCeDatabaseTracker trackerSqlCe;

        // A deletes Bob and renames Ann, which Access renames too: the Access row wins.
        Run(dbA, "DELETE FROM Customers WHERE Id = 2;UPDATE Customers SET Name = 'AnnA' WHERE Id = 1");
        Access("UPDATE Customers SET Name = 'AnnX' WHERE Id = 1");
        Synchronize(syncSrc, clientA, m_pipe, DatabaseTrackOption.AllRows, out trackerAccess, out trackerSqlCe);
        Assert.Equal("1|AnnX\n3|Eve\n1|1|10.5\n", Rows(dbA));
        Assert.Equal(Rows(dbA), Rows(syncSrc));

        // B, a generation behind, has Orders without its row GUIDs, so they are not tracked
        // there. B hears of A's deletion and of the rename; with "Marked rows" only B's new row
        // (s_gen NULL) goes to Access, not the change it did not mark.
        Access("UPDATE Orders SET Total = 30 WHERE OrderId = 1");
        Run(dbB, "UPDATE Customers SET Name = 'Eve2' WHERE Id = 3;INSERT INTO Customers (Name) VALUES ('Fay')");
        Synchronize(syncSrc, clientB, m_pipe, DatabaseTrackOption.MarkedOnly, out trackerAccess, out trackerSqlCe);
        Assert.Equal(new int[] { 2, 1 }, new int[] { trackerAccess.Rows.UpdateCount, trackerAccess.Rows.DeleteCount });
        Assert.Equal(1, trackerSqlCe.Rows.InsertCount);
        Assert.Equal("-2|Fay\n1|AnnX\n3|Eve2\n1|1|10.5\n", Rows(dbB));
        Assert.Equal("-2|Fay\n1|AnnX\n3|Eve\n1|1|30\n", Rows(syncSrc));

        // The order change that B could not take reaches A.
        Synchronize(syncSrc, clientA, m_pipe, DatabaseTrackOption.AllRows, out trackerAccess, out trackerSqlCe);
        Assert.Equal(Rows(syncSrc), Rows(dbA));
    }
}
