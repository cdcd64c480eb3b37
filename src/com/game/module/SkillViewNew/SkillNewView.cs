/*
 * Hosts a tabbed skill panel with three sub-views (normal, pet and refine), each a SkillBaseView
 * kept in viewDic and built against the same root object during Init. OpenView and OpenRefineView
 * store the requested tab type before the base open, and HandleAfterOpenView then turns on the
 * matching toggle, whose state changes are handled by OnTabBtnChange. UpdateViewByType is the
 * shared refresh path: it switches skillViewType, resets that sub-view and decides which list item
 * gets selected. Skill and role model events come back through the same path to refresh views and
 * tab red points, while the footer buttons forward to whichever sub-view is current.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;

namespace com.game.module.SkillViewNew
{
    public class SkillNewView : BaseView<SkillNewView>
    {
        public override string url { get { return "UI/Role/SkillView.assetbundle"; } }

        /// <summary>
        /// The id depends on skillViewType, so it changes as the user switches tabs; any type not
        /// listed in the switch reports the same id as Normal.
        /// </summary>
        public override int panelID
        {
            get
            {
                switch (skillViewType)
                {
                    case SkillViewType.Normal:
                        return 162;
                    case SkillViewType.Pet:
                        return 164;
                    case SkillViewType.Refine:
                        return 163;
                }
                return 162;
            }
        }

        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }


        #region 技能选项卡
        /// <summary>
        /// 基础技能tab
        /// </summary>
        UIToggle tab_normalSkill;

        /// <summary>
        /// 宠物技能tab
        /// </summary>
        UIToggle tab_petSkill;

        /// <summary>
        /// 修炼技能tab
        /// </summary>
        UIToggle tab_refineSkill;
        #endregion

        #region 技能按钮
        /// <summary>
        /// 学习按钮
        /// </summary>
        public Button btn_upgrade;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button btn_close;
        /// <summary>
        /// 全部升级
        /// </summary>
        public Button btn_allUp;
        /// <summary>
        /// 一键升级按钮
        /// </summary>
        public Button btn_oneKeyUpGrade;
        /// <summary>
        /// 按钮容器
        /// </summary>
        UIGrid grid;
        #endregion

        /// <summary>
        /// Holds one sub-view per SkillViewType and is filled in Init; every handler indexes it by
        /// skillViewType, so a type missing here would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<SkillViewType, SkillBaseView> viewDic = new Dictionary<SkillViewType, SkillBaseView>();



        /// <summary>
        /// 打开时候直接选中的技能ID（用于通过图标直接打开学习技能面板）
        /// </summary>
        uint OpenSkillId = 0;


        /// <summary>
        /// currentTog is the last tab that was accepted, and OnTabBtnChange checks it again when
        /// the refine tab is refused; current is the toggle that raised the latest state change.
        /// </summary>
        UIToggle currentTog;
        UIToggle current;

        /// <summary>
        /// 当前基础技能/宠物/修纬技能
        /// </summary>
        SkillViewType skillViewType = SkillViewType.Normal;

        /// <summary>
        /// Type from before the latest UpdateViewByType call, which lets that method tell a tab
        /// switch apart from a refresh of the same tab.
        /// </summary>
        private SkillViewType lastSkillViewType;

        /// <summary>
        /// The highlighted row, handed to the sub-view through OnSelectSkillHandler and read by
        /// OnBuyRefinePoint to find the refine cost.
        /// </summary>
        public SkillViewListItem selectItemView;


        //显示财富
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }





        /// <summary>
        /// 界面资源加载完成后的初始化
        /// </summary>
        protected override void Init()
        {
            // These child paths must match the node names inside the loaded SkillView asset
            // bundle.
            tab_normalSkill = FindInChild<UIToggle>("function/chb_normalSkill");
            tab_petSkill = FindInChild<UIToggle>("function/chb_petSkill");
            tab_refineSkill = FindInChild<UIToggle>("function/chb_practiceSkill");

            // When GameConfig.IS_BANSHU is set, only the pet tab is hidden; the pet sub-view is
            // still built below.
            if (GameConfig.IS_BANSHU)
            {
                grid = FindInChild<UIGrid>("function");
                tab_petSkill.SetActive(false);
            }

            //基础技能view
            viewDic[SkillViewType.Normal] = new SkillViewNormal();
            // Each sub-view is built against this panel's root object right after it is created,
            // so viewDic is complete before any tab handler can index it.
            viewDic[SkillViewType.Normal].buildView(this.gameObject);

            //宠物技能view
            viewDic[SkillViewType.Pet] = new SkillViewPet();
            viewDic[SkillViewType.Pet].buildView(this.gameObject);

            //修纬技能view
            viewDic[SkillViewType.Refine] = new SkillViewRefine();
            viewDic[SkillViewType.Refine].buildView(this.gameObject);


            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = e =>
            {
                CloseView();
            };

            btn_upgrade = FindInChild<Button>("btnGrid/btn_upgrade");
            btn_oneKeyUpGrade = FindInChild<Button>("btnGrid/btn_oneKeyupgrade");
            btn_allUp = FindInChild<Button>("btnGrid/btn_allUp");

            // One-key upgrade starts hidden and is hidden again on every open; its click handler
            // stays wired for the normal and pet tabs.
            btn_oneKeyUpGrade.SetActive(false);

            btn_oneKeyUpGrade.onClick = OnOneKeyUpGradeClick;


            btn_upgrade.onClick = OnUpgradeClick;
            btn_allUp.onClick = OnAllUpClick;
        }




        /// <summary>
        /// 打开之后处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            btn_oneKeyUpGrade.SetActive(false);
            // Tab handlers are attached before the stored tab's toggle is switched on below.
            tab_normalSkill.onStateChange = OnTabBtnChange;
            tab_petSkill.onStateChange = OnTabBtnChange;
            tab_refineSkill.onStateChange = OnTabBtnChange;
            if (skillViewType == SkillViewType.Normal)
            {
                tab_normalSkill.value = true;
            }
            else if (skillViewType == SkillViewType.Pet)
            {
                tab_petSkill.value = true;
            }
            else if (skillViewType == SkillViewType.Refine)
            {
                tab_refineSkill.value = true;
            }
            UpdateRedPoint();
            // Sets the panel's local y to -10 after every open and leaves x and z unchanged.
            Vector3 pos = gameObject.transform.localPosition;
            pos.y = -10f;
            gameObject.transform.localPosition = pos;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the preselected skill, so a later OpenRefineView, which never sets it, starts
            // with no preselection; it then asks SkillMode to recheck the skill red points.
            OpenSkillId = 0;
            Singleton<SkillMode>.Instance.DataUpdate(SkillMode.CHECK_SKILL_RED_POINT);
            base.HandleBeforeCloseView();
        }




        /// <summary>
        /// Stores the tab and the skill to preselect before base.OpenView, because
        /// HandleAfterOpenView and UpdateViewByType read both. An openSkillId of 0 means no
        /// preselection, since UpdateViewByType only searches for ids above 0.
        /// </summary>
        public void OpenView(SkillViewType skillViewType = SkillViewType.Normal, uint openSkillId = 0)
        {
            this.skillViewType = skillViewType;
            OpenSkillId = openSkillId;
            base.OpenView();
        }

        /// <summary>
        /// 界面打开之后，自动把技能展示页签设为修炼页签
        /// </summary>
        public void OpenRefineView()
        {
            // Only the tab type is set here; OpenSkillId keeps whatever value it has, which is 0
            // after any close.
            skillViewType = SkillViewType.Refine;
            base.OpenView();
        }




        /// <summary>
        /// 注册监听服务端数据更新的通知回调
        /// </summary>
        public override void RegisterUpdateHandler()
        {

            //基础技能更新
            Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedParm;

            Singleton<RoleMode>.Instance.dataUpdated += OnMoneyUpdate;

        }




        /// <summary>
        /// 取消监听服务端数据更新的通知回调
        /// </summary>
        public override void CancelUpdateHandler()
        {
            // Removes exactly the handlers added in RegisterUpdateHandler, so the view stops
            // reacting to model events once it is closed.
            Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedParm;
            Singleton<RoleMode>.Instance.dataUpdated -= OnMoneyUpdate;
        }


        /// <summary>
        /// Only the UPDATE_FORTUNE code is handled: it refreshes whichever tab is showing and
        /// rechecks only the normal tab's red point.
        /// </summary>
        void OnMoneyUpdate(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                UpdateViewByType(skillViewType);

                SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
            }
        }

        /// <summary>
        /// Dispatches on SkillMode's numeric codes and ignores parm. Codes 8 and 6 go through
        /// UpdateViewByType, which also makes the normal or refine tab the current skillViewType.
        /// Code 7 acts on the current sub-view directly, rebuilding its list and refine points
        /// without changing the selection.
        /// </summary>
        public void DataUpdatedParm(object sender, int code, object parm)
        {

            switch (code)
            {
                case 8:
                    UpdateViewByType(SkillViewType.Normal);
                    SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
                    break;
                case 6:
                    UpdateViewByType(SkillViewType.Refine);
                    SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
                case 7:
                    viewDic[skillViewType].ResetSkillList();
                    viewDic[skillViewType].RefinePointUpdate();
                    SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
                default:
                    break;

            }
        }


        /// <summary>
        /// UIToggle.current names the toggle that raised this call; its switch-off event returns
        /// early, so only the newly checked tab does any work.
        /// </summary>
        void OnTabBtnChange(bool state)
        {
            current = UIToggle.current;
            if (!state)
            {
                return;
            }

            if (tab_normalSkill == current)
            {
                btn_allUp.SetActive(true);
                UpdateViewByType(SkillViewType.Normal);
            }
            else if (tab_petSkill == current)
            {
                UpdateViewByType(SkillViewType.Pet);
            }
            else if (tab_refineSkill == current)
            {
                btn_allUp.SetActive(false);
                // If CheckOpenState refuses the refine tab, the previous tab is checked again and
                // currentTog is left as it was, so skillViewType and the shown sub-view do not
                // change.
                if (!OpenLevelLimitManager.CheckOpenState(163, true))
                {
                    if (currentTog != null)
                    {
                        currentTog.value = true;
                    }
                    return;
                }
                UpdateViewByType(SkillViewType.Refine);
            }

            // updateCallback runs once after a successful tab switch and is then cleared; a
            // refused refine tab returns before reaching it.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
            currentTog = current;
        }

        /// <summary>
        /// 按类型刷新技能视图
        /// </summary>
        /// <param name="skillType"></param>
        void UpdateViewByType(SkillViewType skillType)
        {
            // The old type is recorded before it is overwritten so the check below can compare the
            // two.
            lastSkillViewType = skillViewType;
            skillViewType = skillType;
            var skillView = viewDic[skillViewType];
            skillView.ResetView();

            // A new selection is made only when nothing is selected yet or the tab has changed;
            // otherwise UpdateSelect refreshes the existing one. For example, switching from
            // Normal to Pet removes the old highlight, then picks the item matching OpenSkillId or
            // else the first active item.
            if (selectItemView == null || lastSkillViewType != skillViewType)
            {
                if (selectItemView != null)
                {
                    selectItemView.SetHighLightState(false);
                }
                SkillViewListItem item = null;
                //添加了技能图标打开可选中的技能项
                if (OpenSkillId > 0)
                {
                    // OpenSkillId is matched against the id of either a base or a refine skill VO;
                    // rows whose skillVO is neither type, or is null, never match.
                    foreach (var skillItem in skillView.gr_skillList.itemList)
                    {
                        SkillViewListItem tmpItem = skillItem.GetComponent<SkillViewListItem>();
                        if (tmpItem.skillVO is SysSkillBaseVo && ((SysSkillBaseVo)tmpItem.skillVO).id == OpenSkillId)
                        {
                            item = tmpItem;
                            break;
                        }
                        else if (tmpItem.skillVO is SysSkillRefineVo && ((SysSkillRefineVo)tmpItem.skillVO).id == OpenSkillId)
                        {
                            item = tmpItem;
                            break;
                        }
                    }
                }
                if (item == null)
                {

                    // The first entry is used only when it exists and is active; otherwise item
                    // stays null and no new item is selected.
                    if (skillView.gr_skillList.itemList.Count > 0 && skillView.gr_skillList.itemList[0].activeSelf)
                    {
                        item = skillView.gr_skillList.itemList[0].GetComponent<SkillViewListItem>();
                    }
                }
                if (item != null)
                {
                    selectItemView = item;
                    skillView.OnSelectSkillHandler(selectItemView);
                }
                // The scroll position is reset only when a new selection is made, not on plain
                // refreshes.
                skillView.scrollView.ResetPosition();
            }
            else
            {
                skillView.UpdateSelect();
            }
        }

        /// <summary>
        /// 全部技能一键升级
        /// </summary>
        public void OnAllUpClick(GameObject go)
        {
            // Full upgrade does something only on the normal tab; OnTabBtnChange hides this button
            // on the refine tab, and the pet tab ignores it.
            if (skillViewType == SkillViewType.Normal)
            {
                SkillViewNormal skillView = viewDic[SkillViewType.Normal] as SkillViewNormal;
                skillView.OnSkillAllUpClick();
            }

        }

        public void OnUpgradeClick(GameObject go)
        {
            var skillView = viewDic[skillViewType];
            skillView.OnUpgradeClick();
        }

        public void OnOneKeyUpGradeClick(GameObject go)
        {
            // On the pet tab this same button resets pet skill points instead of upgrading; on the
            // refine tab it does nothing.
            if (skillViewType == SkillViewType.Normal)
            {
                SkillViewNormal skillView = viewDic[SkillViewType.Normal] as SkillViewNormal;
                skillView.OnOneKeyUpgradeClick();
            }
            else if (skillViewType == SkillViewType.Pet)
            {
                SkillViewPet skillView = viewDic[SkillViewType.Pet] as SkillViewPet;
                skillView.OnResetSkillPointClick();
            }


        }

        /// <summary>
        /// 购买修炼点
        /// </summary>
        /// <param name="go"></param>
        public void OnBuyRefinePoint(GameObject go = null)
        {
            // When the selected row is a refine skill and the player is short of points, only the
            // shortfall is bought: refine_point 120 with refinePoint 85 buys 35. In every other
            // case, including when the player already has enough, a fixed 40 is bought.
            SysSkillRefineVo skillVO = selectItemView.skillVO as SysSkillRefineVo;

            if (skillVO != null)
            {
                int needCount = (int)(skillVO.refine_point - MeVo.instance.refinePoint);
                if (needCount > 0)
                {
                    Singleton<SkillMode>.Instance.BuyRefinePoint(needCount);
                    return;
                }

            }
            Singleton<SkillMode>.Instance.BuyRefinePoint(40);
        }


        /// <summary>
        /// 更新标签页红点
        /// </summary>
        void UpdateRedPoint()
        {
            SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());

            SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());

        }


        /// <summary>
        /// Looks up the red point child by name under the tab; a tab without that child is skipped
        /// without error.
        /// </summary>
        private void SetRedPointActive(GameObject go, bool val)
        {
            GameObject redPoint = NGUITools.FindChild(go, "hhhd");
            if (redPoint != null)
            {
                redPoint.SetActive(val);
            }
        }


    }
}
