namespace InfraStructureCmdRsp
{
    // My.Settings of this folder; it has no settings of its own.
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = new Settings();
    }
}
