/*
 * A Windows Forms dialog that lets the user pick a device platform and CPU from a tree and
 * installs the matching server package onto a connected device. Each installable node's Tag holds
 * a package file name, and selecting such a node enables the Install button. Either the button or
 * a double-click on the node runs Install. A tagged .exe is copied straight into the device's
 * \Windows folder. Any other tag installs a CAB, either by copying it over RAPI and running
 * wceload on the device, or by passing the .ini file to the desktop application manager. Local
 * files come from InstallPath when it is set, otherwise from a cabs folder beside the assembly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Dallerex.RemoteCE;
using System.Text;
using System.Threading;
using System.Reflection;

namespace Dallerex.Data.Gui
{
	public class DeviceInstallDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblSelectDevice;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TreeView treeDevice;
		private System.Windows.Forms.CheckBox chkUseRAPI;

		/// <summary>
		/// Empty means GetBaseDir uses the cabs folder. Any other value is used as a raw prefix
		/// before the file name, so it must end with a path separator.
		/// </summary>
		private string m_installPath = "";

		public DeviceInstallDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.treeDevice.Font = SystemInformation.MenuFont;

			PopulateTree();
			// RAPI is preselected when the Windows major version is above 5 (Vista 6.0 and later)
			// and cleared on XP (5.1).
			this.chkUseRAPI.Checked = Environment.OSVersion.Version.Major > 5;
		}

		public string InstallPath
		{
			get
			{
				return m_installPath;
			}
			set
			{
				m_installPath = value;
			}
		}

		/// <summary>
		/// Populate the tree with items containig CAB files.
		/// </summary>
		private void PopulateTree()
		{
			// Nodes without a Tag (wm5, wm6, wce30, wce42, wce50) only group their children.
			// Selecting one leaves Install disabled.
			TreeNode pocketPc = new TreeNode("Pocket PC 2002");
			TreeNode pocketPc03 = new TreeNode("Pocket PC 2003");
			TreeNode wm5 = new TreeNode("Windows Mobile 5.0");
			TreeNode wm6 = new TreeNode("Windows Mobile 6.x");
			TreeNode wce30 = new TreeNode("Windows CE 3.0");
			TreeNode wce42 = new TreeNode("Windows CE 4.2");
			TreeNode wce50 = new TreeNode("Windows CE 5.0");

			TreeNode arm = new TreeNode("ARM");
			TreeNode wce42ARM4 = new TreeNode("ARM V4");
			TreeNode wce42ARM4I = new TreeNode("ARM V4I");
			TreeNode wce42MipsII = new TreeNode("MIPS II");
			TreeNode wce42MipsIIFP = new TreeNode("MIPS II FP");
			TreeNode wce42MipsIV = new TreeNode("MIPS IV");
			TreeNode wce42MipsIVFP = new TreeNode("MIPS IV FP");
			TreeNode wce42SH3 = new TreeNode("SH3");
			TreeNode wce42SH4 = new TreeNode("SH4");
			TreeNode wce42X86 = new TreeNode("X86");

			TreeNode wce50ARMV4I = new TreeNode("ARM V4I");
			TreeNode wce50MipsII = new TreeNode("MIPS II");
			TreeNode wce50MipsIIFP = new TreeNode("MIPS II FP");
			TreeNode wce50MipsIV = new TreeNode("MIPS IV");
			TreeNode wce50MipsIVFP = new TreeNode("MIPS IV FP");
			TreeNode wce50SH4 = new TreeNode("SH4");
			TreeNode wce50X86 = new TreeNode("X86");

			TreeNode wm5DLL = new TreeNode("DLL Server");
			TreeNode wm5EXE = new TreeNode("EXE Server");
			TreeNode wm6DLL = new TreeNode("DLL Server");
			TreeNode wm6EXE = new TreeNode("EXE Server");

			// Every tag ends in .ini except the two EXE Server tags, which Install detects by
			// suffix. RAPIInstall swaps .ini for .cab, so each .ini here needs a matching .cab in
			// the base directory.
			pocketPc.Tag = "RemSqlCe.1.57.wce30.ppc.ini";
			pocketPc03.Tag = "RemSqlCe.1.57.wce42.ppc.ini";
			wm5EXE.Tag = "PwSrvWM.1.57.exe";
			wm6EXE.Tag = "PwSrvWM.1.57.exe";
			wm5DLL.Tag = "RemSqlCe.1.57.wce50.wm5.ini";
			wm6DLL.Tag = "RemSqlCe.1.57.wce50.wm5.ini";

			wm5DLL.ToolTipText = "Use this option for unlocked devices";
			wm5EXE.ToolTipText = "Use this option if the DLL option fails to install";
			wm6DLL.ToolTipText = "Use this option for unlocked devices";
			wm6EXE.ToolTipText = "Use this option if the DLL option fails to install";

			arm.Tag = "RemSqlCe.1.57.wce30.arm.ini";
			wce42ARM4.Tag = "RemSqlCe.1.57.wce42.armv4.ini";
			wce42ARM4I.Tag = "RemSqlCe.1.57.wce42.armv4i.ini";
			wce42MipsII.Tag = "RemSqlCe.1.57.wce42.mipsii.ini";
			wce42MipsIIFP.Tag = "RemSqlCe.1.57.wce42.mipsii_fp.ini";
			wce42MipsIV.Tag = "RemSqlCe.1.57.wce42.mipsiv.ini";
			wce42MipsIVFP.Tag = "RemSqlCe.1.57.wce42.mipsiv_fp.ini";
			wce42SH3.Tag = "RemSqlCe.1.57.wce42.sh3.ini";
			wce42SH4.Tag = "RemSqlCe.1.57.wce42.sh4.ini";
			wce42X86.Tag = "RemSqlCe.1.57.wce42.x86.ini";

			wce50ARMV4I.Tag = "RemSqlCe.1.57.wce50.armv4i.ini";
			wce50MipsII.Tag = "RemSqlCe.1.57.wce50.mipsii.ini";
			wce50MipsIIFP.Tag = "RemSqlCe.1.57.wce50.mipsii_fp.ini";
			wce50MipsIV.Tag = "RemSqlCe.1.57.wce50.mipsiv.ini";
			wce50MipsIVFP.Tag = "RemSqlCe.1.57.wce50.mipsiv_fp.ini";
			wce50SH4.Tag = "RemSqlCe.1.57.wce50.sh4.ini";
			wce50X86.Tag = "RemSqlCe.1.57.wce50.x86.ini";

			wce30.Nodes.Add(arm);

			wce42.Nodes.Add(wce42ARM4);
			wce42.Nodes.Add(wce42ARM4I);
			wce42.Nodes.Add(wce42MipsII);
			wce42.Nodes.Add(wce42MipsIIFP);
			wce42.Nodes.Add(wce42MipsIV);
			wce42.Nodes.Add(wce42MipsIVFP);
			wce42.Nodes.Add(wce42SH3);
			wce42.Nodes.Add(wce42SH4);
			wce42.Nodes.Add(wce42X86);

			wce50.Nodes.Add(wce50ARMV4I);
			wce50.Nodes.Add(wce50MipsII);
			wce50.Nodes.Add(wce50MipsIIFP);
			wce50.Nodes.Add(wce50MipsIV);
			wce50.Nodes.Add(wce50MipsIVFP);
			wce50.Nodes.Add(wce50SH4);
			wce50.Nodes.Add(wce50X86);

			wm5.Nodes.Add(wm5DLL);
			wm5.Nodes.Add(wm5EXE);

			wm6.Nodes.Add(wm6DLL);
			wm6.Nodes.Add(wm6EXE);

			// Root nodes are added newest platform first, and that is their display order.
			treeDevice.Nodes.Add(wm6);
			treeDevice.Nodes.Add(wm5);
			treeDevice.Nodes.Add(pocketPc03);
			treeDevice.Nodes.Add(pocketPc);
			treeDevice.Nodes.Add(wce50);
			treeDevice.Nodes.Add(wce42);
			treeDevice.Nodes.Add(wce30);

		}

		private string GetBaseDir()
		{
			StringBuilder sb = new StringBuilder();

			// With no InstallPath this yields "<assembly dir>\cabs\". For example, an assembly in
			// C:\App gives C:\App\cabs\ with the trailing backslash that callers rely on.
			if (m_installPath.Length == 0)
			{
				// Get main module
				sb.Append(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));
				sb.Append("\\cabs\\");
			}
			else
			{
				sb.Append(m_installPath);
			}

			return sb.ToString();
		}
		/// <summary>
		/// Install using ceappmgr.
		/// </summary>
		private void CeAppMgrInstall()
		{
			// The key's default value holds the full path of CEAPPMGR.EXE. If the key, its value
			// or the selection is missing, the method returns with no message.
			RegistryKey k = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\CEAPPMGR.EXE");
			TreeNode selected = treeDevice.SelectedNode;

			if (k != null && selected != null)
			{
				object val = k.GetValue("");

				if (val != null && selected.Tag != null)
				{
					string cappmgr = val.ToString();
					StringBuilder sb = new StringBuilder();
					// The argument is quoted so a base directory containing spaces reaches the
					// manager as one argument.
					sb.Append("\"");
					sb.Append(GetBaseDir());
					sb.Append(selected.Tag.ToString());
					sb.Append("\"");
					Process app = Process.Start(cappmgr, sb.ToString());

					if (app == null)
					{
						MessageBox.Show("Failed to start installer.",
							"Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
					else
					{
						Cursor.Current = Cursors.WaitCursor;
						// This blocks the UI thread until the manager exits. The dialog then
						// closes with OK. The failure path leaves the dialog open.
						app.WaitForExit();
						app.Close();
						Cursor.Current = Cursors.Default;
						DialogResult = DialogResult.OK;
						Close();
					}
				}

				k.Close();
			}
		}

		/// <summary>
		/// Do RAPI installer.
		/// </summary>
		private void RAPIInstall()
		{
			CeFileSystem remote = new CeFileSystem();

			if (remote.Connect())
			{
				// Upload the CAB
				StringBuilder sb = new StringBuilder();
				TreeNode selected = treeDevice.SelectedNode;
				// For example, "RemSqlCe.1.57.wce42.armv4.ini" becomes
				// "RemSqlCe.1.57.wce42.armv4.cab", which is uploaded to
				// "\RemSqlCe.1.57.wce42.armv4.cab" at the device root.
				string filename = selected.Tag.ToString().Replace(".ini", ".cab");
				string remoteInstaller = "\\" + filename;
				
				sb.Append(GetBaseDir());
				sb.Append(filename);

				// Copy the CAB
				try
				{					
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					remote.UploadFile(sb.ToString(), remoteInstaller);
					
					// Run wceload.exe on the remote device
					if (!remote.CreateProcess("\\Windows\\wceload.exe", "/delete 1 /noui " + remoteInstaller))
					{
						MessageBox.Show("Failed to run wceload.exe on the device",
							"Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
					else
					{
						// This is a fixed 3000 ms pause on the UI thread before Disconnect. The
						// method does not wait for any signal that the install finished.
						Thread.Sleep(3000);
					}

					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				catch (Exception e)
				{
					this.Cursor = System.Windows.Forms.Cursors.Default;

					MessageBox.Show(e.Message,
						"Install Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}

				// This is reached after both success and a caught failure, so the connection is
				// released either way.
				remote.Disconnect();
			}
			else
			{
				MessageBox.Show("Failed to connect to the device.",
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Install the selected item.
		/// </summary>
		private void Install()
		{			
			TreeNode selected = treeDevice.SelectedNode;
			// This needs a selected node with a non-null Tag. If either is missing, the line
			// throws, and the caller's catch shows the message.
			string tag = selected.Tag.ToString();

			// The EXE server is only copied to \Windows under its own name. It is not started
			// here, and this branch ignores the RAPI checkbox.
			if(tag.EndsWith(".exe"))
			{
				using (CeFileSystem remote = new CeFileSystem())
				{
					if (remote.Connect())
					{
						StringBuilder localPath = new StringBuilder();
						StringBuilder destPath = new StringBuilder();

						localPath.Append(GetBaseDir());
						destPath.Append("\\Windows\\");
						localPath.Append(tag);
						destPath.Append(tag);

						remote.UploadFile(localPath.ToString(), destPath.ToString());
					}
					else
					{
						MessageBox.Show("Failed to connect to the device.",
							"Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				// This checkbox only chooses the CAB route: a direct device copy plus wceload, or
				// the desktop application manager.
				if (chkUseRAPI.Checked)
				{
					RAPIInstall();
				}
				else
				{
					CeAppMgrInstall();
				}
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is null if the designer added no container-managed components.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSelectDevice = new System.Windows.Forms.Label();
			this.btnInstall = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.treeDevice = new System.Windows.Forms.TreeView();
			this.chkUseRAPI = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblSelectDevice
			// 
			this.lblSelectDevice.AutoSize = true;
			this.lblSelectDevice.Location = new System.Drawing.Point(12, 9);
			this.lblSelectDevice.Name = "lblSelectDevice";
			this.lblSelectDevice.Size = new System.Drawing.Size(157, 13);
			this.lblSelectDevice.TabIndex = 0;
			this.lblSelectDevice.Text = "Select the device type to install:";
			// 
			// btnInstall
			// 
			this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnInstall.Enabled = false;
			this.btnInstall.Location = new System.Drawing.Point(116, 278);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new System.Drawing.Size(75, 23);
			this.btnInstall.TabIndex = 3;
			this.btnInstall.Text = "Install";
			this.btnInstall.UseVisualStyleBackColor = true;
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 278);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// treeDevice
			// 
			this.treeDevice.HideSelection = false;
			this.treeDevice.Location = new System.Drawing.Point(13, 26);
			this.treeDevice.Name = "treeDevice";
			this.treeDevice.ShowNodeToolTips = true;
			this.treeDevice.Size = new System.Drawing.Size(259, 246);
			this.treeDevice.TabIndex = 1;
			this.treeDevice.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeDevice_MouseDoubleClick);
			this.treeDevice.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeDevice_AfterSelect);
			// 
			// chkUseRAPI
			// 
			this.chkUseRAPI.AutoSize = true;
			this.chkUseRAPI.Location = new System.Drawing.Point(13, 282);
			this.chkUseRAPI.Name = "chkUseRAPI";
			this.chkUseRAPI.Size = new System.Drawing.Size(73, 17);
			this.chkUseRAPI.TabIndex = 2;
			this.chkUseRAPI.Text = "Use RAPI";
			this.chkUseRAPI.UseVisualStyleBackColor = true;
			// 
			// DeviceInstallDialog
			// 
			this.AcceptButton = this.btnInstall;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 313);
			this.ControlBox = false;
			this.Controls.Add(this.chkUseRAPI);
			this.Controls.Add(this.treeDevice);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.lblSelectDevice);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviceInstallDialog";
			this.ShowInTaskbar = false;
			this.Text = "Device Install";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnInstall_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Because btnInstall has DialogResult OK, a modal dialog closes with OK after this
				// handler returns, even if Install failed or did nothing.
				this.Install();
			}
			catch (Exception install)
			{
				MessageBox.Show(install.Message, "Install error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void treeDevice_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// This keeps the button state tied to the current node. Only a node whose Tag is a
			// string can start an install, which is the precondition Install relies on.
			TreeNode n = treeDevice.SelectedNode;
			
			// Check for selected nodes
			if (n != null && n.Tag is string)
			{
				btnInstall.Enabled = true;
			}
			else
			{
				btnInstall.Enabled = false;
			}
		}

		private void treeDevice_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeViewHitTestInfo tvhi = treeDevice.HitTest(e.X, e.Y);

			// Only hits on a node's icon or label count. Double-clicks on the expand glyph, indent
			// or empty space are ignored.
			if(( tvhi.Location & (TreeViewHitTestLocations.Image | TreeViewHitTestLocations.Label)) != 0 )
			{
				// Select the node
				TreeNode n = tvhi.Node;
				// Selecting first raises AfterSelect, which updates the button, and gives Install
				// the node it reads from SelectedNode.
				treeDevice.SelectedNode = n;

				// Double-click calls Install directly, bypassing the button handler, so exceptions
				// from Install are caught here.
				if (n.Tag is string)
				{
					try
					{
						Install();
					}
					catch (Exception install)
					{
						MessageBox.Show(install.Message, "Install error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

	}
}
