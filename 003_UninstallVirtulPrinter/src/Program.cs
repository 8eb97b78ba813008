using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.Win32;

namespace UninstallVirtulPrinter
{
	public class Program
	{
		public static void Main(String[] args)
		{
			try
			{
				// The three deletions share one try, so the first failure (for example a missing
				// per-user key) skips the rest; DeleteSubKey throws when a key has subkeys or is
				// absent, but a machine-wide key that is already gone is no failure.
				Registry.LocalMachine.DeleteSubKey("Software\\WelsaRix IP Printer", false);
				Registry.CurrentUser.DeleteSubKey("Software\\FenriLorTempValues");
				Registry.CurrentUser.DeleteSubKey("Software\\WelsaRix IP Printer");
			}
			catch (Exception exx)
			{
				EventLog.WriteEntry("WelsaRix IP Printer", exx.Message, EventLogEntryType.Error, 1);
			}
		}
	}
}
