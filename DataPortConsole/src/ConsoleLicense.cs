using Dallerex;

namespace DataPortConsole
{
    /// <summary>
    /// The console's licence, handed to the pipes and engines it starts.
    /// </summary>
    public class ConsoleLicense : ProductLicense
    {
    }
}
