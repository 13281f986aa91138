using Dallerex.Data;
using System.ComponentModel;

namespace DataPortConsole.Database.Properties
{
    /// <summary>
    /// Represents properties of DbSchemaItem for foreign keys.
    /// </summary>
    public class ForeignKeyProperties
    {
        /// <summary>
        /// Wrapped foreign key; every grid property reads from it on demand, so the grid shows the
        /// key's current values rather than a snapshot.
        /// </summary>
        DbForeignKey m_fk;

        /// <summary>
        /// The key is not checked here; a null key only fails later, when the grid reads a
        /// property.
        /// </summary>
        public ForeignKeyProperties(DbForeignKey fk)
        {
            m_fk = fk;
        }

        /// <summary>
        /// Gets the foreign key's name.
        /// </summary>
        [Category("Foreign Key"), Description("Foreign key name.")]
        public string Name
        {
            get { return m_fk.Name; }
        }

        /// <summary>
        /// Gets the source table.
        /// </summary>
        [Category("Foreign Key")]
        [Description("Source table.")]
        public string Table
        {
            // Shows the table's name, not the table object, so the grid lists it as plain text; a
            // key with no table throws here.
            get { return m_fk.Table.Name; }
        }

        /// <summary>
        /// Gets the referenced table.
        /// </summary>
        [Category("Foreign Key"), DisplayName("Referenced table")]
        [Description("Referenced table.")]
        public string RefTable
        {
            // Same as Table but for the referenced side; a key with no referenced table throws
            // when the grid reads it.
            get { return m_fk.RefTable.Name; }
        }

        /// <summary>
        /// Gets the SQL CREATE command.
        /// </summary>
        [Category("SQL"), Description("SQL CREATE command for this foreign key."), DisplayName("SQL CREATE command")]
        public string CreateCommand
        {
            get { return m_fk.CreateCommand; }
        }

        /// <summary>
        /// Gets the SQL DROP command.
        /// </summary>
        [Category("SQL"), Description("SQL DROP command for this foreign key."), DisplayName("SQL DROP command")]
        public string DropCommand
        {
            get { return m_fk.DropCommand; }
        }

        /// <summary>
        /// Gets the ON DELETE rule.
        /// </summary>
        [Category("SQL"), Description("ON DELETE rule."), DisplayName("ON DELETE")]
        public string OnDelete
        {
            // The raw rule is turned into text so the grid shows the rule's wording instead of an
            // enum value.
            get { return DbForeignKey.RuleToString(m_fk.DeleteRule); }
        }

        /// <summary>
        /// Gets the ON UPDATE rule.
        /// </summary>
        [Category("SQL"), Description("ON UPDATE rule."), DisplayName("ON UPDATE")]
        public string OnUpdate
        {
            get { return DbForeignKey.RuleToString(m_fk.UpdateRule); }
        }

        /// <summary>
        /// Gets the DbForeignKey represented by this object.
        /// </summary>
        [Browsable(false)]
        public DbForeignKey ForeignKey
        {
            // Hidden from the grid so callers can get the underlying key back without it appearing
            // as a nested row.
            get { return m_fk; }
        }
    }
}
