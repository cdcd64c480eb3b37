using com.game.manager;

namespace com.game.consts
{
    /// <summary>
    /// Platform channel ids that Main.MySDKManager.SDKType is compared with.
    /// </summary>
    public static class SDKType
    {
        public const string iOSSDK = "ios";
        public const string iOS9SDK = "ios9";
        public const string IosTYo = "ios_tyo";
        public const string AndroidGoole = "android_google";
        public const string AndroidFanti = "android_fanti";
        public const string AndroidFanTi = "android_fanti2";
        public const string Android9You = "android_9you";
        public const string Android4399 = "android_4399";

        /// <summary>
        /// The current channel id.
        /// </summary>
        public static string GetValue()
        {
            return SDKManager.SDKType.GetValue();
        }
    }
}
