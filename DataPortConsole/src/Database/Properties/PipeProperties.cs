/*
 * Exposes one pipe connection's settings and status to a property grid, grouped by Category
 * attributes into client, server, sync, compression, buffering and installed-provider sections.
 * Each property reads or writes through to the wrapped connection's Pipe or SyncClient, so nothing
 * is cached here. Status values are turned into display strings. The connection object itself is
 * kept out of the grid by Browsable(false).
 */
using System;
using System.ComponentModel;
using Dallerex.Remote;

namespace DataPortConsole.Database.Properties
{
	public class PipeProperties : PropertyBase
	{
		private PipeConnection m_pipeConnection;

		/// <summary>
		/// The tree node goes to the base class, and the connection is kept for the properties
		/// below to reach its Pipe and SyncClient.
		/// </summary>
		public PipeProperties(PipeConnection pipeConnection, System.Windows.Forms.TreeNode treeNode) : base(treeNode)
		{
		    m_pipeConnection = pipeConnection;
		}
		
		[Browsable(false)]
		public PipeConnection PipeConnection
		{
		    get { return m_pipeConnection; }
		}		
		
		[
		Category("Client"),
		Description("The amount of time in milliseconds the client will wait for a reply from the server before displaying a warning message.")
		]
		public int Timeout
		{
			get { return m_pipeConnection.Pipe.Timeout; }
			set { m_pipeConnection.Pipe.Timeout = value; }
		}

		[
		Category("Client"),
		DisplayName("Client version"),
		Description("Version of the client code.")
		]
		public string ClientVersion
		{
		    get { return m_pipeConnection.Pipe.ClientVersion.ToString(); }
		}

		[
		Category("Client"),
		Description("Connection medium.")
		]
		public string Connection
		{
			get 
			{
				// Maps the pipe's connection type to a label; any value outside the four named
				// cases shows as "Unknown".
				Dallerex.Remote.PipeConnectionType iConType = m_pipeConnection.Pipe.ConnectionType;
				switch (iConType)
				{ 
					case PipeConnectionType.Dma : return "Local (DMA)";
					case PipeConnectionType.Rapi: return "RAPI";
					case PipeConnectionType.Serial : return "Serial port";
					case PipeConnectionType.Socket : return "TCP/IP sockets";
					default : return "Unknown";
				}
			}
		}
		
		[
		Category("Server"),
		DisplayName("Server version"),
		Description("Version of the server code.")
		]
		public string ServerVersion
		{
			get { return m_pipeConnection.Pipe.ServerVersion.ToString(); }
		}

		[
		Category("Desktop Sync"),
		DisplayName("Sync client"),
		Description("Desktop Sync client identifier GUID.")
		]
		public string SyncClient
		{
			get 
			{
			    Dallerex.Data.SqlCe.SqlCeSyncClient client = m_pipeConnection.SyncClient;
			    // A sync client without a GUID shows the text "No GUID" in place of a value.
			    if (client.HasGuid)
			        return client.Guid.ToString();
			    else
			        return "No GUID";
			}
		}

		/// <summary>
		/// No range check is made here; the level goes to the pipe exactly as entered.
		/// </summary>
		[
		Category("Compression"),
		DisplayName("Compression level"),
		Description("Compression level: 0: None, 9: Maximum, -1: Default")
		]
		public int Level
		{
			get { return m_pipeConnection.Pipe.CompressionLevel; }
			set { m_pipeConnection.Pipe.CompressionLevel = value; }
		}

		[
		Category("Compression"),
		Description("Size of output buffer (in KB) that triggers compression.")
		]
		public uint Threshold
		{
			// The grid shows KB while the pipe holds bytes: a stored 65536 reads as 64 and a typed
			// 16 is stored as 16384. Integer division drops any remainder, so 1500 bytes reads
			// back as 1.
			get { return m_pipeConnection.Pipe.CompressionThreshold / 1024; }
			set { m_pipeConnection.Pipe.CompressionThreshold = value * 1024; }
		}

		[
		Category("Buffering"),
		DisplayName("Input buffer"),
		Description("Maximum size (in KB) of buffered input messages.")
		]
		public uint Input
		{
			// Passed through with no unit conversion, unlike Threshold.
			get { return m_pipeConnection.Pipe.MaxInputBuffer; }
			set { m_pipeConnection.Pipe.MaxInputBuffer = value; }
		}

		[
		Category("Buffering"),
		DisplayName("Output buffer"),
		Description("Maximum size (in KB) of buffered output messages.")
		]
		public int Output
		{
			get { return m_pipeConnection.Pipe.MaxOutputBuffer; }
			set { m_pipeConnection.Pipe.MaxOutputBuffer = value; }
		}

		[
		Category("Installed OLE DB providers"),
		DisplayName("SQL CE 2.0"),
		Description("SQL CE 2.0 install status.")
		]
		public string SqlCe20
		{
			// Each provider flag is shown as "Installed" or "-" rather than as a true/false value.
			get { return m_pipeConnection.Pipe.IsV20Installed ? "Installed" : "-"; }
		}

		[
		Category("Installed OLE DB providers"),
		DisplayName("SQL Compact 3.0"),
		Description("SQL Compact 3.0 install status.")
		]
		public string SqlCe30
		{
			get { return m_pipeConnection.Pipe.IsV30Installed ? "Installed" : "-"; }
		}

		[
		Category("Installed OLE DB providers"),
		DisplayName("SQL Compact 3.5"),
		Description("SQL Compact 3.5 install status.")
		]
		public string SqlCe35
		{
			get { return m_pipeConnection.Pipe.IsV35Installed ? "Installed" : "-"; }
		}

		[
		Category("Installed OLE DB providers"),
		DisplayName("SQL Compact 4.0"),
		Description("SQL Compact 4.0 install status.")
		]
		public string SqlCe40
		{
			get { return m_pipeConnection.Pipe.IsV40Installed ? "Installed" : "-"; }
		}
	}

}
