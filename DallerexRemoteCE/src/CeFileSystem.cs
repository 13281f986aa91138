using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Dallerex.Win32;

namespace Dallerex.RemoteCE
{
	/// <summary>
	/// C# wrapper for the native NetCf SDK 2.0 APIs
	/// </summary>
	public class CeFileSystem : IDisposable
	{
		#region Member Variables

		// Indicates whether we're connected
		private bool m_bConnected;

		#endregion

		#region Deconstructor/Dispose

		/// <summary>
		/// Both the explicit Dispose and the finalizer end up here, and the connection is released
		/// whatever bDisposing is. The m_bConnected check means a second call does nothing.
		/// </summary>
		protected void Dispose(bool bDisposing)
		{
			if( m_bConnected )
			{
				// We made a connection to the device, uninit it.
				Disconnect();
			}
		}

		/// <summary>
		/// Deconstructor.  C# callse this on exit if you forget to call
		/// the Dispose() or use the 'using' syntax.
		/// </summary>
		~CeFileSystem()
		{
			// Passing false should inform the Dispose member not to
			// try and dispose any resources it manages, such as file handles here.
			Dispose(false);
		}

		#endregion

        #region Connect/Disconnect Device

		/// <summary>
		/// Synchronously connects to the device.
		/// </summary>
		/// <remarks>
		/// <para>Documented Error Return Values for CeRapiInitEx:</para>
		/// <list type="bullet">
		/// <item type="bullet"><c>E_FAIL</c>  Synchronization failure.</item>
		/// <item type="bullet"><c>E_INVALIDARG</c>  Invalid parameter. </item>
		/// <item type="bullet"><c>E_OUTOFMEMORY</c>  Insufficient memory to complete the operation. </item>
		/// </list>
		/// <para>Either the device could not connect or CeRapiInit had
		/// to be called before calling this function.</para>
		/// </remarks>
		/// <returns>true on success, false on failure.</returns>
		public bool Connect()
		{
			// Used to hold the return from the Rapi DLLs.
			RAPI.RAPIINIT  rapiInit = new RAPI.RAPIINIT();
			int				iResult = 0;

			// Allocate unmanaged memory for the structure
			IntPtr pRapiInit = Marshal.AllocHGlobal( Marshal.SizeOf(rapiInit) );
			// The size field has to be filled in before the structure is copied to unmanaged
			// memory, because CeRapiInitEx reads it from there.
			rapiInit.cbsize = Marshal.SizeOf( rapiInit );
			rapiInit.heRapiInit = IntPtr.Zero;
			rapiInit.hrRapiInit = 0;

			// Push the managed structure onto the unmanaged memory.
			Marshal.StructureToPtr( rapiInit, pRapiInit, false );

			// A nonzero result here means the init call itself failed, so the event handle is
			// never waited on.
			iResult = RAPI.CeRapiInitEx( pRapiInit );

			if( iResult == 0 )
			{
				// Convert the unmanaged memory back into a managed structure
				// Mutable: despite MSDN stating these are mutable.
				rapiInit = (RAPI.RAPIINIT)Marshal.PtrToStructure( pRapiInit, rapiInit.GetType() );

				// Waits at most 5000 ms for the connection event. Only a result of 0 (the event
				// was signalled) counts as connected; a timeout or error leads to the uninit
				// below.
				int iWaitResult = Kernel32.WaitForSingleObject(rapiInit.heRapiInit,5000);


				// The HRESULT is copied out before the unmanaged block is freed, since rapiInit is
				// the only copy left afterwards.
				iResult = rapiInit.hrRapiInit;

				// Release the unmanaged structure memory.
				Marshal.DestroyStructure( pRapiInit, rapiInit.GetType() );
				Marshal.FreeHGlobal( pRapiInit );

				// Test the Waitresult and the HRESULT from CeRapiInitEx to ensure the connection succeeded.
				if( iWaitResult != 0 || iResult < 0)
				{
					// Unint the library, failed to connect.
					RAPI.CeRapiUninit();
					return false;
                }
			}
			else
			{
				// Release the unmanaged structure memory.
				Marshal.DestroyStructure( pRapiInit, rapiInit.GetType() );
				Marshal.FreeHGlobal( pRapiInit );

				// failed to connect.
				return false;
			}

			// The flag is set only after the event was signalled, so Disconnect will call
			// CeRapiUninit only for a connection that really completed.
			m_bConnected = true;
			return true;
		}

		/// <summary>
		/// Disconnect from the device. Closes the connection and
		/// unitializes the library.
		/// </summary>
		/// <remarks>
		/// Call this function when there are no outstanding active RAPI calls.
		/// If this function is called while other RAPI calls are being made,
		/// those calls fail, and cannot be repeated until CeRapiInit or CeRapiInitEx
		/// is called again, at which time the call can be retried.
		/// </remarks>
		public void Disconnect()
		{
			// The guard keeps CeRapiUninit from running twice when Disconnect is followed by
			// Dispose or the finalizer.
			if( m_bConnected == true )
			{
				// It is imperative to uninit the libraries before exit.
				RAPI.CeRapiUninit();

                // We are no longer connected to a device at this point.
				m_bConnected = false;
			}
		}

        #endregion

		#region Properties

		/// <summary>
		/// Read Only Property, read whether we're connected to the device or not.
		/// </summary>
		public bool IsConnected
		{
			// This reflects only this object's own Connect and Disconnect calls, not a live check
			// of the device link.
			get
			{
				return m_bConnected;
			}
		}

		#endregion

        #region File-related Stuff

        /// <summary>
        /// Finds all files indicated in the path string using the options available.
        /// </summary>
        /// <param name="strPath">The path string indicates where to list children.</param>
        /// <param name="option">The Dword indicates the options for listing the children.</param>
        /// <returns>returns an empty list on failure, and a list of CeFileInfo if successful.</returns>
        public List<CeFileInfo> FindAllFiles(string strPath, FindAllOption option)
        {
            // Where we store the files.
            List<CeFileInfo> lstCeFileInfo = new List<CeFileInfo>();

           // Option comes in as DWORD
            uint dwOption = (uint)option;

            // Combine with constants in OR'ing the options
            dwOption |= 0xFF;

            // There could be found items.
            uint dwFoundItems = 0;
            // CeFindAllFiles returns nonzero on success, so the test below is reversed from the
            // HRESULT convention used in Connect.
            int iResult = 0;

            // A Pointer to the found items returned.
            IntPtr lppLocalPtrArray = IntPtr.Zero;

            // Get the file list by calling CeFindAllFiles
            iResult = RAPI.CeFindAllFiles(strPath, dwOption, ref dwFoundItems, ref lppLocalPtrArray );

            // Test iResult which is the return value.  If 0, we failed and we exit out
            if( iResult != 0)
            {

                // A structure to use in finding the Size of the structures returned.
                RAPI.CE_FIND_DATA findData = new RAPI.CE_FIND_DATA();

                // The returned buffer holds dwFoundItems CE_FIND_DATA records back to back. Record
                // i starts at base + i * size, so record 2 sits two structure sizes past the base.
                // The buffer is freed only after every record has been copied.
                for( int i = 0; i < dwFoundItems; ++i)
                {
                    // Get Pointer to single structures offest by the size of structure and a loop index.
                    IntPtr ptrChild = new IntPtr( lppLocalPtrArray.ToInt64() + (long)i * Marshal.SizeOf(findData) );

                    // Call the constructor to create the object, passing in the pointer
                    CeFileInfo ceFileInfo  = new CeFileInfo(ptrChild);

                    // Add the object to the generic List<>
                    lstCeFileInfo.Add(ceFileInfo);
                }

                // Free the buffer of Pointers using the CeRapiFreeBuffer
                RAPI.CeRapiFreeBuffer(lppLocalPtrArray);
            }

            // Return the list of files
            return lstCeFileInfo;

       }

        /// <summary>
        /// Delete a file from the device
        /// </summary>
        /// <param name="strFileName">A string containing the path and file name, relative to the device.</param>
        /// <returns>true on success, false on failure.</returns>
        public bool DeleteFile(string strFileName)
        {
            // The native call returns nonzero on success, so any nonzero value maps to true.
            return (RAPI.CeDeleteFile(strFileName)!=0);
        }

        /// <summary>
        /// Upload a file to the device.
        /// </summary>
        /// <param name="strDesktopFile">a string containing the path and filename of the desktop file.</param>
        /// <param name="strDeviceFile">a string containing the path and filename of the device file. Relative to the root of the device</param>
        public void UploadFile(string strDesktopFile, string strDeviceFile)
        {
            const uint GENERIC_WRITE = 0x40000000;
            const uint GENERIC_READ = 0x80000000;
            const uint CREATE_ALWAYS = 2;
            const uint OPEN_EXISTING = 3;
            const uint FILE_ATTRIBUTE_NORMAL = 0x80;

            IntPtr hDevFile;
            IntPtr hDskFile;

            uint fileSize;
            uint fileSizeHigh = 0;
            uint cbRead = 0;
            uint cbWritten = 0;

            // Create the destination file on the device
            hDevFile = RAPI.CeCreateFile(strDeviceFile, GENERIC_WRITE, 0, IntPtr.Zero, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // A handle of -1 means the create failed. Nothing has been opened yet, so there is
            // nothing to close before throwing.
            if(hDevFile.ToInt32() == -1)
            {
                throw new InvalidOperationException("Failed to create device file.");
            }

            // Open the file on the desktop
            hDskFile = Kernel32.CreateFile(strDesktopFile, GENERIC_READ, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // The device handle is already open here and must be closed before throwing, or it
            // would stay open.
            if(hDskFile.ToInt32() == -1)
            {
                RAPI.CeCloseHandle(hDevFile);
                throw new InvalidOperationException("Failed to open the desktop file.");
            }

            // Get Size of the desktop file.
            fileSize = Kernel32.GetFileSize(hDskFile, ref fileSizeHigh);

            // A buffer for storing bytes.
            byte[] byteArray = new byte[fileSize];

            // Read the entire file on the desktop
            int iResult = Kernel32.ReadFile(hDskFile, byteArray, fileSize, ref cbRead, IntPtr.Zero);
            // Both handles are open at this point, so both are closed before the exception leaves
            // the method.
            if(iResult == 0)
            {
                Kernel32.CloseHandle(hDskFile);
                RAPI.CeCloseHandle(hDevFile);
                throw new InvalidOperationException("Failed to read buffer from desktop file.");
            }

            // Write the device file
            iResult = RAPI.CeWriteFile(hDevFile, byteArray, fileSize, ref cbWritten, IntPtr.Zero);

            // Close the source and destination
            Kernel32.CloseHandle(hDskFile);
            // Both handles are closed before the write result is checked, so a failed write still
            // releases them.
            RAPI.CeCloseHandle(hDevFile);

            if(iResult == 0)
            {
                throw new InvalidOperationException("Failed to write buffer to device file.");
            }
        }

        /// <summary>
        /// Download a file from the device to a destination file on the desktop.
        /// </summary>
        /// <param name="strDeviceFile">The source file on the device.</param>
        /// <param name="strDesktopFile">The destination file on the desktop.</param>
        public void DownloadFile(string strDeviceFile, string strDesktopFile)
        {
            const uint GENERIC_WRITE = 0x40000000;
            const uint GENERIC_READ = 0x80000000;
            const uint CREATE_ALWAYS = 2;
            const uint OPEN_EXISTING = 3;
            const uint FILE_ATTRIBUTE_NORMAL = 0x80;

            IntPtr hDevFile;
            IntPtr hDskFile;

            uint fileSize;
            uint fileSizeHigh = 0;
            uint cbRead = 0;
            uint cbWritten = 0;

            // Open the source file on the device
            hDevFile = RAPI.CeCreateFile(strDeviceFile, GENERIC_READ, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // If the source cannot be opened, the desktop file has not been created yet, so an
            // existing desktop file is left alone.
            if(hDevFile.ToInt32() == -1)
            {
                throw new InvalidOperationException("Failed to open device file.");
            }

            // Create the destination file on the desktop
            hDskFile = Kernel32.CreateFile(strDesktopFile, GENERIC_WRITE, 0, IntPtr.Zero, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // CREATE_ALWAYS has already truncated or created the desktop file, so a later failure
            // can leave it empty.
            if(hDskFile.ToInt32() == -1)
            {
                RAPI.CeCloseHandle(hDevFile);
                throw new InvalidOperationException("Failed to create the desktop file.");
            }

            // Get Size of the device file.
            fileSize = RAPI.CeGetFileSize(hDevFile, ref fileSizeHigh);

            // A buffer for storing bytes.
            byte[] byteArray = new byte[fileSize];

            // Read the entire file on the device
            int iResult = RAPI.CeReadFile(hDevFile, byteArray, fileSize, ref cbRead, IntPtr.Zero);
            // Both handles are open here and are closed before the exception is thrown.
            if(iResult == 0)
            {
                Kernel32.CloseHandle(hDskFile);
                RAPI.CeCloseHandle(hDevFile);
                throw new InvalidOperationException("Failed to read buffer from device file.");
            }

            // Write the desktop file
            iResult = Kernel32.WriteFile(hDskFile, byteArray, fileSize, ref cbWritten, IntPtr.Zero);

            // Close the source and destination
            Kernel32.CloseHandle(hDskFile);
            // The handles are closed before the write result is tested, so the exception below
            // never leaves a handle open.
            RAPI.CeCloseHandle(hDevFile);

            if(iResult == 0)
            {
                throw new InvalidOperationException("Failed to write buffer to desktop file.");
            }
        }

        /// <summary>
        /// Create a process on the device.
        /// </summary>
        /// <param name="strAppName">A string containing the application file name. As with the lpApplicationName parameter of the CreateProcess function, this parameter can be NULL, and in that case the first white space–delimited token of the command-line string identifies the module name.</param>
        /// <param name="strCmdLine">A string containing an optional parameter to pass to the program. The function appends this string to the file name specified by lpApplicationName to make a full command line.</param>
        /// <returns>true on success, false on failure</returns>
        public bool CreateProcess(string strAppName, string strCmdLine)
        {
            int iResult;
            RAPI.PROCESS_INFORMATION pi = new RAPI.PROCESS_INFORMATION();
            iResult = RAPI.CeCreateProcess(strAppName,strCmdLine,IntPtr.Zero,IntPtr.Zero,0,0,IntPtr.Zero,IntPtr.Zero,IntPtr.Zero,ref pi);
            if( iResult != 0)
            {
                // Only the process handle is closed here. The call returns nonzero on success,
                // which is when pi holds handles.
                RAPI.CeCloseHandle(pi.hProcess);
            }
            return iResult== 0 ? false : true;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Suppressing finalization after the explicit call stops the finalizer from running the
        /// same cleanup again.
        /// </summary>
        public void Dispose()
        {
            // Called by the user to clean up resources.
            Dispose(true);

            // Tell garbage collector not to call the deconstructor.
            GC.SuppressFinalize(this);
        }

        #endregion
	}
}
