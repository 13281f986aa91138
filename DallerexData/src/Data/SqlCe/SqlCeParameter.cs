using System;
using System.Collections.Generic;
using System.Data;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.SqlCe
{
    /// <summary>
    /// A parameter of a statement: "?" binds by position, "@name" by name. A null value is sent
    /// as NULL.
    /// </summary>
    public class SqlCeParameter
    {
        private string m_strName = "?";
        private SqlCeColumnType m_type;
        private int m_nSize;
        private object m_value;
        private string m_strSourceColumn = "";
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;

        /// <summary>
        /// A positional parameter with its value.
        /// </summary>
        internal SqlCeParameter(object value)
        {
            m_type = SqlCeColumnType.FromName(null);
            m_value = value;
        }

        internal SqlCeParameter(string strName, SqlCeColumnType type, int nSize)
        {
            m_strName = strName;
            m_type = type;
            m_nSize = nSize;
        }

        /// <summary>
        /// A positional parameter whose value comes from a column of a data row.
        /// </summary>
        internal SqlCeParameter(SqlCeColumn column, DataRowVersion sourceVersion)
        {
            m_type = column.Type;
            m_nSize = column.Size;
            m_strSourceColumn = column.Name;
            m_sourceVersion = sourceVersion;
        }

        public string ParameterName
        {
            get { return m_strName; }
        }

        public SqlCeColumnType SqlCeColumnType
        {
            get { return m_type; }
        }

        public SqlDbType SqlDbType
        {
            get { return m_type.SqlDbType; }
        }

        public int Size
        {
            get { return m_nSize; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// The data row column the value is taken from.
        /// </summary>
        public string SourceColumn
        {
            get { return m_strSourceColumn; }
        }

        public DataRowVersion SourceVersion
        {
            get { return m_sourceVersion; }
        }
    }

    public class SqlCeParameterCollection : List<SqlCeParameter>
    {
        /// <summary>
        /// The parameters as the pipe sends them: { name, value } pairs.
        /// </summary>
        internal object[] ToWire()
        {
            object[] wire = new object[Count];
            for (int i = 0; i < Count; i++)
            {
                wire[i] = new object[] { this[i].ParameterName, this[i].Value ?? DBNull.Value };
            }
            return wire;
        }
    }
}
