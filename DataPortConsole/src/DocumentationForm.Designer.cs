namespace DataPortConsole
{
    partial class DocumentationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolDoc;
        private System.Windows.Forms.ToolStripButton toolSave;
        private System.Windows.Forms.TextBox txtDoc;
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
            this.toolDoc = new System.Windows.Forms.ToolStrip();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.txtDoc = new System.Windows.Forms.TextBox();
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolDoc.SuspendLayout();
            this.menuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolDoc
            // 
            this.toolDoc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSave});
            this.toolDoc.Location = new System.Drawing.Point(0, 0);
            this.toolDoc.Name = "toolDoc";
            this.toolDoc.Size = new System.Drawing.Size(584, 25);
            this.toolDoc.TabIndex = 0;
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = global::DataPortConsole.Properties.Resources.saveHS;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "Save As...";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // txtDoc
            // 
            this.txtDoc.BackColor = System.Drawing.SystemColors.Window;
            this.txtDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDoc.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtDoc.Location = new System.Drawing.Point(0, 25);
            this.txtDoc.Multiline = true;
            this.txtDoc.Name = "txtDoc";
            this.txtDoc.ReadOnly = true;
            this.txtDoc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDoc.Size = new System.Drawing.Size(584, 439);
            this.txtDoc.TabIndex = 1;
            this.txtDoc.WordWrap = false;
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
            // DocumentationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 464);
            this.Controls.Add(this.txtDoc);
            this.Controls.Add(this.toolDoc);
            this.Name = "DocumentationForm";
            this.Text = "Documentation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocumentationForm_FormClosed);
            this.toolDoc.ResumeLayout(false);
            this.toolDoc.PerformLayout();
            this.menuTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
