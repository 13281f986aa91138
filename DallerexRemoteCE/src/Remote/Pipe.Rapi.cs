using System;
using System.IO;
using System.Runtime.InteropServices;
using Dallerex.RemoteCE;
using Dallerex.Win32;

namespace Dallerex.Remote
{
    /// <summary>
    /// The server on a device reached over ActiveSync: each request goes to the server DLL that
    /// the device install puts on the device, by CeRapiInvoke in block mode.
    /// </summary>
    internal sealed class RapiTransport : IPipeTransport
    {
        private const string m_strServerDll = "\\Windows\\RemSqlCe.dll";
        private const string m_strServerFunction = "PipeRequest";

        private CeFileSystem m_device;
        private int m_nLastResult;

        public RapiTransport(CeFileSystem device)
        {
            m_device = device;
        }

        /// <summary>HRESULT of the last CeRapiInvoke.</summary>
        public int LastResult
        {
            get { return m_nLastResult; }
        }

        public byte[] Send(byte[] request)
        {
            // CeRapiInvoke frees the input block itself, as LocalFree does with it on Windows;
            // under Mono AllocHGlobal is malloc, which the stand-in frees.
            IntPtr pInput = Marshal.AllocHGlobal(Math.Max(1, request.Length));
            Marshal.Copy(request, 0, pInput, request.Length);
            uint cbOutput;
            IntPtr pOutput;
            m_nLastResult = RAPI.CeRapiInvoke(m_strServerDll, m_strServerFunction, (uint)request.Length,
                pInput, out cbOutput, out pOutput, IntPtr.Zero, 0);
            if (m_nLastResult != 0)
            {
                throw new IOException("CeRapiInvoke failed with error 0x" + m_nLastResult.ToString("X8") + ".");
            }
            byte[] reply = new byte[cbOutput];
            Marshal.Copy(pOutput, reply, 0, reply.Length);
            RAPI.CeRapiFreeBuffer(pOutput);
            return reply;
        }

        public void Dispose()
        {
            m_device.Dispose();
        }
    }

    public partial class Pipe
    {
        private const int HR_CONNECTION_REFUSED = unchecked((int)0x8007274D);  // WSAECONNREFUSED
        private const int HR_CONNECTION_RESET = unchecked((int)0x80072746);    // WSAECONNRESET

        /// <summary>
        /// Opens the pipe to the server on the device connected over ActiveSync: NoStore when no
        /// device answers, ConnectionRefused or ConnectionReset when its server does not.
        /// </summary>
        public PipeStatus TryOpenRAPI()
        {
            CeFileSystem device = new CeFileSystem();
            if (!device.Connect())
            {
                return PipeStatus.NoStore;
            }

            RapiTransport transport = new RapiTransport(device);
            PipeStatus status = Open(transport, PipeConnectionType.Rapi);
            // A failed greeting has closed the pipe, and with it the RAPI connection.
            if (status != PipeStatus.Ok)
            {
                if (transport.LastResult == HR_CONNECTION_REFUSED)
                {
                    status = PipeStatus.ConnectionRefused;
                }
                else if (transport.LastResult == HR_CONNECTION_RESET)
                {
                    status = PipeStatus.ConnectionReset;
                }
            }
            return status;
        }
    }
}
