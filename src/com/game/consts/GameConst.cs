/*
 * Collects game-wide constants and small lookups. The report URLs are built from
 * ClientUpdate.domain on every read. GetObjType and GetLevelFromList map numbers to categories and
 * brackets. Each channel check compares the id from SDKType.GetValue() with fixed strings, so
 * checks for different single ids can never both be true.
 */
using System.Collections.Generic;
using com.game.start;

namespace com.game.consts
{
    /// <summary>
    /// Game-wide ids, report addresses (under ClientUpdate.domain) and the channel checks; each
    /// IsXxx() compares the current platform channel id (SDKType.GetValue()).
    /// </summary>
    public class GameConst
    {
        /// <summary>
        /// 经验
        /// </summary>
        public const uint ID_900000 = 900000;

        /// <summary>
        /// 金币
        /// </summary>
        public const uint ID_900003 = 900003;

        /// <summary>
        /// These are the channel ids IsEnglishVer accepts. An added English channel needs its id
        /// here and in that check.
        /// </summary>
        public const string SDK_OFFICIAL_ENGLISH = "official_english";
        public const string SDK_OFFICIAL_ENGLISH2 = "official_english2";
        public const string SDK_OFFICIAL_ENGLISH3 = "official_english3";
        public const string SDK_OFFICIAL_ENGLISH4 = "official_english4";
        public const string SDK_OFFICIAL_ENGLISH5 = "official_english5";
        public const string SDK_OFFICIAL_ENGLISH_AD = "official_english_ad";
        public const string SDK_TCL_ENG = "tcl_eng";
        public const string SDK_APUS_ENG = "apus_eng";

        public static string LOAD_STEP_URL
        {
            // The getter concatenates on every read, so a domain changed after start-up is picked
            // up.
            get { return ClientUpdate.domain + "/step_log"; }
        }

        public static string GET_PUSH_SETTING_URL
        {
            get { return ClientUpdate.domain + "/push_setting/get"; }
        }

        public static string SET_PUSH_SETTING_URL
        {
            get { return ClientUpdate.domain + "/push_setting/set"; }
        }

        /// <summary>
        /// Object type the server uses for a display type: 1 monster, 2 player, 0 other.
        /// </summary>
        public static int GetObjType(int displayType)
        {
            // Example: 400 gives 1 and 101 gives 2. Any unlisted value, such as 200, falls through
            // to 0.
            switch (displayType)
            {
                case 300:
                case 400:
                    return 1;
                case 100:
                case 101:
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// How many of the ascending level steps the level has reached (1-based bracket).
        /// </summary>
        public static int GetLevelFromList(int level, List<int> levels)
        {
            // Counts every step the level meets or passes, so the list order does not change the
            // result. With [10, 20, 30], level 25 gives 2, level 5 gives 0 and level 30 gives 3.
            // An empty list gives 0, and a null list throws NullReferenceException.
            int index = 0;
            foreach (int step in levels)
            {
                if (level >= step)
                {
                    index++;
                }
            }
            return index;
        }

        private static bool IsChannel(string id)
        {
            // The == comparison is ordinal and case-sensitive, so a channel id that differs only
            // in case does not match.
            return SDKType.GetValue() == id;
        }

        public static bool IsEnglishVer()
        {
            return IsChannel(SDK_OFFICIAL_ENGLISH) || IsChannel(SDK_OFFICIAL_ENGLISH2) || IsChannel(SDK_OFFICIAL_ENGLISH3) || IsChannel(SDK_OFFICIAL_ENGLISH4) ||
                IsChannel(SDK_OFFICIAL_ENGLISH5) || IsChannel(SDK_OFFICIAL_ENGLISH_AD) || IsChannel(SDK_TCL_ENG) || IsChannel(SDK_APUS_ENG);
        }

        /// <summary>
        /// Two separate SDKType ids are accepted here.
        /// </summary>
        public static bool IsFantiVer() { return IsChannel(SDKType.AndroidFanti) || IsChannel(SDKType.AndroidFanTi); }
        /// <summary>
        /// True for any non-empty channel id, whichever channel it is.
        /// </summary>
        public static bool IsShowChangeUser() { return SDKType.GetValue().Length > 0; }
        public static bool IsCeShi() { return IsChannel("ceshi"); }
        public static bool IsBrateZoTw() { return IsChannel("brate_zo_tw"); }
        public static bool IsIdPlayTw() { return IsChannel("idplay_tw"); }
        public static bool IsEngMob() { return IsChannel("eng_mob"); }
        public static bool IsAiXiu() { return IsChannel("aixiu"); }
        public static bool IsHuaWeiSDK() { return IsChannel("huawei"); }
        public static bool IsJinLiSDK() { return IsChannel("jinli"); }
        public static bool IsMeiZuSDK() { return IsChannel("meizu"); }
        public static bool IsUCSDK() { return IsChannel("uc"); }
        public static bool IsVivoSDK() { return IsChannel("vivo"); }
        public static bool IsYiBu() { return IsChannel("yibu"); }
        public static bool IsYiBu_iOS() { return IsChannel("yibu_ios"); }
        public static bool IsYingYongBao() { return IsChannel("yingyongbao"); }
        public static bool IsQuick() { return IsChannel("quick"); }
        public static bool IsQuickAndroid() { return IsChannel("quick_android"); }
        public static bool IsIxdaLix() { return IsChannel("ixda_lix"); }
        public static bool IsIxvoTec() { return IsChannel("ixvo_tec"); }
        public static bool IsSyvoTec() { return IsChannel("syvo_tec"); }
        public static bool IsReYunYZH() { return IsChannel("reyun_yzh"); }
        public static bool IsThai() { return IsChannel("thai"); }
        public static bool IsXinmaEn() { return IsChannel("xinma_en"); }
        public static bool IsXinmaZh() { return IsChannel("xinma_zh"); }
        public static bool IsYueyu() { return IsChannel("yueyu"); }
    }
}
