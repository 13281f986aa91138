using System;
using System.Windows.Forms;
using Dallerex.Remote;

namespace DataPortConsole
{
    /// <summary>
    /// Asked when a connection does not answer within its time-out: Wait (OK) keeps waiting for
    /// the reply, Abort (Cancel) cancels the request and closes the connection.
    /// </summary>
    public partial class PipeTimeoutDialog : Form
    {
        public PipeTimeoutDialog(PipeTimeoutEventArgs e)
        {
            InitializeComponent();
        }
    }
}
