using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Runtime.InteropServices;
using NGenInstaller;
using Xunit;

public class NGenInstallerTests
{
    [Fact]
    public void CommitAndUninstallRunNgenOnTheConsoleBesideTheInstaller()
    {
        string bin = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
        // The ngen stand-in goes where the installer looks for ngen.exe.
        File.Copy(Path.Combine(bin, "ngen.exe"),
            Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe"), true);
        string log = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("NGEN_LOG", log);

        // As an install host does: the context names the installer's own assembly.
        NGenInstall installer = new NGenInstall();
        installer.Context = new InstallContext();
        installer.Context.Parameters["assemblypath"] = Path.Combine(bin, "NGenInstaller.dll");
        Hashtable state = new Hashtable();
        installer.Install(state);
        installer.Commit(state);
        installer.Uninstall(state);

        // ngen gets the path as one argument; the stand-in logs the arguments joined by spaces.
        string console = Path.Combine(bin, "DataPortConsole.exe");
        Assert.Equal(new[] { "install " + console, "uninstall " + console }, File.ReadAllLines(log));
    }
}
