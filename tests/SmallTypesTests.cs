using System.Drawing;
using System.Windows.Forms;
using DataPortConsole;
using Microsoft.Win32;
using Xunit;

public class SmallTypesTests
{
    const string WindowKey = @"Software\DataPortConsoleTests\PersistWindowState";

    static Form ShowPersisted()
    {
        Form form = new Form();
        PersistWindowState state = new PersistWindowState();
        state.Parent = form;
        state.RegistryPath = WindowKey;
        form.Show();
        return form;
    }

    [Fact]
    public void PersistWindowStateRestoresTheBoundsAFormClosedWith()
    {
        Registry.CurrentUser.DeleteSubKeyTree(WindowKey, false);
        Form first = ShowPersisted();
        first.Bounds = new Rectangle(123, 87, 420, 310);
        first.Close();

        Form second = ShowPersisted();
        Assert.Equal(new Rectangle(123, 87, 420, 310), second.Bounds);

        second.Close();
        Registry.CurrentUser.DeleteSubKeyTree(WindowKey, false);
    }
}
