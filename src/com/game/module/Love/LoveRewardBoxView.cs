/*
 * Shows a reward box panel for the player and a partner, nested inside a UIPanel supplied by the
 * caller. OpenView must receive that parent panel before the base open runs, because Init
 * reparents the view under it and sets depths relative to it. After opening, the view hides
 * itself, shows WaitingView and asks LoveRewardBoxController for the box info. When
 * LoveRewardBoxMode reports code 1, the view closes the wait, reappears and fills the reward grid
 * and buttons; code 2 refreshes only the buttons. At the same time, the view either requests the
 * partner's role info, and the resulting RoleMode update triggers loadModel, or builds the
 * player's own model when loveId is 0.
 */
using Assets.Scripts.com.game.module.Love;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace com.game.module.Love
{
    [Hotfix]
    public class LoveRewardBoxView : BaseView<LoveRewardBoxView>
    {
        /// <summary>
        /// Set by OpenView(UIPanel) and used in Init for parenting and depth, so it has to be
        /// assigned before the view initializes.
        /// </summary>
        private UIPanel parentPanel;
        private UIGrid rightObjGrid;
        /// <summary>
        /// Template cell (grid child "1") that is cloned whenever the grid has fewer cells than
        /// there are rewards.
        /// </summary>
        private GameObject rightGridObjGameObject;
        private UIScrollView rightGridObjScrollerView;
        private Button btn_get_right;
        private Button btn_get_left;
        private Button btn_get;
        /// <summary>
        /// Snapshot of LoveRewardBoxMode.BoxInfo, copied again each time UpdateButtonState runs.
        /// </summary>
        private LoveBoxInfoMsg_77_24 BoxInfo;
        private UILabel BottomLabelOne;
        private UILabel BottomLabelTwo;
        private GameObject roleBackground;
        /// <summary>
        /// The role model currently displayed. LoadRoleImage destroys it before attaching a new
        /// one.
        /// </summary>
        private GameObject role;
        private UILabel RoleName;
        private UILabel bindLabel;

        public override string url
        {
            get
            {
                return "UI/Love/LoveRewardBoxView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 0x163;
            }
        }

        protected override void Init()
        {
            this.gameObject.transform.parent = this.parentPanel.transform;
            this.gameObject.transform.localPosition = Vector3.zero;
            this.gameObject.transform.localRotation = Quaternion.identity;
            this.gameObject.transform.localScale = Vector3.one;
            // Depths are offsets from the parent. With a parent depth of 5, this panel gets 6 and
            // the scroll view 15, which keeps the list above both.
            this.gameObject.GetComponent<UIPanel>().depth = this.parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(this.gameObject, "leftInfo/right/RightScrollView").depth = this.parentPanel.depth + 10;
            this.rightObjGrid = base.FindInChild<UIGrid>("leftInfo/right/RightScrollView/Grid");
            this.rightGridObjGameObject = base.FindChild("leftInfo/right/RightScrollView/Grid/1");
            this.rightGridObjScrollerView = base.FindInChild<UIScrollView>("leftInfo/right/RightScrollView");
            this.btn_get_right = base.FindInChild<Button>("leftInfo/right/btn_get_right");
            // The right and left buttons call the same reward request, with 2 and 1 respectively.
            this.btn_get_right.onClick = delegate (GameObject o)
            {
                com.game.module.test.Singleton<LoveRewardBoxController>.Instance.GetLoveBoxReward(2);
            };
            this.btn_get_left = base.FindInChild<Button>("leftInfo/left/btn_get_left");
            this.btn_get_left.onClick = delegate (GameObject o)
            {
                com.game.module.test.Singleton<LoveRewardBoxController>.Instance.GetLoveBoxReward(1);
            };
            this.btn_get = base.FindInChild<Button>("rightInfo/btn_get");
            // The middle button does not buy directly; it goes through a confirmation dialog
            // first.
            this.btn_get.onClick = new UIWidgetContainer.VoidDelegate(this.BtnGetOnClickEvent);
            this.BottomLabelOne = base.FindInChild<UILabel>("leftInfo/bottomLabel/1");
            this.BottomLabelTwo = base.FindInChild<UILabel>("leftInfo/bottomLabel/2");
            this.roleBackground = base.FindChild("rightInfo/model");
            this.RoleName = base.FindInChild<UILabel>("rightInfo/rname");
            this.bindLabel = base.FindInChild<UILabel>("leftInfo/left/Item/Label");
        }

        protected override void HandleAfterOpenView()
        {
            // The view stays hidden until the box info arrives; DataUpdated with code 1 activates
            // it again.
            this.gameObject.SetActive(false);
            com.game.module.test.Singleton<WaitingView>.Instance.OpenView(0f, null);
            com.game.module.test.Singleton<LoveRewardBoxController>.Instance.GetLoveBoxInfo();
            com.game.module.test.Singleton<RoleMode>.Instance.isOpenOtherInfo = false;
            // When loveId is nonzero, the model waits for RoleMode's reply. When it is 0, the name
            // label shows a fixed word and the model is built right away from the player's own
            // job, weapon, fashion and wing.
            if (MeVo.instance.loveId != 0L)
            {
                com.game.module.test.Singleton<RoleMode>.Instance.RequestOtherRoleInfo(MeVo.instance.loveId);
            }
            else
            {
                this.RoleName.text = LanguageManager.GetWord("LoveRewardBoxView_300");
                RoleDisplay RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, 0, MeVo.instance.WingId, 0, new Com.Game.Module.Role.ModelControl(delegate (GameObject obj)
                {
                    this.LoadRoleImage(RoleModel, obj);
                }), 1, false, false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Builds the partner model from the first entry of RoleMode.otherAttrLove. It runs from
        /// DataUpdated when RoleMode reports UPDATE_OTHER_INFO_LOVE.
        /// </summary>
        private void loadModel()
        {
            List<PRoleAttr> otherAttrLove = com.game.module.test.Singleton<RoleMode>.Instance.otherAttrLove;
            this.RoleName.text = otherAttrLove[0].name;
            RoleDisplay RoleModel = new RoleDisplay();
            RoleModel.CreateRole(otherAttrLove[0].job, otherAttrLove[0].weapon, otherAttrLove[0].weaponStar, otherAttrLove[0].fashion, 0, otherAttrLove[0].wing, 0, new Com.Game.Module.Role.ModelControl(delegate (GameObject obj)
            {
                this.LoadRoleImage(RoleModel, obj);
            }), 1, false, false);
        }

        /// <summary>
        /// Callback for a finished model load. Any earlier model is destroyed first, so only one is
        /// shown at a time. If the view has closed while the model was loading, the new model is
        /// disposed instead of being attached.
        /// </summary>
        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            if (this.role != null)
            {
                UnityEngine.Object.Destroy(this.role);
                this.role = null;
            }
            if (this.IsOpened)
            {
                this.role = obj;
                this.role.transform.parent = this.roleBackground.transform;
                // Placed 113 units below the model anchor and rotated 180 degrees around the up
                // axis.
                this.role.transform.localPosition = new Vector3(0f, -113f, 0f);
                this.role.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
            }
            else
            {
                RoleModel.Dispose();
            }
        }

        /// <summary>
        /// The prompt fills in the partner's name and the condition value from box config id 1.
        /// BuyLoveBox is sent only from the confirm callback, so dismissing the dialog sends
        /// nothing.
        /// </summary>
        private void BtnGetOnClickEvent(GameObject go)
        {
            SysLoveBox dataById = BaseDataMgr.instance.GetDataById<SysLoveBox>(1);
            string prompt = string.Empty;
            prompt = string.Format(LanguageManager.GetWord("LoveRewardBoxView_200"), MeVo.instance.loveName, dataById.condition);
            ConfirmMgr.Instance.ShowSelectOneAlert(prompt, "RewardBox", delegate ()
            {
                com.game.module.test.Singleton<LoveRewardBoxController>.Instance.BuyLoveBox();
            }, LanguageManager.GetWord("LoveRewardBoxView_400"), null, LanguageManager.GetWord("LoveRewardBoxView_500"));
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        /// <summary>
        /// Fills the reward grid from box config id 1. The goods row is chosen by job, so job 1
        /// reads row 0 and job 3 reads row 2. Each goods entry holds an item id at index 0 and a
        /// count at index 1.
        /// </summary>
        private void UpdateLeftInfoEveryDay()
        {
            SysLoveBox dataById = BaseDataMgr.instance.GetDataById<SysLoveBox>(1);
            this.bindLabel.text = dataById.diam.ToString();
            uint[][][] goods = dataById.goods;
            int rewardCount = goods[MeVo.instance.job - 1].Length;
            // Runs up to the larger of the existing cell count and the reward count. With 3 cells
            // and 5 rewards, cells 0 to 2 are reused and two clones are added. With 5 cells and 3
            // rewards, cells 3 and 4 are hidden.
            for (int i = 0; i < this.rightObjGrid.transform.childCount || i < rewardCount; i++)
            {
                GameObject gameObject = null;
                if (i < this.rightObjGrid.transform.childCount)
                {
                    gameObject = this.rightObjGrid.transform.GetChild(i).gameObject;
                    // Reused cells may have been hidden by an earlier pass, so they are activated
                    // before their content is decided.
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject = UnityEngine.Object.Instantiate<GameObject>(this.rightGridObjGameObject);
                    gameObject.transform.parent = this.rightObjGrid.transform;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (i < rewardCount)
                {
                    // A cloned cell may lack an ItemContainer, so one is added and initialized
                    // once, before the goods are set.
                    if (gameObject.GetComponent<ItemContainer>() == null)
                    {
                        gameObject.AddComponent<ItemContainer>().initContainer();
                    }
                    gameObject.GetComponent<ItemContainer>().setGoods(goods[MeVo.instance.job - 1][i][0], 0U, true);
                    gameObject.GetComponent<ItemContainer>().updateGoodsSprite(true);
                    gameObject.GetComponent<ItemContainer>().setItemCount(goods[MeVo.instance.job - 1][i][1], true, false, null);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            // Repositioning runs after all cells have been added, shown or hidden, so the layout
            // matches the final set of cells.
            this.rightObjGrid.Reposition();
        }

        private void UpdateButtonState()
        {
            this.BoxInfo = com.game.module.test.Singleton<LoveRewardBoxMode>.Instance.BoxInfo;
            // Each reward button needs selfState 1 and its own state at 0: the right button checks
            // rewardState and the left one checks diamState.
            this.btn_get_right.isEnabled = (this.BoxInfo.rewardState == 0 && this.BoxInfo.selfState == 1);
            this.btn_get_left.isEnabled = (this.BoxInfo.diamState == 0 && this.BoxInfo.selfState == 1);
            // The label words on both buttons switch on selfState alone, whether or not the button
            // is enabled.
            if (this.BoxInfo.selfState == 0)
            {
                this.btn_get_left.label.text = LanguageManager.GetWord("LoveRewardBoxView_600");
            }
            else
            {
                this.btn_get_left.label.text = LanguageManager.GetWord("LoveRewardBoxView_700");
            }
            if (this.BoxInfo.selfState == 0)
            {
                this.btn_get_right.label.text = LanguageManager.GetWord("LoveRewardBoxView_800");
            }
            else
            {
                this.btn_get_right.label.text = LanguageManager.GetWord("LoveRewardBoxView_900");
            }
            // The buy button needs buyState 0 and a nonzero loveId, so it stays disabled when
            // loveId is 0.
            this.btn_get.isEnabled = (this.BoxInfo.buyState == 0 && MeVo.instance.loveId != 0L);
            this.BottomLabelOne.gameObject.SetActive(this.BoxInfo.selfState == 0);
            // The days value from the box info is inserted into a localized format string.
            this.BottomLabelTwo.text = string.Format(LanguageManager.GetWord("LoveRewardBoxView_100"), this.BoxInfo.days);
        }

        public override void RegisterUpdateHandler()
        {
            // Both models feed the same DataUpdated, which tells them apart by sender and code.
            com.game.module.test.Singleton<LoveRewardBoxMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.DataUpdated);
            com.game.module.test.Singleton<RoleMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly constructed delegate works because C# delegate removal matches on
            // target and method.
            com.game.module.test.Singleton<LoveRewardBoxMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.DataUpdated);
            com.game.module.test.Singleton<RoleMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 1 is the full refresh after the box info arrives. It is also the only path that
            // closes the wait overlay and shows the view.
            if (sender == com.game.module.test.Singleton<LoveRewardBoxMode>.Instance && code == 1)
            {
                if (com.game.module.test.Singleton<WaitingView>.Instance.IsOpened)
                {
                    com.game.module.test.Singleton<WaitingView>.Instance.CloseView(0f);
                }
                this.gameObject.SetActive(true);
                this.UpdateLeftInfoEveryDay();
                this.UpdateButtonState();
            }
            if (sender == com.game.module.test.Singleton<LoveRewardBoxMode>.Instance && code == 2)
            {
                this.UpdateButtonState();
            }
            // Only RoleMode's UPDATE_OTHER_INFO_LOVE code loads the partner model; all other
            // RoleMode codes are ignored here.
            if (sender == com.game.module.test.Singleton<RoleMode>.Instance && code == com.game.module.test.Singleton<RoleMode>.Instance.UPDATE_OTHER_INFO_LOVE)
            {
                this.loadModel();
            }
        }
    }
}
