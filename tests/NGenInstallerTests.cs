using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

public class NGenInstallerTests
{
    [Fact]
    public void InstallAndUninstallThroughTheInstallHostRunNgenOnTheConsoleBesideTheInstaller()
    {
        string bin = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
        // The ngen stand-in goes where the installer looks for ngen.exe.
        File.Copy(Path.Combine(bin, "ngen.exe"),
            Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "ngen.exe"), true);
        string log = Path.GetTempFileName();

        // As the README runs it: the install host stand-in, then the same with /u.
        foreach (string args in new[] { "installutil.exe NGenInstaller.dll", "installutil.exe /u NGenInstaller.dll" })
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", args);
            psi.WorkingDirectory = bin;
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["NGEN_LOG"] = log;
            using (Process installutil = Process.Start(psi))
            {
                installutil.WaitForExit();
                Assert.Equal(0, installutil.ExitCode);
            }
        }

        // ngen gets the path as one argument; the stand-in logs the arguments joined by spaces.
        string console = Path.Combine(bin, "DataPortConsole.exe");
        Assert.Equal(new[] { "install " + console, "uninstall " + console }, File.ReadAllLines(log));
    }
}
