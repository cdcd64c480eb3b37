/*
 * Drives one row of the wild boss list. setInfo caches the row's labels once, then shows the
 * monster name and level. It also wires the row button. A click clears all row highlights through
 * MainWildBoss, highlights this row, and rejects the action if the boss map's level is above the
 * player's. Otherwise it calls MapMonstWhere for each boss state entry whose id matches. SetState,
 * called by MainWildBoss, stores whether the boss can be fought and shows either a ready text or a
 * countdown.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.module.map;
using com.game;
using com.game.data;
using com.game.module.SystemData;
using com.game.module.RoleReborn;
using com.game.module.WildBoss;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.game.Public.Message;


  namespace com.game.module.main
{
    public class MainWildBossItem : MonoBehaviour
    {
        /// <summary>
        /// Ensures the label lookups run once, even though setInfo calls Init on every refresh.
        /// </summary>
        private bool isInit = false;

       
        private UILabel lab_txt;
        private UILabel lab_lvl;
        private UILabel lab_type;

       

        public SysWildBossVo bossVO;
        

        /// <summary>
        /// Written by SetState; true when the state value is 0.
        /// </summary>
        private bool isGO = false;
      
       

        public MainWildBossItem()
        {
        }

        public void Init()
        {
            if (isInit == true)
                return;
            isInit = true;

            lab_txt = NGUITools.FindInChild<UILabel>(this.gameObject, "labtxt");
            lab_lvl = NGUITools.FindInChild<UILabel>(this.gameObject, "labtxt/lablvl");
            lab_type = NGUITools.FindInChild<UILabel>(this.gameObject, "labtxt/labtype");

        }


        public void setInfo(SysWildBossVo vo,int i)
        {
            Init();
            bossVO = vo;
            SysMonsterVo monstorVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster); ;
            lab_txt.text = monstorVo.name;
            if (monstorVo.lvl > MeVo.instance.Level)
            {
                // The {1}{0} format puts the colour tag before the level text. For example, a
                // level 50 monster against a level 40 player is shown with that prefix.
                this.lab_lvl.text = string.Format("{1}{0}", Singleton<RoleRebornMode>.Instance.GetShowLv(monstorVo.lvl), @"[ee0001]");
            }
            else {
                this.lab_lvl.text = string.Format("{0}", Singleton<RoleRebornMode>.Instance.GetShowLv(monstorVo.lvl));
            }
            // Assigned rather than added, so each setInfo call replaces the previous click handler
            // for this row.
            NGUITools.FindInChild<Button>(this.gameObject, "btn_renwu").onClick = delegate(GameObject o)
            {
                Singleton<MainWildBoss>.Instance.UpdateSelect();
                NGUITools.FindInChild<UISprite>(this.gameObject, "bg_renwu/select").spriteName = "renwudi2";

                SysMapVo mapvo = BaseDataMgr.instance.GetMapVo((uint)bossVO.map);
                // Compares the map's required level, not the monster's, with the player's level;
                // the message shows the map level.
                if (mapvo.lvl > MeVo.instance.Level)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("MainWildBoss_100"), mapvo.lvl));
                    return;
                }


                if (isGO)//可以杀的副本
                {


                    // Scans the whole state dictionary; every entry whose id equals the boss id
                    // triggers MapMonstWhere with that entry's monId.
                    foreach (KeyValuePair<uint, PCustomDataType.PFieldBossState> kp in Singleton<WildBossMode>.Instance.bossStateDic)
                    {
                        if (kp.Value.id == bossVO.id)
                        {
                            Singleton<MapControl>.Instance.MapMonstWhere(kp.Value.monId, (uint)bossVO.monster);
                        }

                    }
                }
                else
                {
                    foreach (KeyValuePair<uint, PCustomDataType.PFieldBossState> kp in Singleton<WildBossMode>.Instance.bossStateDic)
                    {
                        if (kp.Value.id == bossVO.id)
                        {
                            Singleton<MapControl>.Instance.MapMonstWhere(kp.Value.monId, (uint)bossVO.monster);
                        }

                    }
                }
            };

            // When this boss is the one stored in m_FlyID, the row is highlighted and its click
            // runs at once; the null argument is harmless because the handler never reads it.
            if (vo.id == Singleton<WildBossMode>.Instance.m_FlyID)
            {
                Singleton<MainWildBoss>.Instance.UpdateSelect();
                NGUITools.FindInChild<UISprite>(this.gameObject, "bg_renwu/select").spriteName = "renwudi2";
                NGUITools.FindInChild<Button>(this.gameObject, "btn_renwu").onClick.Invoke(null);
            }

        }

        /// <summary>
        /// Closes ExperienceView and flies to the boss's map at coordinates 0,0.
        /// </summary>
        void FlyToMap()
        {
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<MapControl>.Instance.FlyToMap((uint)bossVO.map,0,0);
        }


        public void SetState(uint state)
        {

            // A state of 0 means ready; any other value is treated as a server timestamp.
            if (state == 0)    //可挑战
            {
                isGO = true;

                lab_type.text = ColorConst.GreenText(LanguageManager.GetWord("MainWildBoss_300"));
            }
            else
            {
                isGO = false;
                // Shows the gap between the state and the server timestamp. For example, a state
                // of 1000 with Timestamp 940 formats a gap of 60.
                lab_type.text = ColorConst.RedText(TimeUtil.GetTimeHhmmOrmmss2((int)(state - ServerTime.Instance.Timestamp)));
            }
        }
    }
}
