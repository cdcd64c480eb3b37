using com.game.manager;
using com.game.data;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.LuckDraw;
using UnityEngine;

namespace com.game.consts
{
    /// <summary>
    /// What differs between the game's versions (channels); a run without a platform channel
    /// gets the home version.
    /// </summary>
    public class DifferentManager
    {
        public static DifferentManager instance = new DifferentManager();

        /// <summary>
        /// Sharing goes through the platform and exists only on the English versions.
        /// </summary>
        public void FacebookShare(FacebookShareType type)
        {
            if (GameConst.IsEnglishVer())
            {
                Main.MySDKManager.extFunc("FacebookShare", ((int)type).ToString());
            }
        }

        /// <summary>
        /// The Hunxia draw (part3 of the draw view) is offered on every version.
        /// </summary>
        public void ShowHunxiaView()
        {
            Transform part = Singleton<LuckDrawView>.Instance.gameObject.transform.Find("part3");
            if (part != null)
            {
                part.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Icon and amount of the guild creation cost (price row 3100, paid in diamonds).
        /// </summary>
        public string[] GetCreateGuildLingShi()
        {
            SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(PriceConst.TypeGuild);
            return new string[] { StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Diamond), price.diam[0].ToString() };
        }

        public string GetTeamCopyDoubleText()
        {
            return LanguageManager.GetWord("DifferentManager_100");
        }

        public string GetTeamCopyDoubleText2()
        {
            return LanguageManager.GetWord("DifferentManager_200");
        }

        /// <summary>
        /// Random role name layouts: "x" family name, "s" single, "d" second, "t" special part.
        /// </summary>
        public string[][] GetRandomRoleNameLayout()
        {
            return new string[][] { new string[] { "x", "d" }, new string[] { "x", "s", "d" }, new string[] { "s", "d" } };
        }
    }
}
