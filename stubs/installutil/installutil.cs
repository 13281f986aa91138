// Stand-in for Windows' installutil.exe, the host that NGenInstaller is written for (Mono's installutil
// hands installers no InstallContext). `installutil.exe [/u] <assembly>` loads the assembly, creates
// each public Installer type marked [RunInstaller(true)], gives it an InstallContext whose
// "assemblypath" is the assembly's full path, and runs Install then Commit with one saved state, or
// Uninstall with /u.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

static class InstallUtil
{
    static int Main(string[] args)
    {
        bool uninstall = args.Length == 2 && args[0].ToLowerInvariant() == "/u";
        if (args.Length != (uninstall ? 2 : 1))
        {
            Console.Error.WriteLine("usage: installutil.exe [/u] <assembly>");
            return 2;
        }
        string path = Path.GetFullPath(args[args.Length - 1]);
        try
        {
            foreach (Type type in Assembly.LoadFrom(path).GetExportedTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (!typeof(Installer).IsAssignableFrom(type) || type.IsAbstract || run == null || !run.RunInstaller)
                    continue;
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext();
                installer.Context.Parameters["assemblypath"] = path;
                Hashtable state = new Hashtable();
                Console.WriteLine((uninstall ? "Uninstalling " : "Installing ") + type.FullName);
                if (uninstall)
                    installer.Uninstall(state);
                else
                {
                    installer.Install(state);
                    installer.Commit(state);
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        return 0;
    }
}
