/*
 * Exposes one sync source to a property grid and keeps its tree node in step with it. Renaming the
 * source or changing whether it is selected writes to the source, saves at once, and updates the
 * node's text or icon. Source is marked not browsable, so it stays out of the grid but code can
 * still reach it. LoadSyncClients fetches clients only when none are loaded and reports failures
 * in dialogs instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dallerex.Data;
using Dallerex.Data.Sync;
using Dallerex.Data.Sync.Core;
using Dallerex.Data.Gui;

namespace DataPortConsole.Database.Properties
{
    public class SyncProperties : PropertyBase
    {
        protected SyncSource m_syncSrc;
        public SyncProperties(SyncSource syncSrc, TreeNode treeNode)
            : base(treeNode)
        {
            m_syncSrc = syncSrc;
        }

        [Browsable(false)]
        public SyncSource Source
        {
            get { return m_syncSrc; }
        }

        [Category("Sync Source")]
        public string Name
        {
            get { return m_syncSrc.Name; }
            // A new name also retitles the tree node and is saved straight away; there is no
            // separate commit step.
            set
            {
                m_syncSrc.Name = value;
                m_treeNode.Text = value;
                m_syncSrc.Save();
            }
        }

        [Category("Sync Source")]
        public string DatabaseType
        {
            get
            {
                SyncSourceType srcType = m_syncSrc.SyncSourceType;
                // Only Jet sources get a readable label; every other type reports "Unknown type.".
                if (srcType == SyncSourceType.Jet)
                    return "Microsoft Access";
                else
                    return "Unknown type.";
            }
        }

        [Category("Sync Source")]
        public bool Selected
        {
            get { return m_syncSrc.IsSelected; }
            set
            {
                m_syncSrc.IsSelected = value;
                m_syncSrc.Save();
                // A selected source gets image 27 and a deselected one gets 28, for both the
                // normal and selected states of the node.
                if (value == true)
                {
                    m_treeNode.ImageIndex = 27;
                    m_treeNode.SelectedImageIndex = 27;
                }
                else
                {
                    m_treeNode.ImageIndex = 28;
                    m_treeNode.SelectedImageIndex = 28;
                }
            }
        }

        [Category("Sync Source")]
        public string FileName
        {
            get { return m_syncSrc.FileName; }
        }

        public void LoadSyncClients(Form parent, ConsoleLicense license)
        {
            // Clients load only while the list is empty, so later calls after a successful load do
            // nothing, and a load that leaves the list empty is tried again on the next call.
            if (m_syncSrc.Clients.Count == 0)
            {
                try
                {
                    parent.Cursor = Cursors.WaitCursor;
                    m_syncSrc.LoadClients();
                }
                catch (DbException exc)
                {
                    DbExceptionDialog dlg = new DbExceptionDialog(exc);
                    // The cursor is restored before the modal dialog opens, so the dialog never
                    // shows the wait cursor; the reset after the try runs on every path as well.
                    parent.Cursor = Cursors.Default;
                    dlg.ShowDialog();
                }
                catch (Exception exc)
                {
                    parent.Cursor = Cursors.Default;
                    MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                parent.Cursor = Cursors.Default;
            }
        }
    }
}
