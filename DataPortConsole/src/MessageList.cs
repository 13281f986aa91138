/*
 * Dockable panel that lists console messages and transfer errors in a one-column list view, using
 * each item's message type as its image index. A transfer error keeps its error object in the
 * item's Tag so that a double-click can open a detail dialog. Each column width change is written
 * back to user settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Dallerex.Data;
using Dallerex.Data.Gui;

namespace DataPortConsole
{
	public partial class MessageList : DockContent
	{
		public MessageList()
		{
			InitializeComponent();
		}

		private void toolClear_Click(object sender, EventArgs e)
		{
			listMsg.Items.Clear();
		}

		public void Add(ConsoleMessageType type, string strMessage)
		{
            // The enum value is used directly as the image index, so its values must line up with
            // the order of the image list.
            ListViewItem item = new ListViewItem(strMessage, (int)type);
			listMsg.Items.Add(item);
			item.EnsureVisible();
		}

		public void Add(TransferError transferError)
		{
			ListViewItem item = new ListViewItem(transferError.Description, (int)ConsoleMessageType.Error);
			item.Tag = transferError;
			listMsg.Items.Add(item);
			item.EnsureVisible();
		}

		private void ShowItem(ListViewItem item)
		{
			if (item == null)
			{
				return;
			}

			// Items without a TransferError in Tag, such as plain messages, do nothing on
			// double-click.
			if (item.Tag is TransferError)
			{
				TransferError transferError = item.Tag as TransferError;

				TransferErrorDialog dlg = new TransferErrorDialog(transferError);

				dlg.ShowDialog();
			}

		}

		private void listMsg_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listMsg.SelectedItems.Count == 1)
			{
				ShowItem(listMsg.SelectedItems[0]);
			}
		}

		private void listMsg_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			Properties.Settings.Default.MsgLstDescriptionWidth = colDesc.Width;
		}

        private void menuListClear_Click(object sender, EventArgs e)
        {
            listMsg.Items.Clear();
        }

	}
}
