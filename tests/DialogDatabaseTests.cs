/*
 * Checks that the database dialog's connection-string button shows the database's current string
 * and applies an edited one. The dialog is built on a Pipe that is never opened. The
 * ConnectionStringDialog is answered by a timer from DialogDesignTests.Answer, and the private
 * click handler is invoked by reflection while that timer lives.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Dallerex.Data.Gui.SqlCe;
using Dallerex.Data.SqlCe.Core;
using Dallerex.Remote;
using Xunit;

/// <summary>
/// The database dialog's "connection string" button, through ConnectionStringDialog.
/// </summary>
public class DialogDatabaseTests
{
    [Fact]
    public void ConnectionStringSetsTheDatabaseAndTheDialogShowsIt()
    {
        Pipe pipe = new Pipe();
        SqlCeDatabase db = new SqlCeDatabase(pipe, @"\old.sdf");
        SqlCeDatabaseDialog dlg = new SqlCeDatabaseDialog(db, pipe);
        string strShown = null;

        using (DialogDesignTests.Answer<ConnectionStringDialog>(delegate(ConnectionStringDialog conn)
        {
            TextBox txtConnection = DialogDesignTests.Control<TextBox>(conn, "txtConnection");
            strShown = txtConnection.Text;
            // The new string sets a file, a password and an encryption mode, and each is checked
            // afterwards on the database object.
            txtConnection.Text = @"Data Source=\My Documents\new.sdf;Password=abc;Encryption Mode=Encrypted_AES_256";
            DialogDesignTests.Control<Button>(conn, "btnOK").PerformClick();
        }))
        {
            typeof(SqlCeDatabaseDialog).GetMethod("btnConn_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dlg, new object[] { null, EventArgs.Empty });
        }

        Assert.Contains(@"\old.sdf", strShown);
        Assert.Equal(@"\My Documents\new.sdf", db.FileName);
        Assert.Equal("abc", db.Password);
        Assert.Equal(SqlCeEncryptionMode.Encrypted_AES_256, db.EncryptionMode);
        Assert.Equal(@"\My Documents\new.sdf", DialogDesignTests.Control<TextBox>(dlg, "txtFileName").Text);
        // Index 2 of the encryption combo box must be the Encrypted_AES_256 entry for the dialog
        // to show the new mode.
        Assert.Equal(2, DialogDesignTests.Control<ComboBox>(dlg, "cbxEncrypt").SelectedIndex);
    }
}
