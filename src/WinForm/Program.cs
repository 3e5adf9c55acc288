/*
 * Runs the WinForms message loop on a DemoLaucher form in a single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace GFrameworkTest
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new DemoLaucher());
		}
	}
}
