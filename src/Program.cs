using System;
using System.Windows.Forms;

namespace SLS
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>

		[MTAThread]
		static void Main(string[] args)
		{
			// Command-line arguments go to the main form. The program ends when that form closes.
			Application.Run(new mainForm(args));
		}
	}
}
