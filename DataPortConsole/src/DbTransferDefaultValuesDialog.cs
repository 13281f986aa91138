/*
 * Shows queued columns in a details list with table, column, SQL type and default value, and lets
 * the user rewrite those defaults. A caller fills the list with Add, may check ColumnCount, then
 * shows the form. Picking exactly one row remembers it in m_itemSel and loads its default into the
 * text box, whose changes then flow back to that row; Clear All empties every row at once. The
 * form is also handed to a PersistWindowState under a registry path.
 */
namespace DataPortConsole
{
    using Dallerex.Data;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the columns queued by Add so their defaults can be edited before transfer. Edits write
    /// straight into each DbColumn held in the item's Tag, so they take effect even if the dialog
    /// is cancelled.
    /// </summary>
    public class DbTransferDefaultValuesDialog : Form
    {
        private IContainer components;
        private Label lblCheckDefault;
        private ListView listCol;
        private ColumnHeader colHdrTable;
        private ColumnHeader colHdrColumn;
        private ColumnHeader colHdrType;
        private ColumnHeader colHdrDefault;
        private Button btnOK;
        private Button btnCancel;
        private Label lblChange;
        private TextBox txtDefValue;
        private Button btnClearAll;
        /// <summary>
        /// The row that text-box edits go to; null whenever zero or several rows are selected.
        /// </summary>
        private ListViewItem m_itemSel;
        private PersistWindowState m_windowState;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; the text box starts disabled until a single row is picked, and OK
        /// and Cancel double as the Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DbTransferDefaultValuesDialog));
            this.lblCheckDefault = new Label();
            this.listCol = new ListView();
            this.colHdrTable = new ColumnHeader();
            this.colHdrColumn = new ColumnHeader();
            this.colHdrType = new ColumnHeader();
            this.colHdrDefault = new ColumnHeader();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblChange = new Label();
            this.txtDefValue = new TextBox();
            this.btnClearAll = new Button();
            this.SuspendLayout();
            this.lblCheckDefault.AutoSize = true;
            this.lblCheckDefault.Location = new Point(13, 13);
            this.lblCheckDefault.Name = "lblCheckDefault";
            this.lblCheckDefault.Size = new Size(0x126, 13);
            this.lblCheckDefault.TabIndex = 0;
            this.lblCheckDefault.Text = "Please check the following default values before trensferring:";
            this.listCol.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listCol.Columns.AddRange(new ColumnHeader[] { this.colHdrTable, this.colHdrColumn, this.colHdrType, this.colHdrDefault });
            this.listCol.FullRowSelect = true;
            this.listCol.HideSelection = false;
            this.listCol.Location = new Point(13, 30);
            this.listCol.MultiSelect = false;
            this.listCol.Name = "listCol";
            this.listCol.Size = new Size(0x1c1, 0xa7);
            this.listCol.TabIndex = 1;
            this.listCol.UseCompatibleStateImageBehavior = false;
            this.listCol.View = View.Details;
            this.listCol.SelectedIndexChanged += new EventHandler(this.listCol_SelectedIndexChanged);
            this.colHdrTable.Text = "Table";
            this.colHdrTable.Width = 100;
            this.colHdrColumn.Text = "Column";
            this.colHdrColumn.Width = 100;
            this.colHdrType.Text = "Type";
            this.colHdrType.Width = 80;
            this.colHdrDefault.Text = "Default Value";
            this.colHdrDefault.Width = 140;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x132, 0xe5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x183, 0xe5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.lblChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblChange.AutoSize = true;
            this.lblChange.Location = new Point(10, 0xce);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new Size(0x3d, 13);
            this.lblChange.TabIndex = 2;
            this.lblChange.Text = "New value:";
            this.txtDefValue.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDefValue.Enabled = false;
            this.txtDefValue.Location = new Point(0x6f, 0xcb);
            this.txtDefValue.Name = "txtDefValue";
            this.txtDefValue.Size = new Size(350, 20);
            this.txtDefValue.TabIndex = 3;
            this.txtDefValue.TextChanged += new EventHandler(this.txtDefValue_TextChanged);
            this.btnClearAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnClearAll.Location = new Point(13, 0xe4);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new Size(0x4b, 0x17);
            this.btnClearAll.TabIndex = 4;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new EventHandler(this.btnClearAll_Click);
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(0x1da, 0x108);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.txtDefValue);
            this.Controls.Add(this.lblChange);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listCol);
            this.Controls.Add(this.lblCheckDefault);
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Icon = (Icon)manager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(0x1ea, 300);
            this.Name = "DbTransferDefaultValuesDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "Default Values";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DbTransferDefaultValuesDialog()
        {
            this.InitializeComponent();
            this.m_windowState = new PersistWindowState();
            this.m_windowState.Parent = this;
            this.m_windowState.RegistryPath = "Software\\Dallerex\\DataPortConsole\\JetDefaultValuesDialog";
        }

        /// <summary>
        /// The item keeps the DbColumn itself in Tag. Sub-item 3 is the default text that the clear
        /// and edit handlers rewrite, so the column order here must match the headers.
        /// </summary>
        public void Add(string strTableName, DbColumn column)
        {
            ListViewItem item = new ListViewItem(strTableName);
            item.SubItems.Add(column.Name);
            item.SubItems.Add(column.Type.SqlTypeName);
            item.SubItems.Add(column.Default);
            item.Tag = column;
            this.listCol.Items.Add(item);
        }

        /// <summary>
        /// Clears both the column's Default and the shown text for every row, not just the selected
        /// one.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item1 in this.listCol.Items)
            {
                // Add is the only code shown that fills the list, and it always stores a DbColumn
                // in Tag, so this cast finds a column.
                DbColumn tag = item1.Tag as DbColumn;
                tag.Default = "";
                item1.SubItems[3].Text = "";
            }
        }

        public int ColumnCount
        {
            get
            {
                // The number of rows queued by Add, which a caller can test for zero before
                // showing the form.
                return this.listCol.Items.Count;
            }
        }

        /// <summary>
        /// Any selection other than exactly one row disables editing and drops the remembered item,
        /// so later text changes touch no column.
        /// </summary>
        private void listCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving from row A to row B typically raises this event twice, first with a count of
            // 0 (A deselected) and then with 1 (B selected); MultiSelect is false, so the count
            // never exceeds 1.
            if (this.listCol.SelectedItems.Count == 1)
            {
                this.m_itemSel = this.listCol.SelectedItems[0];
                DbColumn tag = this.m_itemSel.Tag as DbColumn;
                this.txtDefValue.Enabled = true;
                // Setting Text raises TextChanged, which writes the same value back to the column
                // and the list cell.
                this.txtDefValue.Text = tag.Default;
            }
            else
            {
                this.m_itemSel = null;
                // The box keeps its old text while disabled, but with m_itemSel null any later
                // TextChanged writes nothing.
                this.txtDefValue.Enabled = false;
            }
        }

        /// <summary>
        /// Every keystroke is copied into the selected column's Default at once.
        /// </summary>
        private void txtDefValue_TextChanged(object sender, EventArgs e)
        {
            if (this.m_itemSel != null)
            {
                DbColumn tag = this.m_itemSel.Tag as DbColumn;
                tag.Default = this.txtDefValue.Text;
                // Sub-item 3 is the Default Value column, so the list cell tracks the column value
                // as the user types.
                this.m_itemSel.SubItems[3].Text = this.txtDefValue.Text;
            }
        }
    }
}
