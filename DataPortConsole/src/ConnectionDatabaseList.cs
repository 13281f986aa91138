/*
 * Keeps the per-device list of SQL Compact databases and their diagrams in step with a
 * configuration DataSet whose Device, Database, Diagram and DiagTable tables are keyed by a device
 * GUID read over the pipe. Load asks the device for its GUID, sets the pipe timeout from the
 * Device row, and builds a DatabaseProperties for each Database row, filling its diagrams from the
 * Diagram and DiagTable rows. Save resolves the GUID again, replaces the Device row and writes the
 * list back. Count and the indexer call Load on first use, while Add, Remove, IndexOf and CloseAll
 * work only on what is already in the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.ComponentModel;

using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole.Database.Properties;
using System.Drawing;

namespace DataPortConsole
{
    public class ConnectionDatabaseList
    {
        /// <summary>
        /// Shared with every SqlCeDatabase built in Load; Save reads its open state and its
        /// timeout.
        /// </summary>
        private Pipe m_pipe;
        /// <summary>
        /// Set by Load; until then Count and the indexer call Load, and Save keeps existing rows
        /// instead of rewriting them.
        /// </summary>
        private bool m_bLoaded;
        /// <summary>
        /// Must hold the Device, Database, Diagram and DiagTable tables; Load reads them and Save
        /// edits them in place.
        /// </summary>
        private DataSet m_dsConfig;
        private List<DatabaseProperties> m_list = new List<DatabaseProperties>();
        /// <summary>
        /// Empty until Load finds a device GUID or Save reads one; every Select filter and row key
        /// uses it, and Save with a closed pipe depends on it.
        /// </summary>
        private Guid m_guid = Guid.Empty;

        public ConnectionDatabaseList(Pipe pipe, DataSet dsConfig)
        {
            m_pipe = pipe;
            m_dsConfig = dsConfig;
        }

        /// <summary>
        /// Closes only entries already in the list that are open; it does not call Load, so on a
        /// list never loaded or added to it does nothing.
        /// </summary>
        public void CloseAll()
        {
            foreach (DatabaseProperties dbProps in m_list)
            {
                if (dbProps.Database.IsOpen)
                {
                    dbProps.Database.Close();
                }
            }
        }

        public int Count
        {
            get
            {
                // Count and the indexer load on demand, once.
                if (!m_bLoaded)
                {
                    Load();
                }
                return m_list.Count;
            }
        }

        /// <summary>
        /// Loads first if needed, then indexes m_list directly, so an index outside 0 to Count-1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public DatabaseProperties this[int iIndex]
        {
            get
            {
                if (!m_bLoaded)
                {
                    Load();
                }
                return m_list[iIndex];
            }
        }

        /// <summary>
        /// Appends without a duplicate check and without loading; entries added before the first
        /// Load are dropped, because Load clears the list.
        /// </summary>
        public void Add(DatabaseProperties dbProps)
        {
            m_list.Add(dbProps);
        }

        /// <summary>
        /// Removes only the first entry whose file name matches case-insensitively and reports
        /// whether one was found; it does not load the list first.
        /// </summary>
        public bool Remove(string strFileName)
        {
            int iIndex = IndexOf(strFileName);
            if (iIndex != -1)
            {
                m_list.RemoveAt(iIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares lower-cased names, so "\Data\App.SDF" matches "\data\app.sdf"; returns the
        /// first match or -1. A null strFileName throws on ToLower.
        /// </summary>
        public int IndexOf(string strFileName)
        {
            int i;
            string strCheckFile;

            strCheckFile = strFileName.ToLower();
            for (i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].FileName.ToLower() == strCheckFile)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted DataTable.Select literal:
        /// my'db.sdf becomes my''db.sdf, and the filter dbFileName='my''db.sdf' still parses.
        /// </summary>
        private string EscapeQuotes(string strText)
        {
            StringBuilder sb = new StringBuilder(strText);
            sb.Replace("'", "''");
            return sb.ToString();
        }

        /// <summary>
        /// Builds one DiagramProperties from a Diagram row. diagName must hold a string; every
        /// other column is optional, and a null or DBNull value leaves what the DiagramProperties
        /// constructor set. diagLandscape true maps to Landscape and false to Portrait, and
        /// diagFont is parsed from the string SaveDiagram stored.
        /// </summary>
        private DiagramProperties LoadDiagram(DataRow row, DatabaseProperties dbProps)
        {
            string strDiagName = (string)row["diagName"];
            DiagramProperties diagProps = new DiagramProperties(strDiagName, dbProps);
            object oHeaderL, oHeaderC, oHeaderR;
            object oFooterL, oFooterC, oFooterR;
            object oFont;
            object oZoom;
            object oLandscape;

            oHeaderL = row["diagHeaderL"];
            oHeaderC = row["diagHeaderC"];
            oHeaderR = row["diagHeaderR"];
            oFooterL = row["diagFooterL"];
            oFooterC = row["diagFooterC"];
            oFooterR = row["diagFooterR"];
            oFont = row["diagFont"];
            oZoom = row["diagZoom"];
            oLandscape = row["diagLandscape"];
            if (oHeaderL != null && oHeaderL != DBNull.Value)
            {
                diagProps.Header.Text.Left = (string)oHeaderL;
            }
            if (oHeaderC != null && oHeaderC != DBNull.Value)
            {
                diagProps.Header.Text.Center = (string)oHeaderC;
            }
            if (oHeaderR != null && oHeaderR != DBNull.Value)
            {
                diagProps.Header.Text.Right = (string)oHeaderR;
            }
            if (oFooterL != null && oFooterL != DBNull.Value)
            {
                diagProps.Footer.Text.Left = (string)oFooterL;
            }
            if (oFooterC != null && oFooterC != DBNull.Value)
            {
                diagProps.Footer.Text.Center = (string)oFooterC;
            }
            if (oFooterR != null && oFooterR != DBNull.Value)
            {
                diagProps.Footer.Text.Right = (string)oFooterR;
            }
            if (oZoom != null && oZoom != DBNull.Value)
            {
                diagProps.Zoom = (int)oZoom;
            }
            if (oLandscape != null && oLandscape != DBNull.Value)
            {
                diagProps.Orientation = (bool)oLandscape ? PrintOrientation.Landscape : PrintOrientation.Portrait;
            }
            if (oFont != null && oFont != DBNull.Value)
            {
                TypeConverter conv;

                conv = TypeDescriptor.GetConverter(typeof(Font));
                diagProps.Font = (Font)conv.ConvertFrom((string)oFont);
            }

            return diagProps;
        }

        /// <summary>
        /// Fills dbProps.Diagrams from the Diagram rows for this device and file, then fills each
        /// diagram's tables from the DiagTable rows that match the same two keys plus the diagram
        /// name.
        /// </summary>
        private void LoadDiagrams(DatabaseProperties dbProps)
        {
            DataTable tblDiagram = m_dsConfig.Tables["Diagram"];
            DataTable tblDiagTable = m_dsConfig.Tables["DiagTable"];
            DataRow[] rows;
            DataRow[] rowsTable;
            DataRow row;
            StringBuilder sb;
            TypeConverter converter;
            int i, j;

            sb = new StringBuilder();
            converter = TypeDescriptor.GetConverter(typeof(Font));
            sb.Append("devID='").Append(m_guid).Append("' AND dbFileName='").Append(EscapeQuotes(dbProps.FileName)).Append("'");
            rows = tblDiagram.Select(sb.ToString());
            for (j = 0; j < rows.Length; j++)
            {
                DiagramProperties diagProps;
                // Copies the base filter so each diagram appends only its own name, as in
                // devID='…' AND dbFileName='a.sdf' AND diagName='Main', without names piling up
                // across iterations.
                StringBuilder sbDiag = new StringBuilder(sb.ToString());

                row = rows[j];
                diagProps = LoadDiagram(row, dbProps);
                // The diagram joins the database before its tables are read; the tables are then
                // added to the same object.
                dbProps.Diagrams.Add(diagProps);
                sbDiag.Append(" AND diagName='").Append(EscapeQuotes(diagProps.Name)).Append("'");
                rowsTable = tblDiagTable.Select(sbDiag.ToString());
                for (i = 0; i < rowsTable.Length; i++)
                {
                    string strTableName;
                    int x, y, w, h;
                    object oColor;
                    object oCaptionFont;
                    object oColumnFont;
                    DiagramTableProperties tableProps;

                    row = rowsTable[i];
                    // The name and the four bounds columns are cast directly, so they must be
                    // present; DBNull in any of them throws InvalidCastException.
                    strTableName = (string)row["dgtbName"];
                    x = (int)row["dgtbX"];
                    y = (int)row["dgtbY"];
                    w = (int)row["dgtbW"];
                    h = (int)row["dgtbH"];
                    oColor = row["dgtbColor"];
                    oCaptionFont = row["dgtbCaptionFont"];
                    oColumnFont = row["dgtbColumnFont"];
                    tableProps = new DiagramTableProperties(strTableName, new Rectangle(x, y, w, h));
                    // An absent color leaves tableProps.Color as Color.Empty, the same value
                    // SaveDiagram skips when writing.
                    if (oColor != null && oColor != DBNull.Value)
                    {
                        TypeConverter convertColor = TypeDescriptor.GetConverter(tableProps.Color);

                        tableProps.Color = (Color)convertColor.ConvertFrom((string)oColor);
                    }
                    // Missing fonts stay null, as the name-and-bounds constructor left them.
                    if (oCaptionFont != null && oCaptionFont != DBNull.Value)
                    {
                        Font font = (Font)converter.ConvertFrom((string)oCaptionFont);

                        tableProps.CaptionFont = font;
                    }
                    if (oColumnFont != null && oColumnFont != DBNull.Value)
                    {
                        Font font = (Font)converter.ConvertFrom((string)oColumnFont);

                        tableProps.ColumnFont = font;
                    }
                    diagProps.Tables.Add(tableProps);
                }
            }
        }

        /// <summary>
        /// Clears the list and rebuilds it for the device at the other end of the pipe; calling it
        /// again discards unsaved Add and Remove changes.
        /// </summary>
        public void Load()
        {
            SqlCeSyncClient pipesync = new SqlCeSyncClient(m_pipe);
            DataTable tblDevice = m_dsConfig.Tables["Device"];
            DataTable tblDatabase = m_dsConfig.Tables["Database"];

            m_list.Clear();
            // A device without a GUID gets a new one and is treated as having no saved databases;
            // the list is loaded then, so the databases added to it later are kept.
            if (!pipesync.HasGuid)
            {
                // m_guid is not set on this path, so a later Save with the pipe closed writes
                // nothing; with the pipe open, Save reads this GUID back from the device.
                pipesync.Guid = Guid.NewGuid();
                m_bLoaded = true;
                return;
            }
            m_guid = pipesync.Guid;
            // Column 0 of a Device row holds the GUID and column 2 the timeout, the positions Save
            // writes. Only the first matching row is used, and with none the pipe timeout is left
            // as it was.
            foreach (DataRow rowDevice in tblDevice.Rows)
            {
                if ((Guid)rowDevice[0] == m_guid)
                {
                    object objTimeout = rowDevice[2];

                    if (objTimeout == null || objTimeout == DBNull.Value)
                    {
                        m_pipe.Timeout = 10000; /* Default timeout value */
                    }
                    else
                    {
                        m_pipe.Timeout = (int)objTimeout;
                    }
                    break;
                }
            }

            /* Read the list of databases for the device */
            foreach (DataRow row in tblDatabase.Select("devID='" + m_guid.ToString() + "'"))
            {
                // dbFileName and dbShortcut are cast directly and must hold strings; a zero-length
                // shortcut falls back to the file name, so a.sdf is then shown as a.sdf.
                string strFileName = (string)row["dbFileName"];
                string strShortcut = (string)row["dbShortcut"];
                SqlCeDatabase dbSqlCe = new SqlCeDatabase(m_pipe, strFileName);
                DatabaseProperties dbProps = new DatabaseProperties(dbSqlCe);
                int iMode = (int)row["dbInitMode"];
                object oEncryptMode, oMaxBuffer, oMaxTemp, oTempPath;

                dbProps.AskPassword = (bool)row["dbAskPassword"];
                dbProps.AutoShrink = (int)row["dbAutoShrink"];
                dbProps.CommitMode = (SqlCeTransactionCommitMode)row["dbCommitMode"];
                dbProps.Encrypted = (bool)row["dbEncrypted"];
                dbProps.FlushInterval = (int)row["dbFlushInterval"];
                dbProps.InitMode = (SqlCeDatabaseInitMode)iMode;
                dbProps.Locale = (int)row["dbLCID"];
                dbProps.LockEscalation = (int)row["dbLockEscalation"];
                dbProps.LockTimeout = (int)row["dbLockTimeout"];
                dbProps.MaxSize = (int)row["dbMaxSize"];
                dbProps.UseShortcut = (bool)row["dbUseShortcut"];
                dbProps.GroupTables = (bool)row["dbGroupTables"];
                // These four columns may be DBNull and then keep the DatabaseProperties defaults;
                // the columns read above are cast directly and must be present.
                oEncryptMode = row["dbEncryptMode"];
                oMaxBuffer = row["dbMaxBuffer"];
                oMaxTemp = row["dbMaxTemp"];
                oTempPath = row["dbTempPath"];
                if (oEncryptMode != null && oEncryptMode != DBNull.Value)
                {
                    dbProps.EncryptionMode = (SqlCeEncryptionMode)oEncryptMode;
                }
                if (oMaxBuffer != null && oMaxBuffer != DBNull.Value)
                {
                    dbProps.MaxBuffer = (int)oMaxBuffer;
                }
                if (oMaxTemp != null && oMaxTemp != DBNull.Value)
                {
                    dbProps.MaxTemp = (int)oMaxTemp;
                }
                if (oTempPath != null && oTempPath != DBNull.Value)
                {
                    dbProps.TempPath = (string)oTempPath;
                }
                if (strShortcut.Length > 0)
                {
                    dbProps.Shortcut = strShortcut;
                }
                else
                {
                    dbProps.Shortcut = strFileName;
                }
                // The entry is in the list before its diagrams are read. If a diagram row fails to
                // parse, the exception leaves m_bLoaded false, so the next Count or indexer call
                // reloads from scratch.
                Add(dbProps);
                LoadDiagrams(dbProps);
            }
            m_bLoaded = true;
        }

        /// <summary>
        /// Adds one Diagram row, plus one DiagTable row per table, all keyed by device GUID,
        /// database file name and diagram name, which is how LoadDiagrams finds them again. It adds
        /// rows without checking for existing ones, so it relies on Save having removed the old
        /// rows or never written them.
        /// </summary>
        private void SaveDiagram(DatabaseProperties dbProps, DiagramProperties diagProps)
        {
            DataTable tblDiagram = m_dsConfig.Tables["Diagram"];
            DataTable tblDiagTable = m_dsConfig.Tables["DiagTable"];
            DataRow row;
            int i;
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));

            row = tblDiagram.NewRow();
            row["devID"] = m_guid;
            row["dbFileName"] = dbProps.FileName;
            row["diagName"] = diagProps.Name;
            row["diagHeaderL"] = diagProps.Header.Text.Left;
            row["diagHeaderC"] = diagProps.Header.Text.Center;
            row["diagHeaderR"] = diagProps.Header.Text.Right;
            row["diagFooterL"] = diagProps.Footer.Text.Left;
            row["diagFooterC"] = diagProps.Footer.Text.Center;
            row["diagFooterR"] = diagProps.Footer.Text.Right;
            row["diagZoom"] = (int)diagProps.Zoom;
            // ConvertToString names the culture, without which Mono's FontConverter fails.
            row["diagFont"] = converter.ConvertToString(diagProps.Font);
            // Stored as a bool that LoadDiagram turns back into Landscape or Portrait.
            row["diagLandscape"] = diagProps.Orientation == PrintOrientation.Landscape;
            tblDiagram.Rows.Add(row);
            for (i = 0; i < diagProps.Tables.Count; i++)
            {
                DiagramTableProperties tableProps = diagProps.Tables[i];

                row = tblDiagTable.NewRow();
                row["devID"] = m_guid;
                row["dbFileName"] = dbProps.FileName;
                row["diagName"] = diagProps.Name;
                row["dgtbName"] = tableProps.Name;
                row["dgtbX"] = tableProps.Rectangle.Left;
                row["dgtbY"] = tableProps.Rectangle.Top;
                row["dgtbW"] = tableProps.Rectangle.Width;
                row["dgtbH"] = tableProps.Rectangle.Height;
                // Color.Empty is left as DBNull so loading keeps the default color; any other
                // color is stored as its converter string and parsed back with the same converter.
                if (tableProps.Color != Color.Empty)
                {
                    TypeConverter convertTable = TypeDescriptor.GetConverter(tableProps.Color);

                    row["dgtbColor"] = convertTable.ConvertTo(tableProps.Color, typeof(string)) as string;
                }
                // A table added to the diagram has no fonts of its own yet: like an empty color,
                // they are left as DBNull, and LoadDiagrams keeps the drawing's fonts.
                if (tableProps.CaptionFont != null)
                {
                    row["dgtbCaptionFont"] = converter.ConvertToString(tableProps.CaptionFont);
                }
                if (tableProps.ColumnFont != null)
                {
                    row["dgtbColumnFont"] = converter.ConvertToString(tableProps.ColumnFont);
                }
                tblDiagTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Writes the device row and the databases of the list with their diagrams; once the list
        /// was loaded, the device's rows are written anew, so removed databases and diagrams go.
        /// </summary>
        public void Save()
        {
            SqlCeSyncClient pipesync = new SqlCeSyncClient(m_pipe);
            DataTable tblDevice = m_dsConfig.Tables["Device"];
            DataTable tblDatabase = m_dsConfig.Tables["Database"];

            // With the pipe open, the GUID comes from the device, which is given a new one if it
            // has none, and any failure there abandons the save before anything changes. With the
            // pipe closed, the GUID from the last Load or Save is used, and with none nothing is
            // saved.
            if (m_pipe.IsOpen)
            {
                try
                {
                    if (!pipesync.HasGuid)
                    {
                        pipesync.Guid = Guid.NewGuid();
                    }
                    m_guid = pipesync.Guid;
                }
                catch
                {
                    return;
                }
            }
            else
            {
                if (m_guid == Guid.Empty)
                {
                    return;
                }
            }
            // Rows.Contains and Find search the Device table's primary key, so that key must be
            // the GUID column; the old row is replaced rather than edited.
            if (tblDevice.Rows.Contains(m_guid))
            {
                DataRow row;

                row = tblDevice.Rows.Find(m_guid);
                tblDevice.Rows.Remove(row);
            }
            DataRow rowDevice = tblDevice.NewRow(); ;
            rowDevice[0] = m_guid;
            rowDevice[2] = m_pipe.Timeout;
            tblDevice.Rows.Add(rowDevice);

            int i;

            // Only after a Load is the list known to be complete, so only then are this device's
            // Database, Diagram and DiagTable rows removed and written again from the list.
            if (m_bLoaded)
            {
                foreach (string strTable in new string[] { "Database", "Diagram", "DiagTable" })
                {
                    foreach (DataRow row in m_dsConfig.Tables[strTable].Select("devID='" + m_guid.ToString() + "'"))
                    {
                        m_dsConfig.Tables[strTable].Rows.Remove(row);
                    }
                }
            }
            for (i = 0; i < m_list.Count; i++)
            {
                // Contains uses the Database table's two-column primary key. After a Load the
                // device's keys are gone and all entries are written, and two entries with one
                // file name give a single row. Without a Load, an entry whose file already has a
                // row is skipped along with its diagrams, so only new databases are added.
                object[] keys = { m_guid, m_list[i].FileName };

                if (!tblDatabase.Rows.Contains(keys))
                {
                    DataRow row;
                    DatabaseProperties dbProps = m_list[i];

                    row = tblDatabase.NewRow();
                    row["devID"] = m_guid;
                    row["dbFileName"] = dbProps.FileName;
                    row["dbShortcut"] = dbProps.Shortcut;
                    row["dbUseShortcut"] = dbProps.UseShortcut;
                    row["dbAskPassword"] = dbProps.AskPassword;
                    row["dbMaxSize"] = dbProps.MaxSize;
                    row["dbEncrypted"] = dbProps.Encrypted;
                    row["dbEncryptMode"] = (int)dbProps.EncryptionMode;
                    row["dbAutoShrink"] = dbProps.AutoShrink;
                    row["dbLCID"] = dbProps.Locale;
                    row["dbInitMode"] = (int)dbProps.InitMode;
                    row["dbCommitMode"] = (int)dbProps.CommitMode;
                    row["dbFlushInterval"] = dbProps.FlushInterval;
                    row["dbLockEscalation"] = dbProps.LockEscalation;
                    row["dbLockTimeout"] = dbProps.LockTimeout;
                    row["dbPipeTimeout"] = 0; // Deprecated
                    row["dbGroupTables"] = dbProps.GroupTables;
                    row["dbMaxBuffer"] = dbProps.MaxBuffer;
                    row["dbMaxTemp"] = dbProps.MaxTemp;
                    row["dbTempPath"] = dbProps.TempPath;
                    tblDatabase.Rows.Add(row);
                    // Diagrams are written only together with a newly added database row.
                    for (int j = 0; j < dbProps.Diagrams.Count; j++)
                    {
                        SaveDiagram(dbProps, dbProps.Diagrams[j]);
                    }
                }
            }
        }

        private string KeyName(Guid guid)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(@"Software\Dallerex\DataPortConsole\Files\{");
            sb.Append(guid.ToString());
            sb.Append("}");
            return sb.ToString();
        }
    }
}
