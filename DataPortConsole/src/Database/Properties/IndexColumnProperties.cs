/*
 * Read-only wrapper that exposes an index column's name and sort order with Category, DisplayName
 * and Description attributes for property-grid display; SortOrder is the column's Collation as
 * text.
 */
using System;
using System.ComponentModel;

using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Properties
{
    class IndexColumnProperties
    {
        SqlCeIndexColumn m_column;

        public IndexColumnProperties(SqlCeIndexColumn column)
        {
            m_column = column;
        }

        [Category("Index Column"), Description("Column name.")]
        public string Name
        {
            get { return m_column.Name; }
        }

        [DisplayName("Sort order"), Description("Sorting order."), Category("Index Column")]
        public string SortOrder
        {
            get { return m_column.Collation.ToString(); }
        }
    }
}
