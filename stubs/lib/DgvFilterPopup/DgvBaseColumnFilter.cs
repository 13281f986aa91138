// Stand-in for DgvFilterPopup's column filter base: the control a DgvFilterManager shows for one
// column; it turns what the user entered into a DataView RowFilter expression.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    public abstract class DgvBaseColumnFilter : UserControl
    {
        internal DgvFilterManager Manager { get; set; }

        internal int ColumnIndex { get; set; }

        internal bool Active { get; set; }

        /// <summary>
        /// The condition on strColumn (a bracketed column name), or null when nothing was entered.
        /// </summary>
        internal abstract string Expression(string strColumn);

        /// <summary>
        /// A value written as a literal of the RowFilter expression language.
        /// </summary>
        protected static string Literal(object value)
        {
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "#" + ((DateTime)value).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
            if (value is Guid)
                return "CONVERT('" + value + "', 'System.Guid')";
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
