namespace DataPortConsole {
	partial class IndexRangeDialog {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexRangeDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.gridRange = new System.Windows.Forms.DataGridView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dsIndexRange = new System.Data.DataSet();
			this.dtRange = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.chkExcludeStart = new System.Windows.Forms.CheckBox();
			this.chkExcludeEnd = new System.Windows.Forms.CheckBox();
			this.chkExcludeNulls = new System.Windows.Forms.CheckBox();
			this.chkPrefix = new System.Windows.Forms.CheckBox();
			this.chkMatch = new System.Windows.Forms.CheckBox();
			this.colNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colIniNullDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colIniValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colEndNullDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colEndValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsIndexRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtRange)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(258, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter the initial and end values for the index columns:";
			// 
			// gridRange
			// 
			this.gridRange.AllowUserToAddRows = false;
			this.gridRange.AllowUserToDeleteRows = false;
			this.gridRange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gridRange.AutoGenerateColumns = false;
			this.gridRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridRange.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.colNameDataGridViewTextBoxColumn,
				this.colTypeDataGridViewTextBoxColumn,
				this.colIniNullDataGridViewCheckBoxColumn,
				this.colIniValueDataGridViewTextBoxColumn,
				this.colEndNullDataGridViewCheckBoxColumn,
				this.colEndValueDataGridViewTextBoxColumn});
			this.gridRange.DataMember = "Range";
			this.gridRange.DataSource = this.dsIndexRange;
			this.gridRange.Location = new System.Drawing.Point(13, 30);
			this.gridRange.Name = "gridRange";
			this.gridRange.Size = new System.Drawing.Size(553, 154);
			this.gridRange.TabIndex = 1;
			this.gridRange.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRange_CellEndEdit);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(410, 209);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(491, 209);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// dsIndexRange
			// 
			this.dsIndexRange.DataSetName = "IndexRange";
			this.dsIndexRange.Locale = new System.Globalization.CultureInfo("");
			this.dsIndexRange.Tables.AddRange(new System.Data.DataTable[] {
				this.dtRange});
			// 
			// dtRange
			// 
			this.dtRange.Columns.AddRange(new System.Data.DataColumn[] {
				this.dataColumn1,
				this.dataColumn2,
				this.dataColumn3,
				this.dataColumn4,
				this.dataColumn5,
				this.dataColumn6});
			this.dtRange.TableName = "Range";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "Column";
			this.dataColumn1.ColumnName = "colName";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "Type";
			this.dataColumn2.ColumnName = "colType";
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "Ini Null?";
			this.dataColumn3.ColumnName = "colIniNull";
			this.dataColumn3.DataType = typeof(bool);
			this.dataColumn3.DefaultValue = false;
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "Ini Value";
			this.dataColumn4.ColumnName = "colIniValue";
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "End Null?";
			this.dataColumn5.ColumnName = "colEndNull";
			this.dataColumn5.DataType = typeof(bool);
			this.dataColumn5.DefaultValue = false;
			// 
			// dataColumn6
			// 
			this.dataColumn6.Caption = "End Value";
			this.dataColumn6.ColumnName = "colEndValue";
			// 
			// chkExcludeStart
			// 
			this.chkExcludeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkExcludeStart.AutoSize = true;
			this.chkExcludeStart.Location = new System.Drawing.Point(12, 190);
			this.chkExcludeStart.Name = "chkExcludeStart";
			this.chkExcludeStart.Size = new System.Drawing.Size(87, 17);
			this.chkExcludeStart.TabIndex = 4;
			this.chkExcludeStart.Text = "Exclude start";
			this.chkExcludeStart.UseVisualStyleBackColor = true;
			// 
			// chkExcludeEnd
			// 
			this.chkExcludeEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkExcludeEnd.AutoSize = true;
			this.chkExcludeEnd.Location = new System.Drawing.Point(123, 190);
			this.chkExcludeEnd.Name = "chkExcludeEnd";
			this.chkExcludeEnd.Size = new System.Drawing.Size(85, 17);
			this.chkExcludeEnd.TabIndex = 5;
			this.chkExcludeEnd.Text = "Exclude end";
			this.chkExcludeEnd.UseVisualStyleBackColor = true;
			// 
			// chkExcludeNulls
			// 
			this.chkExcludeNulls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkExcludeNulls.AutoSize = true;
			this.chkExcludeNulls.Location = new System.Drawing.Point(12, 213);
			this.chkExcludeNulls.Name = "chkExcludeNulls";
			this.chkExcludeNulls.Size = new System.Drawing.Size(100, 17);
			this.chkExcludeNulls.TabIndex = 6;
			this.chkExcludeNulls.Text = "Exclude NULLs";
			this.chkExcludeNulls.UseVisualStyleBackColor = true;
			// 
			// chkPrefix
			// 
			this.chkPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkPrefix.AutoSize = true;
			this.chkPrefix.Location = new System.Drawing.Point(123, 213);
			this.chkPrefix.Name = "chkPrefix";
			this.chkPrefix.Size = new System.Drawing.Size(52, 17);
			this.chkPrefix.TabIndex = 7;
			this.chkPrefix.Text = "Prefix";
			this.chkPrefix.UseVisualStyleBackColor = true;
			// 
			// chkMatch
			// 
			this.chkMatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkMatch.AutoSize = true;
			this.chkMatch.Location = new System.Drawing.Point(181, 213);
			this.chkMatch.Name = "chkMatch";
			this.chkMatch.Size = new System.Drawing.Size(56, 17);
			this.chkMatch.TabIndex = 8;
			this.chkMatch.Text = "Match";
			this.chkMatch.UseVisualStyleBackColor = true;
			// 
			// colNameDataGridViewTextBoxColumn
			// 
			this.colNameDataGridViewTextBoxColumn.DataPropertyName = "colName";
			this.colNameDataGridViewTextBoxColumn.HeaderText = "Column";
			this.colNameDataGridViewTextBoxColumn.Name = "colNameDataGridViewTextBoxColumn";
			// 
			// colTypeDataGridViewTextBoxColumn
			// 
			this.colTypeDataGridViewTextBoxColumn.DataPropertyName = "colType";
			this.colTypeDataGridViewTextBoxColumn.HeaderText = "Type";
			this.colTypeDataGridViewTextBoxColumn.Name = "colTypeDataGridViewTextBoxColumn";
			this.colTypeDataGridViewTextBoxColumn.Width = 80;
			// 
			// colIniNullDataGridViewCheckBoxColumn
			// 
			this.colIniNullDataGridViewCheckBoxColumn.DataPropertyName = "colIniNull";
			this.colIniNullDataGridViewCheckBoxColumn.HeaderText = "Initial NULL?";
			this.colIniNullDataGridViewCheckBoxColumn.Name = "colIniNullDataGridViewCheckBoxColumn";
			this.colIniNullDataGridViewCheckBoxColumn.Width = 50;
			// 
			// colIniValueDataGridViewTextBoxColumn
			// 
			this.colIniValueDataGridViewTextBoxColumn.DataPropertyName = "colIniValue";
			this.colIniValueDataGridViewTextBoxColumn.HeaderText = "Initial Value";
			this.colIniValueDataGridViewTextBoxColumn.Name = "colIniValueDataGridViewTextBoxColumn";
			// 
			// colEndNullDataGridViewCheckBoxColumn
			// 
			this.colEndNullDataGridViewCheckBoxColumn.DataPropertyName = "colEndNull";
			this.colEndNullDataGridViewCheckBoxColumn.HeaderText = "End NULL?";
			this.colEndNullDataGridViewCheckBoxColumn.Name = "colEndNullDataGridViewCheckBoxColumn";
			this.colEndNullDataGridViewCheckBoxColumn.Width = 50;
			// 
			// colEndValueDataGridViewTextBoxColumn
			// 
			this.colEndValueDataGridViewTextBoxColumn.DataPropertyName = "colEndValue";
			this.colEndValueDataGridViewTextBoxColumn.HeaderText = "End Value";
			this.colEndValueDataGridViewTextBoxColumn.Name = "colEndValueDataGridViewTextBoxColumn";
			// 
			// IndexRangeDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(578, 244);
			this.Controls.Add(this.chkMatch);
			this.Controls.Add(this.chkPrefix);
			this.Controls.Add(this.chkExcludeNulls);
			this.Controls.Add(this.chkExcludeEnd);
			this.Controls.Add(this.chkExcludeStart);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.gridRange);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(594, 280);
			this.Name = "IndexRangeDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Index Range";
			((System.ComponentModel.ISupportInitialize)(this.gridRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsIndexRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtRange)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView gridRange;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Data.DataSet dsIndexRange;
		private System.Data.DataTable dtRange;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Windows.Forms.CheckBox chkExcludeStart;
		private System.Windows.Forms.CheckBox chkExcludeEnd;
		private System.Windows.Forms.CheckBox chkExcludeNulls;
		private System.Windows.Forms.CheckBox chkPrefix;
		private System.Windows.Forms.CheckBox chkMatch;
		private System.Windows.Forms.DataGridViewTextBoxColumn colNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn colTypeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colIniNullDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn colIniValueDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colEndNullDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn colEndValueDataGridViewTextBoxColumn;
	}
}
