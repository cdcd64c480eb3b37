/*
 * Runs a twelve-card flip lottery screen, driven by updates from DivinationMode and requests sent
 * through DivinationControl. On open it sends request_79_1 and stays hidden behind the waiting
 * view until the first code 1 update. Code 1 refreshes the prize pool, last winner, log and cost
 * display, code 3 redraws the cards, and code 2 opens the drawn cards: one card at once, several
 * after a replayed deal animation. Slot positions 1 to 12 map to cards[pos - 1] and to the card
 * object's numeric name. Flipping scales the back ("Beimian") and face ("item") children in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PCustomDataType;


using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.main;
using com.game.utils;
using com.game.module.test;
using com.game.consts;
using com.game.sound;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationView : BaseView<DivinationView>
    {
        // 界面布局
        /// <summary>
        /// 资源
        /// </summary>
        private UISprite spr_countIcon;

        /// <summary>
        /// 奖金池
        /// </summary>
        private UILabel lbl_bonous_pool;

        /// <summary>
        /// 抽奖记录
        /// </summary>
        private UILabel lbl_log;

        /// <summary>
        /// 最大奖励获得者
        /// </summary>
        private UILabel lbl_winner;

        /// <summary>
        /// Shown in place of lbl_winner when the model has no last winner, with a fixed fallback
        /// text.
        /// </summary>
        private UILabel lbl_winner2;
        /// <summary>
        /// 剩余多少钻石
        /// </summary>
        private UILabel lbl_diam;

        /// <summary>
        /// 底部提示
        /// </summary>
        private UILabel lbl_bottomDesc;

        /// <summary>
        /// 翻牌消耗
        /// </summary>
        private UILabel lbl_diamNum;

        /// <summary>
        /// X次
        /// </summary>
        private UILabel labl_count;
        /// <summary>
        /// Text on the refresh button that shows the free refresh count; it is swapped with
        /// spr_countIcon and labl_count once no free refreshes remain.
        /// </summary>
        private UILabel lab_label;

        /// <summary>
        /// 开局
        /// </summary>
        private Button btn_start;

        /// <summary>
        /// 一键翻牌
        /// </summary>
        private Button btn_startAll;

        /// <summary>
        /// 刷新卡牌
        /// </summary>
        private Button btn_flash;

        /// <summary>
        /// 重置翻牌
        /// </summary>
        private Button btn_reset;

        /// <summary>
        /// Parent under the scroll view that receives the eleven cloned cards.
        /// </summary>
        private GameObject cardsObj;

        /// <summary>
        /// Template card named "1"; it serves as slot 1 itself and is cloned for slots 2 to 12.
        /// </summary>
        private GameObject _cardItem;

        /// <summary>
        /// 钻石默认图标
        /// </summary>
        private GameObject diamIcon;

        /// <summary>
        /// 克隆的物体容器
        /// </summary>
        private GameObject cloneParent;

        /// <summary>
        /// 滑动容器
        /// </summary>
        private UIScrollView scrollView;

        /// <summary>
        /// Slot count; hadDrawCount equal to this value means every card has been drawn, and card
        /// positions from the model run from 1 to this value.
        /// </summary>
        private const int cardsItemCount = 12;

        /// <summary>
        /// An entry per card is appended each time a deal animation starts; playCardsAnimation
        /// reads entries 0 to 11 to move the cards back.
        /// </summary>
        private List<Vector3> list_cardItemPos = new List<Vector3>();

        /// <summary>
        /// Index i holds the card whose name is i + 1.
        /// </summary>
        private List<GameObject> cards = new List<GameObject>();

        /// <summary>
        /// 正在播放开始动画
        /// </summary>
        private bool isPlayStartAnima;

        /// <summary>
        /// The first code 1 update closes the waiting view and shows this view; Reset sets it back
        /// to true when the view closes.
        /// </summary>
        private bool isFirstUpdate = true;

        /// <summary>
        /// Effect replayed after an ordinary draw.
        /// </summary>
        private GameObject effectObj;

        /// <summary>
        /// Effect played instead of effectObj when DivinationMode reports isMy_grandReward.
        /// </summary>
        private GameObject bigEffectObj;

        private UIScrollView scrollViewLog;

        /// <summary>
        /// Items from the latest code 2 update, kept so the delayed DivinationViewOpenCard can
        /// still open them.
        /// </summary>
        private List<PDivineItem> CurrentpItem = new List<PDivineItem>();

        public override string url
        {
            get
            {
                return "UI/Divination/DivinationView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                // Also passed to the rules window and used as the prefix of the confirm key in
                // CardsOnClick.
                return 170;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Binds widgets by child path and hooks button handlers, then builds all twelve cards;
        /// this must run before any data update, which indexes into cards.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
                {
                    CloseView();
                };

            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o)
                 {
                     global::com.game.Public.Rules.RulesView.instance.ShowWindow(170);
                 };

            lbl_bonous_pool = FindInChild<UILabel>("left/num");

            lbl_log = FindInChild<UILabel>("left/ScrollView/desc");
            scrollViewLog = FindInChild<UIScrollView>("left/ScrollView");

            lbl_winner = FindInChild<UILabel>("left/maxRewardBg/desc");
            lbl_winner2 = FindInChild<UILabel>("left/maxRewardBg/desc2");
            lbl_diam = FindInChild<UILabel>("right/icon/num");


            lbl_bottomDesc = FindInChild<UILabel>("right/desc");
            lbl_bottomDesc.text = LanguageManager.GetWord("DivinationView_100");

            FindInChild<UILabel>("left/lblRewardName").text = LanguageManager.GetWord("DivinationView_300");

            lbl_diamNum = FindInChild<UILabel>("right/icon/num");

            btn_start = FindInChild<Button>("right/btn_start");
            btn_startAll = FindInChild<Button>("right/btn_startAll");
            btn_flash = FindInChild<Button>("right/btn_flash");
            btn_reset = FindInChild<Button>("right/btn_reset");


            spr_countIcon = FindInChild<UISprite>("right/btn_flash/icon");
            labl_count = FindInChild<UILabel>("right/btn_flash/icon/count");
            lab_label = FindInChild<UILabel>("right/btn_flash/label");

            diamIcon = FindChild("right/icon");

            cardsObj = FindChild("scrollview/cards");
            _cardItem = FindChild("scrollview/cards/1");
            scrollView = FindInChild<UIScrollView>("scrollview");

            btn_start.onClick = onClickBtnStart;
            btn_startAll.onClick = onClickBtnStartAll;
            btn_flash.onClick = onClickBtnFlash;
            btn_reset.onClick = onClickBtnReset;
            cloneParent = FindChild("cloneParent");

            effectObj = FindChild("left/30086");
            effectObj.SetActive(false);

            bigEffectObj = FindChild("left/Sprite/30014");
            bigEffectObj.gameObject.SetActive(false);

            // Card names are parsed back into positions by byte.Parse in CardsOnClick and
            // int.Parse in the flip code, so they must stay the plain numbers 1 to 12.
            for (var i = 1; i <= cardsItemCount; ++i)
            {
                GameObject cardItemObj;
                if (i == 1)
                {
                    cardItemObj = _cardItem;
                }
                else
                {
                    cardItemObj = NGUITools.AddChild(cardsObj, _cardItem);
                    cardItemObj.name = i.ToString();
                }

                cards.Add(cardItemObj);

                var cardItemCopyBgObj = NGUITools.FindChild(cardItemObj, "Beimian");
                var cardItemCopyBgBtn = cardItemCopyBgObj.GetComponent<Button>();
                // The click is wired to the back face, which setCardItem hides once a card shows
                // goods, so only face-down cards react.
                cardItemCopyBgBtn.onClick = CardsOnClick;
            }
            scrollView.ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            // Requests the initial state and hides the view; DataUpdatedWithParam reveals it when
            // code 1 arrives.
            DivinationControl.Instance.request_79_1();

            this.gameObject.SetActive(false);
            WaitingView.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            DivinationMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            DivinationMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Dispatches on the model's update code: 1 for summary data, 3 for a card redraw, 2 for
        /// drawn items carried in param.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                if (isFirstUpdate)
                {
                    WaitingView.Instance.CloseView();
                    this.gameObject.SetActive(true);
                    showAllCardItem();
                    isFirstUpdate = false;
                }


                updateLeftInfo();
                updateDiam();
            }
            else if (code == 3)
            {
                showAllCardItem();
            }
            else if (code == 2)
            {
                var list = param as List<PDivineItem>;
                CurrentpItem = list;


                // Deactivating an already active effect before activating it makes it start again.
                if (CurrentpItem.Count == 1)
                {
                    if (!DivinationMode.Instance.isMy_grandReward)
                    {
                        if (effectObj.activeSelf)
                        {
                            effectObj.SetActive(false);
                        }
                        effectObj.SetActive(true);
                    }
                    else
                    {
                        if (bigEffectObj.activeSelf)
                        {
                            bigEffectObj.SetActive(false);
                        }
                        bigEffectObj.gameObject.SetActive(true);
                    }
                    
                    // Opens the single card at its reported position; the effect flags only take
                    // effect for goods 900002.
                    openOneCard(CurrentpItem[0].pos, CurrentpItem[0].goodsId, CurrentpItem[0].num,false,true);

                }
                else
                {
                    // Several items replay the deal animation first. Its second pass starts after
                    // 1.8 s and its delays add up to 0.12 + 0.11 + … + 0.01 = 0.78 s, plus 0.1 s
                    // of tweening, so it ends near 2.7 s, before the 3.5 s timer opens the cards.
                    UpdateCardByAll();
                    vp_Timer.In(3.5f, DivinationViewOpenCard);
                    
                }
                

            }
        }

        /// <summary>
        /// Opens every stored item, then plays the effect that matches isMy_grandReward.
        /// </summary>
        void DivinationViewOpenCard()
        {
            foreach (var item in CurrentpItem)
            {
                openOneCard(item.pos, item.goodsId, item.num,false,true);
            }
            if (!DivinationMode.Instance.isMy_grandReward)
            {
                effectObj.SetActive(true);
            }
            else
            {
                if (bigEffectObj.activeSelf)
                {
                    bigEffectObj.SetActive(false);
                }
                bigEffectObj.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Chooses which controls show. Once drawing has started or the deal animation is running,
        /// the start buttons hide, and the cost shows until all 12 are drawn. Before that, only the
        /// start buttons show. btn_reset is hidden in every branch.
        /// </summary>
        private void updateDiam()
        {
            if (DivinationMode.Instance.hadDrawCount > 0 || isPlayStartAnima)
            {
                if (DivinationMode.Instance.hadDrawCount == cardsItemCount)
                {
                    diamIcon.SetActive(false);
                    btn_reset.SetActive(false);
                    NGUITools.SetActive(lbl_bottomDesc, false);
                }
                else
                {
                    diamIcon.SetActive(true);
                    btn_reset.SetActive(false);
                    lbl_diamNum.text = getDiamString();
                    NGUITools.SetActive(lbl_bottomDesc, true);
                }

                btn_start.SetActive(false);
                btn_flash.SetActive(false);
                btn_startAll.SetActive(false);
            }
            else
            {
                btn_start.SetActive(true);
                btn_flash.SetActive(true);
                btn_startAll.SetActive(true);
                diamIcon.SetActive(false);
                NGUITools.SetActive(lbl_bottomDesc, false);
                btn_reset.SetActive(false);
            }

            // Table 4709 holds pairs per draw: diam[2k] is the price of draw k + 1 and diam[2k +
            // 1] its money type. The count is clamped to 11 so a finished board still reads the
            // last pair. For example, hadDrawCount 3 reads type diam[7].
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709u);
            var count = DivinationMode.Instance.hadDrawCount;
            if (count == cardsItemCount)
            {
                count = cardsItemCount - 1;
            }

            diamIcon.GetComponent<UISprite>().spriteName = info.diam[count * 2 + 1] == 1 ? "icon_ls_1" : "icon_bz_1";
        }

        /// <summary>
        /// A count of 0 or 1 gives a fixed word, 12 gives an empty string, and otherwise the price
        /// of the next draw is used; for example, count 5 reads diam[10].
        /// </summary>
        private string getDiamString()
        {
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709u);
            var count = DivinationMode.Instance.hadDrawCount;
            var float_value = string.Empty;
            if (count <= 1)
            {
                float_value = LanguageManager.GetWord("DivinationView_400");
            }
            else
            {
                if (count == cardsItemCount)
                {
                    return string.Empty;
                }


                float_value = info.diam[count * 2].ToString();
            }

            return float_value;

        }

        private void updateLeftInfo()
        {
            // The label must hold a plain unsigned number, since the previous pool value is read
            // back from it.
            var lastValue = uint.Parse(lbl_bonous_pool.text);
            var addSumValue = DivinationMode.Instance.bonous_pool - lastValue;
            // The count-up only runs when the pool grew; otherwise the label keeps its current
            // text.
            if (DivinationMode.Instance.bonous_pool > lastValue)
            {
                effectTask = CoroutineManager.StartCoroutine(bonous_poolEffect(lastValue, addSumValue), true);
            }

            // Builds the winner line from NGUI color-tagged segments: name, fixed words, amount
            // and closing words.
            if (DivinationMode.Instance.list_lastWinner.Count > 0)
            {

                NGUITools.SetActive(lbl_winner2, false);
                lbl_winner.text = string.Format("[4958c5]{0}[-]", DivinationMode.Instance.list_lastWinner[0].roleName) +
                                  String.Format("[5e4641]{0}[-]",LanguageManager.GetWord("DivinationView_600") +
                                                                         LanguageManager.GetWord("DivinationView_700"))
                                  + String.Format("[f96900]{0}[-]", DivinationMode.Instance.list_lastWinner[0].num.ToString()) +
                                  String.Format("[5e4641]{0}[-]",LanguageManager.GetWord("DivinationView_800"));
            }
            else
            {
                lbl_winner.text = string.Empty;
                NGUITools.SetActive(lbl_winner2, true);
                lbl_winner2.text = LanguageManager.GetWord("DivinationView_900");
            }

            setDivinationLog();
        }

        /// <summary>
        /// 奖池变化特效
        /// </summary>
        private IEnumerator bonous_poolEffect(uint lastValue, uint addSumValue)
        {
            uint steps = 30;
            uint addValue = addSumValue / steps;
            for (var i = 1; i <= steps; ++i)
            {
                lastValue += addValue;
                yield return null;
                lbl_bonous_pool.text = lastValue.ToString();
                if (i == steps)
                {
                    lbl_bonous_pool.text = DivinationMode.Instance.bonous_pool.ToString();
                }
            }
        }


        /// <summary>
        /// Estimates display rows: one per entry, plus one when the name length, item-name length,
        /// digit count and 1 reach rowMaxValue. When rows pass 10 it returns the current index as a
        /// keep count; for example, eleven short entries return 10. Otherwise it returns the row
        /// count, which is at least the entry count, so nothing is trimmed.
        /// </summary>
        private int getLogRowCount(List<PDivineLog> list_log)
        {
            var rows = 0;
            for (var i = 0; i < list_log.Count; i++)
            {
                string color, color_16;
                GoodsConst.GetNameColor(list_log[i].goodsId, out color, out color_16);
                if ((list_log[i].roleName.Length + color.Length + list_log[i].num.ToString().Length + 1) >= rowMaxValue)
                {
                    rows++;
                }

                rows++;
                if (rows > 10)
                {
                    return i;
                }

            }

            return rows;
        }

        /// <summary>
        /// Character threshold past which a log entry is counted as wrapping onto a second row.
        /// </summary>
        private int rowMaxValue = 15;
        /// <summary>
        /// 设置抽奖记录
        /// </summary>
        private void setDivinationLog()
        {
            string logText = string.Empty;
            string compText = string.Empty;
            var list_log = DivinationMode.Instance.list_log;

            // RemoveRange and Reverse below act on the model's own list_log, not on a copy.
            var keepCount = getLogRowCount(list_log);

            if (list_log.Count > keepCount)
            {
                list_log.RemoveRange(keepCount, (list_log.Count - keepCount));
            }


            list_log.Reverse();

            for (int i = 0; i < list_log.Count; i++)
            {
                string color, color_16;
                GoodsConst.GetNameColor(list_log[i].goodsId, out color, out color_16);
                if (i > 0)
                {
                    compText = "\n";
                }
                // Each line holds the colored role name, a fixed word, the item name in its
                // quality color, and " X" followed by the count.
                logText = logText + compText + string.Format("[4958c5]{0}[-]", list_log[i].roleName) + ColorConst.Color1Text(LanguageManager.GetWord("DivinationView_1000")) + (color_16 + color) + " X" + list_log[i].num + "[-]";
            }

            lbl_log.text = logText;
            // Resets the scroll position so the rebuilt text is laid out from its start.
            scrollViewLog.ResetPosition();
        }

        /// <summary>
        /// Handles kept so Destroy can stop every coroutine this view starts.
        /// </summary>
        private CoroutineTask playTask;
        private CoroutineTask task1;
        private CoroutineTask task2;
        private CoroutineTask effectTask;
        /// <summary>
        /// 显示所有卡牌翻牌区item:道具，铜币，灵石... ...
        /// </summary>
        private void showAllCardItem()
        {
            // A nonzero free count shows text on the refresh button; otherwise the button shows
            // the price diam[0] from table 4794 with the bound-diamond icon.
            if (DivinationMode.Instance.refreshFreeCount != 0)
            {
                lab_label.gameObject.SetActive(true);
                spr_countIcon.gameObject.SetActive(false);
                lab_label.text = String.Format(LanguageManager.GetWord("DivinationView_1200"), DivinationMode.Instance.refreshFreeCount);

            }
            else
            {
                lab_label.gameObject.SetActive(false);
                spr_countIcon.gameObject.SetActive(true);
                var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4794u);

                labl_count.text = string.Format("{0}", priceVo.diam[0]);

                spr_countIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Diam_Bind);
            }

            List<PDivineItem> showItems = null;
            // Before any draw the preview items are placed face up by list order; after drawing
            // starts, the model's list_items are placed by position.
            if (DivinationMode.Instance.hadDrawCount > 0)
            {
                showItems = DivinationMode.Instance.list_items;
            }
            else
            {
                showItems = DivinationMode.Instance.GetShowlistItems();
            }

            // A null list leaves the cards as they were.
            if (showItems == null)
            {
                return;
            }

            if (DivinationMode.Instance.hadDrawCount > 0)
            {

                //翻开的卡片充满12格，每翻开一个不通过坐标取就需要用到这个标记。
                byte index = 0;
                for (var i = 0; i < showItems.Count; ++i)
                {
                    if (showItems[i].pos > 0)
                    {
                        var goodsId = showItems[i].goodsId;
                        var count = showItems[i].num;
                        setCardItem(cards[showItems[i].pos - 1], goodsId, count);
                    }
                    else
                    {
                        // Items without a position are face-down slots, taken in order from
                        // list_closePos, so that list needs an entry for each such item.
                        setCardItem(cards[DivinationMode.Instance.list_closePos[index] - 1], 0, 0);
                        index++;
                    }
                }
            }
            else
            {
                for (var i = 0; i < showItems.Count; ++i)
                {
                    var goodsId = showItems[i].goodsId;
                    var count = showItems[i].num;
                    setCardItem(cards[i], goodsId, count);
                }
            }
        }

        /// <summary>
        /// goodsId 0 shows the back and hides the face; any other id fills the ItemContainer and
        /// shows the face. Both scales are reset to 1 so a card left mid-tween still shows at full
        /// size.
        /// </summary>
        private void setCardItem(GameObject cardObj, uint goodsId, uint num)
        {
            var cardItemCopyBgObj = NGUITools.FindChild(cardObj, "Beimian");
            cardItemCopyBgObj.transform.localScale = Vector3.one;

            var cardItemObj = NGUITools.FindChild(cardObj, "item");
            if (cardItemObj != null && goodsId != 0)
            {
                var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(cardItemObj).initContainer();
                itemContainer.setGoods(goodsId);

                // The count shown for goods 900160 is forced to 0.
                if (goodsId == 900160u)
                {
                    num = 0;
                }
                itemContainer.setItemCount(num);
                itemContainer.updateGoodsSprite();

                var itemName = NGUITools.FindInChild<UILabel>(cardItemObj, "itemName");
                string outStr; Color colorValue;
                GoodsConst.GetNameColor(goodsId, out outStr, out colorValue);
                itemName.text = outStr;
                itemName.color = colorValue;

                cardItemCopyBgObj.SetActive(false);
                cardItemObj.SetActive(true);
            }
            else
            {
                cardItemCopyBgObj.SetActive(true);
                cardItemObj.SetActive(false);
            }

            cardItemObj.transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// Looks up the price of the next draw, clamped as in updateDiam. A positive price asks for
        /// confirmation first, with the wording chosen by whether the money type is 1. The confirm
        /// key joins panelID and type as strings, for example "1701". A zero price sends the
        /// request at once.
        /// </summary>
        private void CardsOnClick(GameObject go)
        {
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709u);
            var count = DivinationMode.Instance.hadDrawCount;
            if (count == cardsItemCount)
            {
                count = cardsItemCount - 1;
            }

            if (info.diam[count * 2] > 0)
            {
                string tips;
                if (info.diam[count * 2 + 1] == 1)
                {
                    tips = string.Format(LanguageManager.GetWord("DivinationView_1400"), info.diam[count * 2]);
                }
                else
                {
                    tips = string.Format(LanguageManager.GetWord("DivinationView_1500"), info.diam[count * 2],
                        StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)info.diam[count * 2 + 1]));
                }
                ConfirmMgr.Instance.ShowCommonAlert2(tips, panelID + info.diam[count*2 + 1].ToString() , ()=>
                {
                    var tt = go.transform.parent;
                    // The clicked object is the card's "Beimian" child, so the slot number comes
                    // from the parent's name; already opened positions are skipped.
                    var pos = byte.Parse(tt.name);
                    if (!DivinationMode.Instance.list_openPos.Contains(pos))
                    {
                        DivinationControl.Instance.request_79_2(pos);
                    }

                });
            }
            else
            {
                var tt = go.transform.parent;
                var pos = byte.Parse(tt.name);
                if (!DivinationMode.Instance.list_openPos.Contains(pos))
                {
                    DivinationControl.Instance.request_79_2(pos);
                }
            }
        }

        /// <summary>
        /// pos is 1-based. Only goods 900002 passes the effect flags on; other goods use the flip's
        /// defaults, which leave both effects off.
        /// </summary>
        private void openOneCard(byte pos, uint goodsId, uint num,bool playEffect43 = false,bool playEffect44 = true)
        {
            var cardObj = cards[pos - 1];

            setCardItem(cardObj, goodsId, num);
            
            if (goodsId == 900002u) 
            {
                playCardOpenOrCloseAnim(cardObj, true, playEffect43, playEffect44);
            }
            else
            {
                playCardOpenOrCloseAnim(cardObj, true);
            }
            

            SoundMgr.Instance.PlayUIAudio("3014");
        }


        /// <summary>
        /// Resets the card to face-down content, then plays the closing flip.
        /// </summary>
        private void closeOneCard(GameObject cardItem)
        {
            var index = int.Parse(cardItem.name) - 1;
            setCardItem(cards[index].gameObject, 0, 0);
            playCardOpenOrCloseAnim(cards[index], false);
        }

        /// <summary>
        /// Fakes a flip by scaling X between 1 and 0. Opening shrinks the back, then grows the
        /// face, hides the back, sets the effects and flies the icon to the bag. Closing runs the
        /// other way and turns both effects off. Handlers are added with oneShot true so they do
        /// not pile up over repeated flips.
        /// </summary>
        private void playCardOpenOrCloseAnim(GameObject cardObj, bool isOpen, bool playEffect43 = false, bool playEffect44 = false)
        {
            var index = int.Parse(cardObj.name);
            var topCard = NGUITools.FindChild(cardObj, "Beimian");
            topCard.SetActive(true);

            var cardItem = NGUITools.FindChild(cardObj, "item");
            cardItem.SetActive(true);

            var backTween = topCard.GetComponent<TweenScale>();
            var faceTween = cardItem.GetComponent<TweenScale>();

            var edgeScale = new Vector3(0, 1, 1);
            var fullScale = new Vector3(1, 1, 1);

            // Rewinds both tweens before from and to are overwritten, so a flip interrupted
            // earlier starts clean.
            backTween.ResetToBeginning();
            faceTween.ResetToBeginning();

            if (isOpen)
            {
                topCard.transform.localScale = backTween.from = Vector3.one;
                backTween.to = edgeScale;

                cardItem.transform.localScale = faceTween.from = edgeScale;
                faceTween.to = fullScale;

                EventDelegate.Add(backTween.onFinished, () =>
                {
                    faceTween.PlayForward();
                    topCard.SetActive(false);
                    NGUITools.FindChild(cardObj, "effect/30043").SetActive(playEffect43);
                    NGUITools.FindChild(cardObj, "effect/30044").SetActive(playEffect44);

                    moveItemToBag(NGUITools.FindInChild<UISprite>(cardItem, "icon"), index);
                }, true);
                backTween.PlayForward();
            }
            else
            {
                topCard.transform.localScale = backTween.from = edgeScale;
                backTween.to = Vector3.one;

                cardItem.transform.localScale = faceTween.from = Vector3.one;
                faceTween.to = edgeScale;

                EventDelegate.Add(faceTween.onFinished, () =>
                {
                    backTween.PlayForward();
                    NGUITools.FindChild(cardObj, "effect/30043").SetActive(false);
                    NGUITools.FindChild(cardObj, "effect/30044").SetActive(false);

                }, true);
                faceTween.PlayForward();
            }
        }

        /// <summary>
        /// Plays the deal animation only; it sends no request. The buttons stay disabled until
        /// Reset runs on close.
        /// </summary>
        private void onClickBtnStart(GameObject go)
        {
            for (var i = 0; i < cardsItemCount; ++i)
            {
                list_cardItemPos.Add(cards[i].transform.localPosition);
            }

            isPlayStartAnima = true;
            btn_start.isEnabled = false;
            btn_flash.isEnabled = false;
            btn_startAll.isEnabled = false;
            playTask = CoroutineManager.StartCoroutine(playStartAnimation(), true);
        }

        /// <summary>
        /// 重置翻牌区
        /// </summary>
        private void Reset()
        {
            isPlayStartAnima = false;
            isFirstUpdate = true;
            btn_start.isEnabled = true;
            btn_flash.isEnabled = true;
            btn_startAll.isEnabled = true;
        }

        /// <summary>
        /// Sums the table 4709 prices for the confirm text. minMoney skips pairs whose type is 11
        /// and maxMoney skips pairs whose type is 1. For example, pairs (0,1), (10,1), (20,11) give
        /// a minimum of 10 and a maximum of 20.
        /// </summary>
        private void onClickBtnStartAll(GameObject go)
        {
            uint minMoney = 0;
            uint maxMoney = 0;
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4709u);
            for (var i = 0; i < info.diam.Length; ++i)
            {
                minMoney += (((i % 2) == 1) ? ((info.diam[i] == 11) ? 0 : info.diam[i - 1]) : 0);
                maxMoney += (((i % 2) == 1) ? ((info.diam[i] == 1) ? 0 : info.diam[i - 1]) : 0);
            }
            var tips = String.Format(LanguageManager.GetWord("DivinationView_1600"), minMoney, maxMoney);
            ConfirmMgr.Instance.ShowOkCancelAlert2(tips, "DIVINATION_All", () =>
            {
                OnStartAllEventDivinationView();
            });
        }
        /// <summary>
        /// 一键翻牌更新牌
        /// </summary>
        private void UpdateCardByAll()
        {
            for (var i = 0; i < cardsItemCount; ++i)
            {
                list_cardItemPos.Add(cards[i].transform.localPosition);
            }

            isPlayStartAnima = true;
            btn_start.isEnabled = false;
            btn_flash.isEnabled = false;
            btn_startAll.isEnabled = false;
            playTask = CoroutineManager.StartCoroutine(playStartAnimation(), true);
        }

        /// <summary>
        /// 一键翻牌
        /// </summary>
        private void OnStartAllEventDivinationView()
        {
            // Position 0 lies outside the 1 to 12 card range and is sent for the one-click draw.
            DivinationControl.Instance.request_79_2(0);
        }

        private void onClickBtnFlash(GameObject go)
        {
            // No paid confirmation is shown when refreshCount is not positive or a free refresh
            // remains; the request goes out directly.
            if (DivinationMode.Instance.refreshCount <= 0)
            {
                DivinationControl.Instance.request_79_3();
                return;
            }

            if (DivinationMode.Instance.refreshFreeCount != 0)
            {
                DivinationControl.Instance.request_79_3();
                return;
            }

            //弹框
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4794u);
            var tips = string.Format(LanguageManager.GetWord("DivinationView_1700"), info.diam[0]);
            ConfirmMgr.Instance.ShowOkCancelAlert2(tips, "DIVINATION_FLASH", () =>
            {
                DivinationControl.Instance.request_79_3();
            });
        }



        private void onClickBtnReset(GameObject go)
        {
            // The reset price comes from table 4795 and is shown in the confirmation before
            // request_79_4.
            var info = BaseDataMgr.instance.GetDataById<SysPriceVo>(4795u);
            var tips = string.Format(LanguageManager.GetWord("DivinationView_1800"), info.diam[0]);
            ConfirmMgr.Instance.ShowOkCancelAlert2(tips, "DIVINATION_RESET", () =>
            {
                DivinationControl.Instance.request_79_4();
            });
        }

        /// <summary>
        /// Turns every card face down and waits a frame. It then deals all cards to (0, -240),
        /// waits 1.8 s and sends them back. updateDiam runs right after the return pass starts, not
        /// when it ends.
        /// </summary>
        private IEnumerator playStartAnimation()
        {
            for (var i = 0; i < cardsItemCount; ++i)
            {
                closeOneCard(cards[i]);
            }
            yield return null;

            task1 = CoroutineManager.StartCoroutine(playCardsAnimation(true), true);
            yield return new WaitForSeconds(1.8f);


            task2 = CoroutineManager.StartCoroutine(playCardsAnimation(false), true);


            updateDiam();
        }

        /// <summary>
        /// Staggers the cards with delays from 0.12 s down to 0.01 s, 0.78 s in total, each
        /// followed by a 0.1 s position tween.
        /// </summary>
        private IEnumerator playCardsAnimation(bool isSendCard)
        {
            var t = 0.13f;
            for (var i = 0; i < cardsItemCount; ++i)
            {
                t -= 0.01f;
                yield return new WaitForSeconds(t);
                Vector3 target;

                if (isSendCard)
                {
                    target = new Vector3(0 ,-240 ,0);
                }
                else
                {
                    target = list_cardItemPos[i];
                }

                TweenPosition.Begin(cards[i], 0.1f, target);
            }
        }



        protected override void HandleBeforeCloseView()
        {
            // Clears the animation flag and isFirstUpdate so the next open waits for fresh data
            // again.
            Reset();
        }

        /// <summary>
        /// Cancels the delayed open and stops every coroutine this view started, so none touches
        /// the destroyed widgets.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            vp_Timer.CancelAll("DivinationViewOpenCard");
            EffectMgr.Instance.RemoveAllUIEffect();
            cards.Clear(); list_cardItemPos.Clear();

            if (playTask != null)
            {
                CoroutineManager.StopCoroutine(playTask);
            }
            if (task1 != null)
            {
                CoroutineManager.StopCoroutine(task1);
            }
            if (task2 != null)
            {
                CoroutineManager.StopCoroutine(task2);
            }
            if (effectTask != null)
            {
                CoroutineManager.StopCoroutine(effectTask);
            }
        }

        /// <summary>
        /// Clones the card icon under cloneParent at the same world position and tweens it toward
        /// the bag button. The button's position is converted into cloneParent space because
        /// TweenPosition works in local coordinates.
        /// </summary>
        private void moveItemToBag(UISprite icon, int index)
        {
            UISprite tempIcon = UnityEngine.GameObject.Instantiate<UISprite>(icon, icon.transform.localPosition, icon.transform.localRotation);
            tempIcon.transform.parent = cloneParent.transform;
            tempIcon.transform.localScale = Vector3.one;
            tempIcon.transform.position = icon.transform.position;

            TweenPosition tp = tempIcon.gameObject.AddComponent<TweenPosition>();
            tp.from = tempIcon.transform.localPosition;
            Vector3 desV3 = cloneParent.transform.InverseTransformPoint(MainTopRightView.Instance.btnBeibao.transform.position);
            tp.to = desV3;

            TweenScale ts = tempIcon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(0.4f, 0.4f, 0f);
            tp.PlayForward();

            EventDelegate.Add(tp.onFinished, () =>
            {
                UnityEngine.GameObject.Destroy(tempIcon);
            });
        }
    }
}
