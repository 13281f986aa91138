/*
 * Import engines add OpenSource, which picks the source and reports success.
 */
using System.Windows.Forms;

using Dallerex.Data.SqlCe.Core;
using Dallerex.Data;

namespace DataPortConsole.Database.Transfer
{
    public interface IImportEngine : ITransferEngine
    {
        bool OpenSource(Form parentForm);
    }
}
