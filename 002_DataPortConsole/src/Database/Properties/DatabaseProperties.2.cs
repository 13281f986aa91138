using System.Security.Cryptography;

using Dallerex.Data;
using Dallerex.Data.SqlCe;
using Dallerex.Data.SqlCe.Core;

namespace DataPortConsole.Database.Properties
{
    /// <summary>
    /// Raised with the database whose properties changed.
    /// </summary>
    public delegate void DatabasePropertiesChangedEventHandler(DatabaseProperties dbProps);
}
