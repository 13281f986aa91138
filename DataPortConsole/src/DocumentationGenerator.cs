/*
 * Writes a self-contained XHTML report describing a SQL CE database schema to a StreamWriter.
 * Generate sets the order: the document head with inline styles, optional database properties, a
 * linked list of the selected tables, then one section per selected table, then the closing tags.
 * Each table section lists columns, references and a constraint summary, followed by the primary
 * key, foreign key, unique constraint and index details that the settings switch on. Sections are
 * linked through anchors named "table_" plus the table name with spaces turned into underscores. A
 * link is written only when its target table is in SelectedTables, because only those tables get
 * an anchor.
 */
using System;
using System.Collections.Generic;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data;

namespace DataPortConsole
{
    public class DocumentationGenerator
    {
        /// <summary>
        /// Chooses which tables are written and which optional sections appear. Every Write method
        /// reads it.
        /// </summary>
        DocumentationSettings m_settings;
        DataPortConsole.Database.Properties.DatabaseProperties m_dbProps;
        /// <summary>
        /// Taken from dbProps.Database once, in the constructor. All table enumeration goes through
        /// this reference.
        /// </summary>
        SqlCeDatabase m_db;

        public DocumentationGenerator(DocumentationSettings settings, DataPortConsole.Database.Properties.DatabaseProperties dbProps)
        {
            m_settings = settings;
            m_dbProps = dbProps;
            m_db = dbProps.Database;
        }

        /// <summary>
        /// Writes the whole document in one pass. The writer is neither flushed nor closed here, so
        /// the caller keeps ownership of it. StartDoc must run first and EndDoc last to keep the
        /// markup well formed.
        /// </summary>
        public void Generate(System.IO.StreamWriter stream)
        {
            StartDoc(stream);
            
            if (m_settings.ShowDatabaseProperties)
            {
                WriteProperties(stream);
            }

            WriteTableList(stream);
            // Walks m_db.Tables rather than SelectedTables, so table sections come in database
            // order, the same order WriteTableList uses.
            for (int i = 0; i < m_db.Tables.Count; i++)
            {
                SqlCeTable t = m_db.Tables[i] as SqlCeTable;
                if (m_settings.SelectedTables.Contains(t))
                {
                    WriteTable(t, stream);
                }
            }

            EndDoc(stream);
        }

        /// <summary>
        /// Emits the inline stylesheet. The dtTABLE class it defines is the one every data table in
        /// the report uses. It is called from StartDoc right after the head closes.
        /// </summary>
        void WriteStyles(System.IO.StreamWriter stream)
        {
            stream.Write("<style type=\"text/css\">");
            stream.Write("body{font:11px verdana, tahoma, arial, sans-serif;}");
            stream.Write("h2{font: bold 20px verdana, tahoma, arial, sans-serif;}");
            stream.Write("h3{font: bold 16px verdana, tahoma, arial, sans-serif;}");
            stream.Write("table.dtTABLE{margin-top: .6em;margin-bottom: .3em;border-width: 1px 1px 0px 0px;border-style: solid;border-color: #999999;font-size: 100%;}");
            stream.Write("table.dtTABLE th, table.dtTABLE td{border-style: solid;border-width: 0px 0px 1px 1px;border-color: #999999;padding: 4px 6px;}");
            stream.Write("table.dtTABLE th{background: #cccccc;vertical-align: bottom;}");
            stream.Write("table.dtTABLE td{background: #ffffff;vertical-align: top;}");
            stream.Write("</style>");
        }

        /// <summary>
        /// Writes one two-column table split into File, Security, Engine and Schema groups, each
        /// headed by a th row spanning both columns. Units (MB, %, s, ms) are appended as literal
        /// text after the raw values.
        /// </summary>
        void WriteProperties(System.IO.StreamWriter stream)
        {
            stream.Write("<h2>Properties</h2>");
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\"  border=\"0\" class=\"dtTABLE\">");
            stream.Write("<tr><th colspan=\"2\" align=\"left\">File Properties</th></tr>");
            // The shortcut row appears only when the shortcut is in use, so the table can have one
            // row fewer.
            if (m_dbProps.UseShortcut)
            {
                stream.Write("<tr><td>Shortcut:</td><td>");
                stream.Write(m_dbProps.Shortcut);
                stream.Write("</td></tr>");
            }
            stream.Write("<tr><td>File name:</td><td>");
            stream.Write(m_dbProps.FileName);
            stream.Write("</td></tr>");
            
            stream.Write("<tr><td>Temp dir:</td><td>");
            // An empty temp path is written as &nbsp; so the cell is not left empty.
            stream.Write(m_dbProps.TempPath.Length > 0 ? m_dbProps.TempPath : "&nbsp;");
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Version:</td><td>");
            stream.Write(m_dbProps.Version);
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Initial mode:</td><td>");
            stream.Write(m_dbProps.InitMode);
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Maximum size:</td><td>");
            stream.Write(m_dbProps.MaxSize);
            stream.Write(" MB</td></tr>");

            stream.Write("<tr><td>Maximum temp file size:</td><td>");
            stream.Write(m_dbProps.MaxTemp);
            stream.Write(" MB</td></tr>");

            stream.Write("<tr><th colspan=\"2\" align=\"left\">Security Properties</th></tr>");

            stream.Write("<tr><td>Password protected:</td><td>");
            // The password is read only to report whether one is set; its text is never written.
            stream.Write(m_dbProps.Database.Password.Length > 0 ? "Yes" : "No");
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Encryption:</td><td>");
            stream.Write(m_dbProps.Encryption);
            stream.Write("</td></tr>");

            stream.Write("<tr><th colspan=\"2\" align=\"left\">Engine Properties</th></tr>");
            stream.Write("<tr><td>Auto shrink threshold:</td><td>");
            stream.Write(m_dbProps.AutoShrink);
            stream.Write(" %</td></tr>");

            stream.Write("<tr><td>Transaction commit mode:</td><td>");
            stream.Write(m_dbProps.CommitMode);
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Flush interval:</td><td>");
            stream.Write(m_dbProps.FlushInterval);
            stream.Write(" s</td></tr>");

            stream.Write("<tr><td>Lock escalation:</td><td>");
            stream.Write(m_dbProps.LockEscalation);
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Lock timeout:</td><td>");
            stream.Write(m_dbProps.LockTimeout);
            stream.Write(" ms</td></tr>");

            stream.Write("<tr><th colspan=\"2\" align=\"left\">Schema Properties</th></tr>");
            stream.Write("<tr><td>Number of tables:</td><td>");
            stream.Write(m_dbProps.TableCount);
            stream.Write("</td></tr>");

            stream.Write("<tr><td>Locale:</td><td>");
            stream.Write(m_dbProps.Locale);
            stream.Write("</td></tr>");
            stream.Write("</table><br />");
        }

        /// <summary>
        /// Opens a rowset on the table just to count its rows. The using block disposes the rowset
        /// even if GetRowCount throws. This runs once per selected table when CountRows is on.
        /// </summary>
        int GetRowCount(SqlCeTable table)
        {
            int count = 0;
            using (SqlCeRowset rowset = table.Open())
            {
                count = rowset.GetRowCount();
            }

            return count;
        }

        /// <summary>
        /// Writes the index table: one row per selected table, with its name linked to the table's
        /// section and its column count. The Row count header and cells are both guarded by
        /// CountRows so the columns stay aligned.
        /// </summary>
        void WriteTableList(System.IO.StreamWriter stream)
        {
            stream.Write("<h2>List of Tables</h2>");
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\"  border=\"0\" class=\"dtTABLE\"><tr><th align=\"left\">Table</th><th>Column count</th>");
            if (m_settings.CountRows)
            {
                stream.Write("<th>Row count</th>");
            }
            stream.Write("</tr>");
            for (int i = 0; i < m_db.Tables.Count; i++)
            {
                SqlCeTable t = m_db.Tables[i] as SqlCeTable;
                if (m_settings.SelectedTables.Contains(t))
                {
                    // Columns are loaded lazily: a zero count is taken to mean the schema is not
                    // loaded yet, so LoadSchema fills it before the count is written.
                    if (t.Columns.Count == 0)
                    {
                        t.LoadSchema();
                    }
                    stream.Write("<tr><td><a href=\"#table_");
                    // The anchor must match the one WriteTable writes; for example, "Order
                    // Details" becomes "#table_Order_Details".
                    stream.Write(t.Name.Replace(' ', '_'));
                    stream.Write("\">");
                    stream.Write(t.Name);
                    stream.Write("</a></td><td align=\"right\">");
                    stream.Write(t.Columns.Count);
                    stream.Write("</td>");
                    if (m_settings.CountRows)
                    {
                        stream.Write("<td align=\"right\">");
                        stream.Write(GetRowCount(t));
                        stream.Write("</td>");
                    }
                    stream.Write("</tr>");
                }
            }
            stream.Write("</table><br />");
        }

        /// <summary>
        /// Writes one table's section in this order: a ruled heading with the anchor, the column
        /// grid, references, the constraint summary, then the optional CREATE SQL, primary key,
        /// foreign keys, unique constraints and indexes.
        /// </summary>
        void WriteTable(SqlCeTable table, System.IO.StreamWriter stream)
        {
            stream.Write("<br /><br />");
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\" style=\"border-top-width:1px;border-top-style:solid;border-top-color:black;\"><tr>");
            stream.Write("<td>");
            stream.Write("<a name=\"table_");
            stream.Write(table.Name.Replace(' ', '_'));
            stream.Write("\">");

            stream.Write("<h2>Table: ");
            stream.Write(table.Name);
            stream.Write("</h2>");
            stream.Write("</a>");
            stream.Write("</td>");
            stream.Write("</tr></table>");
            
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\"><tr>");
            stream.Write("<th align=\"left\">Column</th>");
            stream.Write("<th align=\"left\">Type</th>");
            stream.Write("<th align=\"right\">Size</th>");
            stream.Write("<th align=\"right\">NULL</th>");
            stream.Write("<th align=\"left\">Default</th>");
            stream.Write("<th align=\"left\">IDENTITY</th>");
            stream.Write("</tr>");

            // Makes sure the columns are loaded before the column loop, using the same zero-count
            // check as WriteTableList.
            if (table.Columns.Count == 0)
            {
                table.LoadSchema();
            }

            for (int i = 0; i < table.Columns.Count; i++)
            {
                SqlCeColumn col = table.Columns[i] as SqlCeColumn;
                stream.Write("<tr>");
                stream.Write("<td>");
                // Primary-key columns are bolded only when ShowPrimaryKey is on. The opening and
                // closing tags test the same condition, so they stay paired.
                if (col.PrimaryKey && m_settings.ShowPrimaryKey)
                {
                    stream.Write("<strong>");
                }
                stream.Write(col.Name);
                if (col.PrimaryKey && m_settings.ShowPrimaryKey)
                {
                    stream.Write("</strong>");
                }
                stream.Write("</td>");
                stream.Write("<td>");
                stream.Write(col.Type.SqlTypeName);
                stream.Write("</td><td align=\"right\">");
                // Long (BLOB) columns show "BLOB" instead of a size.
                if (col.IsLong)
                {
                    stream.Write("BLOB");
                }
                else
                {
                    stream.Write(col.Size);
                }
                stream.Write("</td><td>");
                // Nullable columns show "NULL"; the others get &nbsp; so the cell is not empty.
                stream.Write(col.IsNullable ? "NULL" : "&nbsp;");
                stream.Write("</td><td>");
                stream.Write(col.Default.Length == 0 ? "&nbsp;" : col.Default);
                stream.Write("</td>");
                stream.Write("<td>");
                // An identity column is shown as "(seed, increment)"; for example, seed 1 and
                // increment 1 give "(1, 1)".
                if (col.IsIdentity)
                {
                    stream.Write("(");
                    stream.Write(col.Seed);
                    stream.Write(", ");
                    stream.Write(col.Increment);
                    stream.Write(")");
                }
                else
                {
                    stream.Write("&nbsp;");
                }
                stream.Write("</td>");
                stream.Write("</tr>");
            }
            stream.Write("</table>");
            stream.Write("<br />");
            
            // References and the constraint summary are not governed by settings. Each writes
            // nothing when it has no content.
            WriteReferences(table, stream);
            WriteConstraintSummary(table, stream);

            if (m_settings.ShowSqlCreate)
            {
                stream.Write("<strong>SQL:</strong><br />");
                stream.Write("<div style=\"font-family:courier\">");
                // CRLF line breaks in the script become <br /> so the statement keeps its lines in
                // the browser. Other whitespace is left as is.
                stream.Write(table.CreateCommand.Replace("\r\n", "<br />"));
                stream.Write("</div>");
                stream.Write("<br />");
            }
            
            // The null check keeps WritePrimaryKey from being called for a table without a primary
            // key.
            if (m_settings.ShowPrimaryKey
                && table.PrimaryKey != null)
            {
                WritePrimaryKey(table, stream);
            }

            if (m_settings.ShowForeignKeys
                && table.ForeignKeys.Count > 0)
            {
                WriteForeignKeys(table, stream);
            }

            if (m_settings.ShowUniqueConstraints
                && table.UniqueConstraints.Count > 0)
            {
                WriteUniqueConstraints(table, stream);            
            }

            if (m_settings.ShowIndexes
                && table.Indexes.Count > 0)
            {
                WriteIndexes(table, stream);
            }
        }

        /// <summary>
        /// Lists the name of every primary key, foreign key, unique constraint and index on the
        /// table. It returns early, writing nothing, when all four are absent.
        /// </summary>
        void WriteConstraintSummary(SqlCeTable table, System.IO.StreamWriter stream)
        {
            if (table.PrimaryKey == null
                && table.ForeignKeys.Count == 0
                && table.Indexes.Count == 0
                && table.UniqueConstraints.Count == 0)
            {
                return;
            }
            stream.Write("<strong>Constraint summary:</strong><br />");
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\"><tr>");
            stream.Write("<tr><th align=\"left\">Type</th><th align=\"left\">Name</th></tr>");
            if (table.PrimaryKey != null)
            {
                stream.Write("<tr><td>Primary Key</td><td>");
                stream.Write(table.PrimaryKey.Name);
                stream.Write("</td></tr>");
            }

            foreach (SqlCeForeignKey fk in table.ForeignKeys)
            {
                stream.Write("<tr><td>Foreign Key</td><td>");
                stream.Write(fk.Name);
                stream.Write("</td></tr>");
            }

            foreach (SqlCeIndex index in table.UniqueConstraints)
            {
                stream.Write("<tr><td>Unique Constraint</td><td>");
                stream.Write(index.Name);
                stream.Write("</td></tr>");
            }

            foreach (SqlCeIndex index in table.Indexes)
            {
                stream.Write("<tr><td>");
                // The label is built in pieces: "U" or "Non-u" plus "nique index" gives "Unique
                // index" or "Non-unique index". WriteIndexes uses the same trick.
                stream.Write(index.IsUnique ? "U" : "Non-u");
                stream.Write("nique index</td><td>");
                stream.Write(index.Name);
                stream.Write("</td></tr>");
            }

            stream.Write("</table><br />");
        }

        /// <summary>
        /// Writes one block per index: a heading, its columns with their collation, and the CREATE
        /// SQL when ShowSqlCreate is on.
        /// </summary>
        void WriteIndexes(SqlCeTable table, System.IO.StreamWriter stream)
        {
            foreach (SqlCeIndex index in table.Indexes)
            {
                stream.Write("<h3>");
                stream.Write(index.IsUnique ? "U" : "Non-u");
                stream.Write("nique index: ");
                stream.Write(index.Name);
                stream.Write("</h3>");

                stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
                stream.Write("<tr><th align=\"left\">Column</th><th>Collation</th></tr>");
                foreach (SqlCeIndexColumn idxCol in index.Columns)
                {
                    stream.Write("<tr><td>");
                    stream.Write(idxCol.Name);
                    stream.Write("</td><td>");
                    stream.Write(idxCol.Collation);
                    stream.Write("</td></tr>");
                }
                stream.Write("</table><br />");

                if (m_settings.ShowSqlCreate)
                {
                    stream.Write("<strong>SQL:</strong><br />");
                    stream.Write("<div style=\"font-family:courier\">");
                    stream.Write(index.CreateCommand.Replace("\r\n", "<br />"));
                    stream.Write("</div>");
                    stream.Write("<br />");
                }
            }
        }

        /// <summary>
        /// Writes the primary key's name, its columns and, when enabled, its SQL. WriteTable calls
        /// this only when PrimaryKey is non-null.
        /// </summary>
        void WritePrimaryKey(SqlCeTable table, System.IO.StreamWriter stream)
        {
            SqlCeIndex pk = table.PrimaryKey as SqlCeIndex;
            stream.Write("<h3>Primary Key: ");
            stream.Write(pk.Name);
            stream.Write("</h3>");

            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
            stream.Write("<tr><th align=\"left\">Columns</th></tr>");
            foreach (SqlCeIndexColumn idxCol in pk.Columns)
            {
                stream.Write("<tr><td align=\"left\">");
                stream.Write(idxCol.Name);
                stream.Write("</td></tr>");
            }
            stream.Write("</table><br />");

            if (m_settings.ShowSqlCreate)
            {
                stream.Write("<strong>SQL:</strong><br />");
                stream.Write("<div style=\"font-family:courier\">");
                stream.Write(pk.CreateCommand.Replace("\r\n", "<br />"));
                stream.Write("</div>");
                stream.Write("<br />");
            }

        }

        /// <summary>
        /// Writes one block per foreign key: the referenced table, the update and delete rules, a
        /// column pairing grid, and the optional SQL.
        /// </summary>
        void WriteForeignKeys(SqlCeTable table, System.IO.StreamWriter stream)
        {
            foreach (SqlCeForeignKey fk in table.ForeignKeys)
            {
                stream.Write("<h3>Foreign Key: ");
                stream.Write(fk.Name);
                stream.Write("</h3>");
                
                stream.Write("<strong>Properties:</strong><br />");
                stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
                stream.Write("<tr><td>Reference table:</td><td>");
                // A link is written only when the referenced table is selected, because otherwise
                // no anchor for it exists in the document. The closing tag repeats the check so
                // the tags stay paired.
                if (m_settings.SelectedTables.Contains(fk.RefTable))
                {
                    stream.Write("<a href=\"#table_");
                    stream.Write(fk.RefTable.Name.Replace(' ', '_'));
                    stream.Write("\">");
                }
                stream.Write(fk.RefTable.Name);
                if (m_settings.SelectedTables.Contains(fk.RefTable))
                {
                    stream.Write("</a>");
                }
                stream.Write("</td></tr>");
                
                stream.Write("<tr><td>On Update:</td><td>");
                // The update and delete rules are turned into text through
                // DbForeignKey.RuleToString.
                stream.Write(DbForeignKey.RuleToString(fk.UpdateRule));
                stream.Write("</td></tr>");

                stream.Write("<tr><td>On Delete:</td><td>");
                stream.Write(DbForeignKey.RuleToString(fk.DeleteRule));
                stream.Write("</td></tr>");
                stream.Write("</table>");

                stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
                stream.Write("<tr>");
                stream.Write("<th>FK Column</th>");
                stream.Write("<th>PK Column</th>");
                stream.Write("<th>Type</th>");
                stream.Write("</tr>");
                // Columns and RefColumns are paired by position: the i-th key column refers to the
                // i-th referenced column. RefColumns must therefore have at least as many entries
                // as Columns.
                for (int i = 0; i < fk.Columns.Count; i++)
                {
                    stream.Write("<tr>");
                    stream.Write("<td>");
                    stream.Write(fk.Columns[i].Name);
                    stream.Write("</td>");

                    stream.Write("<td>");
                    stream.Write(fk.RefColumns[i].Name);
                    stream.Write("</td>");

                    stream.Write("<td>");
                    stream.Write(fk.Columns[i].Type.SqlTypeName);
                    stream.Write("</td>");
                    stream.Write("</tr>");
                }
                stream.Write("</table>");

                if (m_settings.ShowSqlCreate)
                {
                    stream.Write("<strong>SQL:</strong><br />");
                    stream.Write("<div style=\"font-family:courier\">");
                    stream.Write(fk.CreateCommand.Replace("\r\n", "<br />"));
                    stream.Write("</div>");
                    stream.Write("<br />");
                }
            }
        }

        /// <summary>
        /// Writes one block per unique constraint: its name, its columns and, when enabled, its
        /// SQL.
        /// </summary>
        void WriteUniqueConstraints(SqlCeTable table, System.IO.StreamWriter stream)
        {
            foreach (SqlCeIndex index in table.UniqueConstraints)
            {
                stream.Write("<h3>Unique Constraint: ");
                stream.Write(index.Name);
                stream.Write("</h3>");

                stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
                stream.Write("<tr><th align=\"left\">Column</th></tr>");
                foreach (SqlCeIndexColumn idxCol in index.Columns)
                {
                    stream.Write("<tr><td>");
                    stream.Write(idxCol.Name);
                    stream.Write("</td>");
                }
                stream.Write("</table><br />");

                if (m_settings.ShowSqlCreate)
                {
                    stream.Write("<strong>SQL:</strong><br />");
                    stream.Write("<div style=\"font-family:courier\">");
                    stream.Write(index.CreateCommand.Replace("\r\n", "<br />"));
                    stream.Write("</div>");
                    stream.Write("<br />");
                }
            }
        }

        /// <summary>
        /// Finds the tables that refer to the given table by scanning every foreign key of every
        /// table in the database. Add runs once per matching key, so a table with two keys pointing
        /// here is added twice. A self-referencing table adds itself.
        /// </summary>
        DbTableList GetPKReferences(SqlCeTable table)
        {
            DbTableList tableList = new DbTableList();
            foreach (SqlCeTable dbTable in m_db.Tables)
            {
                foreach (SqlCeForeignKey fk in dbTable.ForeignKeys)
                {
                    if (fk.RefTable == table)
                    {
                        tableList.Add(dbTable);
                    }
                }
            }

            return tableList;
        }

        /// <summary>
        /// Collects the referenced table of each of the table's foreign keys, with one Add per key.
        /// </summary>
        DbTableList GetFKReferences(SqlCeTable table)
        {
            DbTableList tableList = new DbTableList();
            foreach (SqlCeForeignKey fk in table.ForeignKeys)
            {
                tableList.Add(fk.RefTable);
            }

            return tableList;
        }

        /// <summary>
        /// Writes a single-row table with "Refers to" on the left and "Referred by" on the right,
        /// each a comma-separated list. For example, Orders referring to Customers and referred by
        /// OrderLines shows "Customers | OrderLines". Nothing is written when both lists are empty.
        /// </summary>
        void WriteReferences(SqlCeTable table, System.IO.StreamWriter stream)
        {
            DbTableList pk = GetPKReferences(table);
            DbTableList fk = GetFKReferences(table);
            if (pk.Count == 0
                && fk.Count == 0)
            {
                return;
            }

            stream.Write("<strong>References:</strong><br />");
            stream.Write("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" class=\"dtTABLE\">");
            stream.Write("<tr><th>Refers to</th><th>Referred by</th></tr>");
            stream.Write("<tr><td>");

            if (fk.Count == 0)
            {
                stream.Write("&nbsp;");
            }
            else
            {
                for (int i = 0; i < fk.Count; i++)
                {
                    DbTable t = fk[i];
                    // The separator goes before every name except the first, so the list has no
                    // trailing comma.
                    if (i > 0) stream.Write(", ");
                    if (m_settings.SelectedTables.Contains(t))
                    {
                        stream.Write("<a href=\"#table_");
                        stream.Write(t.Name.Replace(' ', '_'));
                        stream.Write("\">");
                    }
                    stream.Write(t.Name);
                    if (m_settings.SelectedTables.Contains(t))
                    {
                        stream.Write("</a>");
                    }
                }
            }

            stream.Write("</td><td>");
            if (pk.Count == 0)
            {
                stream.Write("&nbsp;");
            }
            else
            {
                for (int i = 0; i < pk.Count; i++)
                {
                    DbTable t = pk[i];
                    if (i > 0) stream.Write(", ");
                    if (m_settings.SelectedTables.Contains(t))
                    {
                        stream.Write("<a href=\"#table_");
                        stream.Write(t.Name.Replace(' ', '_'));
                        stream.Write("\">");
                    }
                    stream.Write(pk[i].Name);
                    if (m_settings.SelectedTables.Contains(t))
                    {
                        stream.Write("</a>");
                    }
                }
            }
            stream.Write("</td></tr>");
            stream.Write("</table><br />");
        }

        /// <summary>
        /// Opens the document with an XHTML 1.0 Transitional doctype and an empty head. The style
        /// block follows the head, written by WriteStyles, and the body is left open for the
        /// sections.
        /// </summary>
        void StartDoc(System.IO.StreamWriter stream)
        {
            stream.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            stream.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            stream.Write("<head>");
            stream.Write("</head>");
            WriteStyles(stream);
            stream.Write("<body>");
        }

        /// <summary>
        /// Closes the body and html elements that StartDoc opened. Generate calls it last.
        /// </summary>
        void EndDoc(System.IO.StreamWriter stream)
        {
            stream.Write("</body>");
            stream.Write("</html>");
        }
        
    }
}
