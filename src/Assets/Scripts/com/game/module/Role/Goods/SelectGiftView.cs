/*
 * Lets the player pick a fixed number of goods out of a gift's contents. RequestGiftContent
 * records the gift and asks GoodsControl for its contents behind a waiting view. OpenView then
 * takes the content list and the pick count, clears earlier picks and opens the view. Tapping an
 * upper-grid cell toggles its id in BeSelectList, the lower grid mirrors BeSelectList with remove
 * handlers, and every change redraws both grids. OK is enabled only at exactly MaxNum picks and
 * sends them with giftId to GoodsControl.SelectGiftOpen.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;

using com.elrinia.bases.debug;



using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class SelectGiftView : BaseView<SelectGiftView>
    {
        public override string url
        {
            get
            {
                return "UI/Bag/SelectGiftView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// BeSelectList is created once here and reused across opens; OpenView clears it instead of
        /// replacing it.
        /// </summary>
        public SelectGiftView()
        {
            BeSelectList = new List<uint>();
        }


        /// <summary>
        /// Gift id that is sent along with the picks on confirm; giftGoodsId is the id the contents
        /// were requested by.
        /// </summary>
        private uint giftId;

        private uint giftGoodsId;

        private string giftName;


        /// <summary>
        /// Gift contents supplied by OpenView; GoodsList holds one upper-grid cell for each entry,
        /// at the same index.
        /// </summary>
        private List<global::PCustomDataType.PGoodsSimple> goodsIds;

        private List<Transform> GoodsList;
        private UIScrollView ScrollView;         //滑动Panel
        private UIGrid GoodsGrid;                  //物品查看table
        private GameObject shopItem;            //物品item


        private UILabel title;
        private UIScrollView downScrollView;         //滑动Panel
        private UIGrid downGoodsGrid;                  //物品查看table
        private GameObject downItem;            //物品item

        private Button btn_ok;
        private Button btn_cancel;
        private UILabel TipsDown;

        /// <summary>
        /// Picked ids in tap order, with no duplicates, because every add path checks Contains
        /// first.
        /// </summary>
        private List<uint> BeSelectList;
        private List<uint> SelectList;

        /// <summary>
        /// Required number of picks: adding stops at this count, and OK needs exactly this many.
        /// </summary>
        private byte MaxNum;

        protected override void Init()
        {
            TipsDown = FindInChild<UILabel>("duihuan/StoreView/mainView/tipsdown/label");
            btn_cancel = FindInChild<Button>("duihuan/StoreView/btn_cancel");
            // The chained assignment gives the cancel button and the top close button the same
            // handler.
            btn_cancel.onClick = FindInChild<Button>("btn_close").onClick = (GameObject go) =>
            {
                CloseView();
            };
            btn_ok = FindInChild<Button>("duihuan/StoreView/btn_ok");
            btn_ok.onClick = OnOkEventOnClick;
            // Stays disabled until UpdateBeSelect sees the pick count reach MaxNum.
            btn_ok.isEnabled = false;


            ScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");    //面板
            GoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");                     //物品table
            shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01"); //物品item
            downScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/down/goodsListContainer");          //面板
            downGoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/down/goodsListContainer/grid");                     //物品table
            downItem = FindChild("duihuan/StoreView/mainView/down/goodsListContainer/grid/01"); //物品item


            GoodsList = new List<Transform>();
            // The template cell stays hidden; each clone is activated on its own.
            shopItem.SetActive(false);
            // Recentres the upper scroll view whenever the grid lays out its cells again.
            GoodsGrid.onReposition += ScrollView.ResetPosition;

            //创建物品查看table
            GameObject itemGo;
            // Reads goodsIds, so the list must be assigned before Init runs, as OpenView does
            // before calling base.OpenView.
            for (int i = 0; i < goodsIds.Count; i++)
            {
                itemGo = NGUITools.AddChild(GoodsGrid.gameObject, shopItem.gameObject);
                itemGo.SetActive(true);
                GoodsList.Add(itemGo.GetComponent<Transform>());
            }


        }

        private void OnOkEventOnClick(GameObject go)
        {
            // An empty pick list shows a message and sends nothing.
            if (BeSelectList.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SelectGiftView_100"));
                return;
            }

            Singleton<WaitingView>.Instance.OpenView();
            Singleton<GoodsControl>.Instance.SelectGiftOpen(BeSelectList,giftId);
        }


        protected override void HandleAfterOpenView()
        {
            updateItemInfo();
            UpdateBeSelect();
            // OpenView has just cleared BeSelectList, so the 0 written here matches the count that
            // UpdateBeSelect already wrote.
            TipsDown.text = string.Format("({0}/{1})",0, MaxNum);


        }

        /// <summary>
        /// goodsList is kept by reference, not copied; num becomes the required pick count.
        /// </summary>
        public void OpenView(List<PCustomDataType.PGoodsSimple> goodsList, byte num)
        {
            goodsIds = goodsList;
            MaxNum = num;
            BeSelectList.Clear();
            base.OpenView();
        }

        /// <summary>
        /// Stores the gift's ids and name and requests its contents by goodsId; id is the value
        /// later sent with the picks.
        /// </summary>
        public void RequestGiftContent(uint goodsId,uint id,string goodsName)
        {
            giftGoodsId = goodsId;
            giftId = id;
            giftName = goodsName;

            Singleton<WaitingView>.Instance.OpenView();
           
            Singleton<GoodsControl>.Instance.RequestGiftContent(goodsId);
        }



        #region override

        public override void RegisterUpdateHandler()
        {
           

        }

        public override void CancelUpdateHandler()
        {
           
        }

        public override void DataUpdated(object sender, int code)
        {


        }
        #endregion


        private void UpdateBeSelect()
        {
            int BeSelectNum = BeSelectList.Count;
            // Runs up to the larger of the existing child count and the pick count. Existing
            // children are reused, missing ones are cloned from downItem, and children past the
            // picks are hidden. Example: with 3 children and 1 pick, child 0 is shown and children
            // 1 and 2 are hidden; with 4 picks and 3 children, one more child is cloned.
            for (int i = 0; i < downGoodsGrid.transform.childCount || i < BeSelectNum; i++)
            {
                GameObject child = null;

                if (i < downGoodsGrid.transform.childCount)
                {
                    child = downGoodsGrid.transform.GetChild(i).gameObject;
                    child.SetActive(true);
                }
                else
                {
                    child = GameObject.Instantiate(downItem);
                    child.transform.parent = downGoodsGrid.transform;
                    child.transform.localPosition = Vector3.zero;
                    child.transform.localScale = Vector3.one;
                }


                if (i < BeSelectNum)
                {
                    ItemContainer container = child.gameObject.AddMissingComponent<ItemContainer>().initContainer();


                    container.setGoods(BeSelectList[i], 0, true);
                    container.updateGoodsSprite(true);
                    // Copied into a per-iteration local so the handlers below remove the right id;
                    // i is a single shared loop variable and would hold its final value by the
                    // time they run.
                    uint goodsid = BeSelectList[i];
                    // Picks are added only from goodsIds cells, so Find locates an entry, and the
                    // first entry with that id supplies the count.
                    uint goodsCount = goodsIds.Find(o => o.id == BeSelectList[i]).count;
                    byte bind = goodsIds.Find(o => o.id == BeSelectList[i]).bind;

                    container.setItemCount(goodsCount,true);

                    // Tapping a picked cell opens the equipment tip or the goods tip, with an
                    // extra button that removes the pick and redraws both grids.
                    container.onClick = (GameObject o) =>
                    {
                        if (GoodsConst.IsEquip(goodsid))
                        {
                            // Builds a tip record from the id alone, with zeros and null for the
                            // other fields.
                            global::PCustomDataType.PGoods vo = GoodsConst.BuildEquipPGoodsInfo(goodsid, 0, 0, null);
                            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("SelectGiftView_200"), (go2) =>
                            {
                                // The tip can still be open after this view's gameObject is gone;
                                // in that case only the tip is closed and the picks are left
                                // unchanged.
                                if (gameObject == null)
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();
                                    return;
                                }
                                BeSelectList.Remove(goodsid);
                                updateItemInfo();
                                UpdateBeSelect();
                                Singleton<EquiptTipsView>.Instance.CloseView();
                            });
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(
                                vo, EquiptTipsState.FuncBtns, PopupRule.B_ManualRule, o);

                        }
                        else  //物品
                        {
                            Singleton<GoodsTipsView>.Instance.openViewByGoodsId(goodsid, PopupRule.B_ManualRule, 0f, 0f,
                            (go2) =>
                             {
                                 if (gameObject == null)
                                 {
                                     Singleton<GoodsTipsView>.Instance.CloseView();
                                     return;
                                 }
                                 BeSelectList.Remove(goodsid);
                                 updateItemInfo();
                                 UpdateBeSelect();
                                 Singleton<GoodsTipsView>.Instance.CloseView();
                             }

                                , LanguageManager.GetWord("SelectGiftView_300"));
                        }

                    };




                    Button btnclose = NGUITools.FindInChild<Button>(child.gameObject, "bg/btnclose");

                    // Removes the pick directly without a tip; the goods tip is closed in case one
                    // is open.
                    btnclose.onClick = (GameObject o) =>
                    {
                        if (gameObject == null)
                        {
                            Singleton<GoodsTipsView>.Instance.CloseView();
                            return;
                        }
                        BeSelectList.Remove(goodsid);
                        updateItemInfo();
                        UpdateBeSelect();
                        Singleton<GoodsTipsView>.Instance.CloseView();
                    };

                }
                else
                {
                    child.SetActive(false);
                }
            }

            TipsDown.text = string.Format("({0}/{1})", BeSelectList.Count, MaxNum);

            //物品是否可以提交    
            btn_ok.isEnabled = (BeSelectList.Count == MaxNum);

            // Lay out the cells first, then reset the scroll view so it measures the new layout.
            downGoodsGrid.Reposition();
            downScrollView.ResetPosition();
        }

        private void updateItemInfo()
        {

       
            //创建物品查看table
           
            for (int i = 0; i < GoodsList.Count; i++)
            {
                updateGoodsInfo(GoodsList[i], goodsIds[i].id, goodsIds[i].count,goodsIds[i].bind);
            }

        }

        /// <summary>
        /// 刷新物品显示
        /// </summary>
        /// <param name="item"></param>
        /// <param name="goodsId"></param>
        /// <param name="num"></param>
        private void updateGoodsInfo(Transform item, uint goodsId, uint num,byte bind)
        {
            //显示鼠标悬停说明
            ItemContainer container = item.gameObject.AddMissingComponent<ItemContainer>().initContainer();
            
            container.setGoods(goodsId, 0, true);
            container.SetBind(bind);
            container.updateGoodsSprite(true);
            container.setItemCount(num,true);

            Button btnColor = NGUITools.FindInChild<Button>(item.gameObject, "bg/diban");
            UILabel goodsName = NGUITools.FindInChild<UILabel>(item.gameObject, "bg/name");
            string name = string.Empty;
            Color color = new Color();
            // Both the name and its colour come from the id's table entry through GoodsConst.
            GoodsConst.GetNameColor(goodsId, out name, out color);
            goodsName.color = color;
            goodsName.text = name;

            // Toggles this id in BeSelectList. An unpicked id is added while fewer than MaxNum are
            // picked, and otherwise a full message is shown; a picked id is removed. The cell is
            // then rebuilt by calling this method again, which refreshes its tick and rebinds this
            // handler. Example: with MaxNum 2 and a and b picked, tapping c shows the message, and
            // tapping a leaves only b.
            btnColor.onClick = (GameObject o) =>
            {

                if (!BeSelectList.Contains(goodsId))
                {
                    // The equipment and goods branches differ only in which tip view they close
                    // and which message key they show.
                    if (GoodsConst.IsEquip(goodsId))
                    {
                        if (gameObject == null)
                        {
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            return;
                        }
                        if (BeSelectList.Count < MaxNum)
                        {
                            BeSelectList.Add(goodsId);
                            updateGoodsInfo(item, goodsId, num, bind);


                            UpdateBeSelect();
                            Singleton<EquiptTipsView>.Instance.CloseView();
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("SelectGiftView_500"));
                        }
                    }
                    else
                    {
                        if (gameObject == null)
                        {
                            Singleton<GoodsTipsView>.Instance.CloseView();
                            return;
                        }
                        if (BeSelectList.Count < MaxNum)
                        {
                            BeSelectList.Add(goodsId);
                            updateGoodsInfo(item, goodsId, num, bind);



                            UpdateBeSelect();
                            Singleton<GoodsTipsView>.Instance.CloseView();
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("SelectGiftView_700"));
                        }
                    }
                }
                else
                {
                    if (GoodsConst.IsEquip(goodsId))
                    {
                        if (gameObject == null)
                        {
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            return;
                        }

                        BeSelectList.Remove(goodsId);
                        updateGoodsInfo(item, goodsId, num, bind);

                        UpdateBeSelect();
                        Singleton<EquiptTipsView>.Instance.CloseView();
                    }
                    else
                    {
                        if (gameObject == null)
                        {
                            Singleton<GoodsTipsView>.Instance.CloseView();
                            return;
                        }

                        BeSelectList.Remove(goodsId);
                        updateGoodsInfo(item, goodsId, num, bind);


                        UpdateBeSelect();
                        Singleton<GoodsTipsView>.Instance.CloseView();
                    }
                }

            };
            //选择物品是否被添加  如果已添加，显示选择标记
            UISprite goods = NGUITools.FindInChild<UISprite>(container.gameObject, "bg/gou");
            // The tick is shown only while the id is picked.
            NGUITools.SetActive(goods, BeSelectList.Contains(goodsId));
        }




        /// <summary>
        /// Finds the sibling named item, reads its goods id and looks up the name in the equipment
        /// table or the item table. It then asks for OK/cancel confirmation, and confirming only
        /// opens the waiting view.
        /// </summary>
        private void OpenOnClick(GameObject go)
        {
            ItemContainer item = go.transform.parent.Find("item").gameObject.GetComponent<ItemContainer>();
            bool isEquip = GoodsConst.IsEquip(item.GoodsId);

            string GoodsName = string.Empty;
            if(isEquip)
            {
                SysEquipVo data = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysEquipVo>(item.GoodsId);
                GoodsName = data.name;
            }else{
                SysItemVo data = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysItemVo>(item.GoodsId);
                GoodsName = data.name;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("SelectGiftView_1000"), GoodsName), "OK_CANCEL", () =>
            {
                Singleton<WaitingView>.Instance.OpenView();


            });


        }

    }

}
