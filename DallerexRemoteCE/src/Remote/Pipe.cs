using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Dallerex.Remote
{
    /// <summary>
    /// Carries encoded requests to the pipe's server and brings back its replies.
    /// </summary>
    internal interface IPipeTransport : IDisposable
    {
        byte[] Send(byte[] request);
    }

    /// <summary>
    /// The desktop's server runs in this process.
    /// </summary>
    internal sealed class LocalTransport : IPipeTransport
    {
        private StandIn.Agent.AgentServer m_server = new StandIn.Agent.AgentServer(null);

        public byte[] Send(byte[] request)
        {
            return m_server.Handle(request);
        }

        /// <summary>The server lets go of its databases once a request still running ends;
        /// closing does not wait for it.</summary>
        public void Dispose()
        {
            Task.Run(() => m_server.Dispose());
        }
    }

    /// <summary>
    /// A server reached over TCP: each message is an int32 little-endian length and the payload.
    /// </summary>
    internal sealed class SocketTransport : IPipeTransport
    {
        private TcpClient m_client;
        private NetworkStream m_stream;
        private Pipe m_pipe;

        public SocketTransport(TcpClient client, Pipe pipe)
        {
            m_client = client;
            m_stream = client.GetStream();
            m_pipe = pipe;
        }

        public byte[] Send(byte[] request)
        {
            // The buffer settings are read at each request, so changes made in the property
            // grid apply to the live connection.
            m_client.SendBufferSize = Math.Max(1, m_pipe.MaxOutputBuffer) * 1024;
            m_client.ReceiveBufferSize = (int)Math.Max(1, m_pipe.MaxInputBuffer) * 1024;
            byte[] frame = new byte[request.Length + 4];
            BitConverter.GetBytes(request.Length).CopyTo(frame, 0);
            request.CopyTo(frame, 4);
            m_stream.Write(frame, 0, frame.Length);
            byte[] reply = new byte[BitConverter.ToInt32(ReadExactly(4), 0)];
            int nDone = 0;
            while (nDone < reply.Length)
            {
                int nRead = m_stream.Read(reply, nDone, Math.Min(reply.Length - nDone, Math.Max(1, m_pipe.MaxInputSize)));
                if (nRead == 0)
                {
                    throw new IOException("The server closed the connection.");
                }
                nDone += nRead;
            }
            return reply;
        }

        private byte[] ReadExactly(int nCount)
        {
            byte[] buffer = new byte[nCount];
            for (int nDone = 0; nDone < nCount; )
            {
                int nRead = m_stream.Read(buffer, nDone, nCount - nDone);
                if (nRead == 0)
                {
                    throw new IOException("The server closed the connection.");
                }
                nDone += nRead;
            }
            return buffer;
        }

        public void Dispose()
        {
            m_client.Close();
        }
    }

    /// <summary>
    /// A connection to a desktop or device server. Every database and file operation of a
    /// connection goes through Request; the errors of a failed request are queued (ErrorCount,
    /// GetError). The transport is chosen by the TryOpen methods.
    /// </summary>
    public partial class Pipe : IDisposable
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        private IPipeTransport m_transport;
        private object m_lock = new object();
        private Queue<PipeMessage> m_errors = new Queue<PipeMessage>();
        private PipeConnectionType m_connectionType = PipeConnectionType.NotSet;
        private int m_nTimeout = 10000;
        private Version m_serverVersion = new Version(0, 0);
        private string m_strDeviceName = "";
        private bool[] m_installed = new bool[4];
        private ProductLicense m_license;
        private int m_nMaxInputSize = 65536;
        private uint m_nMaxInputBuffer = 64;
        private int m_nMaxOutputBuffer = 64;
        private int m_nCompressionLevel = -1;
        private uint m_nCompressionThreshold = 65536;

        public event PipeTimeoutEventHandler PipeTimeout;
        public event PipeAbortEventHandler PipeAbort;
        public event PipeClosingEventHandler PipeClosing;

        public bool IsOpen
        {
            get { return m_transport != null; }
        }

        public PipeConnectionType ConnectionType
        {
            get { return m_connectionType; }
        }

        /// <summary>Milliseconds to wait for a reply before PipeTimeout is raised (0: no limit).</summary>
        public int Timeout
        {
            get { return m_nTimeout; }
            set { m_nTimeout = value; }
        }

        /// <summary>Largest block read from the connection at once, in bytes.</summary>
        public int MaxInputSize
        {
            get { return m_nMaxInputSize; }
            set { m_nMaxInputSize = value; }
        }

        /// <summary>Receive buffer of the connection, in KB.</summary>
        public uint MaxInputBuffer
        {
            get { return m_nMaxInputBuffer; }
            set { m_nMaxInputBuffer = value; }
        }

        /// <summary>Send buffer of the connection, in KB.</summary>
        public int MaxOutputBuffer
        {
            get { return m_nMaxOutputBuffer; }
            set { m_nMaxOutputBuffer = value; }
        }

        /// <summary>0: none, 1 to 9: fastest to smallest, -1: default. Messages over a
        /// connection (not the in-process desktop server) from CompressionThreshold bytes on
        /// are compressed both ways.</summary>
        public int CompressionLevel
        {
            get { return m_nCompressionLevel; }
            set
            {
                m_nCompressionLevel = value;
                SendCompression();
            }
        }

        /// <summary>Size in bytes from which a message is compressed.</summary>
        public uint CompressionThreshold
        {
            get { return m_nCompressionThreshold; }
            set
            {
                m_nCompressionThreshold = value;
                SendCompression();
            }
        }

        /// <summary>Tells a server across a connection how to compress its replies.</summary>
        private void SendCompression()
        {
            if (m_transport != null && !(m_transport is LocalTransport))
            {
                PipeMessage error;
                Call("SetCompression", out error, m_nCompressionLevel, (int)Math.Min(m_nCompressionThreshold, int.MaxValue));
            }
        }

        public Version ClientVersion
        {
            get { return typeof(Pipe).Assembly.GetName().Version; }
        }

        public Version ServerVersion
        {
            get { return m_serverVersion; }
        }

        public bool IsV20Installed
        {
            get { return m_installed[0]; }
        }

        public bool IsV30Installed
        {
            get { return m_installed[1]; }
        }

        public bool IsV35Installed
        {
            get { return m_installed[2]; }
        }

        public bool IsV40Installed
        {
            get { return m_installed[3]; }
        }

        /// <summary>The licence the owner of the pipe hands on to what it starts.</summary>
        public ProductLicense License
        {
            get { return m_license; }
            set { m_license = value; }
        }

        public int ErrorCount
        {
            get
            {
                lock (m_errors)
                {
                    return m_errors.Count;
                }
            }
        }

        /// <summary>Takes the oldest queued error; null when there is none.</summary>
        public PipeMessage GetError()
        {
            lock (m_errors)
            {
                return m_errors.Count > 0 ? m_errors.Dequeue() : null;
            }
        }

        public void PurgeQueue()
        {
            lock (m_errors)
            {
                m_errors.Clear();
            }
        }

        public static string GetPipeStatusMessage(PipeStatus status)
        {
            switch (status)
            {
                case PipeStatus.Ok: return "The connection is open.";
                case PipeStatus.NoStore: return "No device is connected.";
                case PipeStatus.ConnectionRefused: return "The server refused the connection or could not be reached.";
                case PipeStatus.ConnectionReset: return "The server reset the connection.";
                default: return "The connection to the server was lost.";
            }
        }

        /// <summary>Opens the pipe to the desktop's server, which runs in this process.</summary>
        public PipeStatus TryOpenLocal()
        {
            return Open(new LocalTransport(), PipeConnectionType.Dma);
        }

        public PipeStatus TryOpenSocket(string strHost, int nPort)
        {
            IPAddress[] addresses;
            try
            {
                addresses = Dns.GetHostAddresses(strHost);
            }
            catch (SocketException)
            {
                return PipeStatus.ConnectionRefused;
            }
            PipeStatus status = PipeStatus.ConnectionRefused;
            foreach (IPAddress address in addresses)
            {
                status = TryOpenSocket(address, nPort);
                if (status == PipeStatus.Ok)
                {
                    break;
                }
            }
            return status;
        }

        public PipeStatus TryOpenSocket(IPAddress address, int nPort)
        {
            return OpenSocket(address, nPort, PipeConnectionType.Socket);
        }

        /// <summary>Opens the pipe over TCP to a server program; the connection type is the
        /// caller's (the ActiveSync pipe ends at a device server reached this way).</summary>
        internal PipeStatus OpenSocket(IPAddress address, int nPort, PipeConnectionType type)
        {
            TcpClient client = new TcpClient(address.AddressFamily);
            try
            {
                client.Connect(address, nPort);
            }
            catch (SocketException e)
            {
                client.Close();
                return e.SocketErrorCode == SocketError.ConnectionReset ? PipeStatus.ConnectionReset : PipeStatus.ConnectionRefused;
            }
            return Open(new SocketTransport(client, this), type);
        }

        /// <summary>Greets the server over the transport; the pipe is open when it answers.</summary>
        internal PipeStatus Open(IPipeTransport transport, PipeConnectionType type)
        {
            Close();
            m_transport = transport;
            m_connectionType = type;
            PipeMessage error;
            object[] hello = Call("Hello", out error, ClientVersion.ToString());
            if (hello == null)
            {
                Close();
                return PipeStatus.ConnectionLost;
            }
            m_serverVersion = new Version((string)hello[0]);
            m_strDeviceName = (string)hello[1];
            for (int i = 0; i < m_installed.Length; i++)
            {
                m_installed[i] = (bool)hello[2 + i];
            }
            SendCompression();
            return PipeStatus.Ok;
        }

        /// <summary>Name the server reports for its device; empty when it has none.</summary>
        public string GetDeviceName()
        {
            return m_strDeviceName;
        }

        public void Close()
        {
            IPipeTransport transport = m_transport;
            if (transport == null)
            {
                return;
            }
            PipeClosingEventHandler handler = PipeClosing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            m_transport = null;
            m_connectionType = PipeConnectionType.NotSet;
            transport.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Sends a command and returns its results, or null when it failed: the server's errors
        /// (or the pipe's own) are then queued.
        /// </summary>
        public object[] Request(string strCommand, params object[] args)
        {
            PipeMessage error;
            object[] results = Call(strCommand, out error, args);
            if (results == null)
            {
                lock (m_errors)
                {
                    for (; error != null; error = error.Next)
                    {
                        m_errors.Enqueue(error);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Sends a command; on failure returns null and the first error (file operations report
        /// their error to the caller instead of the queue).
        /// </summary>
        internal object[] Call(string strCommand, out PipeMessage error, params object[] args)
        {
            object[] values = new object[args.Length + 1];
            values[0] = strCommand;
            args.CopyTo(values, 1);
            error = null;
            byte[] reply = null;
            int nAbort = 0;
            lock (m_lock)
            {
                IPipeTransport transport = m_transport;
                if (transport == null)
                {
                    error = Failure(E_FAIL, "The pipe is not open.");
                    return null;
                }
                byte[] request;
                try
                {
                    request = PipeCodec.Encode(values);
                }
                catch (ArgumentException e)
                {
                    error = Failure(E_FAIL, e.Message);
                    return null;
                }
                if (!(transport is LocalTransport) && m_nCompressionLevel != 0 && request.Length >= m_nCompressionThreshold)
                {
                    request = PipeCodec.Compress(request, m_nCompressionLevel);
                }
                Task<byte[]> task = Task.Run(() => transport.Send(request));
                while (!Wait(task))
                {
                    PipeTimeoutEventArgs e = new PipeTimeoutEventArgs();
                    PipeTimeoutEventHandler handler = PipeTimeout;
                    if (handler != null)
                    {
                        handler(this, e);
                    }
                    if (e.Cancel)
                    {
                        task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                        nAbort = unchecked((int)0x80004004);    // E_ABORT
                        error = Failure(E_FAIL, "The request was cancelled after the pipe timed out.");
                        break;
                    }
                }
                if (nAbort == 0)
                {
                    if (task.IsFaulted)
                    {
                        nAbort = unchecked((int)0x800704CD);    // HRESULT_FROM_WIN32(ERROR_CONNECTION_INVALID)
                        error = Failure(E_FAIL, "The connection to the server was lost: " + task.Exception.GetBaseException().Message);
                    }
                    else
                    {
                        reply = task.Result;
                    }
                }
            }
            if (nAbort != 0)
            {
                Close();
                PipeAbortEventHandler handler = PipeAbort;
                if (handler != null)
                {
                    handler(this, new PipeAbortEventArgs(this, nAbort));
                }
                return null;
            }
            object[] decoded = (object[])PipeCodec.Decode(reply);
            object[] results = new object[decoded.Length - 1];
            Array.Copy(decoded, 1, results, 0, results.Length);
            if ((int)decoded[0] == 0)
            {
                return results;
            }
            PipeMessage last = null;
            foreach (object item in (object[])results[0])
            {
                object[] e = (object[])item;
                PipeMessage message = new PipeMessage((int)e[0], (int)e[1], (string)e[2], (string)e[3],
                    Array.ConvertAll((object[])e[4], p => (string)p), Array.ConvertAll((object[])e[5], p => (int)p));
                if (last == null)
                {
                    error = message;
                }
                else
                {
                    last.Next = message;
                }
                last = message;
            }
            return null;
        }

        private bool Wait(Task task)
        {
            try
            {
                return task.Wait(m_nTimeout > 0 ? m_nTimeout : System.Threading.Timeout.Infinite);
            }
            catch (AggregateException)
            {
                return true;
            }
        }

        private static PipeMessage Failure(int nHResult, string strMessage)
        {
            return new PipeMessage(nHResult, 0, strMessage, "Pipe", new[] { "", "", "" }, new[] { 0, 0, 0 });
        }
    }
}
