using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Dallerex.Data.Sync.Core
{
    /// <summary>
    /// Change tracking of Desktop Sync, one design for the Access source and its SQL Compact
    /// clients. A tracked database holds, beside its own tables:
    /// - in each tracked table the columns s_guid (uniqueidentifier: the row's identity in every
    ///   database) and s_gen (int: the generation in which the row was last synchronized; an
    ///   application marks a row it changed by setting s_gen to 0, a new row has NULL);
    /// - MSysSyncTables (s_table, s_gen): the tracked tables and the generation of their last
    ///   synchronization; the largest is the database's generation;
    /// - MSysSyncRows (s_guid, s_table, s_gen, s_hash): each row as last recorded, in generation
    ///   s_gen: a hash of its values, or NULL for a row deleted then (so clients that synchronize
    ///   later still learn of the deletion).
    /// The Access source also keeps its clients (GUID, name, file, connection, identity seed,
    /// generation, time) in MSysSyncClients (SyncSource). Preparing adds the columns and tables;
    /// a new client gets a copy of the source's tables (JetSyncExport) and its own tracking
    /// tables at the source's generation (SqlCeDatabaseTracker.PrepareClient).
    /// TrackChanges(g) lists the rows changed since generation g: a row whose GUID is not
    /// recorded is inserted (a NULL s_guid first gets a new GUID); a recorded row is updated when
    /// its hash differs (AllRows) or it is marked (MarkedOnly), or when it was recorded after g; a
    /// recorded row that is gone, or a deletion recorded after g, is deleted.
    /// Synchronizing (JetDatabaseSync) writes each side's changes into the other, the source's
    /// winning where both changed a row, and records every row it touched on both sides in a new
    /// generation.
    /// </summary>
    public abstract class DatabaseTracker
    {
        internal const string TablesTable = "MSysSyncTables";
        internal const string GuidColumn = "s_guid";
        internal const string GenColumn = "s_gen";

        private List<string> m_tables = new List<string>();
        private ChangedRowCollection m_rows = new ChangedRowCollection();
        private DatabaseTrackOption m_option = DatabaseTrackOption.AllRows;

        public event TrackProgressEventHandler TrackProgress;

        /// <summary>
        /// The rows that the last TrackChanges found changed.
        /// </summary>
        public ChangedRowCollection Rows
        {
            get { return m_rows; }
        }

        public DatabaseTrackOption TrackOption
        {
            get { return m_option; }
            set { m_option = value; }
        }

        internal List<string> Tables
        {
            get { return m_tables; }
        }

        #region Database access

        /// <summary>
        /// The database whose tables are tracked.
        /// </summary>
        internal abstract DbDatabase Db { get; }

        /// <summary>
        /// Opens what is closed; true when this call opened something, which Close closes again.
        /// </summary>
        internal abstract bool Open();

        internal abstract void Close();

        /// <summary>
        /// Every row of a query on the tracked tables, with positional parameters.
        /// </summary>
        internal abstract DataTable Select(string strSql, params object[] values);

        internal abstract int Execute(string strSql, params object[] values);

        /// <summary>
        /// A query on the tracking tables (MSysSync*), which may live in a database of their own.
        /// </summary>
        internal virtual DataTable SelectTracking(string strSql, params object[] values)
        {
            return Select(strSql, values);
        }

        internal virtual int ExecuteTracking(string strSql, params object[] values)
        {
            return Execute(strSql, values);
        }

        /// <summary>
        /// True for an engine that takes IDENTITY values only while SET IDENTITY_INSERT is ON.
        /// </summary>
        internal virtual bool UsesIdentityInsert
        {
            get { return false; }
        }

        internal static string Quote(string strName)
        {
            return "[" + strName + "]";
        }

        /// <summary>
        /// A table of the tracked database with its columns and foreign keys loaded, or null.
        /// </summary>
        internal DbTable GetTable(string strName)
        {
            if (Db.Tables[strName] == null)
                Db.LoadSchema();
            DbTable table = Db.Tables[strName];
            if (table != null && table.Columns.Count == 0)
                table.LoadSchema();
            return table;
        }

        #endregion

        /// <summary>
        /// Reads the names of the tracked tables and returns how many there are.
        /// </summary>
        public int LoadTrackedTables()
        {
            bool bOpened = Open();
            try
            {
                m_tables.Clear();
                foreach (DataRow row in SelectTracking("SELECT s_table FROM MSysSyncTables ORDER BY s_table").Rows)
                {
                    m_tables.Add((string)row[0]);
                }
            }
            finally
            {
                if (bOpened)
                    Close();
            }
            return m_tables.Count;
        }

        /// <summary>
        /// The generation of the database's last synchronization (0 when it has none).
        /// </summary>
        public int LastGeneration()
        {
            bool bOpened = Open();
            try
            {
                object gen = SelectTracking("SELECT MAX(s_gen) FROM MSysSyncTables").Rows[0][0];
                return gen is DBNull ? 0 : Convert.ToInt32(gen);
            }
            finally
            {
                if (bOpened)
                    Close();
            }
        }

        /// <summary>
        /// Lists in Rows the rows of the tracked tables changed since the generation given,
        /// reporting each table and each row read.
        /// </summary>
        public void TrackChanges(int nGeneration)
        {
            bool bOpened = Open();
            try
            {
                m_rows.Clear();
                LoadTrackedTables();
                foreach (string strTable in m_tables)
                {
                    TrackTable(strTable, nGeneration);
                }
            }
            finally
            {
                if (bOpened)
                    Close();
            }
            OnTrackProgress(TrackProgressState.FinishedTracking, null);
        }

        private void TrackTable(string strTable, int nGeneration)
        {
            string strName = Quote(strTable);
            OnTrackProgress(TrackProgressState.StartTable, null);
            Execute("UPDATE " + strName + " SET [s_guid] = NEWID() WHERE [s_guid] IS NULL");

            Dictionary<Guid, DataRow> recorded = new Dictionary<Guid, DataRow>();
            foreach (DataRow rec in SelectTracking("SELECT s_guid, s_gen, s_hash FROM MSysSyncRows WHERE s_table = ?", strTable).Rows)
            {
                recorded[(Guid)rec[0]] = rec;
            }

            DataTable rows;
            if (m_option == DatabaseTrackOption.AllRows)
                rows = Select("SELECT * FROM " + strName);
            else
                rows = Select("SELECT * FROM " + strName + " WHERE [s_gen] IS NULL OR [s_gen] = 0 OR [s_gen] > ?", nGeneration);

            foreach (DataRow row in rows.Rows)
            {
                Guid guid = (Guid)row[GuidColumn];
                DataRow rec;
                ChangeStatus status = ChangeStatus.Unchanged;
                if (!recorded.TryGetValue(guid, out rec) || rec[2] is DBNull)
                    status = ChangeStatus.Inserted;
                else if (m_option == DatabaseTrackOption.AllRows ? Hash(row) != (string)rec[2] : IsMarked(row))
                    status = ChangeStatus.Updated;
                else if (Convert.ToInt32(rec[1]) > nGeneration)
                    status = ChangeStatus.Updated;
                Report(new ChangedRow(strTable, guid, status, row));
            }

            // Second pass: the recorded rows, for the deletions.
            OnTrackProgress(TrackProgressState.StartTable, null);
            DataTable present = m_option == DatabaseTrackOption.AllRows ? rows : Select("SELECT [s_guid] FROM " + strName);
            HashSet<Guid> guids = new HashSet<Guid>();
            foreach (DataRow row in present.Rows)
            {
                guids.Add((Guid)row[GuidColumn]);
            }
            foreach (KeyValuePair<Guid, DataRow> rec in recorded)
            {
                bool bDeleted = rec.Value[2] is DBNull ? Convert.ToInt32(rec.Value[1]) > nGeneration : !guids.Contains(rec.Key);
                if (bDeleted)
                    Report(new ChangedRow(strTable, rec.Key, ChangeStatus.Deleted, null));
            }
            OnTrackProgress(TrackProgressState.FinishedTable, null);
        }

        private static bool IsMarked(DataRow row)
        {
            return row[GenColumn] is DBNull || Convert.ToInt32(row[GenColumn]) == 0;
        }

        private void Report(ChangedRow row)
        {
            if (row.Status != ChangeStatus.Unchanged)
                m_rows.Add(row);
            OnTrackProgress(TrackProgressState.TrackRow, row);
        }

        private void OnTrackProgress(TrackProgressState state, ChangedRow row)
        {
            if (TrackProgress != null)
                TrackProgress(this, new TrackProgressEventArgs(state, row));
        }

        /// <summary>
        /// A hash of a row's own values (not s_guid or s_gen).
        /// </summary>
        internal static string Hash(DataRow row)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataColumn column in row.Table.Columns)
            {
                if (IsSyncColumn(column.ColumnName))
                    continue;
                object value = row[column];
                sb.Append(column.ColumnName).Append('=');
                if (value is byte[])
                    sb.Append(Convert.ToBase64String((byte[])value));
                else if (value is DateTime)
                    sb.Append(((DateTime)value).Ticks);
                else if (value is double || value is float)
                    sb.Append(((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
                else
                    sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                sb.Append(value is DBNull ? '\0' : '\u0001');
            }
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()))).Replace("-", "");
            }
        }

        internal static bool IsSyncColumn(string strColumn)
        {
            return string.Equals(strColumn, GuidColumn, StringComparison.OrdinalIgnoreCase)
                || string.Equals(strColumn, GenColumn, StringComparison.OrdinalIgnoreCase);
        }

        #region Preparing and synchronizing

        internal void CreateTrackingTables()
        {
            ExecuteTracking("CREATE TABLE MSysSyncTables (s_table nvarchar(128) NOT NULL PRIMARY KEY, s_gen int NOT NULL)");
            ExecuteTracking("CREATE TABLE MSysSyncRows (s_guid uniqueidentifier NOT NULL PRIMARY KEY, s_table nvarchar(128) NOT NULL, s_gen int NOT NULL, s_hash nvarchar(32))");
        }

        /// <summary>
        /// Starts tracking a table: adds s_guid and s_gen when it has none, gives every row a GUID
        /// and records all rows in the generation given.
        /// </summary>
        internal void PrepareTable(string strTable, int nGeneration)
        {
            string strName = Quote(strTable);
            if (GetTable(strTable).Columns.IndexOf(GuidColumn) == -1)
            {
                Execute("ALTER TABLE " + strName + " ADD [s_guid] uniqueidentifier");
                Execute("ALTER TABLE " + strName + " ADD [s_gen] int");
            }
            Execute("UPDATE " + strName + " SET [s_guid] = NEWID() WHERE [s_guid] IS NULL");
            Execute("UPDATE " + strName + " SET [s_gen] = ?", nGeneration);
            ExecuteTracking("DELETE FROM MSysSyncRows WHERE s_table = ?", strTable);
            foreach (DataRow row in Select("SELECT * FROM " + strName).Rows)
            {
                ExecuteTracking("INSERT INTO MSysSyncRows (s_guid, s_table, s_gen, s_hash) VALUES (?, ?, ?, ?)",
                    row[GuidColumn], strTable, nGeneration, Hash(row));
            }
            ExecuteTracking("INSERT INTO MSysSyncTables (s_table, s_gen) VALUES (?, ?)", strTable, nGeneration);
        }

        /// <summary>
        /// Writes a row changed in the other database into this one: deletes it, or updates the
        /// row with its GUID (identity columns keep their value), or inserts it when there is none.
        /// </summary>
        internal void Apply(ChangedRow row)
        {
            string strName = Quote(row.TableName);
            if (row.Status == ChangeStatus.Deleted)
            {
                Execute("DELETE FROM " + strName + " WHERE [s_guid] = ?", row.RowGuid);
                return;
            }

            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            List<string> sets = new List<string>();
            List<object> setValues = new List<object>();
            bool bIdentity = false;
            foreach (DbColumn column in GetTable(row.TableName).Columns)
            {
                if (IsSyncColumn(column.Name) || !row.Values.Table.Columns.Contains(column.Name))
                    continue;
                object value = row.Values[column.Name];
                columns.Add(Quote(column.Name));
                values.Add(value);
                if (column.IsIdentity)
                {
                    bIdentity = true;
                }
                else
                {
                    sets.Add(Quote(column.Name) + " = ?");
                    setValues.Add(value);
                }
            }
            setValues.Add(row.RowGuid);

            int nUpdated = sets.Count > 0
                ? Execute("UPDATE " + strName + " SET " + string.Join(", ", sets.ToArray()) + " WHERE [s_guid] = ?", setValues.ToArray())
                : Select("SELECT [s_guid] FROM " + strName + " WHERE [s_guid] = ?", row.RowGuid).Rows.Count;
            if (nUpdated == 0)
            {
                columns.Add("[s_guid]");
                values.Add(row.RowGuid);
                bIdentity = bIdentity && UsesIdentityInsert;
                if (bIdentity)
                    Execute("SET IDENTITY_INSERT " + strName + " ON");
                try
                {
                    Execute("INSERT INTO " + strName + " (" + string.Join(", ", columns.ToArray()) + ") VALUES ("
                        + string.Join(", ", columns.ConvertAll(s => "?").ToArray()) + ")",
                        values.ToArray());
                }
                finally
                {
                    if (bIdentity)
                        Execute("SET IDENTITY_INSERT " + strName + " OFF");
                }
            }
        }

        /// <summary>
        /// Records the row with this GUID as it now is, or as deleted, in the generation given.
        /// </summary>
        internal void Record(string strTable, Guid guid, int nGeneration)
        {
            string strName = Quote(strTable);
            DataTable rows = Select("SELECT * FROM " + strName + " WHERE [s_guid] = ?", guid);
            object hash = DBNull.Value;
            if (rows.Rows.Count > 0)
            {
                hash = Hash(rows.Rows[0]);
                Execute("UPDATE " + strName + " SET [s_gen] = ? WHERE [s_guid] = ?", nGeneration, guid);
            }
            if (ExecuteTracking("UPDATE MSysSyncRows SET s_table = ?, s_gen = ?, s_hash = ? WHERE s_guid = ?", strTable, nGeneration, hash, guid) == 0)
            {
                ExecuteTracking("INSERT INTO MSysSyncRows (s_guid, s_table, s_gen, s_hash) VALUES (?, ?, ?, ?)", guid, strTable, nGeneration, hash);
            }
        }

        /// <summary>
        /// The tables given, each after the tables its foreign keys refer to.
        /// </summary>
        internal List<string> OrderByReferences(List<string> tables)
        {
            List<DbTable> dbTables = tables.ConvertAll(GetTable);
            return DbTableList.ParentsFirst(dbTables).ConvertAll(t => tables[dbTables.IndexOf(t)]);
        }

        #endregion
    }
}
