using System;
using System.Configuration;
using System.Windows.Forms;

namespace RALTEZA
{
	/// <summary>
	/// The program's start: settings, login, then the main window.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			LoadSettings();
			using (Login login = new Login())
			{
				// Cancel on the login dialog ends the program.
				if (login.ShowDialog() != DialogResult.OK)
				{
					return;
				}
			}
			Application.Run(new Form1());
		}

		/// <summary>
		/// Copies the connection strings of App.config into GlobalSettings and picks the one the
		/// program works on: CCPMTEST when IsTestDB is true, RALTEZA3 otherwise.
		/// </summary>
		public static void LoadSettings()
		{
			ConnectionStringSettingsCollection strings = ConfigurationManager.ConnectionStrings;
			if (strings["CCPMTEST"] != null)
			{
				GlobalSettings.TestConnectionString = strings["CCPMTEST"].ConnectionString;
			}
			if (strings["RALTEZA3"] != null)
			{
				GlobalSettings.ConnectionStringRALTEZA3 = strings["RALTEZA3"].ConnectionString;
			}
			if (strings["Dev"] != null)
			{
				GlobalSettings.DevConnectionString = strings["Dev"].ConnectionString;
			}
			GlobalSettings.IsTestDB = string.Compare(ConfigurationManager.AppSettings["IsTestDB"], "true", true) == 0;
			GlobalSettings.ConnectionString = GlobalSettings.IsTestDB ? GlobalSettings.TestConnectionString : GlobalSettings.ConnectionStringRALTEZA3;
		}
	}
}
