/*
 * Shows the world boss damage ranking inside a child object that another view supplies, and
 * rebuilds its rows whenever the boss data reports a new ranking. When the view opens it hides
 * itself and asks `BossMode` for the top rank. When `dataUpdated` then fires with
 * `UPDATE_HURT_RANK`, it shows the object again and fills the player's own rank and damage. It
 * builds one row per ranked entry, and each row gets its rank badge, VIP, damage and reward from
 * the reward table. The shared time label changes depending on where the server clock falls
 * against `ActivityTime`.
 */
namespace Com.Game.Module.Boss
{
    using com.game.data;
    using com.game.Public.UICommon;
    using com.game.module.test;
    using com.game.module.Role;
    using Com.Game.Module.Role;
    using System.Collections.Generic;
    using PCustomDataType;
    using com.game.utils;
    using System;
    using com.game.consts;
    using com.game.Public.Message;
    using com.game.manager;
    using MessageManager = com.game.Public.Message.MessageManager;
    using Com.Game.Module.Manager;
    using Proto;
    using UnityEngine;

    public class BossTopListView : BaseView<BossTopListView>
    {
        private UIGrid grid;

        /// <summary>
        /// Template row found under the child name "0", so the lookup for index 0 returns this same
        /// object and it becomes the first visible row.
        /// </summary>
        private GameObject itemModel;

        private UILabel labMyNum;
        private UILabel labMyFight;

        private UILabel labTime;

        /// <summary>
        /// Reward table keyed by 1-based rank, read in InitItem as index + 1.
        /// </summary>
        private Dictionary<uint, object> datas;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }




        protected override void Init()
        {
            grid = FindInChild<UIGrid>("Items/grid");
            itemModel = NGUITools.FindChild(grid.gameObject, "0");
            itemModel.SetActive(false);

            labMyNum = FindInChild<UILabel>("myNum");
            labMyFight = FindInChild<UILabel>("myFightNum");

            labTime = FindInChild<UILabel>("updateTime");
            // Placeholder text that InitItem replaces once any row is filled.
            labTime.text = ColorConst.Color4Text(LanguageManager.GetWord("BossTopListView_500")) + ColorConst.Color1Text(LanguageManager.GetWord("BossTopListView_600"));

            datas = BaseDataMgr.instance.GetDicByType<SysWorldbossRewardVo>();
        }

        protected override void HandleAfterOpenView()
        {

            // Stays hidden until UpdateBossHandler receives the ranking this request asks for.
            gameObject.SetActive(false);
            Singleton<BossMode>.Instance.GetTopRank();
        }



        /// <summary>
        /// Activity window as hour*100+minute, parsed lazily by CheckTime and zero until then.
        /// </summary>
        private int startTime;
        private int endTime;

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {

            if (code == Singleton<BossMode>.Instance.UPDATE_HURT_RANK)
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
                WorldBossTopRankMsg_22_3 netmsg = Singleton<BossMode>.Instance.hurtRank;

                string rankStr = netmsg.myRank.ToString();

                // A rank of zero or below means the player is not ranked, so a localized word
                // replaces the number.
                if (netmsg.myRank <= 0)
                {
                    rankStr = LanguageManager.GetWord("BossTopListView_100");
                }
                labMyNum.text = rankStr.ToString();
                labMyFight.text = netmsg.myTotalDamge.ToString();
                for (int i = 0; i < netmsg.rankList.Count; i++)
                {

                    // Rows are looked up by their index name, so they are reused across updates
                    // and cloned from the template only the first time an index appears.
                    GameObject item = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(grid.gameObject, itemModel);
                        item.name = i.ToString();
                    }
                    InitItem(item, netmsg.rankList[i], i);

                }
                grid.Reposition();
            }
        }

        private void InitItem(GameObject item, PDamageRankRole pdr, int index)
        {
            item.SetActive(true);
            UISprite spNum = NGUITools.FindInChild<UISprite>(item, "num");
            UILabel labNum = NGUITools.FindInChild<UILabel>(item, "num");
            UISprite spBg = NGUITools.FindInChild<UISprite>(item, "Sprite");
            UISprite spicon = NGUITools.FindInChild<UISprite>(item, "icon");
            spicon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spicon.spriteName = "900011";
            spicon.SetDimensions(38, 38);

            // Even and odd rows alternate between two background sprites.
            spBg.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            // Indices 0 to 2 show a rank sprite for ranks 1 to 3, for example index 1 asks for the
            // sprite of rank 2. Later rows show the number as text, so index 3 shows "4".
            if (index <= 2)
            {

                spNum.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                labNum.enabled = false;
                spNum.enabled = true;
            }
            else
            {
                spNum.enabled = false;
                labNum.enabled = true;
                labNum.text = (index + 1).ToString();
            }
            //名字
            Button name = NGUITools.FindInChild<Button>(item, "btn_name");
            // Assigning onClick rather than adding to it means a reused row opens only the latest
            // player's id.
            name.onClick = (GameObject obj) =>
            {
                Singleton<OtherInfoView>.Instance.OpenView(pdr.id);
            };
            name.label.text = ColorConst.Color2Text("[u]"+pdr.name +"[-]");

            //vip
            UILabel labvip = NGUITools.FindInChild<UILabel>(item, "vipLv");
            // The VIP background steps every five levels: vip 7 gives 7/5+1 = 2, so the sprite is
            // "VIP_background2".
            NGUITools.FindChild(labvip.gameObject, "vip").GetComponent<UISprite>().spriteName = "VIP_background" + (pdr.vip / 5 + 1);
            labvip.text = pdr.vip.ToString();
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(labvip, false);
            }

            //累计伤害
            NGUITools.FindInChild<UILabel>(item, "fightNum").text = pdr.totalDamage.ToString();

            //奖励
            SysWorldbossRewardVo vo = datas[(uint)(index + 1)] as SysWorldbossRewardVo;
            int[] gold = StringUtils.GetArrayStringToInt(vo.reward);
            int idx = gold.Length / 2;

            // The reward parses as pairs. Every pass writes the same label, so it ends with the
            // second value of the last pair, for example [a, b, c, d] leaves d.
            for (int i = 0; i < idx; i++)
            {
                NGUITools.FindInChild<UILabel>(item, "gold").text = gold[i * 2 + 1].ToString();
            }


            // Every row recomputes the same time text, so the label reflects the last row built.
            DateTime nowTime = TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
            if (CheckTime(nowTime) == 1)
            {

                // Before the start time, the text pairs the end part of ActivityTime with the
                // server time shifted back 86400 seconds, which is one day.
                labTime.text = string.Format(ColorConst.Color4Text(LanguageManager.GetWord("BossTopListView_200") + ColorConst.Color1Text(Singleton<BossMode>.Instance.ActivityTime.Split(new char[] { '-' })[1])),
                    ColorConst.Color1Text((TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp - 86400)).ToString()));
            }
            else if (CheckTime(nowTime) == 2)
            {
                labTime.text = string.Format(ColorConst.Color4Text(LanguageManager.GetWord("BossTopListView_300") + ColorConst.Color1Text(Singleton<BossMode>.Instance.ActivityTime.Split(new char[] { '-' })[1])), ColorConst.Color1Text(LanguageManager.GetWord("BossTopListView_700")));
            }
            else
            {
                // During the activity window the text shows a fixed "21:00".
                labTime.text = string.Format(ColorConst.Color4Text(LanguageManager.GetWord("BossTopListView_400")), ColorConst.Color1Text("21:00"));
            }



        }

        /// <summary>
        /// 检查活动时间，0该时间在活动时间内
        /// 1 ，活动开始前
        /// 2.活动结束之后
        /// </summary>
        public byte CheckTime(DateTime time)
        {
            // The window is parsed once and cached. A start of 00:00 parses to 0 and is parsed
            // again on every call.
            if (startTime <= 0)
            {
                string[] times = Singleton<BossMode>.Instance.ActivityTime.Split(new char[] { '-', ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Splitting on '-' and ':' yields four parts, so "20:00-20:30" gives startTime
                // 2000 and endTime 2030.
                startTime = int.Parse(times[0]) * 100 + int.Parse(times[1]);
                endTime = int.Parse(times[2]) * 100 + int.Parse(times[3]);
            }
            int hour = int.Parse(string.Format("{0:HH}", time));
            int minute = int.Parse(string.Format("{0:mm}", time));
            // At 20:15 the value is 2015, which falls in the window and returns 0. A time equal to
            // endTime also counts as inside.
            int value = hour * 100 + minute;
            if (value < startTime)
            {
                return 1;
            }
            else if (value > endTime)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }
    }
}
