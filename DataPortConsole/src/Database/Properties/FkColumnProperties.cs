/*
 * Pairs a foreign-key column with the column it refers to and exposes both names as read-only
 * properties. Their Description, Category and DisplayName attributes let component-model property
 * browsers label the two names and group them under one heading.
 */
using Dallerex.Data.SqlCe.Core;
using DataPortConsole.Database;
using System.ComponentModel;
using Dallerex.Data;

namespace DataPortConsole.Database.Properties
{
    public class FkColumnProperties
    {
        SqlCeColumn m_colSrc;
        SqlCeColumn m_colTgt;
        /// <summary>
        /// Both columns are stored as given and read on every property access.
        /// </summary>
        public FkColumnProperties(SqlCeColumn colSrc, SqlCeColumn colTgt)
        {
            m_colSrc = colSrc;
            m_colTgt = colTgt;
        }

        [DescriptionAttribute("Foreign key column name.")]
        [CategoryAttribute("Foreign Key Column")]
        public string Name
        {
            get { return m_colSrc.Name; }
        }

        [DisplayName("Referred column")]
        [DescriptionAttribute("Referred to column name.")]
        [CategoryAttribute("Foreign Key Column")]
        public string RefName
        {
            get { return m_colTgt.Name; }
        }

    }
}
