/*
 * Holds a fixed catalogue of SQL Compact data types, built once by the static constructor into a
 * case-insensitive name table. Each entry links the SQL name with its argument count, the matching
 * SqlDbType, OleDbType and .NET type, a byte size and a long-value flag. FromName maps the names
 * the engine reports to entries. IsValidSqlTypeName checks typed declarations such as
 * "nvarchar(100)" against the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Dallerex.Data.SqlCe.Core
{
    /// <summary>
    /// A SQL Compact data type: its SQL name, number of arguments, ADO.NET, OLE DB and .NET types.
    /// </summary>
    public class SqlCeColumnType
    {
        /// <summary>
        /// Shared by all instances and written only while the static constructor runs. The ordinal
        /// case-insensitive comparer lets "NVARCHAR" find the nvarchar entry.
        /// </summary>
        private static readonly Dictionary<string, SqlCeColumnType> s_types = new Dictionary<string, SqlCeColumnType>(StringComparer.OrdinalIgnoreCase);

        private string m_strName;
        private int m_nNumArgs;
        private SqlDbType m_sqlDbType;
        private OleDbType m_oleDbType;
        private Type m_netType;
        private int m_nFixedSize;
        private bool m_bIsLong;

        static SqlCeColumnType()
        {
            // The sixth argument is the size used when no size argument is given. It is zero for
            // the sized types binary, nchar, nvarchar and varbinary, and a large value for the
            // long types image and ntext.
            Add("bigint", 0, SqlDbType.BigInt, OleDbType.BigInt, typeof(long), 8, false);
            Add("binary", 1, SqlDbType.Binary, OleDbType.Binary, typeof(byte[]), 0, false);
            Add("bit", 0, SqlDbType.Bit, OleDbType.Boolean, typeof(bool), 1, false);
            Add("datetime", 0, SqlDbType.DateTime, OleDbType.DBTimeStamp, typeof(DateTime), 8, false);
            Add("float", 0, SqlDbType.Float, OleDbType.Double, typeof(double), 8, false);
            Add("image", 0, SqlDbType.Image, OleDbType.Binary, typeof(byte[]), 1073741823, true);
            Add("int", 0, SqlDbType.Int, OleDbType.Integer, typeof(int), 4, false);
            Add("money", 0, SqlDbType.Money, OleDbType.Currency, typeof(decimal), 8, false);
            Add("nchar", 1, SqlDbType.NChar, OleDbType.WChar, typeof(string), 0, false);
            Add("ntext", 0, SqlDbType.NText, OleDbType.WChar, typeof(string), 536870911, true);
            Add("numeric", 2, SqlDbType.Decimal, OleDbType.Numeric, typeof(decimal), 19, false);
            Add("nvarchar", 1, SqlDbType.NVarChar, OleDbType.WChar, typeof(string), 0, false);
            Add("real", 0, SqlDbType.Real, OleDbType.Single, typeof(float), 4, false);
            Add("rowversion", 0, SqlDbType.Timestamp, OleDbType.Binary, typeof(byte[]), 8, false);
            Add("smallint", 0, SqlDbType.SmallInt, OleDbType.SmallInt, typeof(short), 2, false);
            Add("tinyint", 0, SqlDbType.TinyInt, OleDbType.TinyInt, typeof(byte), 1, false);
            Add("uniqueidentifier", 0, SqlDbType.UniqueIdentifier, OleDbType.Guid, typeof(Guid), 16, false);
            Add("varbinary", 1, SqlDbType.VarBinary, OleDbType.Binary, typeof(byte[]), 0, false);
        }

        private static void Add(string strName, int nNumArgs, SqlDbType sqlDbType, OleDbType oleDbType, Type netType, int nFixedSize, bool bIsLong)
        {
            SqlCeColumnType type = new SqlCeColumnType();
            type.m_strName = strName;
            type.m_nNumArgs = nNumArgs;
            type.m_sqlDbType = sqlDbType;
            type.m_oleDbType = oleDbType;
            type.m_netType = netType;
            type.m_nFixedSize = nFixedSize;
            type.m_bIsLong = bIsLong;
            // Dictionary.Add throws on a repeated name, which would make the type's static
            // initialization fail, so each name may appear only once.
            s_types.Add(strName, type);
        }

        /// <summary>
        /// The type of a name as the engine reports it; an unknown name falls back to nvarchar.
        /// </summary>
        internal static SqlCeColumnType FromName(string strName)
        {
            SqlCeColumnType type;
            // Surrounding spaces are trimmed before the lookup. A null or unknown name yields
            // nvarchar, so callers get NumArgs 1 and FixedSize 0 instead of an error.
            if (strName != null && s_types.TryGetValue(strName.Trim(), out type))
                return type;
            return s_types["nvarchar"];
        }

        /// <summary>
        /// True for a known type name with no arguments or a valid argument list, such as "int",
        /// "nvarchar(100)" or "numeric(18,2)".
        /// </summary>
        public static bool IsValidSqlTypeName(string strType)
        {
            if (strType == null)
                return false;

            string strName = strType.Trim();
            string strArgs = null;
            int iOpen = strName.IndexOf('(');
            if (iOpen != -1)
            {
                // An opening parenthesis needs the closing one as the last character, so
                // "nvarchar(10" and "nvarchar(10) x" both fail.
                if (!strName.EndsWith(")"))
                    return false;
                // Tracing "numeric(18,2)": iOpen is 7 and the length is 13 - 7 - 2 = 4, so strArgs
                // is "18,2" and strName is "numeric".
                strArgs = strName.Substring(iOpen + 1, strName.Length - iOpen - 2);
                strName = strName.Substring(0, iOpen).Trim();
            }

            SqlCeColumnType type;
            if (!s_types.TryGetValue(strName, out type))
                return false;
            if (strArgs == null)
                return true;

            string[] args = strArgs.Split(',');
            // A type without arguments rejects any list, as in "int(4)". Fewer arguments than
            // NumArgs still pass, so "numeric(18)" is valid.
            if (type.m_nNumArgs == 0 || args.Length > type.m_nNumArgs)
                return false;
            foreach (string arg in args)
            {
                int n;
                // Each argument must parse as a positive integer. So "nvarchar()" (whose split
                // gives one empty argument), "nvarchar(max)" and a zero as in "numeric(18,0)" all
                // return false.
                if (!int.TryParse(arg.Trim(), out n) || n <= 0)
                    return false;
            }
            return true;
        }

        public string SqlTypeName
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Number of arguments the type takes: 1 for a size, 2 for precision and scale.
        /// </summary>
        public int NumArgs
        {
            get { return m_nNumArgs; }
        }

        public SqlDbType SqlDbType
        {
            get { return m_sqlDbType; }
        }

        public OleDbType OleDbType
        {
            get { return m_oleDbType; }
        }

        internal Type NetType
        {
            get { return m_netType; }
        }

        /// <summary>
        /// Size in bytes of a type without a size argument.
        /// </summary>
        internal int FixedSize
        {
            // SqlCeColumn passes this value as the fallback for a table column's size.
            get { return m_nFixedSize; }
        }

        /// <summary>
        /// True only for image and ntext among the registered types.
        /// </summary>
        internal bool IsLong
        {
            get { return m_bIsLong; }
        }
    }
}
