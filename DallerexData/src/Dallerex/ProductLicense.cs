namespace Dallerex
{
    /// <summary>
    /// The licence a product runs under; the windows and engines that take one hand it on. No
    /// licence is checked in this code.
    /// </summary>
    public class ProductLicense
    {
    }
}
