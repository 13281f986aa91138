/*
 * Wraps one database object with the settings the console shows in its property grid, and keeps
 * per-table property objects. The constructor subscribes to the database's open and close events
 * and re-raises them as Opened and Closed with this object as sender, so listeners need no
 * reference to the database itself. A shortcut name and a flag choose the text shown for the
 * database, and changing either one raises Changed so views can redraw. Table property objects are
 * cached in a map keyed by table, so each table gets one shared instance.
 */
namespace DataPortConsole.Database.Properties
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Security.Cryptography;

	using Dallerex.Remote;
	using Dallerex.Data;
	using Dallerex.Data.SqlCe;
	using Dallerex.Data.SqlCe.Core;

	public delegate void DatabasePropertiesChangedEventHandler(DatabaseProperties dbProps);

	public class DatabaseProperties : OpenDatabaseProperties
	{
		#region Fields

		/// <summary>
		/// Applied to the database's pipe each time the Database property is read while the
		/// database is open.
		/// </summary>
		private int m_nTimeout = 10000;

		private string m_strShortcut;
		private bool m_bUseShortcut;
		private bool m_bAskPassword;
		private bool m_bGroupTables;

		/// <summary>
		/// Created empty here and handed out as the live list, so callers add and remove diagrams
		/// on it directly.
		/// </summary>
		private List<DiagramProperties> m_diagrams;

		private DatabasePropertiesChangedEventHandler m_changeEvent;

		/// <summary>
		/// Filled only by NewTableProperties and read by GetTableProperties, so it holds one entry
		/// per table that has been asked for.
		/// </summary>
		private Dictionary<SqlCeTable, TableProperties> m_tablePropsMap;

		#endregion

		#region Constructors

		public DatabaseProperties (SqlCeDatabase database) 
			: base (database)
		{
			m_diagrams = new List<DiagramProperties>();

			// The default shortcut is the server index as text, so index 3 shows as "3" until the
			// user renames it.
			m_strShortcut = database.ServerIndex.ToString ();
			// Starts true when the database already carries a non-empty password.
			m_bAskPassword = database.Password.Length > 0;
			m_tablePropsMap = new Dictionary<SqlCeTable,TableProperties>();

			database.Opened += new EventHandler (database_Opened);
			database.Closed += new EventHandler (database_Closed);
		}

		#endregion

		#region Event handlers

		private void database_Closed(object sender, EventArgs e)
		{
			OnClose ();
		}

		private void database_Opened(object sender, EventArgs e)
		{
			OnOpen ();
		}

		private void OnOpen ()
		{
			if (Opened != null)
                Opened (this, EventArgs.Empty);
		}

		private void OnClose ()
		{
			if (Closed != null)
                Closed (this, EventArgs.Empty);
		}

		#endregion

		#region Events

		public event EventHandler Opened;

		public event EventHandler Closed;

		/// <summary>
		/// Explicit accessors over a private delegate. It is raised only by the Shortcut and
		/// UseShortcut setters, not by TempPath, AskPassword or GroupTables.
		/// </summary>
		public event DatabasePropertiesChangedEventHandler Changed
		{
			add { m_changeEvent += value; }
			remove { m_changeEvent -= value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Get-or-create: a second call with the same table returns the instance stored by the
		/// first call, so settings already held on it are kept.
		/// </summary>
		public TableProperties NewTableProperties (SqlCeTable table)
		{
			if (m_tablePropsMap.ContainsKey (table))
			{
				return m_tablePropsMap[table];
			}

			TableProperties props = new TableProperties (table, this);
			m_tablePropsMap[table] = props;
			return props;
		}

		/// <summary>
		/// Creates nothing; the dictionary indexer throws KeyNotFoundException when
		/// NewTableProperties was never called for this table.
		/// </summary>
		public TableProperties GetTableProperties (SqlCeTable table)
		{
			return m_tablePropsMap[table];
		}

		private void OnChange ()
		{
			if (m_changeEvent != null)
            {
				m_changeEvent (this);
            }
		}

		#endregion

		#region Properties

		[Browsable (false)]
		public List<DiagramProperties> Diagrams
		{
			get { return m_diagrams; }
		}

		[Browsable (false)]
		public SqlCeDatabase Database
		{
			// Reapplies the timeout on every read before handing out the database. When the
			// database is closed, the pipe is fetched but left unchanged.
			get
			{
				Pipe pipe = m_database.GetPipe ();
				if (m_database.IsOpen) pipe.Timeout = m_nTimeout;

				return m_database;
			}
		}

		[Category("Database")]
		[Description("Database file name on the target device.")]
		[DisplayName ("File name")]
		public string FileName
		{
			get { return m_database.FileName; }
		}

		[Category ("Database")]
		[Description ("Temporary file directory.")]
		[DisplayName ("Temporary file directory")]
		public string TempPath
		{
			get { return m_database.TempPath; }
			set { m_database.TempPath = value; }
		}

		[Category("Database")]
		[Description ("Database engine version.")]
		public string Version
		{
			get 
			{
				// Turns the engine version into a display label; a version without a case gives
				// "Unknown".
				switch (m_database.Version)
				{
					case SqlCeVersion.SqlCe20: return "SQL CE 2.0";
					case SqlCeVersion.SqlCe30: return "SQL Compact Edition 3.0";
					case SqlCeVersion.SqlCe35: return "SQL Compact Edition 3.5";
					case SqlCeVersion.SqlCe40: return "SQL Compact Edition 4.0";
					default: return "Unknown";
				}
			}
		}

		[Category ("Database")]
		[Description ("Set to true if the database needs a password.")]
		[DisplayName ("Ask password")]
		public bool AskPassword
		{
			get { return m_bAskPassword; }
			set { m_bAskPassword = value; }
		}

		[Category("Database")]
		[Description ("Connection string for SqlCeConnection.")]
		[DisplayName ("Connection string")]
		public string Connection
		{
			get { return m_database.GetConnectionString (); }
		}

		[Category ("Display")]
		[Description ("Database shortcut name.")]
		public string Shortcut
		{
			get { return m_strShortcut; }
			set 
			{
				m_strShortcut = value;

				OnChange ();
			}
		}

		[Category ("Display")]
		[Description ("Use shortcut name.")]
		[DisplayName ("Use shortcut")]
		public bool UseShortcut
		{
			get { return m_bUseShortcut; }
			set
			{
				m_bUseShortcut = value;

				OnChange ();
			}
		}

		/// <summary>
		/// With UseShortcut on and shortcut "Orders" this gives "Orders"; with it off it gives the
		/// file name on the device.
		/// </summary>
		public string GetDisplayName ()
		{
			if (m_bUseShortcut)
				return m_strShortcut;
			else
				return m_database.FileName;
		}

		/// <summary>
		/// Returning the display name lets controls that show objects through ToString show the
		/// same text.
		/// </summary>
		public override string ToString()
		{
			return GetDisplayName ();
		}

		[Browsable (false)]
		public bool GroupTables
		{
			get { return m_bGroupTables; }
			set { m_bGroupTables = value; }
		}

		[Category("Server")]
		[Description ("Server index in RemSqlCe.dll or LocSqlCe.dll. A value of -1 after the database was open means an old version of the DLL.")]
		[DisplayName ("Server index")]
		public int ServerIndex
		{
			get { return m_database.ServerIndex; }
		}

		[Category ("Schema")]
		[Description ("Number of tables in the database.")]
		[DisplayName ("Number of tables")]
		public int TableCount
		{
			get { return m_database.Tables.Count; }
		}

		#endregion
	}
}
