/*
 * Fills one row of the wild boss list. setInfo takes a SysWildBossVo and the row index, looks up
 * the boss's monster for its name and level, alternates the background and builds reward icons for
 * the player's job. A click on the map label or on the go button runs one shared handler. That
 * handler checks the map's level against the player's, then closes the boss views and changes
 * scene. SetState later replaces the empty map text with either a ready word or a red countdown
 * read from WildBossMode.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.ContendBoss;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.WildBoss
{
    public class WildBossItem : MonoBehaviour
    {
        UILabel lab_lv;
        UILabel lab_name;
        UILabel lab_map;
        UISprite sp_dead;

        GameObject lineObj;
        ItemAsynCreater gr_items;
        Button btnGo;

        UISprite bg;
        private bool isInit = false;

        public SysWildBossVo bossVO;

        void Awake()
        {
            // setInfo calls Awake itself, so the child widgets are found even when data arrives
            // before Unity runs Awake; the flag keeps the lookups and handler setup from running
            // twice.
            if (isInit) return;
            isInit = true;


            bg = NGUITools.FindInChild<UISprite>(gameObject, "background");
            lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
            sp_dead.SetActive(false);

            btnGo = NGUITools.FindInChild<Button>(gameObject, "btn_gogo");

            lineObj = NGUITools.FindChild(gameObject, "lineinfo");
            lineObj.SetActive(false);
            UIWidgetContainer mapButton = NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject);
            mapButton.onClick = delegate
            {
                SysMapVo mapVo=BaseDataMgr.instance.GetMapVo((uint)bossVO.map);
                // A map whose required level is above the player's shows a message with that level
                // formatted through RoleRebornMode, and the player does not travel.
                if (mapVo.lvl>MeVo.instance.Level)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("WildBossItem_400"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(mapVo.lvl)));
                    return;
                }
                FlyToMap();
            };//设置前往地图
            // Copies the delegate assigned just above, so both controls run the same level check;
            // this assignment must stay after it or the button would get no handler.
            btnGo.onClick = mapButton.onClick;

            gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "gr_items"));
            gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");

        }

        private void FlyToMap()
        {
            Singleton<AllBossView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<MapMode>.Instance.changeScene((uint)bossVO.map);
            Singleton<WildBossMode>.Instance.m_FlyID = bossVO.id;
        }

        public void setInfo(SysWildBossVo bossVO, int i)
        {
            Awake();

            // Even rows get liebiaodi2 and odd rows liebiaodi1, so rows 0, 1 and 2 show 2, 1, 2.
            if (i % 2 == 0)
            {
                bg.spriteName = "liebiaodi2";
            }
            else
            {
                bg.spriteName = "liebiaodi1";
            }
            this.bossVO = bossVO;

            SysMonsterVo m = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster);

            lab_name.text = m.name;

            // The level text turns red when the monster outlevels the player and uses Color4Text
            // otherwise.
            if (m.lvl>MeVo.instance.Level)
            {
                lab_lv.text = ColorConst.RedText(Singleton<RoleRebornMode>.Instance.GetShowLv(m.lvl));
            }
            else
            {
                lab_lv.text = ColorConst.Color4Text(Singleton<RoleRebornMode>.Instance.GetShowLv(m.lvl));
            }

            // Left empty here; SetState writes the respawn state.
            lab_map.text = "";

            InitReward();
        }

        private void InitReward()
        {
            uint[][] goodsIDs = bossVO.show_reward;
            // show_reward holds one array per job, indexed by job minus one, so job 1 reads row 0;
            // each goods ID is captured per iteration for its creation callback.
            for (int i = 0; i < goodsIDs[MeVo.instance.job - 1].Length; i++)
            {
                uint goodsID = goodsIDs[MeVo.instance.job - 1][i];
                gr_items.Add<ItemContainer>((e) =>
                {
                    e.initContainer();
                    e.setGoods(goodsID, 0, true);
                    e.updateGoodsSprite(true);
                });
            }

            gr_items.Reposition();

        }

        void OnEnterClick(GameObject go)
        {
        }

        /// <summary>
        /// 每个接收地图变更的词条赋值地图倒计时
        /// </summary>
        public void SetState(uint[] state)
        {

            uint time = Singleton<WildBossMode>.Instance.GetWildBossTime((uint)bossVO.id);
            // A stored time of zero, or one not later than the server timestamp, counts as ready;
            // otherwise the remaining seconds show in red, so time 1000 at timestamp 940 shows 60
            // seconds.
            if (time == 0 || time <= ServerTime.Instance.Timestamp)
            {

                lab_map.text = ColorConst.Color4Text(LanguageManager.GetWord("WildBossItem_1000"));
                return;
            }


            lab_map.text = ColorConst.RedText(TimeUtil.GetTimeHhmmOrmmss2((int)(time - ServerTime.Instance.Timestamp)));
        }





    }

}
