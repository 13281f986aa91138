using System;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Diagram
{
    public delegate void TableControlDroppedEventHandler(object sender, EventArgs e);
    public delegate void TableControlScrollEventHandler(object sender, TableControlScrollEventArgs e);

    /// <summary>
    /// How much type information a diagram column shows.
    /// </summary>
    public enum ColumnDisplay
    {
        NoType,
        TypeName,
        FullTypeName
    }

    /// <summary>
    /// Part of a table control under a point: edges and corners for resizing, caption or column
    /// area.
    /// </summary>
    public enum TableHitTest
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Caption,
        Columns
    }
}
