/*
 * Holds the generator's choices as plain fields behind get/set properties that store values
 * without any checks; each bool option starts false until a caller sets it.
 */
using Dallerex.Data;

namespace DataPortConsole
{
    /// <summary>
    /// What DocumentationGenerator writes: the tables to describe and the sections to show for
    /// each of them.
    /// </summary>
    public class DocumentationSettings
    {
        /// <summary>
        /// Starts as a fresh DbTableList, so a new instance never hands out the same list as
        /// another instance.
        /// </summary>
        private DbTableList m_selectedTables = new DbTableList();
        private bool m_bCountRows;
        private bool m_bShowDatabaseProperties;
        private bool m_bShowPrimaryKey;
        private bool m_bShowForeignKeys;
        private bool m_bShowUniqueConstraints;
        private bool m_bShowIndexes;
        private bool m_bShowSqlCreate;

        /// <summary>
        /// The getter returns the stored list object itself, so adding tables through it changes
        /// these settings directly. The setter replaces it with whatever is given, null included.
        /// </summary>
        public DbTableList SelectedTables
        {
            get { return m_selectedTables; }
            set { m_selectedTables = value; }
        }

        public bool CountRows
        {
            get { return m_bCountRows; }
            set { m_bCountRows = value; }
        }

        public bool ShowDatabaseProperties
        {
            get { return m_bShowDatabaseProperties; }
            set { m_bShowDatabaseProperties = value; }
        }

        public bool ShowPrimaryKey
        {
            get { return m_bShowPrimaryKey; }
            set { m_bShowPrimaryKey = value; }
        }

        public bool ShowForeignKeys
        {
            get { return m_bShowForeignKeys; }
            set { m_bShowForeignKeys = value; }
        }

        public bool ShowUniqueConstraints
        {
            get { return m_bShowUniqueConstraints; }
            set { m_bShowUniqueConstraints = value; }
        }

        public bool ShowIndexes
        {
            get { return m_bShowIndexes; }
            set { m_bShowIndexes = value; }
        }

        public bool ShowSqlCreate
        {
            get { return m_bShowSqlCreate; }
            set { m_bShowSqlCreate = value; }
        }
    }
}
