/*
 * Signature for handlers that receive DatabaseCreatedEventArgs along with the sender.
 */
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.UI
{
    public delegate void DatabaseCreatedEventHandler(object sender, DatabaseCreatedEventArgs e);
}
