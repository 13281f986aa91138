/*
 * Shows one table's rows in a virtual-mode list, reading them forward from a rowset opened on the
 * chosen index only as the list asks for them. The constructor subscribes to property changes, the
 * database's Closed event and the pipe's abort event, then calls LoadList and LoadCombo;
 * FormClosed closes the rowset and removes those handlers. LoadList reopens the rowset whenever
 * the index, range filter or a refresh changes, and resets the read position m_iRow and, when
 * there are rows, the item cache m_list that CacheItems and LoadItems share. While active, the
 * form's hidden toolbar is merged into the main form's toolbar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dallerex.Data;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using DataPortConsole.Database.Properties;

namespace DataPortConsole
{
	public class TableBrowserForm: ConsoleDockContent
	{
		private System.ComponentModel.IContainer components;
		private DataPortConsole.Controls.ListViewEx listData;
		private System.ComponentModel.BackgroundWorker backgroundLoad;
		private System.Windows.Forms.ContextMenuStrip menuTab;
		private System.Windows.Forms.ToolStripMenuItem menuTabClose;
		private System.Windows.Forms.ToolStripMenuItem menuTabCloseAllButThis;
		private System.Windows.Forms.ToolStrip toolStripMain;
		private System.Windows.Forms.ToolStripButton toolRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripDropDownButton toolFilter;
		private System.Windows.Forms.ToolStripMenuItem toolFilterSetRange;
		private System.Windows.Forms.ToolStripMenuItem toolFilterClear;
		private System.Windows.Forms.ToolStripComboBox toolIndexSelect;
		private System.Windows.Forms.MenuStrip mainMenu;

		private Pipe m_pipe;
		private ConsoleForm m_mainForm;
		private SqlCeTable m_table;
		private SqlCeRowset m_rowset;
		/// <summary>
		/// Row count reported by the rowset, also used as the virtual list size; 0 means no rows
		/// and no cache lookups.
		/// </summary>
		private int m_nRowCount;
		/// <summary>
		/// Index of the last row read into m_list; -1 before any read, so the next read starts at
		/// m_iRow + 1.
		/// </summary>
		private int m_iRow = -1;
		/// <summary>
		/// One slot per row, null until LoadItems builds that row's item.
		/// </summary>
		private ListViewItem[] m_list = null;
		private string m_strIndex;
		/// <summary>
		/// Range start values; null means no range filter, and LoadList then ignores m_endValues
		/// and m_range.
		/// </summary>
		private object[] m_iniValues;
		private object[] m_endValues;
		private DbRangeOptions m_range;
		private DatabaseProperties m_dbProps;
		
		public TableBrowserForm(ConsoleForm mainForm, SqlCeTable table, string strIndex, 
		                        DatabaseProperties dbProps)
		{
			InitializeComponent();
			
			m_mainForm = mainForm;
			m_table = table;
			m_strIndex = strIndex;
			this.TabText = dbProps.Shortcut + "." + table.Name;
			this.Text = "Table: " + this.TabText;
			this.TabPageContextMenuStrip = this.menuTab;
			// The filter button needs an index, so it is enabled only when a non-empty index name
			// is given.
			this.toolFilter.Enabled = strIndex != null && strIndex.Length > 0;
			m_dbProps = dbProps;
			m_pipe = dbProps.Database.GetPipe();
            dbProps.Changed += new DatabasePropertiesChangedEventHandler(dbProps_Changed);
            dbProps.Database.Closed += new EventHandler(Database_Closed);
			m_pipe.PipeAbort += new Dallerex.Remote.PipeAbortEventHandler(m_pipe_PipeAbort);
			// LoadCombo's selections raise the combo's change handler, which reloads the list with
			// the selected index.
			LoadList();
			LoadCombo();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableBrowserForm));
			this.listData = new DataPortConsole.Controls.ListViewEx();
			this.backgroundLoad = new System.ComponentModel.BackgroundWorker();
			this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolFilter = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolFilterSetRange = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFilterClear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolIndexSelect = new System.Windows.Forms.ToolStripComboBox();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.menuTab.SuspendLayout();
			this.toolStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// listData
			// 
			this.listData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listData.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listData.FullRowSelect = true;
			this.listData.GridLines = true;
			this.listData.Location = new System.Drawing.Point(0, 0);
			this.listData.MultiSelect = false;
			this.listData.Name = "listData";
			this.listData.Size = new System.Drawing.Size(495, 266);
			this.listData.TabIndex = 1;
			this.listData.UseCompatibleStateImageBehavior = false;
			this.listData.View = System.Windows.Forms.View.Details;
			this.listData.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listData_RetrieveVirtualItem);
			this.listData.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.listData_CacheVirtualItems);
			// 
			// backgroundLoad
			// 
			this.backgroundLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundLoad_DoWork);
			this.backgroundLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundLoad_RunWorkerCompleted);
			// 
			// menuTab
			// 
			this.menuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuTabClose,
				this.menuTabCloseAllButThis});
			this.menuTab.Name = "menuTab";
			this.menuTab.Size = new System.Drawing.Size(167, 48);
			// 
			// menuTabClose
			// 
			this.menuTabClose.Name = "menuTabClose";
			this.menuTabClose.Size = new System.Drawing.Size(166, 22);
			this.menuTabClose.Text = "&Close";
			this.menuTabClose.Click += new System.EventHandler(this.menuTabClose_Click);
			// 
			// menuTabCloseAllButThis
			// 
			this.menuTabCloseAllButThis.Name = "menuTabCloseAllButThis";
			this.menuTabCloseAllButThis.Size = new System.Drawing.Size(166, 22);
			this.menuTabCloseAllButThis.Text = "C&lose All But This";
			this.menuTabCloseAllButThis.Click += new System.EventHandler(this.menuTabCloseAllButThis_Click);
			// 
			// toolStripMain
			// 
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator1,
				this.toolRefresh,
				this.toolFilter,
				this.toolIndexSelect});
			this.toolStripMain.Location = new System.Drawing.Point(0, 0);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Size = new System.Drawing.Size(495, 25);
			this.toolStripMain.TabIndex = 2;
			this.toolStripMain.Text = "toolStrip1";
			this.toolStripMain.Visible = false;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolRefresh
			// 
			this.toolRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolRefresh.Image = DataPortConsole.Properties.Resources.RefreshDocViewHS;
			this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolRefresh.Name = "toolRefresh";
			this.toolRefresh.Size = new System.Drawing.Size(23, 22);
			this.toolRefresh.Text = "toolStripButton1";
			this.toolRefresh.Click += new System.EventHandler(this.toolRefresh_Click);
			// 
			// toolFilter
			// 
			this.toolFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolFilterSetRange,
				this.toolFilterClear});
			this.toolFilter.Image = DataPortConsole.Properties.Resources.Filter2HS;
			this.toolFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolFilter.Name = "toolFilter";
			this.toolFilter.Size = new System.Drawing.Size(29, 22);
			this.toolFilter.Text = "toolStripDropDownButton1";
			this.toolFilter.ToolTipText = "Filter options for the selected index";
			// 
			// toolFilterSetRange
			// 
			this.toolFilterSetRange.Name = "toolFilterSetRange";
			this.toolFilterSetRange.Size = new System.Drawing.Size(135, 22);
			this.toolFilterSetRange.Text = "&Set Range...";
			this.toolFilterSetRange.Click += new System.EventHandler(this.toolFilterSetRange_Click);
			// 
			// toolFilterClear
			// 
			this.toolFilterClear.Name = "toolFilterClear";
			this.toolFilterClear.Size = new System.Drawing.Size(135, 22);
			this.toolFilterClear.Text = "&Clear";
			this.toolFilterClear.Click += new System.EventHandler(this.toolFilterClear_Click);
			// 
			// toolIndexSelect
			// 
			this.toolIndexSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolIndexSelect.Name = "toolIndexSelect";
			this.toolIndexSelect.Size = new System.Drawing.Size(200, 25);
			this.toolIndexSelect.SelectedIndexChanged += new System.EventHandler(this.toolIndexSelect_SelectedIndexChanged);
			// 
			// mainMenu
			// 
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(292, 24);
			this.mainMenu.TabIndex = 0;
			this.mainMenu.Text = "menuStrip1";
			this.mainMenu.Visible = false;
			// 
			// TableBrowserForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(495, 266);
			this.Controls.Add(this.toolStripMain);
			this.Controls.Add(this.listData);
			this.Controls.Add(this.mainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.Name = "TableBrowserForm";
			this.TabText = "TableBrowserForm";
			this.Text = "TableBrowserForm";
			this.Deactivate += new System.EventHandler(this.TableBrowserForm_Deactivate);
			this.Load += new System.EventHandler(this.TableBrowserForm_Load);
			this.Activated += new System.EventHandler(this.TableBrowserForm_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TableBrowserForm_FormClosed);
			this.menuTab.ResumeLayout(false);
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		void m_pipe_PipeAbort(object sender, PipeAbortEventArgs e)
		{
			// BeginInvoke needs a window handle and runs DisableList on the UI thread, so the
			// event need not arrive on that thread.
			if (this.IsHandleCreated)
				this.BeginInvoke(new DisableListDelegate(this.DisableList));
		}

		private void LoadCombo()
		{
			if (m_table.Indexes.Count == 0)
			    m_table.LoadSchema();
			// Slot 0 is always "<No Index>", so index i in the table sits at combo position i + 1.
			// Selecting slot 0 clears m_strIndex, so the index given to the form is kept first.
			string strIndex = m_strIndex;
			toolIndexSelect.Items.Add("<No Index>");
			// Each SelectedIndex assignment raises toolIndexSelect_SelectedIndexChanged, so the
			// list is reloaded here.
			toolIndexSelect.SelectedIndex = 0;
			for (int i = 0; i < m_table.Indexes.Count; i++)
			{
				DbIndex index = m_table.Indexes[i];
				toolIndexSelect.Items.Add(index.Name);
				if (strIndex == index.Name)
					toolIndexSelect.SelectedIndex = i + 1;
			}
		}
		
		private void LoadList()
		{
            // Clearing the list also drops its columns, which are rebuilt below from the new
            // rowset.
            listData.Clear();
            m_iRow = -1;

            if (m_rowset != null)
                m_rowset.Dispose();
            
		    m_rowset = m_table.Open(m_strIndex);
		    // A stored range filter is reapplied on every reload, including a refresh.
		    if (m_iniValues != null)
		        m_rowset.SetRange(m_range, m_iniValues, m_endValues);
		    
		    // Column 0 of the rowset is never shown; headers start at 1 to match LoadItems, which
		    // takes item text from column 1 and sub-items from column 2 on.
		    for (int i = 1; i < m_rowset.Columns.Count; i++)
            {
                System.Windows.Forms.ColumnHeader header = new System.Windows.Forms.ColumnHeader();
                header.Text = m_rowset.Columns[i].Name;
                header.Width = 80;
                listData.Columns.Add(header);
            }
            
            // m_list is reallocated only when there are rows and MoveFirst succeeds; if MoveFirst
            // fails, the method returns before the status and virtual size are updated.
            m_nRowCount = m_rowset.GetRowCount();
            if (m_nRowCount > 0)
            {
                if (m_rowset.MoveFirst())
                    m_list = new ListViewItem[m_nRowCount];
                else
                    return;
            }
            
            m_mainForm.StatusLabel = "Ready";
		    m_mainForm.StatusProgressBar1 = -1;
            m_mainForm.IsBusy = false;
			m_mainForm.AnimateFiller(false);
			
			listData.VirtualListSize = m_nRowCount;
    		listData.VirtualMode = true;

    		if (m_nRowCount > 0)
    		{
    		    // Reading Items[0] in virtual mode raises RetrieveVirtualItem, so the first row is
    		    // fetched through CacheItems here.
    		    listData.Items[0].Selected = true;
    		    listData.Items[0].EnsureVisible();
    		}
		}
		
		private void Database_Closed(object sender, EventArgs e)
		{
			if (this.IsHandleCreated)
				this.BeginInvoke(new DisableListDelegate(this.DisableList));
		}
		
		private delegate void DisableListDelegate();
		
		/// <summary>
		/// The list is disabled rather than cleared, so rows already shown stay in view.
		/// </summary>
		private void DisableList()
		{
			this.listData.Enabled = false;
		}
		
		private void dbProps_Changed(DatabaseProperties dbProps)
		{
			this.TabText = dbProps.GetDisplayName() + ":" + m_table.Name;
			this.Text = "Table: " + this.TabText;
		}
				
		private void TableBrowserForm_Load(object sender, EventArgs e)
		{
		}
		
		private void TableBrowserForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		    if (m_rowset != null)
		    {
		        m_rowset.Close();
		        m_rowset.Dispose();
		    }
            // The handlers are removed with new delegate instances, which match the ones added
            // because delegate equality compares target and method.
            m_dbProps.Changed -= new DatabasePropertiesChangedEventHandler(dbProps_Changed);
            m_dbProps.Database.Closed -= new EventHandler(Database_Closed);
			m_pipe.PipeAbort -= new Dallerex.Remote.PipeAbortEventHandler(m_pipe_PipeAbort);
		}
		
		private void LoadItems(int iRow, int nItems)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			// GetRows is given the batch size, then GetNextRow walks the rows; iRow tracks which
			// list slot each row fills.
			m_rowset.GetRows(nItems);
			while (m_rowset.GetNextRow())
			{
				ListViewItem item = new ListViewItem();
				// A row is stored only while its slot is within the row count and still empty;
				// otherwise it is read but not kept.
				if (iRow < m_nRowCount && m_list[iRow] == null)
				{
					// A null first column shows a single space; null later columns show an empty
					// string.
					if (m_rowset.IsNull(1))
						item.Text = " ";
					else
						item.Text = m_rowset.GetObject(1).ToString();
					for (int i = 2; i < m_rowset.Columns.Count; i++)
					{
					    if (m_rowset.IsNull(i))
					        item.SubItems.Add("");
					    else
					    {
					        object obj = m_rowset.GetObject(i);
					        
					        if (obj is byte[])
					        {
					        	// Dump only the first eight bytes.
					            byte[] bytes = obj as byte[];
					            // For the bytes 0x1F, 0xA0 this gives "1F A0 " with a trailing
					            // space.
					            int iFirst = Math.Min(8, bytes.Length);
					            // sb is shared across cells, so it is emptied before each array.
					            sb.Length = 0;
					            for (int j = 0; j < iFirst; j++)
					            {
					                sb.Append(bytes[j].ToString("X2")).Append(" ");
					            }
					            item.SubItems.Add(sb.ToString());
					        }
					        else
					            item.SubItems.Add(m_rowset.GetObject(i).ToString());
					    }
					}
					m_list[iRow] = item;
					iRow += 1;
				}
			}
		}
		
		private bool MustFill(int iStart, int iEnd)
		{
			// Both ends are inclusive, and the first empty slot found returns true.
			for (int i = iStart; i <= iEnd; i++)
			{
				if (m_list[i] == null)
					return true;
			}
			return false;
		}
		
		private void CacheItems(int nStartIndex, int nEndIndex)
		{
			if (MustFill(nStartIndex, nEndIndex))
			{
				// Retrieve as many nItems as necesary to cover the cache range.
				int nItems = nEndIndex - (m_iRow + 1) + 1;
				// With m_iRow = 19 and a request for 40 to 59, nItems is 59 - 20 + 1 = 40, so rows
				// 20 to 59 are read in order from the rowset's current position, and m_iRow
				// becomes 59.
				LoadItems(m_iRow + 1, nItems);
				m_iRow = nEndIndex;
			}
		}
		
		#region ListView event handlers
		
		private void listData_RetrieveVirtualItem(object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
		{
			// With no rows there is no cache, so no item is supplied.
			if (m_nRowCount > 0) 
			{
				if (m_list[e.ItemIndex] == null)
				{
					// A single-row request still reads every row from m_iRow + 1 up to this one;
					// jumping from m_iRow = 19 to row 500 reads 481 rows.
					CacheItems(e.ItemIndex, e.ItemIndex);
				}
				e.Item = m_list[e.ItemIndex];
			}
		}

		private void listData_CacheVirtualItems(object sender, System.Windows.Forms.CacheVirtualItemsEventArgs e)
		{
			CacheItems(e.StartIndex, e.EndIndex);
		}
		#endregion

		#region toolbar and menu item handlers
		
		private void backgroundLoad_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
		}
		
		private void backgroundLoad_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
		}
		
		private void menuTabClose_Click(object sender, System.EventArgs e)
		{
			this.CloseThis();
		}
		
		private void menuTabCloseAllButThis_Click(object sender, System.EventArgs e)
		{
			this.CloseAllButThis();
		}
		
		private void toolRefresh_Click(object sender, System.EventArgs e)
		{
			LoadList();
		}
		
		#endregion
		
		private void TableBrowserForm_Activated(object sender, EventArgs e)
		{
			// The form's own toolbar is hidden, so its buttons appear only through this merge into
			// the main toolbar, which is undone on deactivation.
			ToolStripManager.Merge(toolStripMain, m_mainForm.MainToolStrip);
		}

		private void TableBrowserForm_Deactivate(object sender, EventArgs e)
		{
			ToolStripManager.RevertMerge(m_mainForm.MainToolStrip, toolStripMain);
		}

		private void toolFilterSetRange_Click(object sender, EventArgs e)
		{
			if (m_strIndex != null && m_strIndex.Length > 0)
			{
				// The dialog is built for the selected index, and its start values, end values and
				// options are kept for LoadList's SetRange call.
				SqlCeIndex ind = m_table.Indexes[m_strIndex] as SqlCeIndex;
				IndexRangeDialog iRangeDlg = new IndexRangeDialog(m_table, ind);
				if (iRangeDlg.ShowDialog() == DialogResult.OK)
				{
					m_iniValues = iRangeDlg.IniValues;
					m_endValues = iRangeDlg.EndValues;
					m_range = iRangeDlg.RangeOptions;
					LoadList();
				}
			}
		}
		
		private void toolFilterClear_Click(object sender, EventArgs e)
		{
			// m_range is left as is, since LoadList applies it only when m_iniValues is set.
			m_iniValues = null;
			m_endValues = null;
			LoadList();
		}
		
		private void toolIndexSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Slot 0 is the "<No Index>" entry, which opens the rowset with an empty index name.
			if (toolIndexSelect.SelectedIndex == 0)
			{
				m_strIndex = "";
				toolFilter.Enabled = false;
			}
			else
			{
				m_strIndex = toolIndexSelect.Text;
				toolFilter.Enabled = true;
			}
			// Any range filter is dropped, as its values came from the previous index's dialog.
			m_iniValues = null;
			m_endValues = null;
			LoadList();
		}
	}
}
