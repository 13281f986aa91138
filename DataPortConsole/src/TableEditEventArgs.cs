using System;

using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    /// <summary>
    /// A table created or altered in a database, for the explorer to add or reload its node.
    /// </summary>
    public class TableEditEventArgs : EventArgs
    {
        private SqlCeDatabase m_database;
        private string m_strTableName;
        private TableEditType m_editType;

        public TableEditEventArgs(SqlCeDatabase database, string strTableName, TableEditType editType)
        {
            m_database = database;
            m_strTableName = strTableName;
            m_editType = editType;
        }

        public SqlCeDatabase Database
        {
            get { return m_database; }
        }

        public string TableName
        {
            get { return m_strTableName; }
        }

        public TableEditType EditType
        {
            get { return m_editType; }
        }
    }
}
