/*
 * Builds DataGridTableStyle objects that give each column of a table or rowset a grid column style
 * chosen by its data type: right-aligned text for numbers, a check-box column for bit or boolean
 * values, "C" format for currency, "g" format for dates, and left-aligned text otherwise. One
 * Build overload works from a table's SQL type names, the other from a rowset's OLE DB type codes
 * and a mapping name supplied by the caller. The private helpers each make one column style whose
 * mapping name and header are both the column name.
 */
using System.Windows.Forms;
using System;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole
{
	public class TableStyleBuilder
	{
		
		public static DataGridTableStyle Build(SqlCeTable table)
		{
		    DataGridTableStyle style = new DataGridTableStyle();
		    // The grid applies this style to a list whose name matches the table name.
		    style.MappingName = table.Name;

		    DataGridColumnStyle colStyle = null;

		    foreach (SqlCeColumn column in table.Columns)
		    {
		        colStyle = null;
		        
		        switch (column.Type.SqlTypeName)
		        {
		            case "bit":
		                colStyle = BoolColumn(column.Name);
		                break;
		            case "real": 
		            case "float": 
		            case "int": 
		            case "tinyint": 
		            case "smallint": 
		            case "bigint": 
		            case "numeric":
		                colStyle = NumericColumn(column.Name);
		                break;
		            case "image": 
		            case "binary": 
		            case "varbinary":
		                // Binary types use a plain text column but are made read-only.
		                colStyle = TextColumn(column.Name);
		                colStyle.ReadOnly = true;
		                break;
		            case "money":
		                colStyle = CurrencyColumn(column.Name);
		                break;
		            case "datetime":
		                colStyle = DateTimeColumn(column.Name);
		                break;
		            // Any type name not listed above gets an editable left-aligned text column.
		            default:
		                colStyle = TextColumn(column.Name);
		                break;
		        }
		        style.GridColumnStyles.Add(colStyle);
		    }
		    return style;
		}
		
		public static DataGridTableStyle Build(SqlCeRowset rowset, string strMapName)
		{
			DataGridTableStyle style = new DataGridTableStyle();
	        int iColumn;
	        int iSkip = 0;
	        int columns = rowset.Columns.Count;
	        
	        style.MappingName = strMapName;

	        // The counter starts at 1 when the rowset has a bookmark, but Columns[iColumn - iSkip]
	        // subtracts it again: with three columns and a bookmark, iColumn runs 1 to 3 and reads
	        // Columns[0] to Columns[2], the same columns as without a bookmark.
	        if (rowset.HasBookmark)
	            iSkip = 1;
	        else        
	            iSkip = 0;
	        
	        for (iColumn = iSkip; iColumn < columns + iSkip; iColumn++)
	        {
				SqlCeColumn column = rowset.Columns[iColumn - iSkip];
	            // Single and Double share the numeric style with the integer types; DbTimeStamp
	            // gets the date format, and any other code gets the text column.
	            switch ((OleDbType)column.Type.OleDbType)
	            {
		            case OleDbType.SmallInt:
		            case OleDbType.Integer:
		            case OleDbType.Single:
		            case OleDbType.Double:
		            case OleDbType.TinyInt:
		            case OleDbType.BigInt:
		            case OleDbType.Numeric:
		            	style.GridColumnStyles.Add((DataGridColumnStyle)NumericColumn(column.Name));
		            	break;
	                case OleDbType.Boolean:
	                	style.GridColumnStyles.Add((DataGridColumnStyle)BoolColumn(column.Name));
	                	break;
	                case OleDbType.DbTimeStamp:
	                	style.GridColumnStyles.Add((DataGridColumnStyle)DateTimeColumn(column.Name));
	                	break;
	                case OleDbType.Currency:
	                	style.GridColumnStyles.Add((DataGridColumnStyle)CurrencyColumn(column.Name));
	                	break;
	                default:
	                	style.GridColumnStyles.Add((DataGridColumnStyle)TextColumn(column.Name));
	                	break;
				}
		    }
			return style;
		}
		
		private static DataGridTextBoxColumn TextColumn(string strName)
		{
			DataGridTextBoxColumn textCol = new DataGridTextBoxColumn();
			textCol.MappingName = strName;
			textCol.HeaderText = strName;
			textCol.Alignment = HorizontalAlignment.Left;
			return textCol;
		}
		
		private static DataGridTextBoxColumn NumericColumn(string strName)
		{
			DataGridTextBoxColumn numCol = new DataGridTextBoxColumn();
			numCol.MappingName = strName;
			numCol.HeaderText = strName;
			numCol.Alignment = HorizontalAlignment.Right;
			return numCol;
		}
		
		/// <summary>
		/// Built on NumericColumn, so currency stays right-aligned; "C" formats it with the current
		/// culture's currency symbol.
		/// </summary>
		private static DataGridTextBoxColumn CurrencyColumn(string strName)
		{
			DataGridTextBoxColumn curCol = NumericColumn(strName);
			curCol.Format = "C";
			return curCol;
		}
		
		private static DataGridTextBoxColumn DateTimeColumn(string strName)
		{
			DataGridTextBoxColumn dateCol = new DataGridTextBoxColumn();
			dateCol.MappingName = strName;
			dateCol.HeaderText = strName;
			dateCol.Alignment = HorizontalAlignment.Left;
			// "g" is the general date pattern with short time, in the current culture.
			dateCol.Format = "g";
			return dateCol;
		}
		
		private static DataGridBoolColumn BoolColumn(string strName)
		{
			DataGridBoolColumn boolCol = new DataGridBoolColumn();
			boolCol.MappingName = strName;
			boolCol.HeaderText = strName;
			boolCol.Alignment = HorizontalAlignment.Center;
			return boolCol;
		}		

	}
}
