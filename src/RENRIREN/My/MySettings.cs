using System.Configuration;
using System.Diagnostics;

namespace RENRIREN.My
{
	/// <summary>
	/// User settings with their defaults; App.config declares their section. Save() stores them per user.
	/// </summary>
	internal sealed class MySettings : ApplicationSettingsBase
	{
		private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

		public static MySettings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// Mono saves a setting that was never set as an empty value, which then wins over its default:
		/// each setting is set to its own value first.
		/// </summary>
		public override void Save()
		{
			foreach (SettingsProperty property in Properties)
			{
				this[property.Name] = this[property.Name];
			}
			base.Save();
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
		public string BsName
		{
			get { return (string)this["BsName"]; }
			set { this["BsName"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("127.0.0.1")]
		public string IPAddress
		{
			get { return (string)this["IPAddress"]; }
			set { this["IPAddress"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("COMdefault")]
		public string DefaultCom
		{
			get { return (string)this["DefaultCom"]; }
			set { this["DefaultCom"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
		public string ReportRootDir
		{
			get { return (string)this["ReportRootDir"]; }
			set { this["ReportRootDir"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
		public string NIC
		{
			get { return (string)this["NIC"]; }
			set { this["NIC"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
		public string User
		{
			get { return (string)this["User"]; }
			set { this["User"] = value; }
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
		public string Store
		{
			get { return (string)this["Store"]; }
			set { this["Store"] = value; }
		}
	}
}
