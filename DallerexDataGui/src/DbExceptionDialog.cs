using System;
using System.Text;
using System.Windows.Forms;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Shows the errors of a failed database operation: each error's message, HResult, native
    /// error, source and parameters. A SqlCeException is a DbException, so both come here.
    /// </summary>
    public partial class DbExceptionDialog : Form
    {
        public DbExceptionDialog(DbException exception)
        {
            InitializeComponent();

            lblMessage.Text = exception.Message;

            StringBuilder sb = new StringBuilder();
            foreach (DbError error in exception.Errors)
            {
                sb.Append("Message     : ").Append(error.Message).Append("\r\n");
                sb.Append("HResult     : ").Append(new HResult(error.HResult));
                sb.Append(" (0x").Append(error.HResult.ToString("X8")).Append(")\r\n");
                sb.Append("Native error: ").Append(error.NativeError).Append("\r\n");
                sb.Append("Source      : ").Append(error.Source).Append("\r\n");
                for (int i = 0; i < error.Parameters.Length; i++)
                {
                    sb.Append("Parameter ").Append(i).Append(" : ").Append(error.Parameters[i]).Append("\r\n");
                }
                sb.Append("\r\n");
            }
            txtErrors.Text = sb.ToString();
        }
    }
}
