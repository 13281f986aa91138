/*
 * Dialog contract: three flags tell which of new, export and import are offered, and create and
 * open report success.
 */
using System.Windows.Forms;

using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Transfer
{
    public interface ITransferDialog
    {
        bool AllowNew { get; }
        bool AllowExport { get; }
        bool AllowImport { get; }
        bool CreateDatabase();
        bool OpenDatabase();
    }
}
