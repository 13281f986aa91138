namespace DataPortConsole
{
    partial class ForeignKeyDesignDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblRefTable = new System.Windows.Forms.Label();
            this.cbxRefTable = new System.Windows.Forms.ComboBox();
            this.gridColumns = new System.Windows.Forms.DataGridView();
            this.colColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colRefColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lblUpdateRule = new System.Windows.Forms.Label();
            this.cbxUpdateRule = new System.Windows.Forms.ComboBox();
            this.lblDeleteRule = new System.Windows.Forms.Label();
            this.cbxDeleteRule = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "&Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(100, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(280, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblRefTable
            // 
            this.lblRefTable.AutoSize = true;
            this.lblRefTable.Location = new System.Drawing.Point(12, 41);
            this.lblRefTable.Name = "lblRefTable";
            this.lblRefTable.Size = new System.Drawing.Size(82, 13);
            this.lblRefTable.TabIndex = 2;
            this.lblRefTable.Text = "&References:";
            // 
            // cbxRefTable
            // 
            this.cbxRefTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRefTable.Location = new System.Drawing.Point(100, 38);
            this.cbxRefTable.Name = "cbxRefTable";
            this.cbxRefTable.Size = new System.Drawing.Size(280, 21);
            this.cbxRefTable.TabIndex = 3;
            this.cbxRefTable.SelectedIndexChanged += new System.EventHandler(this.cbxRefTable_SelectedIndexChanged);
            // 
            // gridColumns
            // 
            this.gridColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colColumn,
            this.colRefColumn});
            this.gridColumns.Location = new System.Drawing.Point(12, 66);
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.Size = new System.Drawing.Size(368, 150);
            this.gridColumns.TabIndex = 4;
            // 
            // colColumn
            // 
            this.colColumn.HeaderText = "Column";
            this.colColumn.Name = "colColumn";
            this.colColumn.Width = 150;
            // 
            // colRefColumn
            // 
            this.colRefColumn.HeaderText = "Referenced column";
            this.colRefColumn.Name = "colRefColumn";
            this.colRefColumn.Width = 150;
            // 
            // lblUpdateRule
            // 
            this.lblUpdateRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUpdateRule.AutoSize = true;
            this.lblUpdateRule.Location = new System.Drawing.Point(12, 227);
            this.lblUpdateRule.Name = "lblUpdateRule";
            this.lblUpdateRule.TabIndex = 5;
            this.lblUpdateRule.Text = "On &update:";
            // 
            // cbxUpdateRule
            // 
            this.cbxUpdateRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbxUpdateRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUpdateRule.Items.AddRange(new object[] {
            "NO ACTION",
            "CASCADE",
            "SET NULL",
            "SET DEFAULT"});
            this.cbxUpdateRule.Location = new System.Drawing.Point(100, 224);
            this.cbxUpdateRule.Name = "cbxUpdateRule";
            this.cbxUpdateRule.Size = new System.Drawing.Size(110, 21);
            this.cbxUpdateRule.TabIndex = 6;
            // 
            // lblDeleteRule
            // 
            this.lblDeleteRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDeleteRule.AutoSize = true;
            this.lblDeleteRule.Location = new System.Drawing.Point(12, 254);
            this.lblDeleteRule.Name = "lblDeleteRule";
            this.lblDeleteRule.TabIndex = 7;
            this.lblDeleteRule.Text = "On &delete:";
            // 
            // cbxDeleteRule
            // 
            this.cbxDeleteRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbxDeleteRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDeleteRule.Items.AddRange(new object[] {
            "NO ACTION",
            "CASCADE",
            "SET NULL",
            "SET DEFAULT"});
            this.cbxDeleteRule.Location = new System.Drawing.Point(100, 251);
            this.cbxDeleteRule.Name = "cbxDeleteRule";
            this.cbxDeleteRule.Size = new System.Drawing.Size(110, 21);
            this.cbxDeleteRule.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(224, 283);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ForeignKeyDesignDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(392, 318);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblRefTable);
            this.Controls.Add(this.cbxRefTable);
            this.Controls.Add(this.gridColumns);
            this.Controls.Add(this.lblUpdateRule);
            this.Controls.Add(this.cbxUpdateRule);
            this.Controls.Add(this.lblDeleteRule);
            this.Controls.Add(this.cbxDeleteRule);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ForeignKeyDesignDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblRefTable;
        private System.Windows.Forms.ComboBox cbxRefTable;
        private System.Windows.Forms.DataGridView gridColumns;
        private System.Windows.Forms.DataGridViewComboBoxColumn colColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn colRefColumn;
        private System.Windows.Forms.Label lblUpdateRule;
        private System.Windows.Forms.ComboBox cbxUpdateRule;
        private System.Windows.Forms.Label lblDeleteRule;
        private System.Windows.Forms.ComboBox cbxDeleteRule;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
