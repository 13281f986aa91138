using System.Collections.Generic;
using Dallerex.Remote;

namespace Dallerex.Data.SqlCe
{
    /// <summary>
    /// A SQL Compact failure, built from the errors the pipe queued for the failed request.
    /// </summary>
    public class SqlCeException : DbException
    {
        public SqlCeException(PipeMessage message)
            : base(new DbError[] { ToError(message) })
        {
        }

        internal SqlCeException(IList<DbError> errors)
            : base(errors)
        {
        }

        /// <summary>
        /// Takes every error queued on the pipe; with none queued (the pipe itself failed) the
        /// exception tells which request failed.
        /// </summary>
        internal static SqlCeException FromPipe(Pipe pipe, string strCommand)
        {
            List<DbError> errors = new List<DbError>();
            while (pipe.ErrorCount > 0)
            {
                errors.Add(ToError(pipe.GetError()));
            }
            if (errors.Count == 0)
            {
                errors.Add(new DbError(unchecked((int)0x80004005), 0,
                    "The server did not answer the request " + strCommand + ".", "Pipe", null));
            }
            return new SqlCeException(errors);
        }

        private static DbError ToError(PipeMessage message)
        {
            return new DbError(message.HResult, message.NativeError, message.Message,
                message.Source, message.Parameters);
        }
    }
}
