/*
 * Shows one sprite in a window with three tabs (info, mark, equip) and can show either the
 * player's own sprite or another player's. OpenView or ShowOtherPet set trumpId, IsOtherPet and
 * isShowSwitchButtons before calling base.OpenView, and HandleAfterOpenView then calls OpenChild.
 * OpenChild reloads currentTrumpVo, sets the title and opens or closes the mark and equip subviews
 * for the selected tab. The subviews and skill tips are shared singletons that Init attaches to
 * child objects here. Events from four mode singletons reach DataUpdated, which refreshes the red
 * dots and switch buttons. The prev and next buttons move through TrumpListView's id list and wrap
 * at both ends.
 */
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.consts;
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpOperationView : BaseView<TrumpOperationView>
    {
        // 默认显示的精灵Id
        private uint trumpId;

        /// <summary>
        /// Reloaded from getTrumpVo on every OpenChild, so it is ShowPetVo while another player's
        /// sprite is shown.
        /// </summary>
        public TrumpVo currentTrumpVo;

        #region 界面控件

        // 标题
        private UILabel lab_title;

        // 按钮切换
        private Button btn_prev;
        private Button btn_next;

        // 关闭按钮
        public Button CloseButton;

        // 功能切换 属性按钮
        public UIToggle tog_info;

        // 功能切换 元力按钮
        public UIToggle tog_mark;

        // 功能切换 装备按钮
        public UIToggle tog_equip;

        // 当前功能
        private UIToggle curTog;

        // 功能按钮的红点
        private GameObject hhhd_Mark;
        /// <summary>
        /// Shown only for the player's own sprite when TrumpEquipMode.CheckEquipTips passes;
        /// HandleAfterOpenView and DataUpdated keep it current.
        /// </summary>
        private GameObject hhhd_Equip;

        #endregion

        //是否是展示按钮
        private bool isShowSwitchButtons = true;

        //是都是查看其他人的精灵
        public bool IsOtherPet;
        //其他人的精灵信息
        public TrumpVo ShowPetVo;

        #region 左侧精灵详情控件

        // 精灵头像父节点
        private GameObject head;
        // 精灵头像
        private UISprite icon;

        // 精灵技能列表
        private GameObject SkillList;
        /// <summary>
        /// Skill1 to Skill3 are filled and given click handlers only by ShowOtherPetInfo.
        /// </summary>
        private GameObject Skill1;
        private GameObject Skill2;
        private GameObject Skill3;

        #endregion

        #region 右侧精灵详情控件

        /// <summary>
        /// Root that SetProperty and setEvloveDesc search for their labels.
        /// </summary>
        private GameObject right;

        // 名称
        private UILabel TrumpName;
        // 战斗力
        private UILabel FightPoint;
        // 等级
        private UILabel TrumpLevel;
        // 进化阶段
        private UILabel TrumpState;
        // 攻击类型
        private UISprite AttackIcon;

        #endregion

        public GameObject propertyTipsGo;

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpOperationView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("trumpOperation/title/txt");

            //关闭
            CloseButton = FindInChild<Button>("trumpOperation/btn_close");
            CloseButton.onClick = OnCloseClick;

            //精灵信息
            head = FindChild("trumpOperation/trumpinfo/left/topleft/head");
            icon = NGUITools.FindInChild<UISprite>(head, "icon");

            SkillList = FindChild("trumpOperation/trumpinfo/left/topleft/skills");
            Skill1 = FindChild("trumpOperation/trumpinfo/left/topleft/skills/skill1");
            Skill2 = FindChild("trumpOperation/trumpinfo/left/topleft/skills/skill2");
            Skill3 = FindChild("trumpOperation/trumpinfo/left/topleft/skills/skill3");

            right = FindChild("trumpOperation/trumpinfo/right");

            TrumpName = FindInChild<UILabel>("trumpOperation/trumpinfo/left/topleft/name");
            FightPoint = FindInChild<UILabel>("trumpOperation/trumpinfo/left/topleft/fightvalue");
            TrumpLevel = FindInChild<UILabel>("trumpOperation/trumpinfo/left/topleft/dengji");
            TrumpState = FindInChild<UILabel>("trumpOperation/trumpinfo/left/topleft/jinhua");

            AttackIcon = FindInChild<UISprite>("trumpOperation/trumpinfo/left/topleft/icon");

            //按钮切换
            btn_prev = FindInChild<Button>("trumpOperation/switchButtons/btn_prev");
            btn_prev.onClick = onBtnPrevClick;
            btn_next = FindInChild<Button>("trumpOperation/switchButtons/btn_next");
            btn_next.onClick = onBtnNextClick;

            // 功能切换

            // 功能切换 精灵信息
            tog_info = FindInChild<UIToggle>("trumpOperation/function/info");
            tog_info.onStateChange = OnStateChange;

            // 功能切换 元力
            tog_mark = FindInChild<UIToggle>("trumpOperation/function/mark");
            tog_mark.onStateChange = OnStateChange;

            // 功能切换 装备
            tog_equip = FindInChild<UIToggle>("trumpOperation/function/equip");
            tog_equip.onStateChange = OnStateChange;

            hhhd_Mark = FindChild("trumpOperation/function/mark/hhhd");
            // Reads IsOtherPet as it stood when Init ran; DataUpdated re-evaluates the same test
            // on TrumpMarkMode's UPDATE_RED.
            hhhd_Mark.SetActive(Singleton<TrumpMarkMode>.Instance.isMarkFree && !IsOtherPet);

            hhhd_Equip = FindChild("trumpOperation/function/equip/hhhd");

            // 打开子界面UI
            TrumpSkillView.Instance.gameObject = NGUITools.FindChild(gameObject, "skill");
            TrumpSkillView.Instance.gameObject.SetActive(false);

            TrumpRebirthView.Instance.gameObject = NGUITools.FindChild(gameObject, "trans");
            TrumpRebirthView.Instance.gameObject.SetActive(false);

            TrumpEvloveUpView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpEvloveUp");
            // NGUITools.SetLayer also moves the children, so the whole evolve-up panel draws on
            // the TopUI layer.
            NGUITools.SetLayer(TrumpEvloveUpView.Instance.gameObject, UnityEngine.LayerMask.NameToLayer("TopUI"));
            TrumpEvloveUpView.Instance.gameObject.SetActive(false);

            // 技能tips
            TrumpSkillTips.Instance.init(NGUITools.FindChild(gameObject, "tips/skillTips"));
            NGUITools.FindChild(gameObject, "tips").SetActive(true);
            // The tips root stays active on TopUI; each tip under it is hidden or shown on its
            // own, such as the property tip below.
            NGUITools.SetLayer(FindChild("tips"), LayerMask.NameToLayer("TopUI"));

            propertyTipsGo = FindChild("tips/property");
            propertyTipsGo.SetActive(false);

            TrumpMarkView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/Mark");
            TrumpMarkView.Instance.gameObject.SetActive(false);

            TrumpEquipView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/equip");
            TrumpEquipView.Instance.gameObject.SetActive(false);
            // Makes the info tab the selected one when the toggle group starts.
            tog_info.startsActive = true;
        }

        /// <summary>
        /// Shared by all three tabs; UIToggle.current names the toggle that fired. Off events and a
        /// repeat of the current tab are ignored, so OpenChild runs once per real tab switch.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state && UIToggle.current != curTog)
            {
                curTog = UIToggle.current;

                OpenChild();
            }
        }

        private void OpenChild()
        {
            // Toggle events that fire before the view is open are dropped; HandleAfterOpenView
            // calls OpenChild again once it is open, using whatever curTog holds then.
            if (!IsOpened) return;

            currentTrumpVo = getTrumpVo(trumpId);

            // When the equip tab is hidden and the mark tab is shown, the mark tab takes the equip
            // tab's position.
            if(!tog_equip.gameObject.activeSelf && tog_mark.gameObject.activeSelf)
            {
                tog_mark.transform.localPosition = tog_equip.transform.localPosition;
            }

            updateSwitchButtons();

            if (curTog == tog_mark)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_300");
                // The subview may refuse to open. It stays closed then, and the else branch
                // switches back to info.
                TrumpMarkView.Instance.OpenView(currentTrumpVo);

                if (TrumpMarkView.Instance.IsOpened)
                {
                    TrumpEquipView.Instance.CloseView();
                }
                else
                {
                    // Setting the value fires OnStateChange for tog_info, which runs OpenChild
                    // again on the info branch and closes both subviews.
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_info)
            {

                lab_title.text = LanguageManager.GetWord("TrumpOperationView_400");

                TrumpMarkView.Instance.CloseView();
                TrumpEquipView.Instance.CloseView();

                // Only another player's sprite is drawn by this class; for the player's own sprite
                // this branch only closes the mark and equip subviews.
                if(IsOtherPet)
                {
                    ShowOtherPetInfo();
                }
            }
            else if (curTog == tog_equip)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_500");
                TrumpEquipView.Instance.OpenView(currentTrumpVo);
                if (TrumpEquipView.Instance.IsOpened)
                {
                    TrumpMarkView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
        }

        /// <summary>
        /// 显示其他人的精灵信息
        /// </summary>
        public void ShowOtherPetInfo()
        {
            // Needs ShowPetVo set and normalSkillList holding at least three entries, because
            // indexes 0 to 2 are read directly.
            Singleton<ItemManager>.Instance.InitItem(head, ShowPetVo.SysTrump.id, ItemType.Trump, null, true);
            SetProperty(ShowPetVo);
            setEvloveDesc(ShowPetVo);

            //技能

            //第一个开启的技能
            TrumpNormalSkillVo skillVo1 = ShowPetVo.normalSkillList[0];

            //技能item
            if (skillVo1.skillInfo != null)
            {
                // When skillInfo is null the slot is not redrawn and keeps what an earlier call
                // put in it.
                TrumpLogic.setSkillItem(skillVo1.skillInfo, Skill1);
            }

            //技能tips
            Skill1.GetComponent<UIWidgetContainer>().onClick = obj =>
            {
                if (skillVo1.skillInfo != null)
                {
                    TrumpSkillTips.Instance.ShowNormalSkill3Tips((uint)skillVo1.skillInfo.id, 0);
                }
            };


            //第二个开启的技能
            TrumpNormalSkillVo skillVo2 = ShowPetVo.normalSkillList[1];

            //技能item
            if (skillVo2.skillInfo != null)
            {
                TrumpLogic.setSkillItem(skillVo2.skillInfo, Skill2);
            }

            //技能tips
            Skill2.GetComponent<UIWidgetContainer>().onClick = obj =>
            {
                if (skillVo2.skillInfo != null)
                {
                    TrumpSkillTips.Instance.ShowNormalSkill3Tips((uint)skillVo2.skillInfo.id, 0);
                }
            };


            //第三个开启的技能
            TrumpNormalSkillVo skillVo3 = ShowPetVo.normalSkillList[2];

            //技能item
            if (skillVo3.skillInfo != null)
            {
                TrumpLogic.setSkillItem(skillVo3.skillInfo, Skill3);
            }

            //技能tips
            Skill3.GetComponent<UIWidgetContainer>().onClick = obj =>
            {
                if (skillVo3.skillInfo != null)
                {
                    TrumpSkillTips.Instance.ShowNormalSkill3Tips((uint)skillVo3.skillInfo.id, 0);
                }
            };

            TrumpName.text = ShowPetVo.Name;
            // Each of these three labels is a language-table prefix followed by the raw value.
            FightPoint.text = LanguageManager.GetWord("TrumpOperationView_600")+ShowPetVo.pTrump.fightPoint;
            TrumpLevel.text = LanguageManager.GetWord("TrumpOperationView_700")+Singleton<TrumpMode>.Instance.GetTrumplevel(ShowPetVo.pTrump);
            TrumpState.text = LanguageManager.GetWord("TrumpOperationView_800")+ShowPetVo.pTrump.evolution;

            // Type 1 picks "chongwu_wg" and any other type picks "chongwu_fg". SetProperty uses
            // the same type == 1 test to choose between the _p and _m attack lines.
            AttackIcon.spriteName = (ShowPetVo.SysTrump.type == 1 ? "chongwu_wg" : "chongwu_fg");
        }

        /// <summary>
        /// evolve_desc is split on '|' and entry evolution - 1 is shown. For example, "a|b|c" with
        /// evolution 2 shows "b" in the color tag. Each pass of the loop writes the same text, so
        /// the label ends with a single entry. Evolution 0 shows TrumpOperationView_900. Evolution
        /// must not exceed the number of entries.
        /// </summary>
        private void setEvloveDesc(TrumpVo vo)
        {
            PCustomDataType.PTrump currentPTrump = vo.pTrump;
            SysTrumpVo currentSysTrump = vo.SysTrump;

            UILabel label = NGUITools.FindInChild<UILabel>(right, "evlove/scrollView/txt");
            label.text = string.Empty;

            string[] evolveDescArr = currentSysTrump.evolve_desc.Split('|');
            for (int i = 0; i < evolveDescArr.Length; i++)
            {
                if (currentPTrump.evolution > 0)
                {
                    label.text = String.Format("[5e4641]{0}[-]", evolveDescArr[currentPTrump.evolution - 1]) + "\n";
                }
                else
                {
                    label.text = LanguageManager.GetWord("TrumpOperationView_900");
                }
            }
        }

        /// <summary>
        /// Builds five column strings from one calcTrumpAllProperty result and writes each into its
        /// label under right/property.
        /// </summary>
        private void SetProperty(TrumpVo vo)
        {
            var dic = TrumpLogic.calcTrumpAllProperty(vo);

            UILabel labelLeftTop = NGUITools.FindInChild<UILabel>(right, "property/txt1");
            UILabel labelMidTop = NGUITools.FindInChild<UILabel>(right, "property/txt2");
            UILabel LabelMidBot = NGUITools.FindInChild<UILabel>(right, "property/txt3");
            UILabel labelRightBot = NGUITools.FindInChild<UILabel>(right, "property/txt4");
            UILabel labelRightBot2 = NGUITools.FindInChild<UILabel>(right, "property/txt5");

            string leftTop = string.Empty;
            string middleTop = string.Empty;
            string middleBot = string.Empty;
            string rightBot = string.Empty;
            string rightBot2 = string.Empty;

            leftTop += GetAttStr(dic, PropertyConst.hp) + "\n";
            // Type 1 uses the att_p range and hurt_p, and any other type uses att_m and hurt_m.
            bool isWu = vo.SysTrump.type == 1;
            if (isWu)
            {
                // Reads dic directly, so the min and max attack keys must be present; GetAttStr
                // would instead fall back to 0.
                middleTop += "[9c8775]" + LanguageManager.GetWord("RolePropView.wugongji") + "：[-]" + "[5e4638]" + dic[PropertyConst.att_p_min] + "-" +
                                  dic[PropertyConst.att_p_max] + "[-]" + "\n";
            }
            else
            {
                middleTop += "[9c8775]" + LanguageManager.GetWord("RolePropView.mogongji") + "：[-]" + "[5e4638]" + dic[PropertyConst.att_m_min] + "-" +
                                  dic[PropertyConst.att_m_max] + "[-]" + "\n";
            }

            leftTop += GetAttStr(dic, PropertyConst.def_p) + "\n"
                     + GetAttStr(dic, PropertyConst.hit) + "\n"
                     + GetAttStr(dic, PropertyConst.crit) + "\n"
                     + GetAttStr(dic, PropertyConst.hurt_re_p) + "\n"
                     + (isWu ? GetAttStr(dic, PropertyConst.hurt_p) : GetAttStr(dic, PropertyConst.hurt_m));

            middleTop += GetAttStr(dic, PropertyConst.def_m) + "\n"
                        + GetAttStr(dic, PropertyConst.dodge) + "\n"
                        + GetAttStr(dic, PropertyConst.flex) + "\n"
                        + GetAttStr(dic, PropertyConst.hurt_re_m) + "\n"
                        + GetAttStr(dic, PropertyConst.hurt_final);

            middleBot += GetAttStr(dic, PropertyConst.ratio_fire_wall) + "\n"
                      + GetAttStr(dic, PropertyConst.ratio_thunder) + "\n"
                      + GetAttStr(dic, PropertyConst.ratio_ice_frost);

            rightBot += GetAttStr(dic, PropertyConst.hurt_fire_wall) + "\n"
                      + GetAttStr(dic, PropertyConst.hurt_thunder) + "\n"
                      + GetAttStr(dic, PropertyConst.hurt_ice_frost);

            rightBot2 += GetAttStr(dic, PropertyConst.def_fire_wall) + "\n"
                      + GetAttStr(dic, PropertyConst.def_thunder) + "\n"
                      + GetAttStr(dic, PropertyConst.def_ice_frost);
            labelLeftTop.text = leftTop;
            labelMidTop.text = middleTop;
            LabelMidBot.text = middleBot;
            labelRightBot.text = rightBot;
            labelRightBot2.text = rightBot2;

        }

        /// <summary>
        /// A key missing from dic is shown as 0. The value is formatted with " : " between name and
        /// value, using the two NGUI color wrappers given.
        /// </summary>
        private string GetAttStr(Dictionary<PropertyConst, int> dic, PropertyConst key)
        {
            int val = 0;
            if (dic.ContainsKey(key))
            {
                val = dic[key];
            }
            return VoUtils.RoleAttrFormat(key, (uint)val, true, true, true, " : ", "[8b7560]{0}[-]", "[5e4641]{0}[-]");
        }

        protected override void HandleAfterOpenView()
        {
            // The && short-circuits, so when IsOtherPet is true no lookup by trumpId is made.
            hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));

            OpenChild();
        }

        /// <summary>
        /// 打开视图显示精灵
        /// </summary>
        /// <param name="_trumpId"></param>
        /// <param name="isShowSwitchButtons"></param>
        public void OpenView(uint _trumpId, bool isShowSwitchButtons = true)
        {
            // These fields must be set before base.OpenView, because HandleAfterOpenView and
            // OpenChild read them. Prev and next also come through here.
            trumpId = _trumpId;
            this.isShowSwitchButtons = isShowSwitchButtons;
            IsOtherPet = false;
            base.OpenView();
        }

        /// <summary>
        /// 显示其他人的信息
        /// </summary>
        /// <param name="trumpVo"></param>
        public void ShowOtherPet(TrumpVo trumpVo)
        {
            // After this, getTrumpVo returns ShowPetVo, and the switch buttons are hidden because
            // the list they walk holds the player's own sprites.
            ShowPetVo = trumpVo;

            trumpId = trumpVo.trumpId;
            isShowSwitchButtons = false;
            IsOtherPet = true;
           
            base.OpenView();
        }

        /// <summary>
        /// Must name the same four sources as CancelUpdateHandler. A source added here but not
        /// removed there would keep calling DataUpdated after the view closes.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpMarkMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpMarkMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void Destroy()
        {
            // After base teardown, clears the shared skill tips and the four subview singletons
            // that Init attached to this view's children.
            base.Destroy();
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpSkillView>.Instance.Clear();
            Singleton<TrumpEvloveUpView>.Instance.Clear();
            Singleton<TrumpMarkView>.Instance.Clear();
            Singleton<TrumpEquipView>.Instance.Clear();
        }

        protected override void HandleBeforeCloseView()
        {
            TrumpSkillTips.Instance.clear();
            Singleton<TrumpSkillView>.Instance.CloseView();
            Singleton<TrumpEvloveUpView>.Instance.CloseView();
            // Puts back the default that OpenView also uses, undoing the false set by
            // ShowOtherPet.
            isShowSwitchButtons = true;
            Singleton<TrumpMarkView>.Instance.CloseView();
            Singleton<TrumpEquipView>.Instance.CloseView();
        }

        private void updateSwitchButtons()
        {
            btn_prev.SetActive(isShowSwitchButtons);
            btn_next.SetActive(isShowSwitchButtons);
        }

        public override void DataUpdated(object sender, int code)
        {
            // 精灵数据
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // Code 3 from TrumpMode re-evaluates the equip red dot and the switch buttons.
                if (code == 3)
                {
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
                    updateSwitchButtons();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance) // 道具数据
            {
                if(code == GoodsMode.Instance.UPDATE_PET_GOODS)
                {
                    updateSwitchButtons();
                }
            }
            else if (sender == Singleton<TrumpMarkMode>.Instance) // 职业元力
            {
                if (code == TrumpMarkMode.Instance.UPDATE_RED)
                {
                    hhhd_Mark.SetActive(Singleton<TrumpMarkMode>.Instance.isMarkFree && !IsOtherPet);
                }
            }
            else if (sender == Singleton<TrumpEquipMode>.Instance) // 精灵护腕
            {
                // Only code 11 from TrumpEquipMode changes the equip red dot.
                if (code == 11)
                {
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
                }
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            // Resetting the tab first runs OpenChild on the info branch while the view is still
            // open. That closes the mark and equip subviews, and the next open starts on info.
            tog_info.value = true;
            CloseView();
        }

        /// <summary>
        /// IndexOf gives -1 for an id not in the list, and -2 then wraps to the last entry.
        /// Example: list [5, 8, 9] with current 5 gives index 0, then -1, which wraps to 2 and
        /// opens 9. The list must not be empty.
        /// </summary>
        private void onBtnPrevClick(GameObject go)
        {
            int index = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            // 往左移一格
            index--;
            if (index < 0)
            {
                index = TrumpListView.Instance.ShowTrumpIdList.Count - 1;
            }
            OpenView(TrumpListView.Instance.ShowTrumpIdList[index], true);
        }

        /// <summary>
        /// Example: list [5, 8, 9] with current 9 gives index 2, then 3, which wraps to 0 and opens
        /// 5. An id not in the list goes from -1 to 0, the first entry.
        /// </summary>
        private void onBtnNextClick(GameObject go)
        {
            int index = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            // 往右移一格
            index++;
            if (index >= TrumpListView.Instance.ShowTrumpIdList.Count)
            {
                index = 0;
            }
            OpenView(TrumpListView.Instance.ShowTrumpIdList[index], true);
        }

        /// <summary>
        /// Moves curIndex by value over AllTrumps and wraps once at each end. Example: Count 4,
        /// curIndex 3, value 1 gives 4, which wraps to 0. A step larger than Count is not brought
        /// into range.
        /// </summary>
        private TrumpVo getNearTrumpOrPet(int curIndex, int value, bool isPet)
        {
            curIndex += value;
            if (curIndex >= TrumpMode.Instance.AllTrumps.Count)
            {
                curIndex = 0;
            }
            if (curIndex < 0)
            {
                curIndex = TrumpMode.Instance.AllTrumps.Count - 1;
            }
            var result = TrumpMode.Instance.AllTrumps[curIndex];
            if (isPet)
            {
                return result;
            }
            else
            {
                return getNearTrumpOrPet(curIndex, value, isPet);
            }
        }

        

        /// <summary>
        /// 取得精灵对象
        /// </summary>
        /// <param name="trumpId"></param>
        /// <returns></returns>
        public TrumpVo getTrumpVo(uint trumpId)
        {
            // For another player's sprite the argument is ignored and the stored ShowPetVo is
            // returned.
            if (IsOtherPet)
            {
                return ShowPetVo;
            }

            return TrumpMode.Instance.GetTrumpByTrumpId(trumpId);
        }
    }
}
