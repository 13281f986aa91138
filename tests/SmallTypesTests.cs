/*
 * Checks that the parameter dialog stores the bounds it closed with under a current-user registry
 * key and restores them when shown again. The key is deleted before and after so other runs don't
 * change the result.
 */
using System.Drawing;
using System.Windows.Forms;
using Dallerex.Data.SqlCe.Core;
using DataPortConsole;
using Microsoft.Win32;
using Xunit;

public class SmallTypesTests
{
    /// <summary>
    /// The key under which ParameterDialog keeps its window.
    /// </summary>
    const string WindowKey = @"Software\ExampleSoft\DataPortConsole\ParameterDialog";

    static Form ShowParameterDialog()
    {
        // The dialog is built over the Parameters of a command created with a null database.
        Form form = new ParameterDialog(new SqlCeCmd2(null).Parameters);
        form.Show();
        return form;
    }

    [Fact]
    public void ADialogComesBackWithTheBoundsItClosedWith()
    {
        Registry.CurrentUser.DeleteSubKeyTree(WindowKey, false);
        Form first = ShowParameterDialog();
        first.Bounds = new Rectangle(123, 87, 420, 310);
        first.Close();

        Form second = ShowParameterDialog();
        Assert.Equal(new Rectangle(123, 87, 420, 310), second.Bounds);
        second.Close();
        Registry.CurrentUser.DeleteSubKeyTree(WindowKey, false);
    }
}
