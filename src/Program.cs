/*
 * Starts the mailbox converter wizard on an STA thread with visual styles.
 */
using System;
using System.Windows.Forms;

namespace ZalleNex
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainWindow());
		}
	}
}
