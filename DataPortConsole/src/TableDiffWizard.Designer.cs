using Gui.Wizard;

namespace DataPortConsole
{
    partial class TableDiffWizard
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableDiffWizard));
            this.wizard = new Gui.Wizard.Wizard();
            this.wizardPage1 = new Gui.Wizard.WizardPage();
            this.infoTableDiff = new Gui.Wizard.InfoContainer();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.wpMatchColumns = new Gui.Wizard.WizardPage();
            this.cbxMatch = new System.Windows.Forms.ComboBox();
            this.lblMatch = new System.Windows.Forms.Label();
            this.listColumns = new System.Windows.Forms.ListView();
            this.colSrc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colTgt = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.header3 = new Gui.Wizard.Header();
            this.wpSelectTable = new Gui.Wizard.WizardPage();
            this.listTables = new System.Windows.Forms.ListView();
            this.colTableName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colPrimaryKey = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imlListTables = new System.Windows.Forms.ImageList(this.components);
            this.header2 = new Gui.Wizard.Header();
            this.wpSelectDb = new Gui.Wizard.WizardPage();
            this.treeDb = new System.Windows.Forms.TreeView();
            this.imlTreeDb = new System.Windows.Forms.ImageList(this.components);
            this.header1 = new Gui.Wizard.Header();
            this.wizard.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.infoTableDiff.SuspendLayout();
            this.wpMatchColumns.SuspendLayout();
            this.wpSelectTable.SuspendLayout();
            this.wpSelectDb.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.wizardPage1);
            this.wizard.Controls.Add(this.wpMatchColumns);
            this.wizard.Controls.Add(this.wpSelectTable);
            this.wizard.Controls.Add(this.wpSelectDb);
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Gui.Wizard.WizardPage[] {
            this.wizardPage1,
            this.wpSelectDb,
            this.wpSelectTable,
            this.wpMatchColumns});
            this.wizard.Size = new System.Drawing.Size(434, 334);
            this.wizard.TabIndex = 0;
            // 
            // wizardPage1
            // 
            this.wizardPage1.Controls.Add(this.infoTableDiff);
            this.wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage1.IsFinishPage = false;
            this.wizardPage1.Location = new System.Drawing.Point(0, 0);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(434, 286);
            this.wizardPage1.TabIndex = 1;
            // 
            // infoTableDiff
            // 
            this.infoTableDiff.BackColor = System.Drawing.Color.White;
            this.infoTableDiff.Controls.Add(this.lblWarning);
            this.infoTableDiff.Controls.Add(this.lblInfo);
            this.infoTableDiff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoTableDiff.Image = global::DataPortConsole.Properties.Resources.DbCompareInfoPane;
            this.infoTableDiff.Location = new System.Drawing.Point(0, 0);
            this.infoTableDiff.Name = "infoTableDiff";
            this.infoTableDiff.PageTitle = "Welcome to the Table Comparison Wizard";
            this.infoTableDiff.Size = new System.Drawing.Size(434, 286);
            this.infoTableDiff.TabIndex = 0;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(175, 220);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(218, 16);
            this.lblWarning.TabIndex = 9;
            this.lblWarning.Text = "WARNING: Experimental feature.";
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(172, 56);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(250, 160);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "This wizard will help you in setting up the table comparison view.\r\n\r\nStart by se" +
                "lecting the database containing the table you want to compare to.\r\n\r\nNext, selec" +
                "t the table and the comparison options.";
            // 
            // wpMatchColumns
            // 
            this.wpMatchColumns.Controls.Add(this.cbxMatch);
            this.wpMatchColumns.Controls.Add(this.lblMatch);
            this.wpMatchColumns.Controls.Add(this.listColumns);
            this.wpMatchColumns.Controls.Add(this.header3);
            this.wpMatchColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpMatchColumns.IsFinishPage = false;
            this.wpMatchColumns.Location = new System.Drawing.Point(0, 0);
            this.wpMatchColumns.Name = "wpMatchColumns";
            this.wpMatchColumns.Size = new System.Drawing.Size(434, 286);
            this.wpMatchColumns.TabIndex = 4;
            this.wpMatchColumns.ShowFromNext += new System.EventHandler(this.wpMatchColumns_ShowFromNext);
            // 
            // cbxMatch
            // 
            this.cbxMatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMatch.FormattingEnabled = true;
            this.cbxMatch.Location = new System.Drawing.Point(121, 261);
            this.cbxMatch.Name = "cbxMatch";
            this.cbxMatch.Size = new System.Drawing.Size(300, 21);
            this.cbxMatch.TabIndex = 3;
            this.cbxMatch.SelectedIndexChanged += new System.EventHandler(this.cbxMatch_SelectedIndexChanged);
            // 
            // lblMatch
            // 
            this.lblMatch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMatch.AutoSize = true;
            this.lblMatch.Location = new System.Drawing.Point(12, 264);
            this.lblMatch.Name = "lblMatch";
            this.lblMatch.Size = new System.Drawing.Size(53, 13);
            this.lblMatch.TabIndex = 2;
            this.lblMatch.Text = "Match to:";
            // 
            // listColumns
            // 
            this.listColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSrc,
            this.colTgt});
            this.listColumns.FullRowSelect = true;
            this.listColumns.HideSelection = false;
            this.listColumns.Location = new System.Drawing.Point(13, 71);
            this.listColumns.MultiSelect = false;
            this.listColumns.Name = "listColumns";
            this.listColumns.Size = new System.Drawing.Size(409, 184);
            this.listColumns.TabIndex = 1;
            this.listColumns.UseCompatibleStateImageBehavior = false;
            this.listColumns.View = System.Windows.Forms.View.Details;
            this.listColumns.SelectedIndexChanged += new System.EventHandler(this.listColumns_SelectedIndexChanged);
            // 
            // colSrc
            // 
            this.colSrc.Text = "Source Column";
            this.colSrc.Width = 180;
            // 
            // colTgt
            // 
            this.colTgt.Text = "Target Column";
            this.colTgt.Width = 180;
            // 
            // header3
            // 
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "Match the columns from the source and target tables";
            this.header3.Dock = System.Windows.Forms.DockStyle.Top;
            this.header3.Image = global::DataPortConsole.Properties.Resources.DbDiff;
            this.header3.Location = new System.Drawing.Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new System.Drawing.Size(434, 64);
            this.header3.TabIndex = 0;
            this.header3.Title = "Column Matching";
            // 
            // wpSelectTable
            // 
            this.wpSelectTable.Controls.Add(this.listTables);
            this.wpSelectTable.Controls.Add(this.header2);
            this.wpSelectTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSelectTable.IsFinishPage = false;
            this.wpSelectTable.Location = new System.Drawing.Point(0, 0);
            this.wpSelectTable.Name = "wpSelectTable";
            this.wpSelectTable.Size = new System.Drawing.Size(434, 286);
            this.wpSelectTable.TabIndex = 3;
            this.wpSelectTable.ShowFromNext += new System.EventHandler(this.wpSelectTable_ShowFromNext);
            // 
            // listTables
            // 
            this.listTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTableName,
            this.colPrimaryKey});
            this.listTables.FullRowSelect = true;
            this.listTables.HideSelection = false;
            this.listTables.Location = new System.Drawing.Point(13, 71);
            this.listTables.MultiSelect = false;
            this.listTables.Name = "listTables";
            this.listTables.Size = new System.Drawing.Size(409, 212);
            this.listTables.SmallImageList = this.imlListTables;
            this.listTables.TabIndex = 1;
            this.listTables.UseCompatibleStateImageBehavior = false;
            this.listTables.View = System.Windows.Forms.View.Details;
            this.listTables.SelectedIndexChanged += new System.EventHandler(this.listTables_SelectedIndexChanged);
            // 
            // colTableName
            // 
            this.colTableName.Text = "Table Name";
            this.colTableName.Width = 200;
            // 
            // colPrimaryKey
            // 
            this.colPrimaryKey.Text = "Primary Key";
            this.colPrimaryKey.Width = 180;
            // 
            // imlListTables
            // 
            this.imlListTables.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlListTables.ImageStream")));
            this.imlListTables.TransparentColor = System.Drawing.Color.Transparent;
            this.imlListTables.Images.SetKeyName(0, "Table.ico");
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "Select the table you want to compare to";
            this.header2.Dock = System.Windows.Forms.DockStyle.Top;
            this.header2.Image = global::DataPortConsole.Properties.Resources.DbDiff;
            this.header2.Location = new System.Drawing.Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new System.Drawing.Size(434, 64);
            this.header2.TabIndex = 0;
            this.header2.Title = "Table Selection";
            // 
            // wpSelectDb
            // 
            this.wpSelectDb.Controls.Add(this.treeDb);
            this.wpSelectDb.Controls.Add(this.header1);
            this.wpSelectDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSelectDb.IsFinishPage = false;
            this.wpSelectDb.Location = new System.Drawing.Point(0, 0);
            this.wpSelectDb.Name = "wpSelectDb";
            this.wpSelectDb.Size = new System.Drawing.Size(434, 286);
            this.wpSelectDb.TabIndex = 2;
            this.wpSelectDb.ShowFromNext += new System.EventHandler(this.wpSelectDb_ShowFromNext);
            // 
            // treeDb
            // 
            this.treeDb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeDb.ImageIndex = 0;
            this.treeDb.ImageList = this.imlTreeDb;
            this.treeDb.Location = new System.Drawing.Point(13, 71);
            this.treeDb.Name = "treeDb";
            this.treeDb.SelectedImageIndex = 0;
            this.treeDb.Size = new System.Drawing.Size(409, 212);
            this.treeDb.TabIndex = 1;
            this.treeDb.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeDb_AfterSelect);
            // 
            // imlTreeDb
            // 
            this.imlTreeDb.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTreeDb.ImageStream")));
            this.imlTreeDb.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTreeDb.Images.SetKeyName(0, "Computer.ico");
            this.imlTreeDb.Images.SetKeyName(1, "ActiveSync.ico");
            this.imlTreeDb.Images.SetKeyName(2, "servers.ico");
            this.imlTreeDb.Images.SetKeyName(3, "DatabaseY.ico");
            this.imlTreeDb.Images.SetKeyName(4, "DatabaseW.ico");
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Select the database containing the target table";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = global::DataPortConsole.Properties.Resources.DbDiff;
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(434, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Database Selection";
            // 
            // TableDiffWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 334);
            this.ControlBox = false;
            this.Controls.Add(this.wizard);
            this.MinimumSize = new System.Drawing.Size(450, 350);
            this.Name = "TableDiffWizard";
            this.ShowInTaskbar = false;
            this.Text = "Table Comparison Wizard";
            this.wizard.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.infoTableDiff.ResumeLayout(false);
            this.infoTableDiff.PerformLayout();
            this.wpMatchColumns.ResumeLayout(false);
            this.wpMatchColumns.PerformLayout();
            this.wpSelectTable.ResumeLayout(false);
            this.wpSelectDb.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Wizard wizard;
        private WizardPage wizardPage1;
        private InfoContainer infoTableDiff;
        private WizardPage wpSelectDb;
        private Header header1;
        private System.Windows.Forms.TreeView treeDb;
        private System.Windows.Forms.ImageList imlTreeDb;
        private System.Windows.Forms.Label lblInfo;
        private WizardPage wpSelectTable;
        private Header header2;
        private System.Windows.Forms.ListView listTables;
        private System.Windows.Forms.ColumnHeader colTableName;
        private System.Windows.Forms.ColumnHeader colPrimaryKey;
        private System.Windows.Forms.ImageList imlListTables;
        private WizardPage wpMatchColumns;
        private Header header3;
        private System.Windows.Forms.ComboBox cbxMatch;
        private System.Windows.Forms.Label lblMatch;
        private System.Windows.Forms.ListView listColumns;
        private System.Windows.Forms.ColumnHeader colSrc;
        private System.Windows.Forms.ColumnHeader colTgt;
        private System.Windows.Forms.Label lblWarning;
    }
}
