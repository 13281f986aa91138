using System.Drawing.Printing;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

using DataPortConsole.Diagram;

namespace DataPortConsole.Database.Properties
{
    public delegate void DiagramPropertiesChangedHandler(DiagramProperties diagProps);
    public delegate void DiagramPropertiesDeletingHandler(DiagramProperties diagProps);

    /// <summary>
    /// Saved in the config set as the boolean diagLandscape.
    /// </summary>
    public enum PrintOrientation
    {
        Portrait,
        Landscape
    };
}
