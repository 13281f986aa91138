namespace DataPortConsole
{
    partial class TableDiffForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.DataGridView gridDiff;
        private System.Windows.Forms.ContextMenuStrip menuTab;
        private System.Windows.Forms.ToolStripMenuItem menuTabClose;
        private System.Windows.Forms.ToolStripMenuItem menuTabCloseAllButThis;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblSummary = new System.Windows.Forms.Label();
            this.gridDiff = new System.Windows.Forms.DataGridView();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridDiff)).BeginInit();
            this.menuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSummary.Location = new System.Drawing.Point(0, 0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Padding = new System.Windows.Forms.Padding(3);
            this.lblSummary.Size = new System.Drawing.Size(584, 22);
            this.lblSummary.TabIndex = 0;
            // 
            // gridDiff
            // 
            this.gridDiff.AllowUserToAddRows = false;
            this.gridDiff.AllowUserToDeleteRows = false;
            this.gridDiff.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDiff.DefaultCellStyle.NullValue = "NULL";
            this.gridDiff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDiff.Location = new System.Drawing.Point(0, 22);
            this.gridDiff.Name = "gridDiff";
            this.gridDiff.ReadOnly = true;
            this.gridDiff.Size = new System.Drawing.Size(584, 442);
            this.gridDiff.TabIndex = 1;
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
            // TableDiffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 464);
            this.Controls.Add(this.gridDiff);
            this.Controls.Add(this.lblSummary);
            this.Name = "TableDiffForm";
            this.Text = "Compare";
            ((System.ComponentModel.ISupportInitialize)(this.gridDiff)).EndInit();
            this.menuTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
