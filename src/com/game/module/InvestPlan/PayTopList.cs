/*
 * Shows one pay-ranking activity: its description, time window, the player's own spend and rank,
 * and a scrolling list of rank rows with their rewards. OpenView(index) picks which entry of
 * InvestPlanMode.ListPayRank to show. On open, the view asks InvestPlanControl for fresh data and
 * draws what is already cached, and a later UPDATE_PAYTOPLIST notification redraws it. Rows are
 * grid children named by their index and reused across redraws; the row named "0" is cloned when
 * more are needed. Reward slots for high item colours get an effect that loads asynchronously.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.utils;
using com.game.manager;
using com.game.vo;
using com.game.consts;

namespace com.game.module.InvestPlan
{
    class PayTopList : BaseView<PayTopList>
    {
        private UILabel labDesc;
        private UILabel labTime;
        private UILabel labCount;
        private UILabel labRanking;

        private Button btnGoTo;

        private UIGrid grid;

        /// <summary>
        /// Template row. It is itself child "0", so the first data row reuses it instead of cloning
        /// it.
        /// </summary>
        private GameObject itemMode;

        /// <summary>
        /// Position in ListPayRank. It is set only by OpenView(int) and defaults to 0.
        /// </summary>
        private int index;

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
            this.labDesc = this.FindInChild<UILabel>("info");
            this.labTime = this.FindInChild<UILabel>("time");
            this.labCount = this.FindInChild<UILabel>("count");
            this.labRanking = this.FindInChild<UILabel>("ranking");

            this.btnGoTo = this.FindInChild<Button>("btn_go");

            this.grid = this.FindInChild<UIGrid>("items/grid");
            this.itemMode = this.FindChild("items/grid/0");
            // Each grid reposition also resets the scroll view, which keeps the list at its start
            // after rows change.
            this.grid.onReposition = this.FindInChild<UIScrollView>("items").ResetPosition;
        }


        protected override void HandleAfterOpenView()
        {
            // The reply is not awaited. The call below draws cached data, and DataUpdated redraws
            // once the mode reports the new list.
            Singleton<InvestPlanControl>.Instance.GetPayTopListInfo();
            this.UpdateView();
        }

        private void UpdateView()
        {
            // An index past the end of the list leaves the view as it was last drawn, for example
            // index 2 when there are only two activities.
            if (Singleton<InvestPlanMode>.Instance.ListPayRank.Count <= this.index)
                return;
            var pprAcitity = Singleton<InvestPlanMode>.Instance.ListPayRank[index];
           
            // The button handler is assigned rather than added, so repeated redraws don't stack
            // handlers. A type other than 1 or 2 keeps whatever handler and label the button
            // already had.
            if (pprAcitity.type == 1)
            {
                          //跳转至充值主页
                          this.btnGoTo.onClick = (GameObject o) =>
                          {
                              Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                          };
                          this.btnGoTo.label.text = LanguageManager.GetWord("PayTopList_700");//前往
                      }
            else if (pprAcitity.type == 2)
            {
                          //跳转至钻石商城购买
                          this.btnGoTo.onClick = delegate(GameObject obj)
                          {
                              Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, (StoreShopConst.StoreType)6);
                          };
                          this.btnGoTo.label.text = LanguageManager.GetWord("PayTopList_800");
                      }
            this.labDesc.text = pprAcitity.desc;
            // When both times are zero, the activity has no end date. Otherwise start and end are
            // shown in red inside the localized template.
            if (pprAcitity.startTime == 0 && pprAcitity.endTime == 0)
            {
                this.labTime.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("PayTopList_600"));//长期活动
            }
            else
            {
                this.labTime.text = string.Format("[5e4641]{0}[-]", string.Format(LanguageManager.GetWord("PayTopList_100"), string.Format("[ee0001]{0}[-]", TimeUtil.GetTimemmddHhmm(pprAcitity.startTime)), string.Format("[ee0001]{0}[-]", TimeUtil.GetTimemmddHhmm(pprAcitity.endTime))));
            }

            this.labCount.text = pprAcitity.myDiam.ToString();

            int myPayRanking = 0;
            int datatotal = pprAcitity.list.Count;
            int childTotal = grid.transform.childCount;
            // Looping to the larger count both fills data rows and hides surplus rows left over
            // from a longer list. With 3 entries and 5 children, rows 3 and 4 are deactivated.
            // With 5 entries and 1 child, rows 1 to 4 are cloned from itemMode.
            int total = Mathf.Max(datatotal, childTotal);
            for (int i = 0; i < total; i++)
            {
                if (datatotal <= i)
                {
                    grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                    continue;
                }
                PCustomDataType.PPayRankRole prr = pprAcitity.list[i];
                Transform new_tran = grid.transform.Find(i.ToString());
                // Rows are looked up by name, so each clone is renamed to its index right after it
                // is created.
                if (new_tran == null)
                    new_tran = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                new_tran.name = i.ToString();
                new_tran.gameObject.SetActive(true);
                initItem(new_tran.gameObject, prr);

                // Only players listed in the rows are matched. Anyone else keeps myPayRanking at
                // 0.
                if (prr.id == MeVo.instance.Id)
                    myPayRanking = prr.rank;
            }
            // Unranked players see the list length with a plus, for example "20+" for a 20-row
            // list.
            this.labRanking.text = myPayRanking > 0 ? myPayRanking.ToString() : pprAcitity.list.Count + "+";
            NGUITools.FindInChild<UIScrollView>(gameObject, "items").ResetPosition();
            this.grid.Reposition();
        }

        private void initItem(GameObject obj, PCustomDataType.PPayRankRole prr)
        {
            NGUITools.FindInChild<UILabel>(obj, "ranking").text = string.Format(LanguageManager.GetWord("PayTopList_200"), prr.rank);

            UILabel server = NGUITools.FindInChild<UILabel>(obj, "server");
            UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
            UILabel count = NGUITools.FindInChild<UILabel>(obj, "count");

            // An empty name marks an unfilled rank. The row shows a placeholder and hides the
            // server and spend labels.
            if (string.IsNullOrEmpty(prr.name))
            {
                server.SetActive(false);
                name.text = LanguageManager.GetWord("PayTopList_300");
                count.SetActive(false);
            }
            else
            {
                server.text = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetServerName((int)prr.serverId);
                name.text = prr.name;
                count.text = prr.payDiam.ToString();
                server.SetActive(true);
                count.SetActive(true);
            }

            NGUITools.FindInChild<UILabel>(obj, "full").text = string.Format(LanguageManager.GetWord("PayTopList_500"), prr.addMin);

            // Slots item0 to item2 show the first three rewards and hide the rest, so a row with
            // one reward shows only item0.
            for (int i = 0; i < 3; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item" + i)).initContainer();
                if (i < prr.reward.Count)
                {
                    item.setGoods(prr.reward[i].id, 0, true); item.SetBind(prr.reward[i].bind); item.updateGoodsSprite(true); item.setItemCount(prr.reward[i].count, true);
                    this.createItemEffect(item);
                }
                item.SetActive(i < prr.reward.Count);
            }
            // item3 holds only the first extra reward.
            if (prr.addReward.Count > 0)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item3")).initContainer();
                item.setGoods(prr.addReward[0].id, 0, true); item.SetBind(prr.addReward[0].bind); item.updateGoodsSprite(true); item.setItemCount(prr.addReward[0].count, true);
                this.createItemEffect(item);
            }
        }

        private void createItemEffect(ItemContainer item)
        {
            if (item != null)
            {
                //创建装备特效
                string itemEffectRes = string.Empty;
                // Equipment has no ItemVo, so its colour comes from EquipVo. Colours 5, 6 and 7
                // each map to an effect resource; any other colour gets none.
                switch (item.ItemVo == null ? item.EquipVo.color : item.ItemVo.color)
                {
                    case 5:
                        itemEffectRes = "30048";
                        break;
                    case 6:
                        itemEffectRes = "30049";
                        break;
                    case 7:
                        itemEffectRes = "30050";
                        break;
                    default:
                        break;
                }
                var itemTmp = NGUITools.FindChild(item.gameObject, "effect");
                if (itemTmp != null)
                {
                    // Any earlier effect is removed first, so a slot reused for a lower-colour
                    // item loses its old effect.
                    UnityEngine.Object.Destroy(itemTmp);
                }

                if (!String.IsNullOrEmpty(itemEffectRes))
                {
                    var url = UrlUtils.GetUIEffectUrl(itemEffectRes);
                    AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
                    {
                        if (obj != null)
                        {
                            // The load finishes later, so another load for the same slot may
                            // already have attached an effect. That effect is removed before this
                            // one is added.
                            var sub_itemTmp = NGUITools.FindChild(item.gameObject, "effect");
                            if (sub_itemTmp != null)
                            {
                                UnityEngine.Object.Destroy(sub_itemTmp);
                                sub_itemTmp = null;
                            }

                            GameObject go = UnityEngine.Object.Instantiate(obj);

                            /**特效控制*/
                            CommonEffectControler.DoGameObject(go, url);

                            // An item on the NGUI layer gets its effect on Viewport; any other
                            // layer puts it on TopUI.
                            switch (LayerMask.LayerToName(item.gameObject.layer))
                            {
                                case "NGUI":
                                    NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                                    break;
                                default:
                                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                                    break;
                            }

                            // The effect stays inactive while it is parented and scaled, then it
                            // is shown. Naming it "effect" lets the lookups above find and remove
                            // it.
                            go.SetActive(false);
                            go.name = "effect";
                            Vector3 autoLocalScale = go.transform.localScale;
                            go.transform.parent = item.transform;
                            go.transform.localPosition = Vector3.zero;
                            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            go.transform.localEulerAngles = new Vector3(0, 0, 0);
                            go.SetActive(true);
                        }
                    });
                }
            }
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only the pay-ranking update code triggers a redraw; other codes from InvestPlanMode are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_PAYTOPLIST)
            {
                this.UpdateView();
            }
        }

        public void OpenView(int index)
        {
            this.index = index;
            OpenView();
        }
    }
}
