/*
 * Runs the update wizard end to end against a local HTTP listener. The listener serves a version
 * text file and a zip at fixed paths, and WebRequest.DefaultWebProxy is pointed at it so the
 * wizard's update-site requests arrive there. Private fields of the form and the program's
 * internal Settings are reached by reflection. The test waits for the download by pumping messages
 * until InstallPending turns true. The finally block restores the context, the proxy and the
 * setting, closes the listener and removes the extracted folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataPortConsole;
using Xunit;

// UpdateWizard over the Gui.Wizard and Ionic.Utils.Zip stand-ins. Its fixed update site is
// played by a local HTTP listener that WebClient reaches as its proxy.
public class StandInWizardTests
{
    private static object Field(object owner, string strName)
    {
        // GetField returns null for an unknown name, so a wrong name throws NullReferenceException
        // here.
        return owner.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    // The program's settings (internal to it), which UpdateWizard writes.
    private static SettingsBase Settings
    {
        get { return (SettingsBase)typeof(UpdateWizard).Assembly.GetType("DataPortConsole.Properties.Settings").GetProperty("Default").GetValue(null); }
    }

    private static HttpListener ServeUpdateSite(Dictionary<string, byte[]> files, out int nPort)
    {
        // Binding to port 0 lets the system pick a free port, which is then released and given to
        // the HTTP listener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + nPort + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is closed, which ends the serving thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                // Proxied requests carry the full URL of the update site, so only its path is used
                // as the key into files.
                byte[] body = files[context.Request.Url.AbsolutePath];
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    [Fact]
    public void UpdateWizardDetectsDownloadsAndUnzipsTheNewVersion()
    {
        // Both entries sit under this unique folder name, so unpacking into the temp folder
        // creates only that folder.
        string strFolder = "dpc-update-" + Guid.NewGuid().ToString("N");
        MemoryStream zip = new MemoryStream();
        using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        {
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(strFolder + "/Setup.exe").Open()))
                writer.Write("setup");
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(strFolder + "/readme.txt").Open()))
                writer.Write("readme");
        }
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        files["/Downloads/DPConsoleVER.txt"] = Encoding.ASCII.GetBytes("9.8.7.6");
        // The zip's name carries the same version the text file publishes.
        files["/Downloads/DPConsole_9.8.7.6.zip"] = zip.ToArray();

        int nPort;
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        HttpListener listener = ServeUpdateSite(files, out nPort);
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + nPort + "/");
        // Reset first so the loop below waits for this run's download, not an earlier value.
        Settings["InstallPending"] = false;
        // As on the program's UI thread, the download's completion comes back through the
        // message loop.
        SynchronizationContext context = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        try
        {
            using (UpdateWizard form = new UpdateWizard())
            {
                form.Show();
                Application.DoEvents();
                Gui.Wizard.Wizard wizard = (Gui.Wizard.Wizard)Field(form, "wizard");
                Assert.True(((Control)Field(form, "wpIntro")).Visible);

                // Intro -> Detect: the page's ShowFromNext reads the version on the site.
                wizard.Next();
                Assert.True(((Control)Field(form, "wpDetect")).Visible);
                Assert.Equal("New version is 9.8.7.6", ((Label)Field(form, "lblNewVersion")).Text);

                // Detect -> Download: the zip arrives asynchronously and is unpacked.
                wizard.Next();
                // Back stays disabled while the download runs and is enabled again once it
                // completes.
                Assert.False(wizard.BackEnabled);
                // Messages are pumped for up to 30 seconds so the completion posted to the
                // synchronization context can run.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!(bool)Settings["InstallPending"] && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                Assert.True((bool)Settings["InstallPending"]);
                Assert.True(wizard.BackEnabled);
                // InstallerFilesToDelete holds the archive's entry names in order, joined by
                // commas.
                Assert.Equal(strFolder + "/Setup.exe," + strFolder + "/readme.txt", Settings["InstallerFilesToDelete"]);
                Assert.Equal("setup", File.ReadAllText(Path.Combine(Path.GetTempPath(), strFolder, "Setup.exe")));
                // The downloaded zip is gone from the temp folder after unpacking.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "DPConsole_9.8.7.6.zip")));
            }
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
            WebRequest.DefaultWebProxy = proxy;
            listener.Close();
            Settings["InstallPending"] = false;
            if (Directory.Exists(Path.Combine(Path.GetTempPath(), strFolder)))
                Directory.Delete(Path.Combine(Path.GetTempPath(), strFolder), true);
        }
    }
}
