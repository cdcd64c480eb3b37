/*
 * Shows a tips popup for one trump: its name, fight value, normal-skill text, type icon and head
 * icon, and optionally a grid of lineup members whose fight values are added to the shown total.
 * Each open overload sets the popup rule, builds trumpVo (and, for group items, trumpVOList) from
 * an id, a protocol struct or an existing VO, stores the click position and calls OpenView.
 * HandleAfterOpenView then fills every widget from trumpVo and trumpVOList. CloseView empties
 * trumpVOList and destroys the cloned grid items so the next open starts with an empty grid.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using com.game.Public.UICommon;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.elrinia.bases.display;
using com.game.data;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Tips {
    class TrumpTipsView : BaseView<TrumpTipsView> {

        /// <summary>
        /// Set by every open overload before OpenView; HandleAfterOpenView dereferences it without
        /// a null check.
        /// </summary>
        public TrumpVo trumpVo;

        private UILabel txtTitle;
        private UILabel txtName;
        private UILabel txtSkillName;
        private UILabel txtSkillDesc;
        private UILabel txtFightPoint;
        private UISprite spTrumpType;

        //头像容器
        private GameObject headGo;

        private Button btnClose;

        //框背景
        private UISprite tipsbg;

        //摆阵
        public List<TrumpVo> trumpVOList = new List<TrumpVo>();
        //摆阵显示
        private GameObject trumpGO;
        private GameObject trumpItemTemp;
        private UIGrid trumpGrid;
        //摆阵成员的容器
        public List<GameObject> trumpItemList = new List<GameObject>();

        /// <summary>
        /// Asset bundle path that the base view is given for this view's UI.
        /// </summary>
        public override String url
        {
            get
            {
                return "UI/Tips/TrumpTips/TrumpTipsView.assetbundle";
            }
        }

        public override Boolean IsAdaptive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 要在最上层
        /// </summary>
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        /// <summary>
        /// Caches widgets by their child paths under "window". The close button starts hidden, and
        /// a click on the mask closes the view whatever the popup rule.
        /// </summary>
        protected override void Init()
        {
            this.headGo = NGUITools.FindChild(gameObject, "window/top/head");

            this.tipsbg = this.FindInChild<UISprite>("window/bg/diban");

            this.txtTitle = this.FindInChild<UILabel>("window/bg/title");
            this.txtName = this.FindInChild<UILabel>("window/top/name");
            this.txtFightPoint = this.FindInChild<UILabel>("window/top/label_power_value");
            this.txtSkillName = this.FindInChild<UILabel>("window/skill/name");
            this.txtSkillDesc = this.FindInChild<UILabel>("window/skill/desc");
            this.spTrumpType = this.FindInChild<UISprite>("window/top/typeIcon");

            btnClose = this.FindInChild<Button>("window/btn_close");
            btnClose.onClick = CloseView;
            btnClose.SetActive(false);

            FindInChild<UIWidgetContainer>("mask").onClick += CloseView;
        }

        protected override void HandleAfterOpenView()
        {
            // Only manually closed popups get a visible close button; auto popups are closed by
            // the press-release handlers in TipsManager.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);

            txtName.text = TrumpLogic.GetPetName(trumpVo.pTrump.evolution, trumpVo.Name, trumpVo.SysTrump.title);

            txtFightPoint.text = trumpVo.fight.ToString();

            // Each normal skill adds "name：\n" + desc + "\n"; for skills A and B this gives
            // "A：\nda\nB：\ndb\n", and an empty skill list leaves the label empty.
            String desc = string.Empty;
            foreach (TrumpNormalSkillVo nskillvo in this.trumpVo.normalSkillList)
            {
                var skillvo = nskillvo.skillInfo;
                desc = desc + skillvo.name + "：\n" + skillvo.desc + "\n";
            }

            txtSkillName.text = LanguageManager.GetWord("TrumpTipsView_100");
            txtSkillDesc.text = desc;
            txtTitle.text = LanguageManager.GetWord("TrumpTipsView_300");

            spTrumpType.spriteName = UIUtils.GetAttTypeImageName(trumpVo.SysTrump.type);
            // The condition i <= 0 is false for every i from 1 to 7, so all seven star children
            // are deactivated.
            for (int i = 1; i <= 7; ++i)
            {
                FindChild("window/top/stars/" + i.ToString()).SetActive(i <= 0);
            }

            // Trump 头像显示
            Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(headGo, trumpVo.trumpId, ItemType.Trump, null, true);
            // The border sprite on the head and the quality background below are both chosen from
            // SysTrump.title.
            NGUITools.FindInChild<UISprite>(headGo, "pzk").spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.SysTrump.title);
            // 品质背景
            UISprite effectBG = NGUITools.FindInChild<UISprite>(headGo, "effect_background");
            effectBG.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
            // The frame name is the one derived from the title colour with the suffix "1"
            // appended.
            effectBG.spriteName = UIUtils.getItemFrameNameByColor(trumpVo.SysTrump.title) + "1";

            //总战力
            ulong allFight = trumpVo.fight;

            //摆阵显示
            trumpGO = FindChild("window/trump");
            // The lineup section is shown only when trumpVOList has members.
            trumpGO.SetActive(trumpVOList.Count > 0);
            if(trumpVOList != null && trumpVOList.Count > 0)
            {
                // The background is 435 high with a lineup and 384 without; GetPanelHeight is
                // derived from it, so these values decide the popup size.
                tipsbg.height = 435;//这里先写死tips的高度，背景默认的tips和有阵容的tips高度不一样

                trumpGrid = FindInChild<UIGrid>("window/trump/grid");
                trumpItemTemp = FindChild("window/trump/grid/item");
                // The template stays hidden under the grid; only its clones are activated.
                trumpItemTemp.SetActive(false);
                foreach (TrumpVo tvo in trumpVOList)
                {
                    GameObject item = NGUITools.AddChild(trumpGrid.gameObject, trumpItemTemp);
                    item.SetActive(true);
                    TrumpContainer container = NGUITools.AddMissingComponent<TrumpContainer>(item).initContainer(0.5f);
                    container.setTrumpVO(tvo, true);
                    trumpItemList.Add(item);

                    // The shown total is the trump's own fight plus every member's fight, e.g.
                    // 1000 + 500 + 300 = 1800.
                    allFight += tvo.fight;
                }

                txtFightPoint.text = allFight.ToString();

                // Lays out the clones just added to the grid.
                trumpGrid.Reposition();
            }
            else
            {
                tipsbg.height = 384;
            }
        }

        //根据trumpid显示对应宠物的TIPS
        public void openViewByTrumpId(UInt32 trumpId, PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            // Unlike the group and snapshot overloads, this one leaves trumpVOList untouched, so
            // it is empty only if CloseView ran after the last group open.
            popupRule = rule;
            this.trumpVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        //根据TRUMP VO
        public void openViewByTrumpVo(TrumpVo trumpVo, PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            popupRule = rule;
            this.trumpVo = trumpVo;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        //根据TRUMP VO
        public void openViewByTrumpVo(PCustomDataType.PTrump ptrump, PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            popupRule = rule;
            trumpVo = TrumpLogic.CreateTrumpVo(ptrump);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public void openViewByTrumpVo(LingBaoGroupItemVO groupItem, PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            popupRule = rule;
            // The lead trump and each member are looked up by id together with the group's
            // groupType.
            this.trumpVo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(groupItem.lingbaoID, groupItem.groupType);
            // Cleared first so members from an earlier open are not shown again.
            trumpVOList.Clear();
            if(groupItem.trumpIDList.Count > 0)
            {
                foreach(UInt32 id in groupItem.trumpIDList)
                {
                    TrumpVo tvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(id, groupItem.groupType);
                    trumpVOList.Add(tvo);
                }
            }
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        //起阵tips
        public void openViewByTrumpVo(PCustomDataType.PTrumpSetSnapshot pTrumpSetSnapshot, PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            popupRule = rule;
            trumpVo = TrumpLogic.CreateTrumpVo(pTrumpSetSnapshot.petSnapshot);
            // A snapshot shows only its pet, with no lineup grid.
            trumpVOList.Clear();
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Adapts the click delegate signature to the parameterless CloseView.
        /// </summary>
        private void CloseView(GameObject go)
        {
            CloseView();
        }

        public override void CloseView()
        {
            // Unparenting before Destroy takes each clone out of the grid at once, because Unity
            // destroys objects only at the end of the frame and a later Reposition would otherwise
            // still count them.
            trumpVOList.Clear();
            foreach(GameObject go in trumpItemList)
            {
                go.transform.parent = null;
                GameObject.Destroy(go);
            }
            trumpItemList.Clear();
            base.CloseView();
        }

        /// <summary>
        /// Width reported to the base view is the background sprite's width.
        /// </summary>
        public override float GetPanelWidth()
        {
            return this.tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            // Adds a 20 unit margin to the background, e.g. 435 gives 455.
            return this.tipsbg.height+20;
        }
    }
}
