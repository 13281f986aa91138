using System;
using System.Windows.Forms;

namespace DataPortConsole
{
	/// <summary>
	/// Application entry point; command-line arguments are passed on to the main console form.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			// Must run before any window is created, which is why it comes before the main form is
			// built.
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new ConsoleForm(args));
		}
	}
}
