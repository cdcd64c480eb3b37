/*
 * Holds the local player's fame points and decides when the upgrade tip and bubble effect show.
 * The test is whether the points reach the fame threshold of the next SysfameVo row and the fame
 * panel is unlocked. FameControl writes MyPoint and calls SetRedTips and updateShowTips, and the
 * results go out through DataUpdate codes. The model also sends the level-up request and scores
 * the current level's attributes as a fight value.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.utils;
using Proto;
using Assets.Scripts.com.game.consts;
using speed;

namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameModel : BaseMode<FameModel>
    {

        public readonly int FameLvlMax;
        public FameModel()
        {
            // The top level equals the number of SysfameVo rows. At FameLvlMax there is no next
            // row to look up, so both threshold checks stop there.
            FameLvlMax = BaseDataMgr.instance.GetDataListByType<SysfameVo>().Count;
        }
        /// <summary>
        /// These codes sit beside 1 and 2: FameView raises 4 while closing, and updateShowTips
        /// raises 5. FameView's own handler ignores both.
        /// </summary>
        public static int CHECK_FAME_RED_POINT = 4;

        public static int CHECK_RED_TIPS_FAME = 5;
        //////名声数值改变
        public const int UPDATE_fameValue = 1;
        //////名声阶级改变
        public const int UPDATE_lvl = 2;        
        public uint MyPoint
        {
              get; set;
        }

        /// <summary>
        /// /设置红点显示
        /// </summary>
        public void SetRedTips()
        {
            // While the panel is locked only isShowFame is cleared. The early return skips
            // updateShowTips, so _showTips keeps its old value.
            if (!OpenLevelLimitManager.CheckOpenState((int)PANEL.FAME, false))
            {
                isShowFame = false;
                return;
            }
            // isShowFame still holds the previous result here, so the bubble starts only on the
            // change from not upgradable to upgradable. updateShowTips below then stores the new
            // result for the next check.
            bool ShowEffect = GetOpenEffect();
            if (!isShowFame && ShowEffect)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            updateShowTips();
        }
        public bool _showTips;
        public override bool ShowTips
        {
            get { return _showTips; }
            set { _showTips = value; }
        }
        public bool isShowFame;
        /// <summary>
        /// 是否可以升级
        /// </summary>
        /// <returns></returns>
        private bool GetOpenEffect()
        {
            // The level plus one is cast to byte, then uint, to form the next row's ID. Example:
            // at FameTitleId 3 it reads row 4; if that row's fame is 500, MyPoint 500 returns true
            // and 499 returns false.
            if (MeVo.instance.FameTitleId >= FameLvlMax)
            {
                return false;
            }

           SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>((uint)(byte)(MeVo.instance.FameTitleId + 1));
            if (this.MyPoint >= vo.fame && OpenLevelLimitManager.CheckOpenState((int)PANEL.FAME, false))
            {
                return true;
            }
            return false;
        }
        public void updateShowTips()
        {
            // This runs the same test as GetOpenEffect but also stores the result and raises code
            // 5. The top-level branch returns before that, leaving isShowFame unchanged.
            if (MeVo.instance.FameTitleId >= FameLvlMax)
            {
                _showTips = false;
                return;
            }
            SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>((uint)(byte)(MeVo.instance.FameTitleId + 1));
            if (this.MyPoint >= vo.fame && OpenLevelLimitManager.CheckOpenState((int)PANEL.FAME, false))
            {
                _showTips = true;
                isShowFame = _showTips;
            }
            else
            {
                _showTips = false;
                isShowFame = _showTips;
            }
            DataUpdate(CHECK_RED_TIPS_FAME);
        }

        public void request84_2LvlUp()
        {
            System.IO.MemoryStream stream = Module_84.write_84_2();
            AppNet.gameNet.send(stream);
        }

        public uint GetFight()
        {
            SysfameVo vo = BaseDataMgr.instance.GetDataById<SysfameVo>((uint)MeVo.instance.FameTitleId);
            if (null == vo)
            {
                return  0;
            }

            // Attribute pairs are [property id, value], and repeated ids are summed before
            // scoring. Example: att [[1,100],[1,50],[2,30]] becomes {1:150, 2:30}. A missing row
            // for the current level gives 0.
            Dictionary<PropertyConst, int> rateDic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < vo.att.Length; i++)
            {
                PropertyConst key = (PropertyConst)vo.att[i][0];
                if (rateDic.ContainsKey(key))
                {
                    rateDic[key] += (int)vo.att[i][1];
                }
                else
                {
                    rateDic.Add(key, (int)vo.att[i][1]);
                }
            }

            return GoodsConst.CalcFightPoint(rateDic, false);
        }
    }
}
