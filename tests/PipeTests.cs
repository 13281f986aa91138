/*
 * Runs the same statement, password and saved-list checks over an in-process connection and over
 * TCP, then drives file operations and a cancelled timeout through a pipe. Each instance gets its
 * own temporary root with a "My Documents" folder and points XDG_DATA_HOME inside it, and Dispose
 * restores the variable and deletes the root. StartAgent launches agent.exe under mono to serve
 * that root, and OpenDevice connects to it over TCP. RunStatements takes a factory, so one body
 * covers both connection kinds and can build a second connection with the same configuration.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Dallerex;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole;
using DataPortConsole.Database.Properties;
using Xunit;

/// <summary>
/// The explorer's connections: the Desktop one (LocalConnection, the agent in-process) and
/// TCP/IP (SocketConnection to the agent program, a device played by a folder); the device's
/// files, and a cancelled timeout. The desktop agent's device GUID goes to a temporary folder.
/// </summary>
public class PipeTests : IDisposable
{
    /// <summary>
    /// The GUID gives every instance a root of its own, which Dispose removes with everything under
    /// it.
    /// </summary>
    readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "PipeTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Saved so Dispose can put the variable back; if it was unset this is null, and setting null
    /// removes the variable again.
    /// </summary>
    readonly string m_strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
    /// <summary>
    /// Stays null in tests that use only the in-process connection, which is why Dispose checks it.
    /// </summary>
    Process m_agent;

    public PipeTests()
    {
        // Also creates the root; the TCP database path \My Documents\shop.sdf lands in this
        // folder, as the first test asserts.
        Directory.CreateDirectory(Path.Combine(m_strRoot, "My Documents"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strRoot, "data"));
    }

    public void Dispose()
    {
        if (m_agent != null)
        {
            // Waiting for the exit makes sure the agent no longer uses the root before it is
            // deleted.
            m_agent.Kill();
            m_agent.WaitForExit();
        }
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_strData);
        Directory.Delete(m_strRoot, true);
    }

    /// <summary>Starts agent.exe on a free port of 127.0.0.1 for the folder; returns the port.</summary>
    int StartAgent()
    {
        string strAgent = Path.Combine(Path.GetDirectoryName(typeof(PipeTests).Assembly.Location), "agent.exe");
        // Port 0 is passed with the quoted root so paths with spaces stay one argument.
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + strAgent + "\" 0 \"" + m_strRoot + "\" Pocket");
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        m_agent = Process.Start(info);
        // Blocks until the agent prints its first line; the port is the text after the last colon,
        // so a line ending ":50123" gives 50123.
        string strLine = m_agent.StandardOutput.ReadLine();
        return int.Parse(strLine.Substring(strLine.LastIndexOf(':') + 1));
    }

    /// <summary>
    /// Starts a new agent on each call and stores it in m_agent, then returns the connected pipe.
    /// </summary>
    Pipe OpenDevice()
    {
        SocketConnection conn = new SocketConnection("127.0.0.1", StartAgent(), new DataSet());
        Assert.Equal(PipeStatus.Ok, conn.TryConnect());
        return conn.Pipe;
    }

    [Fact]
    public void DesktopAndTcpConnectionsRunStatementsRefuseAWrongPasswordAndListTheirDatabases()
    {
        // One agent serves both TCP connections that RunStatements builds.
        int nPort = StartAgent();
        RunStatements(config => new LocalConnection(config), Path.Combine(m_strRoot, "desk.sdf"));
        RunStatements(config => new SocketConnection("127.0.0.1", nPort, config), @"\My Documents\shop.sdf");
        Assert.True(File.Exists(Path.Combine(m_strRoot, "My Documents", "shop.sdf")));
    }

    /// <summary>
    /// The factory is called twice with the same config, once to save the database list and once to
    /// read it back.
    /// </summary>
    static void RunStatements(Func<DataSet, PipeConnection> connection, string strFile)
    {
        DataSet config = new DataSet();
        // Both connections share the schema read from the console assembly's embedded resource.
        using (Stream schema = typeof(ConsoleForm).Assembly.GetManifestResourceStream("DataPortConsole.Config.xsd"))
        {
            config.ReadXmlSchema(schema);
        }
        PipeConnection conn = connection(config);
        Assert.Equal(PipeStatus.Ok, conn.TryConnect());
        Pipe pipe = conn.Pipe;
        // Messages from 1 KB on travel compressed, both ways (over TCP).
        pipe.CompressionThreshold = 1024;

        SqlCeDatabase db = new SqlCeDatabase(pipe, strFile);
        db.Password = "pw";
        Assert.True(db.Create(true));
        // At 5000 characters the insert and the row read back pass the 1024 threshold, so they
        // travel compressed; "short" stays below it.
        string strLong = new string('x', 5000);
        new SqlCeCmd(db, "CREATE TABLE Notes (Id int IDENTITY PRIMARY KEY, Body ntext)").Execute();
        new SqlCeCmd(db, "INSERT INTO Notes (Body) VALUES ('" + strLong + "')").Execute();
        new SqlCeCmd(db, "INSERT INTO Notes (Body) VALUES (N'short')").Execute();
        using (SqlCeRowset rowset = new SqlCeCmd2(db, "SELECT Id, Body FROM Notes ORDER BY Id").ExecuteQuery())
        {
            // Asks for up to 10 rows; only two exist, so the third GetNextRow returns false.
            rowset.GetRows(10);
            Assert.True(rowset.GetNextRow());
            // The identity column starts at 1 for the first insert.
            Assert.Equal(1, rowset.GetObject(0));
            Assert.Equal(strLong, rowset.GetObject(1));
            Assert.True(rowset.GetNextRow());
            Assert.Equal("short", rowset.GetObject(1));
            Assert.False(rowset.GetNextRow());
        }
        db.Close();

        // PipeConnection.TryOpenDatabase reads the refusal from the pipe's queue this way.
        SqlCeDatabase wrong = new SqlCeDatabase(pipe, strFile);
        wrong.Password = "guess";
        // The wrong password makes Open fail and leaves exactly one error in the pipe's queue,
        // which GetError takes.
        Assert.False(wrong.Open());
        Assert.Equal(1, pipe.ErrorCount);
        SqlCeException exception = new SqlCeException(pipe.GetError());
        // unchecked is needed because the HRESULT constant is above int.MaxValue.
        Assert.Equal(unchecked((int)0x80040E4D), new HResult(exception.HResult).Value);
        Assert.Equal(25028, exception.NativeError);

        // The connection's list, saved under the server's device GUID, is the next connection's.
        conn.Databases.Add(new DatabaseProperties(db));
        conn.Databases.Save();
        pipe.Close();
        PipeConnection again = connection(config);
        Assert.Equal(PipeStatus.Ok, again.TryConnect());
        Assert.Equal(strFile, again.Databases[0].FileName);
        again.Pipe.Close();
    }

    [Fact]
    public void DeviceFilesAreWrittenListedMovedAndRemoved()
    {
        Pipe pipe = OpenDevice();
        RemoteDirectory dir = new RemoteDirectory(pipe);
        // A second Create of the same folder fails and leaves its code in LastError.
        Assert.True(dir.Create(@"\Docs"));
        Assert.False(dir.Create(@"\Docs"));
        Assert.Equal(183u, dir.LastError);

        byte[] data = { 1, 2, 3, 4, 5 };
        using (RemoteFile file = new RemoteFile(pipe))
        {
            Assert.True(file.Create(@"\Docs\a.bin", CreateFileAccess.GenericWrite, FileShare.None, CreateFileDisposition.CreateAlways, FileAttribute.Normal));
            Assert.Equal(5, file.Write(data, 5));
        }
        CeFileBrowser browser = new CeFileBrowser(pipe, @"\Docs\*.*", 0);
        Assert.Equal(1, browser.FileCount);
        Assert.Equal(5ul, new FileProperties(browser[0]).RawSize);
        Assert.Equal(2, new CeFileBrowser(pipe, @"\*.*", (uint)FileAttribute.FILE_ATTRIBUTE_DIRECTORY).FileCount);

        using (RemoteFile file = new RemoteFile(pipe))
        {
            Assert.True(file.Move(@"\Docs\a.bin", @"\Docs\b.bin"));
            Assert.True(file.Create(@"\Docs\b.bin", CreateFileAccess.GenericRead, FileShare.None, CreateFileDisposition.OpenExisting, FileAttribute.Normal));
            byte[] buffer = new byte[16];
            Assert.Equal(5, file.Read(buffer, 16));
            // The first read returns the five written bytes; the next returns 0 at the end of the
            // file.
            Assert.Equal(0, file.Read(buffer, 16));
            Assert.False(file.Create(@"\Docs\none.bin", CreateFileAccess.GenericRead, FileShare.None, CreateFileDisposition.OpenExisting, FileAttribute.Normal));
            Assert.Equal(2u, file.LastError);
        }
        Assert.True(pipe.CopyFile(@"\Docs\b.bin", @"\Docs\c.bin", true));
        // With true, copying onto an existing target fails, so the second copy returns false.
        Assert.False(pipe.CopyFile(@"\Docs\b.bin", @"\Docs\c.bin", true));

        uint dwError = 0;
        // Remove fails while the folder still holds b.bin and c.bin.
        Assert.False(dir.Remove(@"\Docs"));
        Assert.Equal(145u, dir.LastError);
        // A path that climbs above the root is refused, with the code returned through the ref
        // argument.
        Assert.False(pipe.DeleteFile(@"\..\outside.txt", ref dwError));
        Assert.Equal(5u, dwError);
        // The && chain stops at the first failure, so the folder is removed only after both files
        // are gone.
        Assert.True(pipe.DeleteFile(@"\Docs\b.bin") && pipe.DeleteFile(@"\Docs\c.bin") && dir.Remove(@"\Docs"));
        // File operations report to their caller and leave nothing in the pipe's queue.
        Assert.Equal(0, pipe.ErrorCount);
        pipe.Close();
    }

    [Fact]
    public void ACancelledTimeoutFailsTheRequestAndAbortsThePipe()
    {
        LocalConnection conn = new LocalConnection(new DataSet());
        Assert.Equal(PipeStatus.Ok, conn.TryConnect());
        Pipe pipe = conn.Pipe;
        SqlCeDatabase db = new SqlCeDatabase(pipe, Path.Combine(m_strRoot, "slow.sdf"));
        Assert.True(db.Create(true));
        int nTimeouts = 0;
        PipeAbortEventArgs aborted = null;
        pipe.Timeout = 100;
        // The first timeout leaves Cancel false and the request keeps waiting; the second sets it
        // true, which fails the request.
        pipe.PipeTimeout += delegate(object sender, PipeTimeoutEventArgs e) { e.Cancel = ++nTimeouts == 2; };
        pipe.PipeAbort += delegate(object sender, PipeAbortEventArgs e) { aborted = e; };

        // Counting to twenty million runs long enough to reach two timeouts.
        SqlCeCmd2 cmd = new SqlCeCmd2(db, "WITH RECURSIVE n(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM n WHERE x < 20000000) SELECT COUNT(*) FROM n");
        Assert.Throws<SqlCeException>(delegate { cmd.ExecuteQuery(); });
        Assert.Equal(2, nTimeouts);
        Assert.Same(pipe, aborted.Pipe);
        Assert.Equal("E_ABORT", new HResult(aborted.HResult).ToString());
        Assert.False(pipe.IsOpen);
    }
}
