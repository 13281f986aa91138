using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DataPortConsole.Database.Properties;

using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
    public partial class IndexStatsForm : ConsoleDockContent
    {
        DataTable           m_dtMain = null;
        DataTable           m_dtSteps = null;
        DataTable           m_dtColumns = null;

        DatabaseProperties  m_dbProps = null;
        TableProperties     m_tblProps = null;
        IndexProperties     m_idxProps = null;

        /// <summary>
        /// Composite constructor.
        /// </summary>
        /// <param name="dbProps">Use DatabaseProperties.  Cannot be null.</param>
        /// <param name="tblProps">Use TableProperties.  Can be null.</param>
        /// <param name="idxProps">Use IndexProperties.  Can be null.</param>
        /// <remarks>When being used for the database level, tableProp and idxProps
        /// should be null.  When being used for the table level, 
        /// idxProps should be null.
        /// </remarks>
        public IndexStatsForm( DatabaseProperties dbProps, TableProperties tblProps, IndexProperties idxProps )
        {
            InitializeComponent();

            // Shows the Close and Close All But This menu when the dock tab is right-clicked.
            this.TabPageContextMenuStrip = this.menuTab;

            m_dbProps = dbProps;
            m_tblProps = tblProps;
            m_idxProps = idxProps;

            // The first title uses the shortcut. Later titles come from GetDisplayName when the
            // properties change.
            TabText = this.Text = "Statistics: " + dbProps.Shortcut;

            dbProps.Changed += new DatabasePropertiesChangedEventHandler( dbProps_Changed );
            dbProps.Database.Closed += new EventHandler( Database_Closed );

            LoadMainStatistics();
        }

        void dbProps_Changed( DatabaseProperties dbProps )
        {
            TabText = this.Text = "Statistics: " + dbProps.GetDisplayName();
        }

        void Database_Closed( object sender, EventArgs e )
        {
            // The loaded rows stay visible, but the user can no longer interact with them once the
            // database is closed.
            gridMain.Enabled = false;
            gridColumns.Enabled = false;
            gridSteps.Enabled = false;
        }

        /// <summary>
        /// Doubles each single quote so a name stays inside its SQL literal: O'Brien becomes
        /// O''Brien.
        /// </summary>
        static string QuoteLiteral( object value )
        {
            return Convert.ToString( value ).Replace( "'", "''" );
        }

        void LoadMainStatistics()
        {
            SqlCeCmd2 cmd = new SqlCeCmd2( m_dbProps.Database );
            SqlCeRowset rst = null;

            StringBuilder sql = new StringBuilder();

            // call sp_show_statistics to get the main statistics grid
            sql.Append( "sp_show_statistics" );

            // The table check runs first, so when both tableProps and idxProps are set only the
            // table name is passed and the index is ignored. When both are null, the procedure
            // runs with no arguments and covers the whole database.
            if ( m_tblProps != null )
            {
                sql.Append( " '" );
                sql.Append( QuoteLiteral( m_tblProps.Name ) );
                sql.Append( "'" );
            }
            else if ( m_idxProps != null )
            {
                sql.Append( " '" );
                sql.Append( QuoteLiteral( ((DbIndex)m_idxProps.Index).Table.Name ) );
                sql.Append( "','" );
                sql.Append( QuoteLiteral( m_idxProps.Name ) );
                sql.Append( "'" );
            }

            cmd.CommandText = sql.ToString();

            try
            {
                rst = cmd.ExecuteQuery();
                m_dtMain = rst.BuildDataTable( "Main" );
                // At most 5000 rows are loaded into the summary grid.
                rst.LoadDataTable( m_dtMain, 5000 );

                // load the columns in the Main Grid
                bindMain.DataSource = m_dtMain;
                gridMain.DataSource = bindMain;

                // The detail loaders cast bindMain.Current, so a current row has to exist before
                // they can run.
                if ( m_dtMain.Rows.Count > 0 )
                    bindMain.MoveFirst();
            }
            catch
            {
                // A failed query is swallowed and leaves the summary grid with no rows.
                bindMain.DataSource = null;
            }
            finally
            {
                if ( rst != null )
                    rst.Dispose();
            }
        }

        void LoadColumnStatistics()
        {
            SqlCeCmd2 cmd = new SqlCeCmd2( m_dbProps.Database );
            SqlCeRowset rst = null;

            StringBuilder sql = new StringBuilder();

            // get the current row of the linked table (Bind Main)
            DataRow row = ((DataRowView)bindMain.Current).Row;

            // The first two columns of the current summary row are passed as the table and index
            // names, so this depends on the column order that sp_show_statistics returns.
            sql.Append( "sp_show_statistics_columns '" );
            sql.Append( QuoteLiteral( row[0] ) );
            sql.Append( "','" );
            sql.Append( QuoteLiteral( row[1] ) );
            sql.Append( "'" );

            cmd.CommandText = sql.ToString();

            try
            {
                rst = cmd.ExecuteQuery();
                m_dtColumns = rst.BuildDataTable( "Columns" );
                rst.LoadDataTable( m_dtColumns, 5000 );

                // load the rows in the Columns Grid
                gridColumns.DataSource = m_dtColumns;
            }
            catch
            {
                // On failure the tab is emptied instead of keeping the previous index's columns.
                gridColumns.DataSource = null;
            }
            finally
            {
                if ( rst != null )
                    rst.Dispose();
            }
        }

        void LoadStepStatistics()
        {
            SqlCeCmd2 cmd = new SqlCeCmd2( m_dbProps.Database );
            SqlCeRowset rst = null;

            StringBuilder sql = new StringBuilder();

            // get the current row of the linked table (Bind Main)
            DataRow row = ((DataRowView)bindMain.Current).Row;

            // Uses the same first-two-columns rule as the column statistics query.
            sql.Append( "sp_show_statistics_steps '" );
            sql.Append( QuoteLiteral( row[0] ) );
            sql.Append( "','" );
            sql.Append( QuoteLiteral( row[1] ) );
            sql.Append( "'" );

            cmd.CommandText = sql.ToString();

            try
            {
                rst = cmd.ExecuteQuery();
                m_dtSteps = rst.BuildDataTable( "Columns" );
                rst.LoadDataTable( m_dtSteps, 5000 );

                // load the rows in the Steps Grid
                gridSteps.DataSource = m_dtSteps;
            }
            catch
            {
                // On failure the tab is emptied instead of keeping the previous index's steps.
                gridSteps.DataSource = null;
            }
            finally
            {
                if ( rst != null )
                    rst.Dispose();
            }
        }

        private void bindMain_PositionChanged( object sender, EventArgs e )
        {
            // Runs on every move in the summary grid, so each row change issues two more queries
            // against the database. Mono raises it also before any row is bound (EndInit), when
            // there is no current row for the detail loaders, and while it binds the rows, at
            // position -1, where its Current throws.
            if ( bindMain.Position < 0 || bindMain.Current == null )
                return;
            LoadColumnStatistics();
            LoadStepStatistics();
        }

        private void menuTabClose_Click( object sender, EventArgs e )
        {
            CloseThis();
        }

        private void menuTabCloseAllButThis_Click( object sender, EventArgs e )
        {
            CloseAllButThis();
        }

    }
}
