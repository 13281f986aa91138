namespace DataPortConsole
{
    partial class IndexStatsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.DataGridView gridMain;
        private System.Windows.Forms.TabControl tabDetail;
        private System.Windows.Forms.TabPage tabPageColumns;
        private System.Windows.Forms.DataGridView gridColumns;
        private System.Windows.Forms.TabPage tabPageSteps;
        private System.Windows.Forms.DataGridView gridSteps;
        private System.Windows.Forms.BindingSource bindMain;
        private System.Windows.Forms.ContextMenuStrip menuTab;
        private System.Windows.Forms.ToolStripMenuItem menuTabClose;
        private System.Windows.Forms.ToolStripMenuItem menuTabCloseAllButThis;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( IndexStatsForm ) );
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.gridMain = new System.Windows.Forms.DataGridView();
            this.tabDetail = new System.Windows.Forms.TabControl();
            this.tabPageColumns = new System.Windows.Forms.TabPage();
            this.gridColumns = new System.Windows.Forms.DataGridView();
            this.tabPageSteps = new System.Windows.Forms.TabPage();
            this.gridSteps = new System.Windows.Forms.DataGridView();
            this.bindMain = new System.Windows.Forms.BindingSource(this.components);
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
            this.tabDetail.SuspendLayout();
            this.tabPageColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            this.tabPageSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindMain)).BeginInit();
            this.menuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point( 0, 0);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add( this.gridMain);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add( this.tabDetail);
            this.splitMain.Size = new System.Drawing.Size( 484, 464);
            this.splitMain.SplitterDistance = 150;
            this.splitMain.TabIndex = 0;
            // 
            // gridMain
            // 
            this.gridMain.AllowUserToAddRows = false;
            this.gridMain.AllowUserToDeleteRows = false;
            this.gridMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMain.Location = new System.Drawing.Point( 0, 0);
            this.gridMain.Name = "gridMain";
            this.gridMain.ReadOnly = true;
            this.gridMain.Size = new System.Drawing.Size( 484, 150);
            this.gridMain.TabIndex = 0;
            // 
            // tabDetail
            // 
            this.tabDetail.Controls.Add( this.tabPageColumns);
            this.tabDetail.Controls.Add( this.tabPageSteps);
            this.tabDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDetail.Location = new System.Drawing.Point( 0, 0);
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.SelectedIndex = 0;
            this.tabDetail.Size = new System.Drawing.Size( 484, 310);
            this.tabDetail.TabIndex = 0;
            // 
            // tabPageColumns
            // 
            this.tabPageColumns.Controls.Add( this.gridColumns);
            this.tabPageColumns.Location = new System.Drawing.Point( 4, 22);
            this.tabPageColumns.Name = "tabPageColumns";
            this.tabPageColumns.Padding = new System.Windows.Forms.Padding( 3);
            this.tabPageColumns.Size = new System.Drawing.Size( 476, 284);
            this.tabPageColumns.TabIndex = 0;
            this.tabPageColumns.Text = "Columns";
            this.tabPageColumns.UseVisualStyleBackColor = true;
            // 
            // gridColumns
            // 
            this.gridColumns.AllowUserToAddRows = false;
            this.gridColumns.AllowUserToDeleteRows = false;
            this.gridColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridColumns.Location = new System.Drawing.Point( 3, 3);
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.ReadOnly = true;
            this.gridColumns.Size = new System.Drawing.Size( 470, 278);
            this.gridColumns.TabIndex = 0;
            // 
            // tabPageSteps
            // 
            this.tabPageSteps.Controls.Add( this.gridSteps);
            this.tabPageSteps.Location = new System.Drawing.Point( 4, 22);
            this.tabPageSteps.Name = "tabPageSteps";
            this.tabPageSteps.Padding = new System.Windows.Forms.Padding( 3);
            this.tabPageSteps.Size = new System.Drawing.Size( 476, 284);
            this.tabPageSteps.TabIndex = 1;
            this.tabPageSteps.Text = "Steps";
            this.tabPageSteps.UseVisualStyleBackColor = true;
            // 
            // gridSteps
            // 
            this.gridSteps.AllowUserToAddRows = false;
            this.gridSteps.AllowUserToDeleteRows = false;
            this.gridSteps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSteps.Location = new System.Drawing.Point( 3, 3);
            this.gridSteps.Name = "gridSteps";
            this.gridSteps.ReadOnly = true;
            this.gridSteps.Size = new System.Drawing.Size( 470, 278);
            this.gridSteps.TabIndex = 0;
            // 
            // bindMain
            // 
            this.bindMain.PositionChanged += new System.EventHandler( this.bindMain_PositionChanged);
            // 
            // menuTab
            // 
            this.menuTab.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuTabClose,
            this.menuTabCloseAllButThis});
            this.menuTab.Name = "menuTab";
            this.menuTab.Size = new System.Drawing.Size( 167, 70);
            // 
            // menuTabClose
            // 
            this.menuTabClose.Name = "menuTabClose";
            this.menuTabClose.Size = new System.Drawing.Size( 166, 22);
            this.menuTabClose.Text = "&Close";
            this.menuTabClose.Click += new System.EventHandler( this.menuTabClose_Click);
            // 
            // menuTabCloseAllButThis
            // 
            this.menuTabCloseAllButThis.Name = "menuTabCloseAllButThis";
            this.menuTabCloseAllButThis.Size = new System.Drawing.Size( 166, 22);
            this.menuTabCloseAllButThis.Text = "C&lose All But This";
            this.menuTabCloseAllButThis.Click += new System.EventHandler( this.menuTabCloseAllButThis_Click);
            // 
            // IndexStatsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 484, 464);
            this.Controls.Add( this.splitMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon")));
            this.Name = "IndexStatsForm";
            this.ShowInTaskbar = false;
            this.TabText = "Statistics";
            this.Text = "Statistics";
            this.splitMain.Panel1.ResumeLayout( false);
            this.splitMain.Panel2.ResumeLayout( false);
            this.splitMain.ResumeLayout( false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
            this.tabDetail.ResumeLayout( false);
            this.tabPageColumns.ResumeLayout( false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            this.tabPageSteps.ResumeLayout( false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindMain)).EndInit();
            this.menuTab.ResumeLayout( false);
            this.ResumeLayout( false);
        }

        #endregion
    }
}
