using System;
using System.Text;
using System.Windows.Forms;

namespace Dallerex.Data.Gui
{
    /// <summary>
    /// Shows one error of a transfer (its table, the statement and the engine's errors), or the
    /// log of a whole transfer with the exception that ended it.
    /// </summary>
    public partial class TransferErrorDialog : Form
    {
        public TransferErrorDialog(TransferError error)
        {
            InitializeComponent();
            Text = "Transfer Error";
            lblMessage.Text = error.Description;
            txtDetails.Text = "Table: " + error.Table + "\r\nStatement: " + error.Command + "\r\n\r\n" + Describe(error.Exception);
        }

        /// <summary>
        /// The log of a transfer; exception is null when the transfer ended without one.
        /// </summary>
        public TransferErrorDialog(Exception exception, string strEventLog)
        {
            InitializeComponent();
            Text = "Transfer Log";
            lblMessage.Text = exception != null ? exception.Message : "The transfer ended without an exception.";
            txtDetails.Text = strEventLog + (exception != null ? "\r\n" + Describe(exception) : "");
        }

        private static string Describe(Exception exception)
        {
            DbException dbException = exception as DbException;
            if (dbException == null)
                return exception.GetType().Name + ": " + exception.Message;

            StringBuilder sb = new StringBuilder();
            foreach (DbError error in dbException.Errors)
            {
                sb.Append("Message     : ").Append(error.Message).Append("\r\n");
                sb.Append("HResult     : 0x").Append(error.HResult.ToString("X8")).Append("\r\n");
                sb.Append("Native error: ").Append(error.NativeError).Append("\r\n");
                sb.Append("Source      : ").Append(error.Source).Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
