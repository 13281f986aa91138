using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace DataPortConsole
{
    public class CopyrightDialog : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtCopyright;

        public CopyrightDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            StringBuilder copyFilePath = new StringBuilder();
            // Must run before the file is read, since it creates txtCopyright; the assignment
            // below would otherwise throw.
            InitializeComponent();
            // Using the module's path finds the file beside the program, whatever the working
            // directory is.
            copyFilePath.Append(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
            copyFilePath.Append("\\Copyrights.txt");
            try
            {
                FileStream fs = new FileStream(copyFilePath.ToString(), FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                txtCopyright.Text = sr.ReadToEnd();
                // Puts the caret at the start with nothing selected, so the text is not shown
                // highlighted.
                txtCopyright.Select(0, 0);
                sr.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyrightDialog));
            this.txtCopyright = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtCopyright
            // 
            this.txtCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCopyright.Location = new System.Drawing.Point(0, 0);
            this.txtCopyright.Multiline = true;
            this.txtCopyright.Name = "txtCopyright";
            this.txtCopyright.ReadOnly = true;
            this.txtCopyright.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCopyright.Size = new System.Drawing.Size(284, 264);
            this.txtCopyright.TabIndex = 0;
            // 
            // CopyrightDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.txtCopyright);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyrightDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Copyright Notices";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
