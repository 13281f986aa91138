/*
 * Repairs a SqlCe database file over a pipe connection. The engine repairs the source into a
 * sibling '.tmp' file, which is then copied back over the source and deleted. Both connection
 * strings are built from the form's controls. The handlers keep those controls consistent: they
 * rebuild the encryption choices when the engine changes and switch encryption on when a password
 * is typed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Data;
using Dallerex.Data.Gui;

namespace DataPortConsole
{
    public partial class RepairDatabaseDialog : Form
    {
        public RepairDatabaseDialog(PipeConnection pipeConn)
        {
            m_pipeConn = pipeConn;
            InitializeComponent();

            cbxRepairOption.SelectedIndex = 0;
            // Setting this index fires cbxEngine_SelectedIndexChanged, so the encryption list is
            // built once before the explicit call below.
            cbxEngine.SelectedIndex = 0;

            // txtFileName already holds the saved setting through its data binding, so the button
            // can start enabled.
            btnRepair.Enabled = txtFileName.Text.Length > 0;

            SetEncriptionCombo();
        }

        /// <summary>
        /// Index 0 is always 'No encryption'. Engine 0 adds one encrypted option, and the other
        /// engine adds three modes at indexes 1 to 3. A non-empty password preselects index 1.
        /// </summary>
        private void SetEncriptionCombo()
        {
            cbxEncription.Items.Clear();

            cbxEncription.Items.Add("No encryption");

            if (cbxEngine.SelectedIndex == 0)
            {
                cbxEncription.Items.Add("Encrypted");
            }
            else
            {
                cbxEncription.Items.Add("Engine default encryption");
                cbxEncription.Items.Add("Platform default encryption");
                cbxEncription.Items.Add("PPC2003 compatible encryption");
            }

            if (txtPassword.Text.Length > 0)
            {
                cbxEncription.SelectedIndex = 1;
            }
            else
            {
                cbxEncription.SelectedIndex = 0;
            }
        }
        

        public string FileName
        {
            get
            {
                return txtFileName.Text;
            }
            set
            {
                txtFileName.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return txtPassword.Text;
            }
        }

        /// <summary>
        /// Engine index 0 maps to SqlCe30; any other index maps to SqlCe35.
        /// </summary>
        public SqlCeVersion EngineVersion
        {
            get
            {
                if (cbxEngine.SelectedIndex == 0)
                {
                    return SqlCeVersion.SqlCe30;
                }
                else
                {
                    return SqlCeVersion.SqlCe35;
                }
            }
        }


        /// <summary>
        /// The file name is taken only when the selection returns true; the temporary database
        /// object is disposed in both cases.
        /// </summary>
        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            SqlCeDatabase oSqlCeDockEng = new SqlCeDatabase(m_pipeConn.Pipe);

            if (m_pipeConn.SelectDatabaseFileName(oSqlCeDockEng, FileSelectMode.Open))
            {
                txtFileName.Text = oSqlCeDockEng.FileName;
            }
            oSqlCeDockEng.Dispose();
        }

        /// <summary>
        /// The two connection strings differ only in Data Source, so both files use the same
        /// encryption, password and temp directory. btnRepair's DialogResult is OK, so the dialog
        /// closes with OK after this handler returns, even when the repair failed.
        /// </summary>
        private void btnRepair_Click(object sender, EventArgs e)
        {
            SqlCeEngine oEng = new SqlCeEngine(m_pipeConn.Pipe);

            StringBuilder conStr = new StringBuilder();
            StringBuilder tempConStr = new StringBuilder();

            string sourceDBFileName = txtFileName.Text;
            string tempDBFileName = sourceDBFileName + ".tmp";

            conStr.Append("Data Source=");
            conStr.Append(sourceDBFileName);
            conStr.Append(";");

            tempConStr.Append("Data Source=");
            tempConStr.Append(tempDBFileName);
            tempConStr.Append(";");

            // Engine 0 uses a single Encrypt Database flag, while the other engine names a mode
            // chosen by combo index 1, 2 or 3. For example, engine index 1 with encryption index 2
            // appends 'SSCE:Encryption Mode=platform default;' to both strings.
            if (cbxEncription.SelectedIndex > 0)
            {
                if (cbxEngine.SelectedIndex == 0)
                {
                    conStr.Append("SSCE:Encrypt Database=true;");
                    tempConStr.Append("SSCE:Encrypt Database=true;");
                }
                else
                {
                    conStr.Append("SSCE:Encryption Mode=");
                    tempConStr.Append("SSCE:Encryption Mode=");

                    switch (cbxEncription.SelectedIndex)
                    {
                        case 1:
                            conStr.Append("engine default;");
                            tempConStr.Append("engine default;");
                            break;

                        case 2:
                            conStr.Append("platform default;");
                            tempConStr.Append("platform default;");
                            break;

                        case 3:
                            conStr.Append("ppc2003 compatibility;");
                            tempConStr.Append("ppc2003 compatibility;");
                            break;
                    }
                }
            }

            if (txtPassword.Text.Length > 0)
            {
                conStr.Append("SSCE:Database Password=");
                conStr.Append(txtPassword.Text);
                conStr.Append(";");

                tempConStr.Append("SSCE:Database Password=");
                tempConStr.Append(txtPassword.Text);
                tempConStr.Append(";");
            }

            if (txtTempPath.Text.Length > 0)
            {
                conStr.Append("SSCE:Temp File Directory=");
                conStr.Append(txtTempPath.Text);
                conStr.Append(";");

                tempConStr.Append("SSCE:Temp File Directory=");
                tempConStr.Append(txtTempPath.Text);
                tempConStr.Append(";");
            }

            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Removes any leftover temporary file before the repair writes to it.
                m_pipeConn.Pipe.DeleteFile(tempDBFileName);

                // The repair-option combo index is cast straight to RepairOption, so its two items
                // must follow the enum's order.
                oEng.Repair(conStr.ToString(), tempConStr.ToString(),
                    (RepairOption)cbxRepairOption.SelectedIndex, EngineVersion);
                
                // A failed copy only shows an error; the temporary file is still deleted
                // afterwards.
                if (!m_pipeConn.Pipe.CopyFile(tempDBFileName, sourceDBFileName, false))
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Failed to copy the temporary file.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                m_pipeConn.Pipe.DeleteFile(tempDBFileName);
            }
            catch (DbException e1)
            {
                // Each handler resets the cursor before showing its dialog, so the wait cursor is
                // not shown while the user reads the error.
                DbExceptionDialog dlg = new DbExceptionDialog(e1);
                this.Cursor = Cursors.Default;
                dlg.ShowDialog();
            }
            catch (Exception e2)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(e2.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Deletes the temporary file again on every path, whether the repair succeeded or
                // failed.
                this.Cursor = Cursors.Default;
                m_pipeConn.Pipe.DeleteFile(tempDBFileName);
            }
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            btnRepair.Enabled = txtFileName.Text.Length > 0;
        }

        private void cbxEngine_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetEncriptionCombo();
        }

        /// <summary>
        /// Typing a password turns on option 1 only when encryption was off, so a mode already
        /// chosen is kept. Clearing the password resets the choice to no encryption.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text.Length > 0)
            {
                if (cbxEncription.SelectedIndex == 0)
                {
                    cbxEncription.SelectedIndex = 1;
                }
            }
            else
            {
                cbxEncription.SelectedIndex = 0;
            }
        }

        PipeConnection m_pipeConn;
    }
}
