/*
 * Shows an NPC shop as a scrolling grid of goods rows and lets the player buy one through the
 * fast-buy dialog. When the view opens it hides itself and asks ShopControl for either the Normal
 * or the Medcine goods list, depending on OpenNum. ShopMode then raises dataUpdated. Code 1
 * rebuilds every row from the shared Infos list, and code 2 redraws only the row that was just
 * bought. A row click, or a pending BuyItem after a refresh, stores the row position in index. The
 * onBuy callback reads that index when the dialog confirms and sends the purchase.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.test;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.FastBuy;

namespace Assets.Scripts.com.game.module.Shop
{
    class ShopView : BaseView<ShopView>
    {
        UIGrid grid;
        GameObject template;
        /// <summary>
        /// Row position in ShopMode.Infos of the goods last chosen by onItem or CheckGuideOpenItem;
        /// onBuy reads it when FastBuyView confirms, so it must still point at that row when the
        /// callback runs.
        /// </summary>
        byte index;
        public UIToggle btn_equip;
        public UIToggle btn_medcine;
        /// <summary>
        /// Goods ids rebuilt by getTaskGoods before rows are drawn; setInfo turns on a row's "task"
        /// marker when that row's goods id is in this list.
        /// </summary>
        List<uint> taskGoods = new List<uint>();
        /// <summary>
        /// When nonzero, the next full list refresh opens the buy dialog for this goods id with
        /// BuyCount as the last argument, then resets it to 0 so it fires only once.
        /// </summary>
        public uint BuyItem;
        public byte BuyCount;

        public override string url
        {
            get { return "UI/Shop/ShopView.assetbundle"; }
        }

        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        { get { return true; } }

        public override int panelID
        { get { return 155; } }

        /// <summary>
        /// OpenNum 0 requests Normal goods in HandleAfterOpenView and any other value requests
        /// Medcine goods; onItem passes 99 as FastBuyView's last argument only when it equals 1.
        /// </summary>
        public byte OpenNum1
        {
            get
            {
                return OpenNum;
            }
            set
            {
                OpenNum = value;
            }
        }
        private byte OpenNum;
        /// <summary>
        /// The grid child named "0" is the template that updateInfo clones for extra rows, and it
        /// also stays in the grid as row 0; the root stays hidden until the first list arrives.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            grid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            // After each Reposition the scroll view is reset, so a rebuilt list starts at its top.
            grid.onReposition = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer").ResetPosition;
            template = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/0");
            template.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            btn_equip = FindInChild<UIToggle>("function/grid/menu_equip");
            btn_medcine = FindInChild<UIToggle>("function/grid/menu_medcine");
            btn_medcine.value = false;
            btn_equip.value = true;
            gameObject.SetActive(false);
        }
        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// The view is hidden again here and shown by updateInfo only once ShopMode reports code 1,
        /// so old rows are never visible. The same toggle's two labels are relabelled for the
        /// chosen mode.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            gameObject.SetActive(false);
            if (OpenNum == 0)
            {
                Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Normal);
                btn_equip.FindChild("hightlight/label").GetComponent<UILabel>().text = LanguageManager.GetWord("ShopView_100");
                btn_equip.FindChild("background/label").GetComponent<UILabel>().text = LanguageManager.GetWord("ShopView_200");
            }
            else
            {
                Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Medcine);
                btn_equip.FindChild("hightlight/label").GetComponent<UILabel>().text = LanguageManager.GetWord("ShopView_300");
                btn_equip.FindChild("background/label").GetComponent<UILabel>().text = LanguageManager.GetWord("ShopView_400");
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ShopMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShopMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Sends a request only when state is true, so a call with false does nothing.
        /// </summary>
        private void GetEquipInfo(bool state)
        {
            if (state)
            {
                Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Normal);
            }
        }

        private void GetMedcineInfo(bool state)
        {
            if (state)
            {
                Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Medcine);
            }
        }

        /// <summary>
        /// Code 1 means the whole list changed. Code 2 redraws one row: setInfo names each row by
        /// its index, so the ShopBuyIndex string finds it. Task markers are recomputed first
        /// because a purchase can change bag counts.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ShopMode>.Instance)
            {
                if (code == 1)
                {
                    updateInfo();
                }
                else if (code == 2)
                {
                    getTaskGoods();
                    setInfo(grid.gameObject.FindChild(Singleton<ShopMode>.Instance.ShopBuyIndex.ToString()), Singleton<ShopMode>.Instance.ShopBuyIndex);
                }
            }
        }

        private void updateInfo()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            List<PNpcShopGoods> infos = Singleton<ShopMode>.Instance.Infos;
            int infoCnt = infos.Count;
            int childCnt = grid.transform.childCount; //目前第一个默认存在的，仅作模板背景
            // The loop runs over the larger count. With 5 goods and 8 children, rows 5–7 are
            // hidden; with 10 goods and 8 children, rows 8 and 9 are cloned from the template;
            // other rows are reused.
            int maxCnt = infoCnt > childCnt ? infoCnt : childCnt;
            getTaskGoods();
            for (int i = 0; i < maxCnt; i++)
            {
                if (i + 1 > infoCnt)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > childCnt)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, template);
                    setInfo(go, i);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, i);
                }
            }
            grid.Reposition();
            // Runs after the rows are filled, so a pending BuyItem can find its entry in Infos.
            CheckGuideOpenItem();
        }

        /// <summary>
        /// Collects goods that accepted, not yet committable tasks of subType 3 or 10 still need.
        /// Their req string parses to rows of [goodsId, count]. One row applies to every job, and
        /// three rows are picked by job (job 1 → row 0). Any other row count leaves goodId at 0, so
        /// nothing is added. An id is added only when the bag holds fewer than the needed count.
        /// </summary>
        private void getTaskGoods()
        {
            taskGoods = new List<uint>();
            foreach (TaskVo tv in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (tv.Statu == TaskStatu.StatuAccepted)
                {
                    if (tv.SysTaskVo.subType == 3 || tv.SysTaskVo.subType == 10)
                    {
                        // req strings of two characters or fewer are skipped before parsing.
                        if (!tv.CanCommit && tv.SysTaskVo.req.Length > 2)
                        {
                            int[][] paramArr = StringUtils.GetArrayStringToInt2(tv.SysTaskVo.req);
                            uint goodId = 0;
                            uint needNum = 0;
                            if (paramArr.Length == 1)
                            {
                                goodId = (uint)paramArr[0][0];
                                needNum = (uint)paramArr[0][1];
                            }
                            else if (paramArr.Length == 3)
                            {
                                goodId = (uint)paramArr[MeVo.instance.job - 1][0];
                                needNum = (uint)paramArr[MeVo.instance.job - 1][1];
                            }

                            if (goodId > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodId) < needNum)
                            {
                                taskGoods.Add(goodId);
                                continue;
                            }
                        }
                    }
                }
            }

            // When the player's own silk road record has status 2, each box whose bag count and
            // nowNum are both below num adds its goods id.
            PSilkRoads silkRoadVo = Singleton<SilkRoadMode>.Instance.GetInfo(MeVo.instance.Id);
            if (silkRoadVo != null && silkRoadVo.status == 2)
            {
                for (int i = 0; i < silkRoadVo.boxes.Count; i++)
                {
                    int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(silkRoadVo.boxes[i].goodsId);
                    if (goodsCount < silkRoadVo.boxes[i].num && silkRoadVo.boxes[i].nowNum < silkRoadVo.boxes[i].num)
                    {
                        taskGoods.Add(silkRoadVo.boxes[i].goodsId);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one row for Infos[i]. The row name is set to i so onItem can read it back, and the
        /// item icon shows a count of 1.
        /// </summary>
        private void setInfo(GameObject go, int i)
        {
            go.SetActive(true);
            go.name = i.ToString();
            ItemContainer ic = go.FindInChild<ItemContainer>("item");
            PNpcShopGoods goodsInfo = Singleton<ShopMode>.Instance.Infos[i];
            ic.setGoods(goodsInfo.goodsId);
            ic.setItemCount(1, true, false);
            ic.updateGoodsSprite();
            string c, s;
            GoodsConst.GetNameColor(goodsInfo.goodsId, out c, out s);
            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsInfo.goodsId);
            // Item or equipment level above the player's level replaces the color prefix from
            // GetNameColor with a fixed one.
            if (itemVo != null && itemVo.lvl > MeVo.instance.Level)
                s = "[ee0001]";
            SysEquipVo EquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsInfo.goodsId);
            if (EquipVo != null && EquipVo.lvl > MeVo.instance.Level)
                s = "[ee0001]";

            go.FindInChild<UILabel>("mz").text = string.Format(s + "{0}[-]", c);     // 道具名称
            go.FindInChild<UISprite>("jb").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)goodsInfo.priceType);
            go.FindInChild<UILabel>("price").text = goodsInfo.price.ToString();
            go.GetComponent<Button>().onClick = onItem;
            go.FindChild("task").SetActive(taskGoods.Contains(goodsInfo.goodsId));
            ic.FindChild("icon").GetComponent<UISprite>().depth = 1003;
        }

        /// <summary>
        /// The clicked row's name gives the Infos index, which is kept in index for onBuy.
        /// </summary>
        private void onItem(GameObject go)
        {
            index = byte.Parse(go.name);
            PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];

            if (OpenNum == 1)
            {
                Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy,99);
            }
            else
            {
                Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy, 0);
            }
        }

        /// <summary>
        /// Every matching entry opens the dialog, so a goods id listed twice leaves index on the
        /// last match. BuyItem is cleared even when no entry matches.
        /// </summary>
        void CheckGuideOpenItem()
        {
            if (BuyItem != 0)
            {
                for (int i = 0; i < Singleton<ShopMode>.Instance.Infos.Count; i++)
                {
                    if (Singleton<ShopMode>.Instance.Infos[i].goodsId == BuyItem)
                    {
                        index = (byte)i;
                        PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
                        Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType, onBuy,BuyCount);
                    }
                }
                BuyItem = 0;
            }
        }

        /// <summary>
        /// num is the quantity chosen in FastBuyView. The shop entry id and goods id go to
        /// ShopControl, and ShopMode's code 2 later redraws the row.
        /// </summary>
        void onBuy(ushort num)
        {
            PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
            Singleton<ShopControl>.Instance.Buy(info.id, info.goodsId, num);
        }

        void fof(GameObject o)
        {
            CloseView();
        }
    }
}
