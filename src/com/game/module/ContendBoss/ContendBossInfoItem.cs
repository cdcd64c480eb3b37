/*
 * Runs one row of the contended-boss list. SetVo fills the row from a server boss entry, its boss
 * resource record and its monster record, and SetTime writes the countdown text. The go button
 * either opens a recharge prompt or takes the player into the boss map. SetVo calls Init on every
 * refresh, but Init looks up the child widgets only once. The click handler reads the map id and
 * resource record left by the last SetVo.
 */
using System;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.ContendBoss
{
    public class ContendBossInfoItem : MonoBehaviour
    {
        UILabel name;

        UILabel people;

        UILabel time;

        UISprite icon;

        UIWidgetContainer container;

        Button btn_go;

        UISprite bg;

        private SysMonsterVo BossNameInfo;

        bool isInited = false;

        private UISprite bossIcon;

        private PCustomDataType.PBossContend info;

        GameObject mapid;

        uint mapId;

        /// <summary>
        /// Set in SetVo. Go_Onclick reads its vip array, so SetVo must run before the button can be
        /// clicked.
        /// </summary>
        private SysBossresource m_BossVo;

        public void Init(PCustomDataType.PBossContend begin)
        {
            if (isInited)
            {
                return;
            }

            isInited = true;
            name = NGUITools.FindInChild<UILabel>(gameObject, "name");
            people = NGUITools.FindInChild<UILabel>(gameObject, "people");
            time = NGUITools.FindInChild<UILabel>(gameObject, "time");
            btn_go = NGUITools.FindInChild<Button>(gameObject, "btn_gogo");
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            bossIcon = NGUITools.FindInChild<UISprite>(gameObject, "BossIcon");

            mapid = NGUITools.FindChild(btn_go.gameObject, "mapid");

            info = begin;
            // The button object is renamed after it is found as "btn_gogo". That lookup only works
            // on the first Init, and the isInited guard keeps Init to one run.
            btn_go.name = "btn_go";
            btn_go.onClick = Go_Onclick;
        }

        /// <summary>
        /// Turns a refresh timestamp into an mm:ss countdown against server time. Example: a
        /// refresh 125 s after server time gives a span of 2 min 5 s. Both parts are at most 9, so
        /// each gets a leading "0" and the result is "02:05". At 12 min 5 s only the seconds get
        /// the leading zero, giving "12:05".
        /// </summary>
        private string SetTime(uint Info)
        {
            var serverTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            string timeStr = null;
            uint end = 0;
            if (Info != 0)
            {
                end = Info;
            }
            else
            {
                timeStr = LanguageManager.GetWord("ContendBossInfoItem_100");
            }

            // With end left at 0 the span is computed from the epoch and is not shown; the text
            // from the Info == 0 branch is returned.
            DateTime endTime = TimeUtil.GetTime(end);

            var span = endTime - serverTime;

            string stringM = null;
            string stringS = null;
            if (span.Minutes <= 9)
            {
                stringM = "0";
            }

            if (span.Seconds <= 9)
            {
                stringS = "0";
            }

            // Only spans under an hour are formatted; otherwise the result is null. When refreshTime
            // is 0 the localized word stays.
            if (Info != 0 && span.Hours == 0)
            {
                // A padding string is null when it is not needed, and string.Format writes a null
                // argument as empty text, so no digit is added.
                timeStr = string.Format("{0}" + span.Minutes + ":{1}" + span.Seconds, stringM, stringS);
            }

            return timeStr;
        }

        public void SetTime(PCustomDataType.PBossContend Info)
        {
            time.text = SetTime(Info.refreshTime);
        }

        private void Go_Onclick(GameObject go)
        {
            // A player whose VIP level is below the boss's first vip entry gets a confirm dialog
            // instead of entering. Confirming closes the boss list and opens the mall on its
            // pay-only page.
            if (MeVo.instance.vip < m_BossVo.vip[0])
            {
                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("ContendBossInfoItem_200") + LanguageManager.GetWord("ContendBossInfoItem_300"), m_BossVo.vip[0]),
                    "BUY_VIGOUR",
                    delegate
                    {
                        Singleton<AllBossView>.Instance.CloseView();
                        Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
                    }, LanguageManager.GetWord("FiveRefineRewardView_200"), null,
                    LanguageManager.GetWord("FiveRefineRewardView_300"));
            }
            else
            {
                // Robot teammate data is requested for the stored map id before the scene switches
                // to that map and the boss list closes.
                Singleton<ContendBossControl>.Instance.GetRobotInfo(mapId);
                Singleton<MapMode>.Instance.changeScene(mapId);
                Singleton<MainView>.Instance.OnEnterBattle();
                Singleton<AllBossView>.Instance.CloseView();
            }
        }

        public void SetVo(PCustomDataType.PBossContend Info, SysMonsterVo BossName, SysBossresource Award, int index)
        {
            Init(Info);
            m_BossVo = Award;
            this.mapid.name = Info.mapId.ToString();
            mapId = Info.mapId;
            bossIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            bossIcon.spriteName = BossName.icon.ToString();
            // Uses the same VIP test as the click handler to pick the name format. Below the
            // requirement the text uses word 400 with colour tag "[ee0001]"; otherwise it uses
            // word 500 with "[5e4641]".
            if (MeVo.instance.vip < m_BossVo.vip[0])
            {
                name.text = string.Format(LanguageManager.GetWord("ContendBossInfoItem_400"), BossName.name,
                    m_BossVo.vip[0], "[ee0001]");
            }
            else
            {
                name.text = string.Format(LanguageManager.GetWord("ContendBossInfoItem_500"), BossName.name,
                    m_BossVo.vip[0], "[5e4641]");
            }
            // Occupancy is shown against a fixed cap of 30. Only a count of exactly 30 disables
            // the button and changes its label; any other count re-enables it.
            people.text = Info.num.ToString() + " / 30";
            if (Info.num == 30)
            {
                btn_go.enabled = false;
                btn_go.label.text = LanguageManager.GetWord("ContendBossInfoItem_600"); ;
            }
            else
            {
                btn_go.enabled = true;
                btn_go.SetActive(true);
                btn_go.label.text = LanguageManager.GetWord("ContendBossInfoItem_700"); ;
            }

            uint[] arrayOfItem = Singleton<CopyMode>.Instance.GetGoodsRewards2(Award.goods_reward, 4);//第4套参考表
            // There are three reward slots, "items/0" to "items/2". With two rewards, slots 0 and
            // 1 get an ItemContainer set to those goods and slot 2 is hidden. Rewards past the
            // third are not shown.
            for (int i = 0; i < 3; i++)
            {
                GameObject goods = NGUITools.FindChild(gameObject, "items/" + i);
                if (arrayOfItem.Length > i)
                {
                    ItemContainer itemLogic = NGUITools.AddMissingComponent<ItemContainer>(goods);
                    itemLogic.initContainer();
                    goods.SetActive(true);
                    itemLogic.setGoods(arrayOfItem[i]);
                    itemLogic.updateGoodsSprite(true);
                }
                else
                {
                    goods.SetActive(false);
                }
            }

            // Even and odd row indexes use different background sprites, so the rows alternate.
            bg.spriteName = (index % 2 == 0) ? "liebiaodi2" : "liebiaodi1";
        }
    }
}
