/*
 * Entry point: enables visual styles, then runs the message loop on frmMain's default instance.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;

namespace RENRIREN.My
{
	internal class MyApplication : WindowsFormsApplicationBase
	{
		[STAThread]
		internal static void Main()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.Run(MyProject.Forms.frmMain);
		}
	}
}
