/*
 * Export engines add target selection, either opening an existing target or creating one; the Can
 * flags say which is offered.
 */
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Transfer
{
    public interface IExportEngine : ITransferEngine
    {
        bool CanCreateTarget { get; }
        bool CanOpenTarget { get; }
        bool OpenTarget(Form parentForm);
        bool CreateTarget(Form parentForm);
    }
}
