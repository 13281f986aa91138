/*
 * Connects a pipe over RAPI and lets the user pick files on the remote device through a remote
 * file dialog bound to that same pipe. Chosen names, and a version in create mode, are written
 * into the SqlCeDatabase that the caller passes in.
 */
using System;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;

namespace DataPortConsole
{
	public class RapiConnection : PipeConnection
	{
		public RapiConnection(System.Data.DataSet dsConfig)
			: base(dsConfig) { }


		/// <summary>
		/// The result is whatever status the pipe's RAPI open attempt returns.
		/// </summary>
		public override PipeStatus TryConnect()
		{
			return m_pipe.TryOpenRAPI();
		}

		public override bool SelectDatabaseFileName(SqlCeDatabase dbSqlCe, FileSelectMode mode)
		{
			Dallerex.Data.Gui.RemoteFileOpenDialog dlg = new Dallerex.Data.Gui.RemoteFileOpenDialog(m_pipe);

			// Create shows a save dialog and also copies the chosen version. FromDB and any other
			// mode open an existing file with version selection off, so only FileName changes.
			// dbSqlCe is changed only when the dialog returns OK.
			switch (mode)
			{
				case FileSelectMode.Create:
					dlg.Text = "Create Database File";
					dlg.SaveMode = true;
					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						dbSqlCe.FileName = dlg.FileName;
						dbSqlCe.Version = dlg.Version;
						return true;
					}
					break;

				case FileSelectMode.FromDB:
				default:
					dlg.EnableVersion = false;
					dlg.SaveMode = false;
					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						dbSqlCe.FileName = dlg.FileName;
						return true;
					}
					break;
			}
			return false;
		}

		public override string SelectFileName()
		{
			Dallerex.Data.Gui.RemoteFileOpenDialog dlg = new Dallerex.Data.Gui.RemoteFileOpenDialog(m_pipe);

			dlg.EnableVersion = false;
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return dlg.FileName;
			}
			// A cancelled dialog gives an empty string, not null.
			return "";
		}

		public override SqlCeDatabase CreateDatabase()
		{
			return null;
		}
	}

}
