/*
 * Exposes one SqlCeColumn to a property grid: the Category and Description attributes group and
 * caption its properties, and Browsable(false) hides the raw column object. Most properties only
 * read the column. Default and Name write back to the database, Default through an ALTER TABLE
 * statement and Name through the column's Rename. When the database refuses either change, a
 * DbExceptionDialog is shown. The tree node given to the constructor is relabelled after a
 * successful rename.
 */
using System;
using System.Text;
using Dallerex.Data;
using Dallerex.Data.Gui;
using Dallerex.Data.SqlCe.Core;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;


namespace DataPortConsole.Database.Properties
{
	class ColumnProperties : PropertyBase
	{


		private SqlCeColumn m_column;


		public ColumnProperties(SqlCeColumn column, TreeNode treeNode) : base(treeNode)
		{
            m_column = column;
		}


		[Browsable(false)]
		public SqlCeColumn Column
		{
			get { return m_column; }
		}


		[Category("Column")]
        [Description("Column default value. You can change the column default value by changing this property value.")]
		public string Default
		{
			get
			{
				return ((DbColumn)m_column).Default;
			}
			set
			{
				SqlCeDatabase db = m_column.Table.SqlCeDatabase;
				StringBuilder sql = new StringBuilder();
				SqlCeCmd2 cmd = new SqlCeCmd2(db);

				// QuoteIdentifier doubles any embedded quote before the name goes between double
				// quotes, so a column named a"b is written as "a""b".
				sql.Append("ALTER TABLE \"");
                sql.Append(QuoteIdentifier(((DbSchemaItem)m_column.Table).Name));
				sql.Append("\" ALTER COLUMN \"");
                sql.Append(QuoteIdentifier(((DbSchemaItem)m_column).Name));
				sql.Append("\" ");

				// An empty value drops the default. A non-empty value is appended exactly as
				// typed, so it must already be valid SQL, such as 0 or 'x'.
				if (value.Length > 0) {
					sql.Append("SET DEFAULT ");
					sql.Append(value);
				}
				else
					sql.Append("DROP DEFAULT");

				// The cached Default changes only after Execute returns, so a refused statement
				// leaves the old value showing.
				try{
					cmd.CommandText = sql.ToString();
					cmd.Execute();
					((DbColumn)m_column).Default = value;
				}
				catch(DbException ex) {
					DbExceptionDialog ed = new DbExceptionDialog(ex);
					ed.ShowDialog();
				}
				finally {
					// The command is disposed whether the statement succeeds or fails.
					cmd.Dispose();
				};
			} 
		}


		private static string QuoteIdentifier(string name)
		{
			// A null name yields an empty identifier.
			return name == null ? string.Empty : name.Replace("\"", "\"\"");
		}


		[Category("Column")]
		[Description("Column ordinal value.")]
		public int Ordinal
		{
			get { return ((DbColumn)m_column).Ordinal; }
		}


        [Category("Column")]
		[Description("Column name. You can rename the column by entering a new name in this property.")]
		public string Name
		{
			get{ return ((DbSchemaItem)m_column).Name; }
			set
            {
                try
                {
                    // The tree node is relabelled only if Rename does not throw, so a refused name
                    // leaves the old label.
                    m_column.Rename(value);
                    m_treeNode.Text = value;
                }
                catch (DbException ex)
                {
                    DbExceptionDialog ed = new DbExceptionDialog(ex);
                    ed.ShowDialog();
                };
            }
		}


		[Category("Column")]
		[Description("Column size.")]
		public string Size
		{
			get
			{
				// Sizes of 8192 and above show as "<Blob>". For example, 100 shows "100" and 8192
				// shows "<Blob>".
				if(((DbColumn)m_column).Size < 8192)
					return ((DbColumn)m_column).Size.ToString();
				return "<Blob>";
			}
		}


		[Category("Column")]
		[Description("SQL type of the column.")]
		public string SQLType
		{
			get { return ((DbColumn)m_column).Type.SqlTypeName; }
		}


		[Category("Constraints")]
		[Description("Does this column belong to the PRIMARY KEY?")]
		public string PrimaryKey
		{
			get
			{
                if (m_column.PrimaryKey)
					return "Yes";
				return "No";
			}
		}


		[Category("Constraints")]
		[Description("Is this an IDENTITY column?")]
		public string IsIdentity
		{
			get
			{
				if(((DbColumn)m_column).IsIdentity)
					return "Yes";
				return "No";
			}
		}


		[Category("SQL")]
		[Description("SQL DROP command for the column.")]
		public string DropCommand
		{
			get {return m_column.DropCommand;}
		}


		public override string ToString()
		{
            return ((DbSchemaItem)m_column).Name;
		}
		
	}


}
