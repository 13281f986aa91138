/*
 * Tests the device side of the console against a device that is a temporary folder. Each test
 * instance makes a device folder and a desktop folder, points RAPI_DEVICE_DIR at the device
 * folder, and Dispose removes both. Tests that need a server call StartAgent first, and Dispose
 * kills the agent if the test has not done so. The tests cover four areas: CeFileSystem file
 * traffic, opening a database through RapiConnection and through the explorer button,
 * DeviceMonitor messages as the folder appears and vanishes, and package installation. Modal
 * dialogs along the way are answered with DialogDesignTests.Answer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Dallerex.API;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using Dallerex.RemoteCE;
using DataPortConsole;
using Xunit;

/// <summary>
/// The ActiveSync device is a folder (RAPI_DEVICE_DIR, read by the RAPI stand-in): one
/// collection, since the environment is the process's.
/// </summary>
[Collection("Device")]
public class DeviceTests : IDisposable
{
    /// <summary>
    /// Fresh GUID names keep the folders of every test instance apart, so no test sees files left
    /// by another.
    /// </summary>
    private readonly string m_strDevice = Path.Combine(Path.GetTempPath(), "dev" + Guid.NewGuid().ToString("N"));
    private readonly string m_strDesktop = Path.Combine(Path.GetTempPath(), "dsk" + Guid.NewGuid().ToString("N"));

    public DeviceTests()
    {
        Directory.CreateDirectory(m_strDevice);
        Directory.CreateDirectory(m_strDesktop);
        // Set only after the folder exists. The variable is process-wide, so every test in the
        // process sees the same device.
        Environment.SetEnvironmentVariable("RAPI_DEVICE_DIR", m_strDevice);
    }

    /// <summary>
    /// Null unless StartAgent ran; a test that kills the agent itself sets it back to null so
    /// Dispose does not kill it a second time.
    /// </summary>
    private Process m_agent;

    /// <summary>The device's server: the agent program on the device folder, as README starts it.</summary>
    private void StartAgent()
    {
        // The agent gets the arguments 0, the device folder and the name "Test Device", which the
        // connection test later reads back through GetDeviceName.
        ProcessStartInfo psi = new ProcessStartInfo("mono", "agent.exe 0 \"" + m_strDevice + "\" \"Test Device\"");
        psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        m_agent = Process.Start(psi);
        // Blocks until the agent prints its first line; the text after its last space goes into
        // RAPI_DEVICE_AGENT. For a line "x y z" the value is "z", and a line without spaces is
        // taken whole, since LastIndexOf gives -1 and Substring starts at 0.
        string line = m_agent.StandardOutput.ReadLine();
        Environment.SetEnvironmentVariable("RAPI_DEVICE_AGENT", line.Substring(line.LastIndexOf(' ') + 1));
    }

    public void Dispose()
    {
        if (m_agent != null)
        {
            // Waiting for the exit lets the process end before its folder is deleted below.
            m_agent.Kill();
            m_agent.WaitForExit();
        }
        // The monitor test deletes the device folder itself and may leave it absent, so its
        // removal is checked first; the desktop folder is left in place by every test.
        if (Directory.Exists(m_strDevice)) Directory.Delete(m_strDevice, true);
        Directory.Delete(m_strDesktop, true);
    }

    [Fact]
    public void CeFileSystemUploadsListsDownloadsAndDeletes()
    {
        string local = Path.Combine(m_strDesktop, "a.bin");
        // A fixed seed gives the same 70000 bytes each run, so the round trip can be compared byte
        // for byte.
        byte[] data = new byte[70000];
        new Random(1).NextBytes(data);
        File.WriteAllBytes(local, data);
        // The subfolder makes the listing hold one directory and one file.
        Directory.CreateDirectory(Path.Combine(m_strDevice, "My Documents", "Sub"));

        using (CeFileSystem fs = new CeFileSystem())
        {
            Assert.True(fs.Connect());
            fs.UploadFile(local, "\\My Documents\\a.bin");

            List<CeFileInfo> all = fs.FindAllFiles("\\My Documents\\*.*", FindAllOption.None);
            // Ordinal order puts "Sub" before "a.bin" because upper-case letters sort below
            // lower-case ones, which fixes the indexes used in the asserts.
            all.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.Ordinal));
            Assert.Equal(new[] { "Sub", "a.bin" }, all.ConvertAll(f => f.Name).ToArray());
            Assert.Equal(70000L, all[1].Size);
            Assert.Equal(FileAttributes.Normal, all[1].Attributes);
            // The listed write time must equal the one the desktop file system reports for the
            // uploaded copy inside the device folder.
            Assert.Equal(File.GetLastWriteTime(Path.Combine(m_strDevice, "My Documents", "a.bin")),
                all[1].LastWriteTime);
            Assert.Equal(FileAttributes.Directory, all[0].Attributes);

            // With FoldersOnly the file is left out and only Sub remains.
            List<CeFileInfo> dirs = fs.FindAllFiles("\\My Documents\\*", FindAllOption.FoldersOnly);
            Assert.Equal("Sub", Assert.Single(dirs).Name);

            string back = Path.Combine(m_strDesktop, "back.bin");
            fs.DownloadFile("\\My Documents\\a.bin", back);
            Assert.Equal(data, File.ReadAllBytes(back));

            // Deleting succeeds once and returns false when the file is already gone, rather than
            // throwing.
            Assert.True(fs.DeleteFile("\\My Documents\\a.bin"));
            Assert.False(fs.DeleteFile("\\My Documents\\a.bin"));
            // A missing file on either side raises InvalidOperationException, and the message
            // tells the device end from the desktop end.
            Assert.Equal("Failed to open device file.", Assert.Throws<InvalidOperationException>(
                () => fs.DownloadFile("\\My Documents\\a.bin", back)).Message);
            Assert.Equal("Failed to open the desktop file.", Assert.Throws<InvalidOperationException>(
                () => fs.UploadFile(Path.Combine(m_strDesktop, "none.bin"), "\\b.bin")).Message);
        }
    }

    [Fact]
    public void ActiveSyncConnectionOpensADatabaseOnTheDevice()
    {
        // The agent must be running before TryConnect, or the connection is refused, as the end of
        // this test shows.
        StartAgent();
        RapiConnection conn = new RapiConnection(new DataSet());
        Assert.Equal(PipeStatus.Ok, conn.TryConnect());
        Pipe pipe = conn.Pipe;
        Assert.Equal(PipeConnectionType.Rapi, pipe.ConnectionType);
        Assert.Equal("Test Device", pipe.GetDeviceName());

        Directory.CreateDirectory(Path.Combine(m_strDevice, "My Documents"));
        using (SqlCeDatabase db = new SqlCeDatabase(pipe, "\\My Documents\\Orders.sdf"))
        {
            // Created with a password so that a later open with the empty password is refused and
            // brings up the password dialog.
            db.Password = "pw";
            Assert.True(db.Create(false));
        }
        // Listing through the file system proves the file was created in the device folder.
        using (CeFileSystem fs = new CeFileSystem())
        {
            Assert.True(fs.Connect());
            Assert.Equal("Orders.sdf", Assert.Single(fs.FindAllFiles("\\My Documents\\*.sdf", FindAllOption.None)).Name);
        }

        // Opened through the connection: the file chosen on the device, the password asked for
        // when the engine refuses the empty one.
        SqlCeDatabase opened;
        // Both answer timers are started before OpenDatabase, which shows the file dialog and then
        // the password dialog modally; each timer answers the first form of its type. The typed
        // name has no leading backslash and no .sdf, yet the opened file is \My
        // Documents\Orders.sdf.
        using (DialogDesignTests.Answer<RemoteFileOpenDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtFileName").Text = "My Documents\\Orders";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        using (DialogDesignTests.Answer<DatabasePasswordDialog>(dlg =>
        {
            DialogDesignTests.Control<TextBox>(dlg, "txtPassword").Text = "pw";
            DialogDesignTests.Control<Button>(dlg, "btnOK").PerformClick();
        }))
        {
            opened = conn.OpenDatabase();
        }
        Assert.Equal("\\My Documents\\Orders.sdf", opened.FileName);
        Assert.True(opened.IsOpen);

        // The server going away aborts the pipe.
        m_agent.Kill();
        m_agent.WaitForExit();
        // Cleared so Dispose does not kill the exited process again.
        m_agent = null;
        int nAborts = 0;
        // The handler is attached after the kill, so the count covers only the abort raised by the
        // failing Close.
        pipe.PipeAbort += (s, e) => nAborts++;
        // With the server gone, Close reports failure, raises PipeAbort exactly once and leaves
        // the pipe closed.
        Assert.False(opened.Close());
        Assert.Equal(1, nAborts);
        Assert.False(pipe.IsOpen);
        // With no server on the device the connection is refused.
        Assert.Equal(PipeStatus.ConnectionRefused, conn.TryConnect());
    }

    [Fact]
    public void ActiveSyncButtonConnectsTheDeviceInTheExplorerAndClosesIt()
    {
        StartAgent();
        // The XDG folders are moved into the desktop folder so the configuration the form saves
        // stays inside the test's temporary folder; the old values are put back in finally.
        string strConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        string strData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_strDesktop, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_strDesktop, "data"));
        ConsoleForm form = new ConsoleForm(new string[0]);
        try
        {
            form.Show();
            TreeView tree = (TreeView)form.DataExplorer.Controls.Find("treeExplorer", true)[0];
            // The toolbar handler is private, so it is invoked by reflection with a null sender,
            // as a click would run it.
            MethodInfo click = typeof(DataExplorer).GetMethod("toolRapi_Click", BindingFlags.Instance | BindingFlags.NonPublic);
            // The connection opens on a worker; the node comes when it is done.
            click.Invoke(form.DataExplorer, new object[] { null, EventArgs.Empty });
            // PumpUntil processes window messages so the worker's completion can add the node; the
            // root then holds two children, and the device is the second.
            PumpUntil(() => tree.Nodes[0].Nodes.Count == 2);
            Assert.Equal("ActiveSync (Test Device)", tree.Nodes[0].Nodes[1].Text);
            // Clicked again, the button closes the connection and saves the configuration.
            click.Invoke(form.DataExplorer, new object[] { null, EventArgs.Empty });
            // The second click removes the device node at once, with no pumping, leaving one
            // child.
            Assert.Equal(1, tree.Nodes[0].Nodes.Count);
            Assert.True(File.Exists(ConsoleForm.ConfigFileName));
        }
        finally
        {
            form.Close();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", strConfig);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", strData);
        }
    }

    /// <summary>
    /// Records the WParam of each 0x0631 message as a DeviceMonitorMsg and passes every other
    /// message on to the form's normal processing.
    /// </summary>
    private class MonitoredForm : Form
    {
        public List<DeviceMonitorMsg> Messages = new List<DeviceMonitorMsg>();

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0631)
                Messages.Add((DeviceMonitorMsg)(int)m.WParam);
            else
                base.WndProc(ref m);
        }
    }

    /// <summary>
    /// Pumps messages every 25 ms until done holds or 400 rounds pass, about 10 s. It returns
    /// silently on timeout, so the assertions that follow report the failure.
    /// </summary>
    private static void PumpUntil(Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(25);
        }
    }

    [Fact]
    public void DeviceMonitorReportsTheDeviceComingAndGoing()
    {
        // The folder is removed first so the monitor can see it appear: creating it after the
        // monitor starts must post exactly one arrival message.
        Directory.Delete(m_strDevice);
        using (MonitoredForm form = new MonitoredForm())
        {
            // The monitor posts to the form's handle; the object itself is not kept.
            new DeviceMonitor(form.Handle);
            Directory.CreateDirectory(m_strDevice);
            PumpUntil(() => form.Messages.Count == 1);
            Assert.Equal(new[] { DeviceMonitorMsg.DBT_DEVICEARRIVAL }, form.Messages.ToArray());

            // Without the device a connect gives up after its 5 s wait.
            Directory.Delete(m_strDevice);
            // With no device folder, TryOpenRAPI returns NoStore and leaves the pipe closed. The
            // removal message is awaited afterwards, so the two messages must arrive in order.
            using (Pipe pipe = new Pipe())
            {
                Assert.Equal(PipeStatus.NoStore, pipe.TryOpenRAPI());
                Assert.False(pipe.IsOpen);
            }
            PumpUntil(() => form.Messages.Count == 2);
            Assert.Equal(new[] { DeviceMonitorMsg.DBT_DEVICEARRIVAL,
                DeviceMonitorMsg.DBT_DEVICEREMOVECOMPLETE }, form.Messages.ToArray());
        }
    }

    [Fact]
    public void DeviceInstallUploadsThePackageAndRunsItsInstaller()
    {
        // A device folder as README's device start makes it, with its installer stand-in.
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        // The installer program comes from the device folder beside the test binaries and is
        // copied into the device's Windows folder.
        Directory.CreateDirectory(Path.Combine(m_strDevice, "Windows"));
        File.Copy(Path.Combine(bin, "device", "Windows", "wceload.exe"), Path.Combine(m_strDevice, "Windows", "wceload.exe"));

        using (DeviceInstallDialog dlg = new DeviceInstallDialog())
        {
            // The dialog's tree and check box are private fields and are read by reflection.
            TreeView tree = (TreeView)typeof(DeviceInstallDialog).GetField("treeDevice",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
            CheckBox rapi = (CheckBox)typeof(DeviceInstallDialog).GetField("chkUseRAPI",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
            rapi.Checked = true;
            // Install works on the selected node, here the first child of the fifth root node;
            // Install is private and is called directly rather than through a button.
            tree.SelectedNode = tree.Nodes[4].Nodes[0];
            typeof(DeviceInstallDialog).GetMethod("Install", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(dlg, null);
        }

        // The package of cabs/ beside the program reached the device.
        Assert.Equal(File.ReadAllText(Path.Combine(bin, "cabs", "RemSqlCe.1.57.wce50.armv4i.cab")),
            File.ReadAllText(Path.Combine(m_strDevice, "RemSqlCe.1.57.wce50.armv4i.cab")));
        // The copied installer leaves a log that must hold exactly this line once trimmed: the
        // options and the path of the cab at the device root.
        Assert.Equal("/delete 1 /noui \\RemSqlCe.1.57.wce50.armv4i.cab",
            File.ReadAllText(Path.Combine(m_strDevice, "Windows", "wceload.log")).Trim());
    }
}
