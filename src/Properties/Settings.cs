using System.Configuration;

namespace ZalleNex.Properties
{
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>Mono writes a setting that was never assigned as empty, so each one is assigned before saving.</summary>
		public override void Save()
		{
			foreach ( SettingsProperty property in Properties )
				this[property.Name] = this[property.Name];
			base.Save();
		}

		/// <summary>The source folder that the tree showed last.</summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string last_used_directory
		{
			get { return (string)this["last_used_directory"]; }
			set { this["last_used_directory"] = value; }
		}

		/// <summary>The IMAP server that types 19 to 28 upload to.</summary>
		[UserScopedSetting]
		[DefaultSettingValue("localhost")]
		public string imap_server
		{
			get { return (string)this["imap_server"]; }
			set { this["imap_server"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("993")]
		public int imap_port
		{
			get { return (int)this["imap_port"]; }
			set { this["imap_port"] = value; }
		}
	}
}
