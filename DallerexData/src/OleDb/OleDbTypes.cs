namespace Dallerex.Data.OleDb.Core
{
    /// <summary>
    /// The SQL Compact types of the OLE DB types (DBTYPE_* codes) that providers report.
    /// </summary>
    internal static class OleDbTypes
    {
        /// <summary>
        /// DBCOLUMNFLAGS_ISLONG: a long text or binary value (memo, ntext, image).
        /// </summary>
        internal const int IsLongFlag = 0x80;

        /// <summary>
        /// The SQL Compact type name of an OLE DB type, or null when SQL Compact has none;
        /// precision and scale are set for the types that fix them.
        /// </summary>
        internal static string ToSqlCe(int nDataType, bool bLong, int nLength, ref int nPrecision, ref int nScale)
        {
            switch (nDataType)
            {
                case 2:     // DBTYPE_I2
                case 16:    // DBTYPE_I1
                    return "smallint";
                case 3:     // DBTYPE_I4
                case 18:    // DBTYPE_UI2
                    return "int";
                case 4:     // DBTYPE_R4
                    return "real";
                case 5:     // DBTYPE_R8
                    return "float";
                case 6:     // DBTYPE_CY
                    return "money";
                case 7:     // DBTYPE_DATE
                case 133:   // DBTYPE_DBDATE
                case 134:   // DBTYPE_DBTIME
                case 135:   // DBTYPE_DBTIMESTAMP
                    return "datetime";
                case 11:    // DBTYPE_BOOL
                    return "bit";
                case 17:    // DBTYPE_UI1
                    return "tinyint";
                case 19:    // DBTYPE_UI4
                case 20:    // DBTYPE_I8
                    return "bigint";
                case 21:    // DBTYPE_UI8
                    nPrecision = 20;
                    nScale = 0;
                    return "numeric";
                case 14:    // DBTYPE_DECIMAL
                case 131:   // DBTYPE_NUMERIC
                    return "numeric";
                case 72:    // DBTYPE_GUID
                    return "uniqueidentifier";
                case 128:   // DBTYPE_BYTES
                    return bLong || nLength <= 0 || nLength > 8000 ? "image" : "varbinary";
                case 129:   // DBTYPE_STR
                case 130:   // DBTYPE_WSTR
                    return bLong || nLength <= 0 || nLength > 4000 ? "ntext" : "nvarchar";
                default:
                    return null;
            }
        }
    }
}
