using System;
using Dallerex.Remote;

namespace Dallerex.Data.SqlCe
{
    /// <summary>
    /// The Desktop Sync client that a device (the server at the far end of a pipe) is: it is
    /// known by a GUID the server keeps.
    /// </summary>
    public class SqlCeSyncClient
    {
        private Pipe m_pipe;

        public SqlCeSyncClient(Pipe pipe)
        {
            m_pipe = pipe;
        }

        private object[] Call(string strCommand, params object[] args)
        {
            PipeMessage error;
            object[] results = m_pipe.Call(strCommand, out error, args);
            if (results == null)
            {
                throw new InvalidOperationException(error.Message);
            }
            return results;
        }

        public bool HasGuid
        {
            get { return Call("GetDeviceGuid")[0] is Guid; }
        }

        /// <summary>The device's GUID; reading it throws when the device has none.</summary>
        public Guid Guid
        {
            get
            {
                object guid = Call("GetDeviceGuid")[0];
                if (!(guid is Guid))
                {
                    throw new InvalidOperationException("The device has no sync client GUID.");
                }
                return (Guid)guid;
            }
            set { Call("SetDeviceGuid", value); }
        }
    }
}
