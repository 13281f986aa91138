using System;

namespace Dallerex.Remote
{
    /// <summary>
    /// Result of opening a pipe. Success is the same value as Ok.
    /// </summary>
    public enum PipeStatus
    {
        Ok = 0,
        Success = Ok,
        NoStore,
        ConnectionRefused,
        ConnectionReset,
        ConnectionLost
    }

    /// <summary>
    /// Medium of a pipe. Active (the desktop), ActiveSync and Tcp are other names of Dma, Rapi
    /// and Socket.
    /// </summary>
    public enum PipeConnectionType
    {
        NotSet,
        Dma,
        Rapi,
        Serial,
        Socket,
        Server,
        Active = Dma,
        ActiveSync = Rapi,
        Tcp = Socket
    }

    /// <summary>
    /// One error of a failed request, as the server reported it.
    /// </summary>
    public class PipeMessage
    {
        private int m_nHResult;
        private int m_nNativeError;
        private string m_strMessage;
        private string m_strSource;
        private string[] m_parameters;
        private int[] m_numericParameters;
        internal PipeMessage Next;

        internal PipeMessage(int nHResult, int nNativeError, string strMessage, string strSource, string[] parameters, int[] numericParameters)
        {
            m_nHResult = nHResult;
            m_nNativeError = nNativeError;
            m_strMessage = strMessage;
            m_strSource = strSource;
            m_parameters = parameters;
            m_numericParameters = numericParameters;
        }

        public int HResult
        {
            get { return m_nHResult; }
        }

        public int NativeError
        {
            get { return m_nNativeError; }
        }

        public string Message
        {
            get { return m_strMessage; }
        }

        public string Source
        {
            get { return m_strSource; }
        }

        public string[] Parameters
        {
            get { return m_parameters; }
        }

        public int[] NumericParameters
        {
            get { return m_numericParameters; }
        }
    }

    /// <summary>
    /// Raised when a reply takes longer than Pipe.Timeout: Cancel set to true fails the request
    /// and aborts the pipe; left false, the pipe waits again.
    /// </summary>
    public class PipeTimeoutEventArgs : EventArgs
    {
        private bool m_bCancel;

        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
    }

    /// <summary>
    /// Raised when a pipe was cut: by a cancelled timeout or a broken connection.
    /// </summary>
    public class PipeAbortEventArgs : EventArgs
    {
        private Pipe m_pipe;
        private int m_nHResult;

        public PipeAbortEventArgs(Pipe pipe, int nHResult)
        {
            m_pipe = pipe;
            m_nHResult = nHResult;
        }

        public Pipe Pipe
        {
            get { return m_pipe; }
        }

        public int HResult
        {
            get { return m_nHResult; }
        }
    }

    public delegate void PipeTimeoutEventHandler(object sender, PipeTimeoutEventArgs e);
    public delegate void PipeAbortEventHandler(object sender, PipeAbortEventArgs e);
    public delegate void PipeClosingEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Win32 file attributes as the server reports them.
    /// </summary>
    [Flags]
    public enum FileAttribute : uint
    {
        FILE_ATTRIBUTE_HIDDEN = 0x2,
        FILE_ATTRIBUTE_DIRECTORY = 0x10,
        Normal = 0x80
    }

    public enum CreateFileAccess : uint
    {
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000
    }

    public enum CreateFileDisposition
    {
        CreateAlways = 2,
        OpenExisting = 3
    }
}
