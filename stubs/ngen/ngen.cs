// Stand-in for the .NET Framework's ngen.exe, which Mono does not ship: NGenInstaller runs it from
// RuntimeEnvironment.GetRuntimeDirectory(). It compiles nothing; it appends the command it was
// given (e.g. install "path") as one line to ngen.log beside itself, or to $NGEN_LOG when set.
using System;
using System.IO;

static class Ngen
{
    static int Main(string[] args)
    {
        string log = Environment.GetEnvironmentVariable("NGEN_LOG");
        if (string.IsNullOrEmpty(log))
            log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ngen.log");
        File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
        return 0;
    }
}
