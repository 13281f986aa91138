/*
 * Lists pipe connections so the user can pick one as the synchronization client. Each row keeps
 * its connection in Tag and shows an icon for the connection kind. The chosen connection is stored
 * in m_conn on selection or double-click and read back through Connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dallerex.Data.Sync;

namespace DataPortConsole
{
    public partial class SyncSelectClientDialog : Form
    {
        public SyncSelectClientDialog(List<PipeConnection> connections, SyncSource syncSrc)
        {
            InitializeComponent();

            btnOK.Enabled = false;

            foreach (PipeConnection conn in connections)
            {
                ListViewItem item = new ListViewItem();
                item.Text = conn.Name;
                item.Tag = conn;

                // Connections of any other kind keep the default image index.
                if (conn is LocalConnection)
                {
                    item.ImageIndex = 0;
                }
                else if (conn is RapiConnection)
                {
                    item.ImageIndex = 1;
                }
                else if (conn is SocketConnection)
                {
                    item.ImageIndex = 2;
                }

                // The client name and database columns are filled only when the connection's sync
                // client has a Guid that the sync source finds. Otherwise the row shows just the
                // connection name.
                if (conn.SyncClient.HasGuid)
                {
                    int index = syncSrc.FindClient(conn.SyncClient.Guid);

                    if (index != -1)
                    {
                        SyncClient client = syncSrc.Clients[index];

                        item.SubItems.Add(client.Name);
                        item.SubItems.Add(client.FileName);
                    }
                }

                listSync.Items.Add(item);
            }
        }

        public PipeConnection Connection
        {
            get
            {
                return m_conn;
            }
        }


        private void listSync_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events are ignored, so m_conn keeps the last selected connection and OK
            // stays enabled.
            if (e.IsSelected)
            {
                btnOK.Enabled = true;
                m_conn = e.Item.Tag as PipeConnection;
            }
        }

        private void listSync_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listSync.SelectedItems.Count == 1)
            {
                ListViewItem item = listSync.SelectedItems[0];
                m_conn = item.Tag as PipeConnection;

                Close();
            }
        }

        private PipeConnection m_conn;
    }
}
