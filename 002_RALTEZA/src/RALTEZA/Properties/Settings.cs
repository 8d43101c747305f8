using System.Configuration;

namespace RALTEZA.Properties
{
	/// <summary>
	/// The application settings the report table adapters read; App.config section
	/// RALTEZA.Properties.Settings holds their values.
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

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.ConnectionString)]
		[DefaultSettingValue("")]
		public string CCPMTESTConnectionString
		{
			get
			{
				return (string)this["CCPMTESTConnectionString"];
			}
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.ConnectionString)]
		[DefaultSettingValue("")]
		public string CCPMTESTConnectionStringDev
		{
			get
			{
				return (string)this["CCPMTESTConnectionStringDev"];
			}
		}
	}
}
