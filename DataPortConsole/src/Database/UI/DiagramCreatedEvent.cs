/*
 * Signature for handlers that receive DiagramCreatedEventArgs along with the sender.
 */
using DataPortConsole.Diagram;
using Dallerex.Data;

namespace DataPortConsole.Database.UI
{
    public delegate void DiagramCreatedEventHandler(object sender, DiagramCreatedEventArgs e);
}
