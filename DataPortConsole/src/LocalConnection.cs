/*
 * Connects to databases on the local machine, built on PipeConnection. TryConnect opens the base
 * class's pipe locally, and SelectDatabaseFileName picks .sdf files with the standard file
 * dialogs. The base flag m_bAllowClose is cleared at construction, and CreateDatabase and
 * SelectFileName return at once without showing anything.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.Sql;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;

namespace DataPortConsole
{
    public class LocalConnection : PipeConnection
    {
        private OpenFileDialog m_fileDlg = new OpenFileDialog();

        public LocalConnection(DataSet dsConfig)
            : base(dsConfig)
        {
            m_bAllowClose = false;
        }

        public override PipeStatus TryConnect()
        {
            return m_pipe.TryOpenLocal();
        }

        /// <summary>
        /// Create shows a save dialog, and Open or FromDB shows an open dialog. On OK it sets
        /// dbSqlCe.FileName and returns true; on Cancel it returns false and leaves dbSqlCe
        /// unchanged.
        /// </summary>
        public override bool SelectDatabaseFileName(SqlCeDatabase dbSqlCe, FileSelectMode mode)
        {
            if (mode == FileSelectMode.Create)
            {
                SaveFileDialog file = new SaveFileDialog();
                
                file.DefaultExt = "sdf";
                file.Filter = "SQL Compact Edition 3.0-3.1|*.sdf|SQL Compact Edition 3.5|*.sdf";
                // Both filters match *.sdf, so the chosen filter only selects the version;
                // FilterIndex is 1-based, so the default 2 selects 3.5.
                file.FilterIndex = 2;
                file.Title = "Create a SQL Compact Edition file";
                if (file.ShowDialog() == DialogResult.OK)
                {
                    dbSqlCe.FileName = file.FileName;
                    // Index 1, the 3.0-3.1 entry, gives SqlCe30; any other index gives SqlCe35.
                    if (file.FilterIndex == 1)
                    {
                        dbSqlCe.Version = SqlCeVersion.SqlCe30;
                    }
                    else
                    {
                        dbSqlCe.Version = SqlCeVersion.SqlCe35;
                    }
                    return true;
                }
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.DefaultExt = "sdf";
                dlg.Filter = "SQL Compact Edition|*.sdf|All files|*.*";
                dlg.Multiselect = false;
                dlg.Title = "Select a SQL Compact Edition file";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    dbSqlCe.FileName = dlg.FileName;
                    return true;
                }
            }
            return false;
        }

        public override SqlCeDatabase CreateDatabase()
        {
            return null;
        }

        public override string SelectFileName()
        {
            return "";
        }
    }
}
