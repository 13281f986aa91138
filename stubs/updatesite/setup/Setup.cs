// Stand-in for the maker's installer (Setup.exe in the update's zip), which UpdateWizard starts
// from the temporary folder before the console exits. It installs nothing: it appends the time
// and its folder as one line to setup.log beside itself.
using System;
using System.IO;

static class Setup
{
    static void Main()
    {
        string strFolder = AppDomain.CurrentDomain.BaseDirectory;
        File.AppendAllText(Path.Combine(strFolder, "setup.log"), DateTime.Now.ToString("s") + " Setup run in " + strFolder + Environment.NewLine);
    }
}
