/*
 * Shows ImpressMode.BagList as pages of six slots and has a side panel with links to where
 * imprints are obtained. Opening the view and the previous/next buttons work out the page count
 * and clamp the current page. UpdateBagView then sorts the shared list in place, reuses or creates
 * grid children, binds an ImpressBagItem to each visible slot and hides the rest. While
 * registered, it redraws whenever ImpressMode raises dataUpdated with code 2.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Task;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.ClimbTower;
namespace com.game.module.FightAwake
{
    public class ImpressBagView : BaseView<ImpressBagView>
    {
        /// <summary>
        /// MAX_BAGNUM is the number of slots per page. MAX_PAGENUM caps the next button at page 20
        /// even if the bag holds more items.
        /// </summary>
        private const int MAX_BAGNUM = 6;
        private const int MAX_PAGENUM = 20;
        /// <summary>
        /// Pages are 1-based, and currentPage is never below 1 after clamping.
        /// </summary>
        private int currentPage = 1;
        private int currentMaxPage = 1;
        private Button btn_close;
        private Button btn_Go;//获取印记
        private UIScrollView BagScrollView;//背包
        private UIGrid BagGrid;
        private GameObject BagGo;
        private Button pre;
        private Button next;
        private UILabel lab_page;
        private GameObject none;
        private GameObject GoView;
        private Button GoViewClose;
        private Button Go_xunbao;
        private Button Go_lilianta;
        public override string url
        {
            get { return "UI/FightAwake/ImpressBagView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.btn_close = this.FindInChild<Button>("btn_close");
            this.btn_close.onClick = (GameObject o) =>
            {
                CloseView();
            };
            BagScrollView = this.FindInChild<UIScrollView>("bagScrollView");
            BagGrid = this.FindInChild<UIGrid>("bagScrollView/Grid");
            BagGo = FindChild("bagScrollView/Grid/bagItem");
            pre = this.FindInChild<Button>("pre");
            next = this.FindInChild<Button>("next");
            pre.onClick = PreBtnOnClick;
            next.onClick = NextBtnOnClick;
            lab_page = this.FindInChild<UILabel>("lab_page");
            none = FindChild("none");
            btn_Go = this.FindInChild<Button>("btn_Go");
            // GoView is assigned a few lines below. This works because the lambda reads the field
            // only when clicked, after Init has finished.
            btn_Go.onClick = (GameObject e) =>
            {
                GoView.SetActive(true);
            };
            GoView = FindChild("Goview");
            GoViewClose=this.FindInChild<Button>("Goview/btn_close");
            Go_xunbao=this.FindInChild<Button>("Goview/diban/yinjixunbao/btn_Go");
            Go_lilianta = this.FindInChild<Button>("Goview/diban/lilianta/btn_Go");
            GoView.SetActive(false);
            GoViewClose.onClick = (GameObject o) =>
            {
                GoView.SetActive(false);
            };
            Go_xunbao.onClick = (GameObject e) =>
            {
                // The treasure view opens only if the open-state check passes. In that case the
                // bag and the side panel are both closed.
                if (OpenLevelLimitManager.CheckOpenState(317, true))
                {
                    Singleton<ImpressTreasureView>.Instance.OpenView();
                    CloseView();
                    GoView.SetActive(false);
                }
            };
            Go_lilianta.onClick = (GameObject e) =>
            {
                // Going to the tower also closes FightAwakeView, so the player leaves this whole
                // feature.
                if (OpenLevelLimitManager.CheckOpenState(OpenLevelLimitManager.OPEN_CHALLENGE_TOWER, true))
                {
                    Singleton<ClimbTowerView>.Instance.OpenView();
                    CloseView();
                    GoView.SetActive(false);
                    Singleton<FightAwakeView>.Instance.CloseView();
                }
            };
            Go_lilianta.FindInChild<UISprite>("item/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"); 
            Go_lilianta.FindInChild<UISprite>("item/icon").spriteName = "900029";
        }

        protected override void HandleAfterOpenView()
        {
            List<PGoods> bagList = Singleton<ImpressMode>.Instance.BagList;
            // Ceiling division: 13 items gives 13/6 = 2 with remainder 1, so 3 pages. An empty bag
            // gives 0, which is raised to 1.
            currentMaxPage = bagList.Count / MAX_BAGNUM;
            if (bagList.Count % MAX_BAGNUM != 0)
            {
                currentMaxPage++;
            }
            if (currentMaxPage == 0)
            {
                currentMaxPage = 1;
            }
            // Pulls the page back when the bag has shrunk since the last viewing.
            if (currentPage > currentMaxPage)
            {
                currentPage = currentMaxPage;
            }
            lab_page.text = currentPage + "/" + currentMaxPage;
            UpdateBagView();
        }

        private void PreBtnOnClick(GameObject go)
        {
            // Stops at page 1 but still redraws, so a click on the first page just refreshes it.
            if (currentPage > 1)
            {
                currentPage--;
            }
            lab_page.text = currentPage + "/" + currentMaxPage;
            UpdateBagView();
        }

        private void NextBtnOnClick(GameObject go)
        {
            // Stops at the last page or at page 20, whichever comes first.
            if (currentPage < MAX_PAGENUM && currentPage < currentMaxPage)
            {
                currentPage++;
            }
            lab_page.text = currentPage + "/" + currentMaxPage;
            UpdateBagView();
        }

        private void UpdateBagView()
        {
            List<PGoods> bagList = Singleton<ImpressMode>.Instance.BagList;
            // An empty bag returns before the page label is touched, so the label keeps the value
            // set on open.
            if (bagList.Count == 0)
            {
                none.SetActive(true);
                BagScrollView.gameObject.SetActive(false);
                return;
            }
            // The sort reorders ImpressMode.BagList itself, so any other reader of that list sees
            // the sorted order.
            bagList.Sort((PGoods j, PGoods k) =>
            {
                return comparison(j, k);
            });
            none.SetActive(false);
            BagScrollView.gameObject.SetActive(true);
            // The page count is recomputed here because data updates can change the list without
            // going through HandleAfterOpenView.
            currentMaxPage = bagList.Count / MAX_BAGNUM;
            if (bagList.Count % MAX_BAGNUM != 0)
            {
                currentMaxPage++;
            }
            if (currentMaxPage == 0)
            {
                currentMaxPage = 1;
            }
            if (currentPage > currentMaxPage)
            {
                currentPage = currentMaxPage;
            }
            lab_page.text = currentPage + "/" + currentMaxPage;
            // Slots on this page. For 13 items, page 3 has 18 > 13, which gives 13 % 6 = 1 slot,
            // and page 2 has 12 <= 13, which gives 6. The second check also gives 6 for a full
            // last page, where the remainder would be 0.
            int pageItemCount = MAX_BAGNUM;
            if (currentPage * MAX_BAGNUM > bagList.Count)
            {
                pageItemCount = bagList.Count % MAX_BAGNUM;
            }
            if (currentPage * MAX_BAGNUM <= bagList.Count)
            {
                pageItemCount = MAX_BAGNUM;
            }
            if (bagList.Count < MAX_BAGNUM)
            {
                pageItemCount = bagList.Count;
            }
            // Runs to the larger of the existing child count and the needed count. Missing slots
            // are instantiated and surplus ones are hidden.
            for (int i = 0; i < BagGrid.transform.childCount || i < pageItemCount; i++)
            {
                GameObject go = null;
                if (i < BagGrid.transform.childCount)
                {
                    go = BagGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    // New slots are cloned from the template item, parented to the grid and reset
                    // to zero position and unit scale. Reposition then lays them out.
                    go = GameObject.Instantiate(BagGo);
                    go.transform.parent = BagGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < pageItemCount)
                {
                    // A fresh wrapper is created on every redraw. SetDate replaces the button's
                    // click handler, so handlers from earlier pages do not pile up.
                    ImpressBagItem item = new ImpressBagItem(go);
                    // Maps the slot to a list index. Page 2, slot 0 reads index 6.
                    var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(bagList[i+(currentPage - 1) * MAX_BAGNUM].goodsId);
                    item.SetDate(vo, bagList[i + (currentPage - 1) * MAX_BAGNUM]);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            BagGrid.Reposition();
            BagScrollView.ResetPosition();
        }

        /// <summary>
        /// Sorts in descending order by item color, then level, then count, then instance id. The
        /// id tie-break gives a stable order for distinct goods.
        /// </summary>
        private int comparison(PGoods x, PGoods y)
        {
            var xvo = BaseDataMgr.instance.GetDataById<SysItemVo>(x.goodsId);
            var yvo = BaseDataMgr.instance.GetDataById<SysItemVo>(y.goodsId);
            int comparison = yvo.color.CompareTo(xvo.color);
            if (comparison == 0)
            {
                comparison = y.lvl.CompareTo(x.lvl);
                if (comparison == 0)
                {
                    comparison = y.count.CompareTo(x.count);
                    if (comparison == 0)
                    {
                        comparison = y.id.CompareTo(x.id);
                    }
                }
            }
            return comparison;

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 2 triggers a redraw here. The equip reply raises code 1, which this view
            // ignores.
            if (code == 2)
            {
                UpdateBagView();
            }
        }
    }
}
