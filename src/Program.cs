using System;
using System.Windows.Forms;

namespace VisualSorter
{
	/// <summary>
	/// The program's entry point.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Opens the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run( new MainForm() );
		}//Main
	}//class Program
}
