namespace Com.Game.Module.Manager
{
    /// <summary>Where the newer app package is downloaded from, as the server list gives it (empty when none).</summary>
    public class ApkUpdateManager
    {
        public static string UpdatePkgUrl = string.Empty;
    }
}
