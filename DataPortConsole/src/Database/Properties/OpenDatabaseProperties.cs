/*
 * Drops a table from the open database with a quoted DROP TABLE command, then updates the table
 * list and notifies the table; failures are shown in a dialog rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Text;
using Dallerex.Data;
using Dallerex.Data.Gui.SqlCe;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Properties
{
    /// <summary>
	/// Properties for the opened database
	/// </summary>
	public class OpenDatabaseProperties : SqlCeOpenProperties
	{
		#region Constructors
        public OpenDatabaseProperties( SqlCeDatabase database)
				: base(database) { }
		#endregion

		#region Methods

		/// <summary>
		/// Drop a specified table
		/// </summary>
		/// <param name="table">The table to drop</param>
		public void DropTable(SqlCeTable table)
		{
            SqlCeCmd command = new SqlCeCmd(m_database);
			StringBuilder sql = new StringBuilder();
			sql.Append("DROP TABLE \"");
			// Embedded quotes are doubled so the name stays one identifier, e.g. a"b becomes
			// "a""b"; a null name gives an empty quoted name.
			sql.Append((table.Name ?? string.Empty).Replace("\"", "\"\""));
			sql.Append("\"");
			command.CommandText = sql.ToString();
			try
			{
				command.Execute();
				// Reached only after Execute succeeds, so a failed drop leaves the list unchanged.
				m_database.Tables.Remove(table);
				table.OnDropped();
			}
			catch(DbException exception)
			{
				new Dallerex.Data.Gui.DbExceptionDialog(exception).ShowDialog();
			}
			finally
			{
				command.Dispose();
			}
		}

		#endregion
	}
}
