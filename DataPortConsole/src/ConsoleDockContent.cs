/*
 * A dockable console window that closes either the active document or every other document. It
 * branches on whether the dock panel hands documents to system MDI or manages them itself.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace DataPortConsole
{
	public class ConsoleDockContent : DockContent
	{
		public void CloseThis()
		{
			// In system MDI mode the parent form's active MDI child is closed; nothing happens if
			// the parent is not a ConsoleForm.
			if (DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
			{
				ConsoleForm frmConsole = this.MdiParent as ConsoleForm;
				if (frmConsole != null)
				{
					frmConsole.ActiveMdiChild.Close();
				}
			}
			else if (DockPanel.ActiveDocument != null)
			{
				DockPanel.ActiveDocument.DockHandler.Close();
			}
		}

		public void CloseAllButThis()
		{
			if (DockPanel.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
			{
				ConsoleForm frmConsole = this.MdiParent as ConsoleForm;
				if (frmConsole != null)
				{
					Form active = frmConsole.ActiveMdiChild;

					// The active child is captured before the loop, so the comparison stays fixed
					// while other children close.
					foreach (Form frm in frmConsole.MdiChildren)
					{
						if (frm != active)
						{
							frm.Close();
						}
					}
				}
			}
			else
			{
				// The documents are taken into an array before any close, so closing one does not
				// change the sequence being looped over.
				IDockContent[] documents = DockPanel.DocumentsToArray();
				foreach (IDockContent content2 in documents)
				{
					if (!content2.DockHandler.IsActivated)
					{
						content2.DockHandler.Close();
					}
				}
			}
		}
	}
}
