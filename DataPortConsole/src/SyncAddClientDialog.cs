/*
 * Lets the user pick a connection and then one of its databases, enabling OK only once a database
 * is selected. Both lists are filled in the same order as their sources, so the getters turn the
 * selected indexes straight back into the connection and its DatabaseProperties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
    /// <summary>
    /// Picks the client of a sync source: an open connection and one of its databases, into which
    /// the source's tables are copied.
    /// </summary>
    public partial class SyncAddClientDialog : Form
    {
        private List<PipeConnection> m_connections;

        public SyncAddClientDialog(List<PipeConnection> connections)
        {
            InitializeComponent();
            m_connections = connections;
            foreach (PipeConnection conn in connections)
            {
                cbxConnection.Items.Add(conn.Name);
            }
            // Setting index 0 raises SelectedIndexChanged, which fills the database list; with no
            // connections nothing is selected and OK stays disabled.
            if (connections.Count > 0)
                cbxConnection.SelectedIndex = 0;
        }

        public PipeConnection PipeConnection
        {
            get { return m_connections[cbxConnection.SelectedIndex]; }
        }

        public DatabaseProperties DatabaseProperties
        {
            get { return PipeConnection.Databases[listDatabases.SelectedIndex]; }
        }

        private void cbxConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            listDatabases.Items.Clear();
            ConnectionDatabaseList databases = PipeConnection.Databases;
            for (int i = 0; i < databases.Count; i++)
            {
                listDatabases.Items.Add(databases[i].FileName);
            }
            // Clearing the list drops any database pick, so OK waits for a new one.
            btnOK.Enabled = false;
        }

        private void listDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = listDatabases.SelectedIndex != -1;
        }
    }
}
