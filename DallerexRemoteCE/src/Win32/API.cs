namespace Dallerex.API
{
    /// <summary>
    /// FileCopyDialog reaches the kernel32 calls through Dallerex.API, CeFileSystem through
    /// Dallerex.Win32: one set of declarations serves both.
    /// </summary>
    public class Kernel32 : Dallerex.Win32.Kernel32
    {
    }
}
