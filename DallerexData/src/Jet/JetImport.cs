/*
 * Copies a SQL Compact database into an Access file by running the inherited DbTransfer with a
 * JetPort as target. JetPort turns each SQL Compact column type into an Access type, writes
 * identities as COUNTER columns, and rewrites defaults through SqlText.JetDefault. The public
 * events only attach handlers to the base class's progress delegates.
 */
using System.Collections.Generic;
using Dallerex.Data.Editing;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Text;

namespace Dallerex.Data.Jet
{
    /// <summary>
    /// Copies a SQL Compact database into an Access database.
    /// </summary>
    public class JetImport : DbTransfer
    {
        private JetDatabase m_target;

        public JetImport(JetDatabase target)
        {
            m_target = target;
        }

        /// <summary>
        /// Stores handlers in the inherited m_progress delegate, which the transfer raises.
        /// </summary>
        public event DataTransferEventHandler ImportProgress
        {
            add { m_progress += value; }
            remove { m_progress -= value; }
        }

        /// <summary>
        /// Stores handlers in the inherited m_rowProgress delegate.
        /// </summary>
        public event RowTransferEventHandler RowImported
        {
            add { m_rowProgress += value; }
            remove { m_rowProgress -= value; }
        }

        /// <summary>
        /// Copies the selected tables of source into the open Access database.
        /// </summary>
        public void ImportDatabase(SqlCeDatabase source)
        {
            // The bool that Transfer returns is not passed on to the caller.
            Transfer(source, new JetPort(m_target));
        }
    }

    /// <summary>
    /// Access as a target: Access's types, COUNTER for an identity (whose values Access takes
    /// as given) and its default functions.
    /// </summary>
    internal class JetPort : SqlPort
    {
        internal JetPort(JetDatabase target)
            : base(target)
        {
        }

        protected override string TypeOf(DbColumn column, int nSeed, int nIncrement)
        {
            // Example: seed 1000, increment 1 gives COUNTER(1000,1).
            if (column.IsIdentity)
                return "COUNTER(" + nSeed + "," + nIncrement + ")";

            switch (column.Type.SqlTypeName)
            {
                // bigint becomes DECIMAL(19,0), since 19 digits hold any 64-bit value.
                case "bigint": return "DECIMAL(19,0)";
                case "binary":
                // Example: varbinary(255) gives BINARY(255), while varbinary(256) gives
                // LONGBINARY.
                case "varbinary": return column.Size <= 255 ? "BINARY(" + column.Size + ")" : "LONGBINARY";
                case "bit": return "BIT";
                case "datetime": return "DATETIME";
                case "float": return "DOUBLE";
                case "image": return "LONGBINARY";
                case "int": return "LONG";
                case "money": return "CURRENCY";
                case "nchar":
                // Example: nvarchar(255) gives TEXT(255), while nvarchar(256) gives MEMO.
                case "nvarchar": return column.Size <= 255 ? "TEXT(" + column.Size + ")" : "MEMO";
                case "numeric": return "DECIMAL(" + Precision(column) + "," + Scale(column) + ")";
                case "real": return "SINGLE";
                case "rowversion": return "BINARY(8)";
                case "smallint": return "SHORT";
                case "tinyint": return "BYTE";
                case "uniqueidentifier": return "GUID";
                // Any type name not listed above becomes MEMO.
                default: return "MEMO";
            }
        }

        protected override string MapDefault(string strDefault)
        {
            return SqlText.JetDefault(strDefault);
        }

        /// <summary>
        /// Always false, so the port does not switch identity insert on for the identity values it
        /// copies.
        /// </summary>
        protected override bool UsesIdentityInsert
        {
            get { return false; }
        }
    }
}
