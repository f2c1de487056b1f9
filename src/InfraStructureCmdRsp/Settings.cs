namespace InfraStructureCmdRsp
{
    /// <summary>
    /// The settings class behind My.Settings; this layer keeps no settings.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
