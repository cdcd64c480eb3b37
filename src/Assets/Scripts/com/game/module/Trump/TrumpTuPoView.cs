/*
 * Shows the breakthrough popup for one card: the attribute bonuses stored for its current quality
 * index, and the goods that index requires, each with an owned/needed count. OpenView(TrumpVo)
 * stores the card and that index before the base open, so HandleAfterOpenView can build the bonus
 * text and clone one requirement row per entry. While the popup is open, goods and fortune updates
 * refill the counts in the existing rows by index. The confirm button sends a quality-up or
 * level-up request only when the requirements check passes, then closes the popup.
 */
using com.game.module.test;
using UnityEngine;
using com.game.consts;
using System.Collections.Generic;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;
using System;

namespace Assets.Scripts.com.game.module.Trump {


    public class TrumpTuPoView : BaseView<TrumpTuPoView> {


        #region 成员变量

        private UILabel lbl_property;

        private UIScrollView scrollView;

        private UIGrid grid;

        private GameObject itemObj;

        /// <summary>
        /// Live requirement rows cloned from the template; row i shows entry i of advance_needs at
        /// tuPoLvl, and UpdateNowGoodsCount depends on that pairing.
        /// </summary>
        List<GameObject> showItem = new List<GameObject>();
        /// <summary>
        /// 当前选中的卡牌
        /// </summary>
        private TrumpVo curTrumpVo;
        /// <summary>
        /// 当前卡牌突破等级
        /// </summary>
        private uint tuPoLvl;


        #endregion

        #region 父类方法
        /// <summary>
        /// 本界面资源地址
        /// </summary>
        public override string url {
            get {
                return "UI/Trump/TrumpTuPoView.assetbundle";
            }
        }
        /// <summary>
        ///  界面显示层级
        /// </summary>
        public override ViewLayer layerType {
            get {
                return ViewLayer.TopLayer;
            }
        }
        /// <summary>
        ///  界面显示类型， 标识互斥使用
        /// </summary>
        public override ViewType viewType {
            get {
                return ViewType.CityView;
            }
        }
        /// <summary>
        ///  设定为dirty后是否启动关闭倒计时
        /// </summary>
        public override bool isDestroy {
            get {
                return true;
            }
        }
        /// <summary>
        /// 显示金币钻石体力
        /// </summary>
        public override bool IsShowMoney {
            get {
                return true;
            }
        }

        protected override void Init() {
            FindInChild<Button>("btn_close").onClick = (GameObject o) => {
                gom();
            };
            FindInChild<Button>("btn_Tupo").onClick = (GameObject o) => {
                // jinJie picks which request to send from the card's level and quality; judge
                // decides whether to send at all, so on failure only a message appears and the
                // view stays open.
                bool jinJie = TrumpLogic.JudgeCurNeedToPo(curTrumpVo.pTrump.level, curTrumpVo.pTrump.quality);
                bool judge = TrumpLogic.CanUpgradeOrTopo(curTrumpVo.pTrump);
                if (judge) {
                    if (jinJie) {
                        Singleton<TrumpControl>.Instance.SendUpQuality(TrumpVo.long2int(curTrumpVo.Id));
                    } else {
                        Singleton<TrumpControl>.Instance.SendUplv(TrumpVo.long2int(curTrumpVo.Id));
                    }
                    CloseView();
                } else {
                    MessageManager.Show(LanguageManager.GetWord("TrumpTuPoView_100"));
                }
            };
            lbl_property = FindInChild<UILabel>("left/lbl_property");
            scrollView = FindInChild<UIScrollView>("right");
            grid = FindInChild<UIGrid>("right/grid");
            itemObj = FindChild("right/grid/item");
            // The template row stays hidden; only the clones made in showItems are shown.
            itemObj.SetActive(false);
        }

        protected override void HandleAfterOpenView() {
            // The rows are rebuilt before ResetPosition so the scroll view resets against the new
            // content.
            showProperty();
            showItems();
            scrollView.ResetPosition();
        }

        #endregion

        /// <summary>
        /// 弹出卡牌突破界面
        /// </summary>
        /// <param name="trumpVo"></param>
        public void OpenView(TrumpVo trumpVo) {
            // A null card opens nothing and leaves the previously stored card and level in place.
            if (trumpVo == null) {
                return;
            }
            curTrumpVo = trumpVo;
            // Set before opening because HandleAfterOpenView indexes both config tables with it.
            tuPoLvl = Singleton<TrumpMode>.Instance.GetNowQuality(curTrumpVo.pTrump);
            OpenView();
        }

        /// <summary>
        /// 显示卡牌属性
        /// </summary>
        private void showProperty() {
            String propertyText = String.Empty;

            // advance is indexed by level, then entry, then [type, value]; an entry [5, 30] at
            // this level becomes the attribute word for Role.Attr5 followed by " +30" on its own
            // line.
            uint[][][] p = curTrumpVo.SysTrump.advance;
            uint[][] p2 = p[tuPoLvl];
            for (int i = 0; i < p2.Length; i++) {
                //[0] 代表加成属性类型，[1]加成数值
                propertyText += LanguageManager.GetWord("Role.Attr" + p2[i][0]) + " +" +  p2[i][1] + "\n";

            }
            // The whole list is wrapped in one color tag that [-] closes.
            lbl_property.text = "[1aba00]" + propertyText + "[-]";
        }

        /// <summary>
        /// 注册UpdateHander
        /// </summary>
        public override void RegisterUpdateHandler() {
            // Paired with CancelUpdateHandler; both models feed the same DataUpdated.
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }
        /// <summary>
        /// 取消UpdateHander
        /// </summary>
        public override void CancelUpdateHandler() {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code) {
            // A bag change and a fortune change both only refresh the counts; the rows are not
            // rebuilt.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) {
                UpdateNowGoodsCount();
            } else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE) {
                UpdateNowGoodsCount();
            }
        }


        /// <summary>
        /// 数据更新后更新界面
        /// </summary>
        private void UpdateNowGoodsCount() {
            uint[][][] p = curTrumpVo.SysTrump.advance_needs;
            uint[][] p2 = p[tuPoLvl];

            // With no rows built yet there is nothing to refresh.
            if (showItem.Count < 1) {
                return;
            }
            //循环检查是否符合突破条件
            for (int i = 0; i < showItem.Count; i++) {
                GameObject go = showItem[i];
                // Assumes the row count still equals the entries at tuPoLvl, which only
                // OpenView(TrumpVo) changes.
                setItemData(go, p2[i][0], p2[i][1]);
            }
            grid.Reposition();
        }

        /// <summary>
        /// 显示突破所需条件
        /// </summary>
        private void showItems() {
            for (int i = 0; i < showItem.Count; i++) {
                NGUITools.Destroy(showItem[i]);
            }
            showItem.Clear();
            // Rows are cloned per entry at the current level; each entry is [goodsId, needed
            // count].
            uint[][][] p = curTrumpVo.SysTrump.advance_needs;
            uint[][] p2 = p[tuPoLvl];
            for (int i = 0; i < p2.Length; i++) {
                // Clones of the hidden template; showItems destroys the previous rows each open,
                // so rows do not pile up.
                GameObject go = NGUITools.AddChild(grid.gameObject, itemObj);
                go.SetActive(true);
                setItemData(go, p2[i][0], p2[i][1]);
                showItem.Add(go);
            }
            grid.Reposition();
        }

        /// <summary>
        /// 添加突破所需元素
        /// </summary>
        /// <param name="go">物体</param>
        /// <param name="goodsId">物品ID</param>
        /// <param name="count">需要数据</param>
        private void setItemData(GameObject go, uint goodsId, uint count) {
            string name, color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            // The color code from GetNameColor prefixes the name and [-] closes it.
            NGUITools.FindInChild<UILabel>(go, "name").text = color + name + "[-]";

            int myCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            // Owned below needed uses the shortfall color: owning 2 of 5 shows 2/5 in [ee0001],
            // while owning 5 or more shows it in [1aba00].
            string colora = myCount < count ? "[ee0001]" : "[1aba00]";
            NGUITools.FindInChild<UILabel>(go, "count").text = colora + myCount + "/" + count + "[-]";
            // AddMissingComponent keeps one container per row, so a count refresh reuses it
            // instead of adding another.
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();


            ic.transform.localScale = new Vector3(0.8f, 0.8f);
            ic.setGoods(goodsId);

            ic.setItemCount(0, true, false);
            ic.updateGoodsSprite();

            // Assigning onClick replaces the earlier handler, so refreshes do not stack calls; the
            // closure captures this row's goodsId.
            NGUITools.FindInChild<Button>(go, "btn_go").onClick = (GameObject o) => {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
            };
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        void gom() {
            CloseView();
        }

    }
}
