namespace DataPortConsole
{
    partial class DocumentationDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentationDialog));
            this.listTable = new System.Windows.Forms.CheckedListBox();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.groupContent = new System.Windows.Forms.GroupBox();
            this.chkDbProps = new System.Windows.Forms.CheckBox();
            this.chkIndexes = new System.Windows.Forms.CheckBox();
            this.chkUnique = new System.Windows.Forms.CheckBox();
            this.chkForeignKeys = new System.Windows.Forms.CheckBox();
            this.chkPrimaryKey = new System.Windows.Forms.CheckBox();
            this.chkRowCount = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkSqlCreate = new System.Windows.Forms.CheckBox();
            this.groupContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // listTable
            // 
            this.listTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listTable.FormattingEnabled = true;
            this.listTable.Location = new System.Drawing.Point(13, 13);
            this.listTable.Name = "listTable";
            this.listTable.Size = new System.Drawing.Size(255, 214);
            this.listTable.TabIndex = 0;
            // 
            // chkAll
            // 
            this.chkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(13, 233);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(68, 17);
            this.chkAll.TabIndex = 1;
            this.chkAll.Text = "&All tables";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // groupContent
            // 
            this.groupContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupContent.Controls.Add(this.chkSqlCreate);
            this.groupContent.Controls.Add(this.chkDbProps);
            this.groupContent.Controls.Add(this.chkIndexes);
            this.groupContent.Controls.Add(this.chkUnique);
            this.groupContent.Controls.Add(this.chkForeignKeys);
            this.groupContent.Controls.Add(this.chkPrimaryKey);
            this.groupContent.Controls.Add(this.chkRowCount);
            this.groupContent.Location = new System.Drawing.Point(274, 12);
            this.groupContent.Name = "groupContent";
            this.groupContent.Size = new System.Drawing.Size(178, 186);
            this.groupContent.TabIndex = 2;
            this.groupContent.TabStop = false;
            this.groupContent.Text = "&Content";
            // 
            // chkDbProps
            // 
            this.chkDbProps.AutoSize = true;
            this.chkDbProps.Location = new System.Drawing.Point(7, 140);
            this.chkDbProps.Name = "chkDbProps";
            this.chkDbProps.Size = new System.Drawing.Size(121, 17);
            this.chkDbProps.TabIndex = 5;
            this.chkDbProps.Text = "&Database properties";
            this.chkDbProps.UseVisualStyleBackColor = true;
            // 
            // chkIndexes
            // 
            this.chkIndexes.AutoSize = true;
            this.chkIndexes.Location = new System.Drawing.Point(7, 116);
            this.chkIndexes.Name = "chkIndexes";
            this.chkIndexes.Size = new System.Drawing.Size(63, 17);
            this.chkIndexes.TabIndex = 4;
            this.chkIndexes.Text = "&Indexes";
            this.chkIndexes.UseVisualStyleBackColor = true;
            // 
            // chkUnique
            // 
            this.chkUnique.AutoSize = true;
            this.chkUnique.Location = new System.Drawing.Point(7, 92);
            this.chkUnique.Name = "chkUnique";
            this.chkUnique.Size = new System.Drawing.Size(114, 17);
            this.chkUnique.TabIndex = 3;
            this.chkUnique.Text = "&Unique constraints";
            this.chkUnique.UseVisualStyleBackColor = true;
            // 
            // chkForeignKeys
            // 
            this.chkForeignKeys.AutoSize = true;
            this.chkForeignKeys.Location = new System.Drawing.Point(7, 68);
            this.chkForeignKeys.Name = "chkForeignKeys";
            this.chkForeignKeys.Size = new System.Drawing.Size(86, 17);
            this.chkForeignKeys.TabIndex = 2;
            this.chkForeignKeys.Text = "&Foreign keys";
            this.chkForeignKeys.UseVisualStyleBackColor = true;
            // 
            // chkPrimaryKey
            // 
            this.chkPrimaryKey.AutoSize = true;
            this.chkPrimaryKey.Checked = true;
            this.chkPrimaryKey.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPrimaryKey.Location = new System.Drawing.Point(7, 44);
            this.chkPrimaryKey.Name = "chkPrimaryKey";
            this.chkPrimaryKey.Size = new System.Drawing.Size(80, 17);
            this.chkPrimaryKey.TabIndex = 1;
            this.chkPrimaryKey.Text = "&Primary key";
            this.chkPrimaryKey.UseVisualStyleBackColor = true;
            // 
            // chkRowCount
            // 
            this.chkRowCount.AutoSize = true;
            this.chkRowCount.Location = new System.Drawing.Point(7, 20);
            this.chkRowCount.Name = "chkRowCount";
            this.chkRowCount.Size = new System.Drawing.Size(78, 17);
            this.chkRowCount.TabIndex = 0;
            this.chkRowCount.Text = "&Row count";
            this.chkRowCount.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(376, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(376, 233);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkSqlCreate
            // 
            this.chkSqlCreate.AutoSize = true;
            this.chkSqlCreate.Location = new System.Drawing.Point(7, 163);
            this.chkSqlCreate.Name = "chkSqlCreate";
            this.chkSqlCreate.Size = new System.Drawing.Size(93, 17);
            this.chkSqlCreate.TabIndex = 6;
            this.chkSqlCreate.Text = "&SQL CREATE";
            this.chkSqlCreate.UseVisualStyleBackColor = true;
            // 
            // DocumentationDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 262);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupContent);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.listTable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 300);
            this.Name = "DocumentationDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Documentation Options";
            this.groupContent.ResumeLayout(false);
            this.groupContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckedListBox listTable;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.GroupBox groupContent;
        private System.Windows.Forms.CheckBox chkForeignKeys;
        private System.Windows.Forms.CheckBox chkPrimaryKey;
        private System.Windows.Forms.CheckBox chkRowCount;
        private System.Windows.Forms.CheckBox chkIndexes;
        private System.Windows.Forms.CheckBox chkUnique;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkDbProps;
        private System.Windows.Forms.CheckBox chkSqlCreate;
    }
}
