using System;

using Dallerex.Remote;

namespace DataPortConsole
{
    public delegate void MainStatusStripEventHandler(object sender, MainStatusStripEventArgs e);
    public delegate void PipeAbortInvoke(PipeAbortEventArgs e);
    public delegate void PipeTimeoutInvoke(PipeTimeoutEventArgs e);
    public delegate void SetStatusLabelDelegate(string strText);
    public delegate void SetStatusProgressDelegate(int nBar, int nPercent);
    public delegate void TableEditedInvoke(TableEditEventArgs e);

    public enum ConsoleMessageType
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// ExportData is 0 and ImportSchema equals ExportSchema | ImportData, so these values cannot be
    /// tested as independent flags.
    /// </summary>
    [Flags]
    public enum DatabaseTransfer
    {
        ExportData = 0,
        ExportSchema = 1,
        ImportData = 2,
        ImportSchema = 3
    }

    public enum DbTransferType
    {
        ExportDatabase,
        ImportDatabase,
        SyncImportDatabase
    }

    public struct FileCopyInfo
    {
        public string strFileName;
        /// <summary>
        /// Size in bytes of the file being copied.
        /// </summary>
        public ulong nFileSize;
    }

    public enum FileCopyMode
    {
        None,
        Upload,
        Download
    }

    /// <summary>
    /// New is Create and FromDB is Open under the names the SQL Compact dialog and the device
    /// connection use.
    /// </summary>
    public enum FileSelectMode
    {
        Create,
        Open,
        New = Create,
        FromDB = Open
    }

    /// <summary>
    /// Alter is Auto under the name the table designer tests for.
    /// </summary>
    public enum TableDesignMode
    {
        Auto,
        Transform,
        Alter = Auto
    }

    public enum TableEditType
    {
        Create,
        Alter,
        Drop
    }
}
