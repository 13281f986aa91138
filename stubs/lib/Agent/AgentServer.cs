// Stand-in for the maker's desktop/device agent, the server end of Dallerex.Remote.Pipe
// (not available here). It answers the pipe's requests (the payload codec is the pipe's own,
// DallerexRemoteCE/src/Remote/PipeCodec.cs, compiled into this library too)
// with the SQL Compact engine stand-in (StandIn.SqlCe) and a root folder for the files:
// no root = the local file system as the paths are given; otherwise a client path such as
// "\My Documents\a.sdf" lies under the root, which plays the device's file system.
using System;
using System.Collections.Generic;
using System.IO;
using Dallerex.Remote;
using StandIn.SqlCe;

namespace StandIn.Agent
{
    public class AgentServer : IDisposable
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        private sealed class Cursor
        {
            public int Db;
            public List<object[]> All;
            public List<object[]> Rows;
            public int Pos;
            public List<int> Key = new List<int>();
            public List<bool> Desc = new List<bool>();
        }

        private sealed class Win32Error : Exception
        {
            public int Code;

            public Win32Error(int nCode, string message)
                : base(message)
            {
                Code = nCode;
            }
        }

        private string m_strRoot;
        private string m_strDeviceName;
        private object m_lock = new object();
        private int m_nHandle;
        private Dictionary<int, CeDatabase> m_dbs = new Dictionary<int, CeDatabase>();
        private Dictionary<int, Cursor> m_cursors = new Dictionary<int, Cursor>();
        private Dictionary<int, KeyValuePair<int, int>> m_txs = new Dictionary<int, KeyValuePair<int, int>>();
        private Dictionary<int, FileStream> m_files = new Dictionary<int, FileStream>();
        private int m_nCompressionLevel;
        private int m_nCompressionThreshold;

        public AgentServer(string rootFolder)
            : this(rootFolder, "")
        {
        }

        /// <summary>deviceName is what Hello reports (empty for the desktop).</summary>
        public AgentServer(string rootFolder, string deviceName)
        {
            m_strRoot = string.IsNullOrEmpty(rootFolder) ? null : Path.GetFullPath(rootFolder);
            m_strDeviceName = deviceName ?? "";
        }

        /// <summary>Answers one encoded request with one encoded reply; requests are serialised.</summary>
        public byte[] Handle(byte[] request)
        {
            object[] reply;
            lock (m_lock)
            {
                try
                {
                    object[] values = (object[])PipeCodec.Decode(request);
                    object[] args = new object[values.Length - 1];
                    Array.Copy(values, 1, args, 0, args.Length);
                    object[] results = Dispatch((string)values[0], args);
                    reply = new object[results.Length + 1];
                    reply[0] = 0;
                    results.CopyTo(reply, 1);
                }
                catch (CeException e)
                {
                    reply = Failure(e.HResult, e.NativeError, e.Message);
                }
                catch (Win32Error e)
                {
                    reply = Failure(unchecked((int)0x80070000) | e.Code, e.Code, e.Message);
                }
                catch (Exception e)
                {
                    int nCode = Win32Code(e);
                    reply = nCode != 0 ? Failure(unchecked((int)0x80070000) | nCode, nCode, e.Message) : Failure(E_FAIL, 0, e.Message);
                }
            }
            byte[] encoded = PipeCodec.Encode(reply);
            return m_nCompressionLevel != 0 && encoded.Length >= m_nCompressionThreshold ? PipeCodec.Compress(encoded, m_nCompressionLevel) : encoded;
        }

        /// <summary>Closes what the client left open, as when its connection ends.</summary>
        public void Dispose()
        {
            lock (m_lock)
            {
                foreach (CeDatabase db in m_dbs.Values)
                {
                    db.Dispose();
                }
                foreach (FileStream stream in m_files.Values)
                {
                    stream.Dispose();
                }
                m_dbs.Clear();
                m_files.Clear();
                m_cursors.Clear();
                m_txs.Clear();
            }
        }

        private static object[] Failure(int hresult, int nNative, string message)
        {
            object[] error = { hresult, nNative, message, "SQL Server Compact agent", new object[] { "", "", "" }, new object[] { 0, 0, 0 } };
            return new object[] { 1, new object[] { error } };
        }

        private static int Win32Code(Exception e)
        {
            if (e is FileNotFoundException)
            {
                return 2;
            }
            if (e is DirectoryNotFoundException)
            {
                return 3;
            }
            if (e is UnauthorizedAccessException)
            {
                return 5;
            }
            if (e is IOException && (e.HResult & 0xFFFF0000) == 0x80070000)
            {
                return e.HResult & 0xFFFF;
            }
            return 0;
        }

        private object[] Dispatch(string strCommand, object[] a)
        {
            switch (strCommand)
            {
                case "Hello":
                    return new object[] { typeof(AgentServer).Assembly.GetName().Version.ToString(), m_strDeviceName, true, true, true, true };
                case "GetDeviceGuid":
                    return new object[] { File.Exists(GuidFile) ? (object)new Guid(File.ReadAllText(GuidFile).Trim()) : null };
                case "SetDeviceGuid":
                    Directory.CreateDirectory(Path.GetDirectoryName(GuidFile));
                    File.WriteAllText(GuidFile, ((Guid)a[0]).ToString());
                    return None;
                case "FindFiles":
                    return new object[] { FindFiles((string)a[0]) };
                case "FileInfo":
                    return new object[] { Entry(Info(MapPath((string)a[0]))) };
                case "FileOpen":
                    return new object[] { FileOpen(MapPath((string)a[0]), (int)a[1], (int)a[2], (int)a[3]) };
                case "FileRead":
                    return new object[] { FileRead(Stream((int)a[0]), (int)a[1]) };
                case "FileWrite":
                    Stream((int)a[0]).Write((byte[])a[1], 0, ((byte[])a[1]).Length);
                    return new object[] { ((byte[])a[1]).Length };
                case "FileClose":
                    Stream((int)a[0]).Dispose();
                    m_files.Remove((int)a[0]);
                    return None;
                case "FileDelete":
                    FileDelete(MapPath((string)a[0]));
                    return None;
                case "FileMove":
                    FileMove(MapPath((string)a[0]), MapPath((string)a[1]));
                    return None;
                case "FileCopy":
                    FileCopy(MapPath((string)a[0]), MapPath((string)a[1]), (bool)a[2]);
                    return None;
                case "DirCreate":
                    DirCreate(MapPath((string)a[0]));
                    return None;
                case "DirRemove":
                    DirRemove(MapPath((string)a[0]));
                    return None;
                case "DbCreate":
                    CeDatabase.Create(MapPath((string)a[0]), (int)a[1], (string)a[2], (int)a[3], (int)a[4], (bool)a[5]);
                    return None;
                case "DbOpen":
                    CeDatabase db = CeDatabase.Open(MapPath((string)a[0]), (string)a[1]);
                    db.StrictIdentity = true;
                    m_dbs[++m_nHandle] = db;
                    return new object[] { m_nHandle, db.Version };
                case "DbClose":
                    DbClose((int)a[0]);
                    return None;
                case "Execute":
                    return new object[] { Db((int)a[0]).Execute((string)a[2], Parameters(a[3])) };
                case "Query":
                    return OpenCursor((int)a[0], Db((int)a[0]).Query((string)a[2], Parameters(a[3])), new Cursor());
                case "Prepare":
                    List<CeColumn> markers = Db((int)a[0]).Prepare((string)a[1]);
                    return new object[] { markers.ConvertAll(m => (object)new object[] { m.Name, m.TypeName, m.Size }).ToArray() };
                case "SetCompression":
                    m_nCompressionLevel = (int)a[0];
                    m_nCompressionThreshold = (int)a[1];
                    return None;
                case "OpenTable":
                    Cursor table = new Cursor();
                    return OpenCursor((int)a[0], Db((int)a[0]).OpenTable((string)a[2], (string)a[3], table.Key, table.Desc), table);
                case "SetRange":
                    SetRange(Cur((int)a[0]), (int)a[1], a[2] as object[], a[3] as object[]);
                    return None;
                case "Fetch":
                    return new object[] { Fetch(Cur((int)a[0]), (int)a[1]) };
                case "Rewind":
                    Cur((int)a[0]).Pos = 0;
                    return None;
                case "RowCount":
                    return new object[] { Cur((int)a[0]).Rows.Count };
                case "CloseCursor":
                    m_cursors.Remove((int)a[0]);
                    return None;
                case "BeginTx":
                    int nSavepoint = Db((int)a[0]).BeginTransaction();
                    m_txs[++m_nHandle] = new KeyValuePair<int, int>((int)a[0], nSavepoint);
                    return new object[] { m_nHandle };
                case "Commit":
                case "Rollback":
                    KeyValuePair<int, int> tx = Tx((int)a[0]);
                    m_txs.Remove((int)a[0]);
                    if (strCommand == "Commit")
                    {
                        Db(tx.Key).Commit(tx.Value);
                    }
                    else
                    {
                        Db(tx.Key).Rollback(tx.Value);
                    }
                    return None;
                case "Compact":
                case "Repair":
                    Dictionary<string, string> src = ConnectionString((string)a[0]);
                    Dictionary<string, string> dest = ConnectionString((string)a[1]);
                    string strDest = dest.ContainsKey("data source") ? MapPath(dest["data source"]) : null;
                    if (strCommand == "Compact")
                    {
                        CeDatabase.Compact(MapPath(src["data source"]), Password(src), strDest, Password(dest));
                    }
                    else
                    {
                        CeDatabase.Repair(MapPath(src["data source"]), Password(src), strDest, Password(dest), (int)a[3]);
                    }
                    return None;
                default:
                    throw new CeException(E_FAIL, 0, "The agent does not know the command " + strCommand + ".");
            }
        }

        private static readonly object[] None = new object[0];

        private CeDatabase Db(int nDb)
        {
            CeDatabase db;
            if (!m_dbs.TryGetValue(nDb, out db))
            {
                throw new CeException(E_FAIL, 0, "The database handle is not open.");
            }
            return db;
        }

        private Cursor Cur(int nCursor)
        {
            Cursor cursor;
            if (!m_cursors.TryGetValue(nCursor, out cursor))
            {
                throw new CeException(E_FAIL, 0, "The cursor is not open.");
            }
            return cursor;
        }

        private KeyValuePair<int, int> Tx(int nTx)
        {
            KeyValuePair<int, int> tx;
            if (!m_txs.TryGetValue(nTx, out tx))
            {
                throw new CeException(E_FAIL, 0, "The transaction is not active.");
            }
            return tx;
        }

        private FileStream Stream(int nFile)
        {
            FileStream stream;
            if (!m_files.TryGetValue(nFile, out stream))
            {
                throw new Win32Error(6, "The handle is invalid.");
            }
            return stream;
        }

        private void DbClose(int nDb)
        {
            Db(nDb).Dispose();
            m_dbs.Remove(nDb);
            foreach (int nCursor in new List<int>(m_cursors.Keys))
            {
                if (m_cursors[nCursor].Db == nDb)
                {
                    m_cursors.Remove(nCursor);
                }
            }
            foreach (int nTx in new List<int>(m_txs.Keys))
            {
                if (m_txs[nTx].Key == nDb)
                {
                    m_txs.Remove(nTx);
                }
            }
        }

        private static List<KeyValuePair<string, object>> Parameters(object value)
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
            foreach (object item in (object[])value ?? new object[0])
            {
                object[] pair = (object[])item;
                list.Add(new KeyValuePair<string, object>((string)pair[0], pair[1]));
            }
            return list;
        }

        private object[] OpenCursor(int nDb, CeResult result, Cursor cursor)
        {
            cursor.Db = nDb;
            cursor.All = cursor.Rows = result.Rows;
            m_cursors[++m_nHandle] = cursor;
            object[] columns = new object[result.Columns.Count];
            for (int i = 0; i < columns.Length; i++)
            {
                CeColumn c = result.Columns[i];
                columns[i] = new object[] { c.Name, c.TypeName, c.Size, c.Precision, c.Scale, c.AllowNull, c.BaseTable, c.BaseColumn, c.IsKey, c.IsIdentity, c.IsLong };
            }
            // A statement without rows answers the count of rows it changed as a third result.
            return columns.Length == 0 ? new object[] { m_nHandle, columns, result.RowsAffected } : new object[] { m_nHandle, columns };
        }

        private static object[] Fetch(Cursor cursor, int nMax)
        {
            int nCount = Math.Max(0, Math.Min(nMax, cursor.Rows.Count - cursor.Pos));
            object[] rows = new object[nCount];
            for (int i = 0; i < nCount; i++)
            {
                rows[i] = cursor.Rows[cursor.Pos + i];
            }
            cursor.Pos += nCount;
            return rows;
        }

        /// <summary>
        /// Limits a base-table cursor to a range of its index: 1 excludes the start key, 2 the
        /// end key, 4 rows with NULL in the key, 8 takes the rows whose key begins with the start
        /// values (the last one a text prefix), 16 the rows equal to the start values.
        /// </summary>
        private static void SetRange(Cursor cursor, int nOptions, object[] start, object[] end)
        {
            if (cursor.Key.Count == 0)
            {
                throw new CeException(E_FAIL, 0, "A range needs a cursor opened on an index.");
            }
            int nKeys = Math.Max(start == null ? 0 : start.Length, end == null ? 0 : end.Length);
            cursor.Rows = cursor.All.FindAll(row =>
            {
                for (int i = 0; i < nKeys && i < cursor.Key.Count; i++)
                {
                    if ((nOptions & 4) != 0 && row[cursor.Key[i]] == DBNull.Value)
                    {
                        return false;
                    }
                }
                if ((nOptions & 16) != 0)
                {
                    return start == null || CompareKey(cursor, row, start, false) == 0;
                }
                if ((nOptions & 8) != 0)
                {
                    return start == null || CompareKey(cursor, row, start, true) == 0;
                }
                if (start != null)
                {
                    int nCmp = CompareKey(cursor, row, start, false);
                    if (nCmp < 0 || (nCmp == 0 && (nOptions & 1) != 0))
                    {
                        return false;
                    }
                }
                if (end != null)
                {
                    int nCmp = CompareKey(cursor, row, end, false);
                    if (nCmp > 0 || (nCmp == 0 && (nOptions & 2) != 0))
                    {
                        return false;
                    }
                }
                return true;
            });
            cursor.Pos = 0;
        }

        private static int CompareKey(Cursor cursor, object[] row, object[] key, bool bPrefix)
        {
            for (int i = 0; i < key.Length && i < cursor.Key.Count; i++)
            {
                object value = row[cursor.Key[i]];
                int nCmp;
                if (bPrefix && i == key.Length - 1 && value is string && key[i] is string)
                {
                    nCmp = ((string)value).StartsWith((string)key[i], StringComparison.OrdinalIgnoreCase) ? 0 : 1;
                }
                else
                {
                    nCmp = CompareValues(value, key[i]);
                }
                if (nCmp != 0)
                {
                    return cursor.Desc[i] ? -nCmp : nCmp;
                }
            }
            return 0;
        }

        private static int CompareValues(object a, object b)
        {
            bool bNullA = a == null || a == DBNull.Value;
            bool bNullB = b == null || b == DBNull.Value;
            if (bNullA || bNullB)
            {
                return bNullA == bNullB ? 0 : bNullA ? -1 : 1;
            }
            if (a is string || b is string)
            {
                return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.OrdinalIgnoreCase);
            }
            if (a is IConvertible && b is IConvertible && !(a is DateTime) && !(a is bool))
            {
                return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            }
            return ((IComparable)a).CompareTo(Convert.ChangeType(b, a.GetType()));
        }

        /// <summary>"Data Source=x;SSCE:Database Password=y;...": keys lower-case, "SSCE:" dropped.</summary>
        private static Dictionary<string, string> ConnectionString(string strValue)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string part in (strValue ?? "").Split(';'))
            {
                int nEq = part.IndexOf('=');
                if (nEq > 0)
                {
                    string strKey = part.Substring(0, nEq).Trim().ToLowerInvariant();
                    if (strKey.StartsWith("ssce:", StringComparison.Ordinal))
                    {
                        strKey = strKey.Substring(5);
                    }
                    values[strKey] = part.Substring(nEq + 1).Trim();
                }
            }
            if (!values.ContainsKey("data source") && values.ContainsKey("datasource"))
            {
                values["data source"] = values["datasource"];
            }
            return values;
        }

        private static string Password(Dictionary<string, string> values)
        {
            string strPassword;
            if (values.TryGetValue("database password", out strPassword) || values.TryGetValue("password", out strPassword) || values.TryGetValue("pwd", out strPassword))
            {
                return strPassword;
            }
            return null;
        }

        /// <summary>Where the device GUID is kept: beside the root, or the user's data folder.</summary>
        private string GuidFile
        {
            get
            {
                return m_strRoot != null ? Path.Combine(m_strRoot, ".device.guid")
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DataPortAgent", "device.guid");
            }
        }

        /// <summary>A client path as a path of this machine ('\' and '/' both separate).</summary>
        private string MapPath(string strPath)
        {
            string strLocal = strPath.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            if (m_strRoot == null)
            {
                return strLocal;
            }
            string strFull = Path.GetFullPath(Path.Combine(m_strRoot, strLocal.TrimStart(Path.DirectorySeparatorChar)));
            if (strFull != m_strRoot && !strFull.StartsWith(m_strRoot.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                throw new Win32Error(5, "Access is denied.");
            }
            return strFull;
        }

        private object[] FindFiles(string strPattern)
        {
            string strPath = MapPath(strPattern);
            string strDir = Path.GetDirectoryName(strPath);
            if (strDir == null)
            {
                strDir = strPath;
            }
            if (!Directory.Exists(strDir))
            {
                throw new Win32Error(3, "The system cannot find the path specified.");
            }
            string strMask = Path.GetFileName(strPath);
            List<object> entries = new List<object>();
            foreach (FileSystemInfo info in new DirectoryInfo(strDir).GetFileSystemInfos(strMask.Length > 0 ? strMask : "*"))
            {
                if (!(m_strRoot != null && info.FullName == GuidFile))
                {
                    entries.Add(Entry(info));
                }
            }
            return entries.ToArray();
        }

        private static FileSystemInfo Info(string strPath)
        {
            if (Directory.Exists(strPath))
            {
                return new DirectoryInfo(strPath);
            }
            if (!File.Exists(strPath))
            {
                throw new Win32Error(2, "The system cannot find the file specified.");
            }
            return new FileInfo(strPath);
        }

        private static object[] Entry(FileSystemInfo info)
        {
            FileInfo file = info as FileInfo;
            return new object[] { info.Name, (int)info.Attributes, file != null ? file.Length : 0L, info.CreationTime, info.LastAccessTime, info.LastWriteTime };
        }

        private int FileOpen(string strPath, int nAccess, int nShare, int nDisposition)
        {
            FileMode mode;
            switch (nDisposition)
            {
                case 1: mode = FileMode.CreateNew; break;
                case 2: mode = FileMode.Create; break;
                case 4: mode = FileMode.OpenOrCreate; break;
                case 5: mode = FileMode.Truncate; break;
                default: mode = FileMode.Open; break;
            }
            if (mode == FileMode.CreateNew && File.Exists(strPath))
            {
                throw new Win32Error(80, "The file exists.");
            }
            bool bRead = (nAccess & unchecked((int)0x80000000)) != 0;
            bool bWrite = (nAccess & 0x40000000) != 0;
            FileAccess access = bRead && bWrite ? FileAccess.ReadWrite : bWrite ? FileAccess.Write : FileAccess.Read;
            m_files[++m_nHandle] = new FileStream(strPath, mode, access, (FileShare)(nShare & 7));
            return m_nHandle;
        }

        private static byte[] FileRead(FileStream stream, int nCount)
        {
            byte[] buffer = new byte[Math.Max(0, nCount)];
            int nRead = stream.Read(buffer, 0, buffer.Length);
            Array.Resize(ref buffer, nRead);
            return buffer;
        }

        private static void FileDelete(string strPath)
        {
            if (!File.Exists(strPath))
            {
                throw new Win32Error(2, "The system cannot find the file specified.");
            }
            File.Delete(strPath);
        }

        private static void FileMove(string strFrom, string strTo)
        {
            if (File.Exists(strTo) || Directory.Exists(strTo))
            {
                throw new Win32Error(183, "Cannot create a file when that file already exists.");
            }
            if (Directory.Exists(strFrom))
            {
                Directory.Move(strFrom, strTo);
            }
            else
            {
                if (!File.Exists(strFrom))
                {
                    throw new Win32Error(2, "The system cannot find the file specified.");
                }
                File.Move(strFrom, strTo);
            }
        }

        private static void FileCopy(string strFrom, string strTo, bool bFailIfExists)
        {
            if (!File.Exists(strFrom))
            {
                throw new Win32Error(2, "The system cannot find the file specified.");
            }
            if (bFailIfExists && File.Exists(strTo))
            {
                throw new Win32Error(80, "The file exists.");
            }
            File.Copy(strFrom, strTo, true);
        }

        private static void DirCreate(string strPath)
        {
            if (Directory.Exists(strPath) || File.Exists(strPath))
            {
                throw new Win32Error(183, "Cannot create a file when that file already exists.");
            }
            if (!Directory.Exists(Path.GetDirectoryName(strPath)))
            {
                throw new Win32Error(3, "The system cannot find the path specified.");
            }
            Directory.CreateDirectory(strPath);
        }

        private static void DirRemove(string strPath)
        {
            if (!Directory.Exists(strPath))
            {
                throw new Win32Error(3, "The system cannot find the path specified.");
            }
            if (Directory.GetFileSystemEntries(strPath).Length > 0)
            {
                throw new Win32Error(145, "The directory is not empty.");
            }
            Directory.Delete(strPath);
        }
    }
}
