/*
 * Shows one trump as a pickable entry in a team line-up screen and handles its click. Init must
 * run before SetInfo: it finds the child widgets and hooks the click handler. SetInfo fills the
 * name, fight point, head icon and tag from a TrumpVo, and records whether the defense or attack
 * line-up is open. On click, the entry checks that line-up's id list in ZiFuMode, then either
 * broadcasts the pick or shows a message.
 */
using System.Collections.Generic;
using com.game.vo;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using System;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;

namespace Assets.Scripts.com.game.module.ZiFu
{
    public class ZiFuSetTrumpItem : MonoBehaviour
    {
        private GameObject Pet;
        private UILabel Name;
        private UILabel FightPoint;
        private UISprite Tag;
        public TrumpVo Trumpvo;
        private Button btn;
        private ZiFuLogType NowType;

        public bool isOut = false;
        
        public void Init()
        {
            // SetInfo writes into Name, FightPoint and Tag, which stay null until they are found
            // here.
            btn = NGUITools.FindInChild<Button>(gameObject);
            Pet = NGUITools.FindChild(gameObject, "pet");
            Name = NGUITools.FindInChild<UILabel>(gameObject, "Name");
            FightPoint = NGUITools.FindInChild<UILabel>(gameObject, "FightPoint");
            Tag = NGUITools.FindInChild<UISprite>(gameObject, "tag");
            btn.onClick = OnBtnClick;
        }

        private void OnBtnClick(GameObject go)
        {

            // A click is ignored until SetInfo has given the entry a trump.
            if (Trumpvo == null)
                return ;

            // Any type other than defense, including the enum's default before SetInfo runs, reads
            // the attack list.
            List<uint> TrumpIDList = (NowType == ZiFuLogType.defense) ? Singleton<ZiFuMode>.Instance.PrefabDefenseList : Singleton<ZiFuMode>.Instance.PrefabAttackList;
            if (!TrumpIDList.Contains(Trumpvo.pTrump.id))
            {
                // When the team is being changed, the previously chosen id is dropped from the
                // line-up's copy being edited and the choice reset to 0 before the new pick is
                // broadcast.
                if (Singleton<ZiFuMode>.Instance.IsTeamSetChange)
                {
                    TrumpIDList.Remove(Singleton<ZiFuMode>.Instance.NowChoiceTrumpID);
                    Singleton<ZiFuMode>.Instance.NowChoiceTrumpID = 0;
                }

                // The clicked object is broadcast first, then the trump's data.
                Singleton<ZiFuMode>.Instance.DataUpdateWithParam(Singleton<ZiFuMode>.Instance.UPDATE_ITEM_ON_SELECT, go);
                Singleton<ZiFuMode>.Instance.DataUpdateWithParam(Singleton<ZiFuMode>.Instance.UPDATE_NEW_TEAM_INFO, Trumpvo);
            }
            else
            {
                // An id already in the line-up is not added twice; a localized message is shown
                // instead.
                MessageManager.Show(LanguageManager.GetWord("ZiFuTeamSetView_300"));
            }
            
        }

        public void SetInfo(TrumpVo trump, ZiFuLogType OpenType, bool Out = false)
        {
            Trumpvo = trump;
            NowType = OpenType;
            SetTrumpHead(Pet,trump);
            isOut = Out;

            Name.text = ColorUtils.GetEquipColor(trump.SysTrump.title, trump.SysTrump.name);
            FightPoint.text = trump.pTrump.fightPoint.ToString() ;

            // The tag is visible only when Out was passed as true, and Out defaults to false.
            NGUITools.SetActive(Tag, isOut);
        }


        private void SetTrumpHead(GameObject go, TrumpVo trump)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
            UISprite quality = NGUITools.FindInChild<UISprite>(go, "pzk");
            UISprite effect_background = NGUITools.FindInChild<UISprite>(go, "effect_background");
            UILabel lv = NGUITools.FindInChild<UILabel>(go, "lv/lv");
            SysTrumpVo vo = trump.SysTrump;

            // The atlas is looked up by icon id, and the sprite name is that id as text, so icon
            // 1001 gives sprite "1001".
            icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)vo.icon);
            effect_background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            effect_background.spriteName = UIUtils.getItemFrameNameByColor(vo.title) + "1";
            icon.spriteName = vo.icon.ToString();
            quality.spriteName = TrumpLogic.GetTrumpColorBorder(vo.title);
            lv.text = "Lv." + trump.Level;
        }
    }
}
