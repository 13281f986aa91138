/*
 * Wraps one SQL CE index for a property grid. Its name, kind and CREATE and DROP text are read
 * from the wrapped index each time and cannot be edited here. Browsable(false) hides the index
 * itself, the owning database and the grid form from the grid. GridForm is the only settable
 * member.
 */
using System;
using System.ComponentModel;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Properties
{
    public class IndexProperties
    {
        private SqlCeIndex m_index;
        private DatabaseProperties m_dbProps;
        private TableGridForm m_formGrid;

        public IndexProperties(SqlCeIndex index, DatabaseProperties dbProps)
        {
            m_index = index;
            m_dbProps = dbProps;
        }
        
        // Properties
        //
        [Browsable(false)]
        public SqlCeIndex Index
        {
            get { return m_index; }
        }

        [Category("Index")]
        [Description("Index name.")]
        public string Name
        {
            get { return m_index.Name; }
        }

        [Category("Index")]
        [Description("Index type.")]
        public string Type
        {
            // Primary key is checked first, so an index that is both primary and unique shows as
            // "Primary Key".
            get 
            {
                if(m_index.IsPrimaryKey)
                    return "Primary Key";

                if(m_index.IsUnique)
                    return "Unique";

                return "Non unique"; 
            }
        }

        [Category("SQL")]
        [DisplayName("SQL CREATE command")]
        [Description("SQL CREATE command.")]
        public string CreateCommand
        {
            get { return m_index.CreateCommand; }
        }

        [Category("SQL")]
        [DisplayName("SQL DROP command")]
        [Description("SQL DROP command.")]
        public string DropCommand
        {
            get { return m_index.DropCommand; }
        }

        [Browsable(false)]
        public DatabaseProperties DatabaseProperties
        {
            get { return m_dbProps; }
        }

        [Browsable(false)]
        public TableGridForm GridForm
        {
            get { return m_formGrid; }
            set { m_formGrid = value; }
        }
    }
}
