using System.Configuration;

namespace RALTEZA.Properties
{
	/// <summary>
	/// The application settings the report table adapters read.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		/// <summary>
		/// The CCPMTEST catalog, as GlobalSettings holds it (Program.LoadSettings fills it from
		/// App.config, the tests from their server); Mono's settings do not read connection strings.
		/// </summary>
		public string CCPMTESTConnectionString
		{
			get
			{
				return GlobalSettings.TestConnectionString;
			}
		}

		public string CCPMTESTConnectionStringDev
		{
			get
			{
				return GlobalSettings.DevConnectionString;
			}
		}
	}
}
