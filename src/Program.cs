using System;
using System.Windows.Forms;

namespace WeatherFetcher
{
	/// <summary>
	/// The main class of the application.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles must be enabled before any form is created.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Form1 is the main window; closing it ends the message loop and the application.
			Application.Run(new Form1());
		}
	}
}
