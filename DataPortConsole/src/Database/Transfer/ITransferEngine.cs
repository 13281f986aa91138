/*
 * Common contract for transfer engines. The caller sets SchemaOnly, StopOnError, AppendMode and
 * CountSourceRows, subscribes to the progress events, runs TransferData, then reads Errors and
 * calls Close. GetSourceCommandData returns a query's rows from the source as a DataTable.
 */
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Data;

using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data;

namespace DataPortConsole.Database.Transfer
{
    public interface ITransferEngine
    {
        event DataTransferEventHandler TransferProgress;
        event RowTransferEventHandler RowProgress;
        void TransferData();
        void Close();
        DbDatabase DbDatabase { get;}
        DbTransfer DbTransfer { get; }
        string Name { get; }
        bool SchemaOnly { get; set; }
        bool StopOnError { get; set; }
        bool AppendMode { get; set; }
        bool CountSourceRows { get; set; }
        ReadOnlyCollection<Dallerex.Data.TransferError> Errors { get; }
        DataTable GetSourceCommandData(string strCommand);
    }
}
