/*
 * Generates a native image of DataPortConsole.exe with the runtime's ngen tool when an
 * installation commits, and removes that image on uninstall. Commit and Uninstall each run the
 * base installer step first. Each then finds ngen.exe, builds the console's path from this
 * installer assembly's folder, and runs ngen without a window, waiting until it exits.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

namespace NGenInstaller {
    [RunInstaller(true)]
    public partial class NGenInstall : Installer {
        public NGenInstall() {
            InitializeComponent();
        }

        /// <summary>
        /// Install adds nothing; ngen runs in Commit, after the install transaction has completed.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver) {
            base.Install(stateSaver);
        }

        public override void Commit(System.Collections.IDictionary savedState) {
            base.Commit(savedState);
            // ngen.exe is taken from the folder of the runtime running this installer, so images
            // are made for that runtime.
            string path = RuntimeEnvironment.GetRuntimeDirectory();
            string netPath = Path.Combine(path, "ngen.exe");
            Process proc = new Process();
            string assemblypath = this.Context.Parameters["assemblypath"];
            // DataPortConsole.exe is expected in the same folder as this installer assembly.
            string dataPortConsolePath = Path.Combine(Path.GetDirectoryName(assemblypath), "DataPortConsole.exe");
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.FileName = netPath;
            // Quotes keep a path with spaces as one argument.
            proc.StartInfo.Arguments = "install \"" + dataPortConsolePath + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.Start();
            proc.WaitForExit();
        }

        public override void Uninstall(System.Collections.IDictionary savedState) {
            base.Uninstall(savedState);
            string path = RuntimeEnvironment.GetRuntimeDirectory();
            string netPath = Path.Combine(path, "ngen.exe");
            Process proc = new Process();
            string assemblypath = this.Context.Parameters["assemblypath"];
            string dataPortConsolePath = Path.Combine(Path.GetDirectoryName(assemblypath), "DataPortConsole.exe");
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.FileName = netPath;
            // Uses the same path as Commit, so the image that was registered is the one removed.
            proc.StartInfo.Arguments = "uninstall \"" + dataPortConsolePath + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.Start();
            proc.WaitForExit();
        }
    }
}
