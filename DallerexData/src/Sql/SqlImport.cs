using Dallerex.Data.Server.Core;
using Dallerex.Data.SqlCe.Core;

namespace Dallerex.Data.Sql
{
    /// <summary>
    /// Copies a SQL Compact database into a SQL Server database.
    /// </summary>
    public class SqlImport : DbTransfer
    {
        private SqlDatabase m_target;

        public SqlImport(SqlDatabase target)
        {
            m_target = target;
        }

        public event DataTransferEventHandler ImportProgress
        {
            add { m_progress += value; }
            remove { m_progress -= value; }
        }

        public event RowTransferEventHandler RowImported
        {
            add { m_rowProgress += value; }
            remove { m_rowProgress -= value; }
        }

        /// <summary>
        /// Copies the selected tables of source into the open SQL Server database.
        /// </summary>
        public void ImportDatabase(SqlCeDatabase source)
        {
            Transfer(source, new SqlServerPort(m_target));
        }
    }
}

namespace Dallerex.Data.Server.Core
{
    using Dallerex.Data.Editing;
    using Dallerex.Data.Sql;

    /// <summary>
    /// SQL Server as a target: SQL Compact's types, but long values declared with (max) from SQL
    /// Server 2005 on.
    /// </summary>
    internal class SqlServerPort : SqlPort
    {
        private SqlServerVersion m_version;

        internal SqlServerPort(SqlDatabase target)
            : base(target)
        {
            m_version = target.Version;
        }

        protected override string TypeOf(DbColumn column, int nSeed, int nIncrement)
        {
            string strType = base.TypeOf(column, nSeed, nIncrement);
            if (m_version == SqlServerVersion.SqlServer2000)
                return strType;
            if (column.Type.SqlTypeName == "ntext")
                return "nvarchar(max)";
            if (column.Type.SqlTypeName == "image")
                return "varbinary(max)";
            return strType;
        }
    }
}
