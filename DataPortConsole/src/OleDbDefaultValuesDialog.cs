/*
 * Dialog listing OLE DB columns with their table, name, SQL Compact type and default value, so the
 * user can edit each default. Callers fill it through Add, one row per column, with the column
 * kept in the item's Tag. Selecting a single row loads its default into the text box, and every
 * keystroke there writes straight back to both the column object and the row's fourth cell. Window
 * state is handed to a PersistWindowState bound to this form with a registry path.
 */
namespace DataPortConsole
    {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dallerex.Data.OleDb;

    /// <summary>
    /// Show the OLE DB default values.
    /// </summary>
    public class OleDbDefaultValuesDialog : System.Windows.Forms.Form
        {
        /// <summary>
        /// The single selected row, or null when none is selected; text box edits apply only while
        /// it is set.
        /// </summary>
        private System.Windows.Forms.ListViewItem m_itemSel;

        private System.Windows.Forms.Label lblCheckDefault;
        private System.Windows.Forms.ListView listCol;
        private System.Windows.Forms.TextBox txtDefValue;
        private System.Windows.Forms.Label lblChange;
        private System.Windows.Forms.ColumnHeader colHdrTable;
        private System.Windows.Forms.ColumnHeader colHdrColumn;
        private System.Windows.Forms.ColumnHeader colHdrType;
        private System.Windows.Forms.ColumnHeader colHdrDefault;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        PersistWindowState m_windowState;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Class's constructor.
        /// </summary>
        public OleDbDefaultValuesDialog()
            {
            InitializeComponent();

            m_windowState = new PersistWindowState();
            m_windowState.Parent = this;
            m_windowState.RegistryPath = "Software\\Dallerex\\DataPortConsole\\OleDbDefaultValuesDialog";
            }

        /// <summary>
        /// Add a column item in the ListView
        /// </summary>
        /// <param name="strTableName">OleDbTable's name</param>
        /// <param name="column">OleDbColumn</param>
        public void Add(string strTableName, OleDbColumn column)
            {
            System.Windows.Forms.ListViewItem newItem = new System.Windows.Forms.ListViewItem(strTableName);
            newItem.SubItems.Add(column.Name);
            newItem.SubItems.Add(column.SqlCeType());
            newItem.SubItems.Add(column.Default);
            // The Tag holds the column itself, so the selection and text handlers can read and
            // change its Default.
            newItem.Tag = column;
            listCol.Items.Add(newItem);
            }

        /// <summary>
        /// Gets the total number of ListView item 
        /// </summary>
        public int ColumnCount
            {
            get { return listCol.Items.Count; }
            }

        /// <summary>
        /// Called when item is selected in the List.
        /// </summary>
        private void listCol_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            if (listCol.SelectedItems.Count == 1)
                {
                // m_itemSel is set before the text box is filled because assigning Text raises
                // TextChanged, which writes to m_itemSel; if it were set afterwards, the new
                // column's default would be written into the previously selected column.
                m_itemSel = listCol.SelectedItems[0];
                OleDbColumn column = m_itemSel.Tag as OleDbColumn;
                txtDefValue.Enabled = true;
                txtDefValue.Text = column.Default;
                }
            else
                {
                // Clearing m_itemSel keeps any later TextChanged from writing to a column.
                m_itemSel = null;
                txtDefValue.Enabled = false;
                }            
            }

        /// <summary>
        /// Called when the text is modified in the text box.
        /// </summary>
        private void txtDefValue_TextChanged(object sender, System.EventArgs e)
            {
            if (m_itemSel != null)
                {
                OleDbColumn column = m_itemSel.Tag as OleDbColumn;
                // Index 3 is the Default Value cell, after the Table, Column and Type cells added
                // in Add. Changes reach the column at once, whichever button later closes the
                // dialog.
                column.Default = txtDefValue.Text;
                m_itemSel.SubItems[3].Text = txtDefValue.Text;
                }
            }
		#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            if( disposing )
                {
                if( components != null )
                    components.Dispose();
                }
            base.Dispose( disposing );
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OleDbDefaultValuesDialog));
            this.lblCheckDefault = new System.Windows.Forms.Label();
            this.listCol = new System.Windows.Forms.ListView();
            this.colHdrTable = new System.Windows.Forms.ColumnHeader();
            this.colHdrColumn = new System.Windows.Forms.ColumnHeader();
            this.colHdrType = new System.Windows.Forms.ColumnHeader();
            this.colHdrDefault = new System.Windows.Forms.ColumnHeader();
            this.txtDefValue = new System.Windows.Forms.TextBox();
            this.lblChange = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCheckDefault
            // 
            this.lblCheckDefault.AutoSize = true;
            this.lblCheckDefault.Location = new System.Drawing.Point(12, 9);
            this.lblCheckDefault.Name = "lblCheckDefault";
            this.lblCheckDefault.Size = new System.Drawing.Size(206, 13);
            this.lblCheckDefault.TabIndex = 1;
            this.lblCheckDefault.Text = "Please check the following default values:";
            // 
            // listCol
            // 
            this.listCol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listCol.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHdrTable,
            this.colHdrColumn,
            this.colHdrType,
            this.colHdrDefault});
            this.listCol.FullRowSelect = true;
            this.listCol.HideSelection = false;
            this.listCol.Location = new System.Drawing.Point(12, 25);
            this.listCol.MultiSelect = false;
            this.listCol.Name = "listCol";
            this.listCol.Size = new System.Drawing.Size(450, 167);
            this.listCol.TabIndex = 2;
            this.listCol.UseCompatibleStateImageBehavior = false;
            this.listCol.View = System.Windows.Forms.View.Details;
            this.listCol.SelectedIndexChanged += new System.EventHandler(this.listCol_SelectedIndexChanged);
            // 
            // colHdrTable
            // 
            this.colHdrTable.Text = "Table";
            this.colHdrTable.Width = 100;
            // 
            // colHdrColumn
            // 
            this.colHdrColumn.Text = "Column";
            this.colHdrColumn.Width = 100;
            // 
            // colHdrType
            // 
            this.colHdrType.Text = "Type";
            this.colHdrType.Width = 80;
            // 
            // colHdrDefault
            // 
            this.colHdrDefault.Text = "Default Value";
            this.colHdrDefault.Width = 140;
            // 
            // txtDefValue
            // 
            this.txtDefValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDefValue.Enabled = false;
            this.txtDefValue.Location = new System.Drawing.Point(112, 198);
            this.txtDefValue.Name = "txtDefValue";
            this.txtDefValue.Size = new System.Drawing.Size(350, 20);
            this.txtDefValue.TabIndex = 7;
            this.txtDefValue.TextChanged += new System.EventHandler(this.txtDefValue_TextChanged);
            // 
            // lblChange
            // 
            this.lblChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblChange.AutoSize = true;
            this.lblChange.Location = new System.Drawing.Point(11, 201);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new System.Drawing.Size(61, 13);
            this.lblChange.TabIndex = 6;
            this.lblChange.Text = "&New value:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(387, 229);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(306, 229);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // OleDbDefaultValuesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(474, 264);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtDefValue);
            this.Controls.Add(this.lblChange);
            this.Controls.Add(this.listCol);
            this.Controls.Add(this.lblCheckDefault);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 300);
            this.Name = "OleDbDefaultValuesDialog";
            this.ShowInTaskbar = false;
            this.Text = "Default Values";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        }
    }
