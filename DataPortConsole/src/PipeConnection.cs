/*
 * A connection owns one Pipe, and the database list and sync client it builds are both constructed
 * on that same pipe. Recycle swaps in a fresh pipe and rebuilds both so they never refer to the
 * disposed one. The base class returns inert defaults from its virtual hooks, and SocketConnection
 * overrides them to open a socket and pick remote files through dialogs. OpenDatabase gets a file
 * name from SelectFileName, then TryOpenDatabase opens it. Opening repeats after a password prompt
 * or a properties dialog, and ends on success, cancel or an unrecoverable error.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Dallerex;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole.Database.Properties;


namespace DataPortConsole
{
	public class PipeConnection
	{
		protected ConnectionDatabaseList m_databases;
		protected DataSet m_dsConfig;
		protected SqlCeSyncClient m_syncClient;
		protected string m_strName;
		/// <summary>
		/// Passed to m_databases, m_syncClient and every SqlCeDatabase created here; only Recycle
		/// replaces it.
		/// </summary>
		protected Pipe m_pipe = new Pipe();
		protected bool m_bAllowClose = true;

		public PipeConnection(DataSet dsConfig)
		{
			m_dsConfig = dsConfig;
			m_databases = new ConnectionDatabaseList(m_pipe, dsConfig);
			m_syncClient = new SqlCeSyncClient(m_pipe);
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		[Browsable(false)]
		public Pipe Pipe
		{
			get { return m_pipe; }
		}

		[Browsable(false)]
		public bool AllowClose
		{
			get { return m_bAllowClose; }
		}

		/// <summary>
		/// The base version has no transport and reports ConnectionLost; SocketConnection overrides
		/// it.
		/// </summary>
		virtual public PipeStatus TryConnect()
		{
			return PipeStatus.ConnectionLost;
		}

		[Browsable(false)]
		public ConnectionDatabaseList Databases
		{
			get { return m_databases; }
		}

		public SqlCeSyncClient SyncClient
		{
			get { return m_syncClient; }
		}

		/// <summary>
		/// Renew the pipe object in order to be able to recieve connections again.
		/// </summary>
		public void Recycle()
		{
			// The old pipe is closed and disposed before being replaced. The list and sync client
			// are rebuilt because each was constructed with the old pipe.
			m_pipe.Close();
			m_pipe.Dispose();

			m_pipe = new Pipe();
			m_databases = new ConnectionDatabaseList(m_pipe, m_dsConfig);
			m_syncClient = new SqlCeSyncClient(m_pipe);

		}

		virtual public SqlCeDatabase CreateDatabase()
		{
			return null;
		}

		virtual public string SelectFileName()
		{
			return "";
		}

		virtual public bool SelectDatabaseFileName(SqlCeDatabase dbSqlCe, FileSelectMode mode)
		{
			return false;
		}

		public SqlCeDatabase OpenDatabase()
		{
			string strFileName = SelectFileName();
			// An empty name means no file was chosen; the base SelectFileName always returns
			// empty, so the base class opens nothing.
			if (strFileName.Length > 0)
			{
				return TryOpenDatabase(strFileName);
			}

			return null;
		}

		protected SqlCeDatabase TryOpenDatabase(string strFileName)
		{
			SqlCeDatabase dbSqlCe = new SqlCeDatabase(m_pipe, strFileName);

			bool bRetry = true;
			// The loop repeats only when a password was entered or the properties dialog was not
			// cancelled; every other branch clears bRetry or returns.
			while (bRetry)
			{
				if (dbSqlCe.Open())
				{
					return dbSqlCe;
				}
				else
				{
					// With no error queued on the pipe there is nothing to classify, so a plain
					// message box is shown and opening stops.
					if (m_pipe.ErrorCount > 0)
					{
						// Handle encrypted database errors, and retry if password is entered
						PipeMessage message = m_pipe.GetError();
						SqlCeException exception = new SqlCeException(message);
						HResult hResult = new HResult(exception.HResult);
						if (hResult.Value == unchecked((int)0x80040E4D))	// DB_SEC_E_AUTH_FAILED
						{
							DatabasePasswordDialog dlgDbPassword = new DatabasePasswordDialog();

							// OK stores the password and encryption flag on the same dbSqlCe, and
							// the next pass calls Open with them.
							if (dlgDbPassword.ShowDialog() == DialogResult.OK)
							{
								dbSqlCe.Password = dlgDbPassword.Password;
								dbSqlCe.Encrypted = dlgDbPassword.Encrypted;
							}
							else
							{
								bRetry = false;
							}
						}
						else if (hResult.Value == unchecked((int)0x80004005))		// E_FAIL
						{
							// An E_FAIL with any other native error shows the default exception
							// dialog and stops.
							if (exception.NativeError == 25104)
							{
								// Show database version failure
								DatabasePropertiesDialog dlgDbProperties = new DatabasePropertiesDialog();
								DatabaseProperties dbprop = new DatabaseProperties(dbSqlCe);

								dlgDbProperties.SelectedObject = dbprop;

								// Any result other than Cancel retries Open on the same dbSqlCe.
								if (dlgDbProperties.ShowDialog() == DialogResult.Cancel)
								{
									bRetry = false;
								}
							}
							else
							{
								DbExceptionDialog dlgException = new DbExceptionDialog(exception);

								dlgException.ShowDialog();
								bRetry = false;
							}
						}
						else
						{
							// Show the default exception dialog
							DbExceptionDialog dlgException = new DbExceptionDialog(exception);

							dlgException.ShowDialog();
							bRetry = false;
						}
					}
					else
					{
						MessageBox.Show("Failed to open database " + strFileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						bRetry = false;
					}
				}
			}

			// Only reached after giving up, so a database leaves this method only if it opened.
			dbSqlCe.Dispose();

			return null;
		}

	}


	public class SocketConnection : PipeConnection
	{
		private string m_strHost;
		private int m_nPort;

		/// <summary>
		/// Used only by the IP-address constructor; the host-name constructor leaves it as None.
		/// </summary>
		private System.Net.IPAddress m_ipAddr = System.Net.IPAddress.None;

		public SocketConnection(System.Net.IPAddress ipAddr, int nPort, DataSet dsConfig) : base(dsConfig)
		{
			m_ipAddr = ipAddr;
			m_nPort = nPort;
		}

		public SocketConnection(string strHostName, int nPort, DataSet dsConfig) : base(dsConfig)
		{
			m_strHost = strHostName;
			m_nPort = nPort;
		}

		override public PipeStatus TryConnect()
		{
			// The host-name constructor is the only one that sets m_strHost, so a non-null host
			// always takes precedence over the address.
			if (m_strHost != null)
			{
				return m_pipe.TryOpenSocket(m_strHost, m_nPort);
			}
			else
			{
				return m_pipe.TryOpenSocket(m_ipAddr, m_nPort);
			}
		}

		override public bool SelectDatabaseFileName(SqlCeDatabase dbSqlCe, FileSelectMode mode)
		{
			RemoteFileOpenDialog dlgRemoteFileOpen = new RemoteFileOpenDialog(m_pipe);
			
			// Create mode lets the dialog choose a version and copies it to dbSqlCe; other modes
			// disable version choice and copy only the file name. Cancel returns false and leaves
			// dbSqlCe unchanged.
			if (mode == FileSelectMode.Create)
			{
				dlgRemoteFileOpen.Text = "Create Database File";
				dlgRemoteFileOpen.SaveMode = true;

				if (dlgRemoteFileOpen.ShowDialog() == DialogResult.OK)
				{
					dbSqlCe.FileName = dlgRemoteFileOpen.FileName;
					dbSqlCe.Version = dlgRemoteFileOpen.Version;
					return true;
				}				
			}
			else
			{
				dlgRemoteFileOpen.EnableVersion = false;
				dlgRemoteFileOpen.SaveMode = false;

				if (dlgRemoteFileOpen.ShowDialog() == DialogResult.OK)
				{
					dbSqlCe.FileName = dlgRemoteFileOpen.FileName;
					return true;
				}
			}
			return false;
		}

		override public string SelectFileName()
		{
			RemoteFileOpenDialog dlgRemoteFileOpen = new RemoteFileOpenDialog(m_pipe);
			if (dlgRemoteFileOpen.ShowDialog() == DialogResult.OK)
			{
				return dlgRemoteFileOpen.FileName;
			}

			return "";
		}

		override public SqlCeDatabase CreateDatabase()
		{
			RemoteFileOpenDialog dlgRemoteFileOpen = new RemoteFileOpenDialog(m_pipe);
			dlgRemoteFileOpen.Text = "Create Database File";

			if (dlgRemoteFileOpen.ShowDialog() == DialogResult.OK)
			{
				DatabasePasswordDialog dlgDbPassword = new DatabasePasswordDialog();

				SqlCeDatabase dbSqlCe = new SqlCeDatabase(m_pipe, dlgRemoteFileOpen.FileName);
				// Cancelling the password prompt still returns the database, just without a
				// password or encryption setting. Null is returned only when the file dialog is
				// cancelled.
				if (dlgDbPassword.ShowDialog() == DialogResult.OK)
				{
					dbSqlCe.Password = dlgDbPassword.Password;
					dbSqlCe.Encrypted = dlgDbPassword.Encrypted;
				}

				dbSqlCe.Version = dlgRemoteFileOpen.Version;

				return dbSqlCe;
			}

			return null;
		}
	}
}
