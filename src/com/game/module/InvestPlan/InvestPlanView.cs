/*
 * Shows one investment plan group and lets the player buy it. On open it reads the config row for
 * defaultPlanId and shows its price, either as a real-money amount or as an in-game currency
 * amount with an icon. It then builds one PlanVo for every config row in the same group.
 * UpdateGridItems copies the server state from InvestPlanMode onto those PlanVos, sorts them and
 * binds them to a pool of grid items cloned from a template. The buy button goes either to PayView
 * or to InvestPlanControl, and DataUpdated redraws the list when the server data changes. Init
 * must run before HandleAfterOpenView, and _planVos must be built before UpdateGridItems can run.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using com.game.module.effect;
using com.game.vo;
using com.game.module.Mall;
using com.game.utils;
using com.game.consts;
using com.game.module.DailyGoal;
using com.game.Public.Message;
using com.game.Public.Confirm;

namespace com.game.module.InvestPlan
{
    class InvestPlanView : BaseView<InvestPlanView>
    {
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Pool of row widgets; index 0 wraps the scene's own template item. The pool only grows,
        /// and rows beyond the current plan count are hidden rather than removed.
        /// </summary>
        List<InvestPlanItem> investItemList;

        uint defaultGroupId = 1;
        /// <summary>
        /// Config id looked up on every open; OpenView(ushort) replaces it, and it is also the id
        /// used for the server plan list and for the purchase request.
        /// </summary>
        ushort defaultPlanId = 1001;
        private Button btnBuy;
        UILabel buyCost;
        UISprite icon_lingshi;
        private UILabel lblDes;

        private SysInvestmentVo investVo;
        private List<PlanVo> _planVos;
        /// <summary>
        /// When true, the next UpdateGridItems skips grid.Reposition so the list keeps its scroll
        /// position; the flag is cleared after that pass and on every open.
        /// </summary>
        public bool getingReward = false;
        /// <summary>
        /// True when the first price row's first value is 1, which selects the real-money display
        /// and the PayView purchase path.
        /// </summary>
        private bool isPayOrBuy=false;
        /// <summary>
        /// Set by UpdateGridItems whenever the server returns a non-empty plan list for
        /// defaultPlanId.
        /// </summary>
        public bool hasBuy = false;
        #region 父类方法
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
        /// <summary>
        /// 初始化引用数据
        /// </summary>
        protected override void Init()
        {
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
            // The existing child "item" is both the first displayed row and the template that
            // later rows are cloned from.
            baseGridItem = NGUITools.FindChild(gameObject, "scrollView/grid/item");
            investItemList = new List<InvestPlanItem>();
            InvestPlanItem item = new InvestPlanItem();
            item.Init(baseGridItem);
            investItemList.Add(item);
            btnBuy = FindInChild<Button>("head/btn_queding");
            btnBuy.onClick += onBuyClicked;
            buyCost = FindInChild<UILabel>("head/lingshi");
            icon_lingshi = FindInChild<UISprite>("head/icon_lingshi");
            lblDes = FindInChild<UILabel>("head/info");
            // Each time the grid lays out its children, the scroll view's position is reset to
            // match the new content.
            grid.onReposition= scrollView.ResetPosition;
        }
        /// <summary>
        /// Each price row is read as [type, pay mode, price]. A single row is returned whatever its
        /// mode; otherwise the first row whose index 1 equals GameConfig.Money_Pay_MODE wins, and 0
        /// is returned if none match. Example: {{1,2,30},{1,3,60}} with mode 3 gives 60.
        /// </summary>
        private int GetPriceByPayMode(int[][]src)
        {
            if (src.Length == 1)
            {
                return src[0][2];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                {
                   if(src[i][1]== GameConfig.Money_Pay_MODE)
                   {
                        return src[i][2];

                   }
                }
                return 0;
            }
        }
        /// <summary>
        /// 打开界面
        /// </summary>
        protected override void HandleAfterOpenView()
        {

            investVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(defaultPlanId);

            // Without a config row the view keeps whatever it showed before.
            if (investVo == null)
            {
                return;
            }
            isPayOrBuy = investVo.price[0][0] == 1 ? true : false;

            if (isPayOrBuy)
            {
                NGUITools.SetActive(icon_lingshi, false);
                // When GameConst.IsFantiVer() holds, the amount gets an "NT " prefix; otherwise
                // StringUtils.showRMB formats it.
                if (GameConst.IsFantiVer())
                {
                    buyCost.text = "NT " + GetPriceByPayMode(investVo.price);
                }
                else
                {
                    buyCost.text = StringUtils.showRMB(GetPriceByPayMode(investVo.price));
                }
            }
            else
            {
                // In-game currency price: the currency icon is shown next to the plain number.
                NGUITools.SetActive(icon_lingshi, true);
                buyCost.text = GetPriceByPayMode(investVo.price) + "";
            }
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                // In TW_CHECK mode the description is limited to one line; otherwise the label is
                // explicitly activated.
                lblDes.maxLineCount = 1;
                lblDes.text = investVo.remark;
            }
            else
            {
                NGUITools.SetActive(lblDes, true);
                lblDes.text = investVo.remark;
            }
            // Rebuilt on every open, so each PlanVo starts with default state until
            // UpdateGridItems merges the server data.
            _planVos = new List<PlanVo>();
            var list = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values;
            foreach (SysInvestmentVo vo in list)
            {
                if (investVo.group == vo.group)
                {
                    PlanVo vo1 = new PlanVo();
                    vo1.planId = (ushort)vo.id;
                    vo1.des_a = vo.desc_a;
                    vo1.des_b = vo.desc_b;
                    // need is stored only when it parses to at least two values; SortList compares
                    // need[1] for rows in the same state.
                    int[] values = StringUtils.GetArrayStringToInt(vo.need);
                    if (values.Length >= 2)
                    {
                        vo1.need = values;
                    }
                    // goods gives the reward id first and the count second; any further values are
                    // ignored.
                    values = StringUtils.GetArrayStringToInt(vo.goods);
                    if (values.Length >= 2)
                    {
                        vo1.rewardId = (uint)values[0];
                        vo1.num = (uint)values[1];
                    }
                    _planVos.Add(vo1);

                }

            }
            UpdateGridItems();
            getingReward = false;

        }
        public void OpenView(ushort  id)
        {
            // The id must be set before the base OpenView so that HandleAfterOpenView reads the
            // new plan.
            defaultPlanId = id;
            OpenView();
        }
        private void onBuyClicked(GameObject go)
        {
            // Below the VIP limit (not checked in TW_CHECK mode) an alert is shown whose confirm
            // action opens the mall in pay-only mode, and no purchase is attempted.
            if (MeVo.instance.vip < investVo.vip_limit && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("InvestPlanView_1000"), "BUY_VIGOUR", delegate ()
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.onlyPay);
                }, LanguageManager.GetWord("FiveRefineRewardView_200"), null, LanguageManager.GetWord("FiveRefineRewardView_300"));
                return;
            }
            if (isPayOrBuy)
            {
                int gold = GetPriceByPayMode(investVo.price);
                // The same amount is passed as both of GoToPay's first two arguments.
                Singleton<PayView>.Instance.GoToPay(gold, gold, "1", investVo.title,true);

            }
            else
            {
                // In-game currency purchase by plan id; the result comes back through
                // InvestPlanMode.dataUpdated into DataUpdated.
                Singleton<InvestPlanControl>.Instance.BuyInvestPlan(defaultPlanId);
            }
        }


        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the subscription is dropped when the view is
            // closed.
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;

        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        protected override void HandleBeforeCloseView()
        {

        }

        public override void DataUpdated(System.Object sender, int code)
        {
            // Only the invest-info code redraws the list; other codes are ignored.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
            {
                UpdateGridItems();
            }
        }
        #endregion


        private static ClickCallback eac;

        #region 自定义事件

        private void UpdateGridItems()
        {
            // A non-empty server list means the plan is owned, so the button shows an owned label
            // and is disabled; otherwise it shows a buy label and is enabled.
            hasBuy = false;
            List<PInvestment> list = Singleton<InvestPlanMode>.Instance.getListPlanById(defaultPlanId);
            if (list != null && list.Count > 0)
            {
                hasBuy = true;
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_800") : LanguageManager.GetWord("InvestPlanView_400");
                NGUITools.SetButtonEnabled(btnBuy, false);
            }
            else
            {
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_900") : LanguageManager.GetWord("InvestPlanView_500");
                NGUITools.SetButtonEnabled(btnBuy, true);
            }
            int listItemCount = investItemList.Count;
            int vCount = _planVos.Count;
            // Clones only the missing rows, and a negative difference runs no iterations. Example:
            // 1 pooled row and 5 plans gives 4 clones.
            for (int i = 0; i < vCount - listItemCount; i++)
            {
                GameObject go = GameObject.Instantiate(baseGridItem);
                go.gameObject.name = baseGridItem.gameObject.name;
                // Each clone goes under the template's parent with its transform reset, and is put
                // on the "NGUI" layer so the UI camera renders it.
                go.transform.parent = baseGridItem.transform.parent.transform;

                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                InvestPlanItem item = new InvestPlanItem();
                item.Init(go);
                investItemList.Add(item);

            }

            // Copies state and n from the server entry whose id matches onto the PlanVo; plans
            // with no server entry keep their values.
            for (int i = 0; i < _planVos.Count; i++)
            {
                if (hasBuy)
                {
                    foreach (PInvestment pIn in list)
                    {
                        if (_planVos[i].planId == pIn.id)
                        {

                            _planVos[i].hasGet = pIn.state;
                            _planVos[i].plan = pIn.n;
                        }

                    }

                }
            }

            // Sorting happens before binding, so pool index i shows the i-th plan in display
            // order.
            _planVos.Sort(SortList);
            for (int i = 0; i < investItemList.Count; i++)
            {
                if (i < vCount)
                {
                    investItemList[i].SePlanInfo(_planVos[i]);
                }
                else
                {
                    investItemList[i].guildGameObejct.SetActive(false);
                }
            }
            // Skipped when getingReward is set, so the list does not jump after a reward claim.
            if (!getingReward)
                grid.Reposition();
            getingReward = false;
        }
        /// <summary>
        /// Sorts by hasGet in the order 1, then 0, then 2; within the same state, a smaller need[1]
        /// comes first. Example: states [2,1,0] sort to [1,0,2]. Any pair not covered by the listed
        /// state combinations returns 0.
        /// </summary>
        private int SortList(PlanVo a, PlanVo b)
        {
            //红 绿 灰
            if (a.hasGet == 1 && b.hasGet == 2)
            {
                return -1;
            }
            else if (a.hasGet == 1 && b.hasGet == 0)
            {
                return -1;
            }
            else if (a.hasGet == 0 && b.hasGet == 2)
            {
                return -1;
            }
            else if (a.hasGet == 0 && b.hasGet == 1)
            {
                return 1;
            }
            else if (a.hasGet == 2 && b.hasGet == 0)
            {
                return 1;
            }
            else if (a.hasGet == 2 && b.hasGet == 1)
            {
                return 1;
            }
            else if (a.hasGet == 1 && b.hasGet == 1)//都是可领取状态
            {
                if (a.need[1] < b.need[1])
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (a.hasGet == 2 && b.hasGet == 2)//都是已领取状态
            {
                if (a.need[1] < b.need[1])
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (a.hasGet == 0 && b.hasGet == 0)//都是可购买
            {
                if (a.need[1] < b.need[1])
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            return 0;
        }

        #endregion
    }
}
