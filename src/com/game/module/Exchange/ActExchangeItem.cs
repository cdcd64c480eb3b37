/*
 * Drives one exchange entry in an activity panel. Init finds the child widgets and wires the
 * button and input events. SetExchangeInfo fills the cost and reward slots from a PExchange record
 * and starts a countdown. ShowNumInfo works out how many exchanges the player can afford and
 * enables or greys the exchange button. Update must be called every frame: it ticks the remaining
 * seconds and repeats the plus or minus step while a step button is held. The quantity is kept as
 * text in inpNum, and addInpNum, OnInpNumChange and ShowNumInfo all parse and clamp it against
 * maxNum.
 */
namespace Com.Game.Module.Exchange
{
    using com.game;
    using com.game.consts;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using System;
    using UnityEngine;

    public class ActExchangeItem
    {
        private const byte sourceNums = 6;
        private const byte sourceDes = 3;
        public GameObject obj;
        private UILabel labName;
        private UILabel labTime;
        private UILabel labelTimesLimit;
        private UIInput inpNum;
        public PExchange exchangeInfo;
        private Button btnExchange;
        private Button btnNext;
        private Button btnPre;
        private GameObject[] jiahaoObjs;
        private ItemContainer[] sourceItems;
        private UILabel[] labNums;
        private ItemContainer[] destItem;
        private UILabel[] labDestNum;
        private GameObject dengyuObj;
        private bool pressNext;
        private bool pressPre;
        private UISprite spOver;
        private bool isDiambind_Mgr;
        /// <summary>
        /// Upper bound for the quantity. ShowNumInfo recomputes it from owned amounts and the
        /// record's count, and always leaves it at least 1.
        /// </summary>
        private int maxNum;
        /// <summary>
        /// Countdown seconds copied from the record. It is unsigned, so Update only decrements it
        /// while it is positive.
        /// </summary>
        private uint remainSecond;
        /// <summary>
        /// Time.time of the last repeated step while a step button is held. It is reset to 0 when
        /// the button is released.
        /// </summary>
        private float lastAddTime;
        private float lastTime;
        /// <summary>
        /// Default position of dengyuObj. SetExchangeInfo restores it before it may move the object
        /// into a separator's place.
        /// </summary>
        private Vector3 dengyuPos;
        private Vector3 destPos;
        /// <summary>
        /// Index of the first unused cost slot. Reward items are laid out starting at this slot's
        /// position.
        /// </summary>
        private int num;

        /// <summary>
        /// Must run before Update or SetExchangeInfo, since both read the widgets that initView
        /// looks up. The entry stays hidden until SetExchangeInfo gets a non-null record.
        /// </summary>
        public void Init(GameObject obj)
        {
            this.obj = obj;
            obj.SetActive(false);
            this.initView();
        }

        public void Update()
        {
            if (this.obj.activeSelf)
            {
                int step;
                // Ticks once per elapsed second of Time.time rather than once per frame. Because
                // lastTime is reset to now, a long frame loses its extra time instead of catching
                // up.
                if ((this.remainSecond > 0) && ((Time.time - this.lastTime) >= 1f))
                {
                    this.remainSecond -= 1;
                    this.lastTime = Time.time;
                    this.SetTime();
                }
                // While a step button is held, the quantity steps by one every 0.3 seconds. When
                // both buttons are held, pressNext decides the direction.
                if ((this.pressNext || this.pressPre) && ((Time.time - this.lastAddTime) > 0.3f))
                {
                    this.lastAddTime = Time.time;
                    step = !this.pressNext ? -1 : 1;
                    this.addInpNum(step);
                }
            }
        }

        /// <summary>
        /// cap is the record's sum when it is 1 to 99, otherwise 99. A new value in 1..min(maxNum,
        /// cap) is accepted, and one at or above cap is forced to cap. Example: sum 5 and value 5
        /// plus 1 gives 6, so the input is set to 5. A result of 0, or one above maxNum but below
        /// cap, leaves the input unchanged.
        /// </summary>
        private void addInpNum(int add)
        {
            // Relies on OnInpNumChange having already reset non-numeric text to 1, because
            // int.Parse throws on such text.
            int amount = int.Parse(this.inpNum.value);
            amount += add;
            int cap = 0;
            cap = ((this.exchangeInfo.sum != 0) && (this.exchangeInfo.sum <= 0x63)) ? this.exchangeInfo.sum : 0x63;
            if (((amount > 0) && (amount <= this.maxNum)) && (amount <= cap))
            {
                this.inpNum.value = amount.ToString();
                this.ShowNumInfo(false);
            }
            if (amount >= cap)
            {
                this.inpNum.value = cap.ToString();
                this.ShowNumInfo(false);
            }
        }

        /// <summary>
        /// Builds the label from two NGUI colour-tagged parts: a localized caption plus the time
        /// formatted by TimeUtil, or two other localized words once remainSecond reaches 0.
        /// </summary>
        private void SetTime()
        {
            this.labTime.color = ColorConst.WHITE_COLOR;
            if (this.remainSecond > 0)
            {
                this.labTime.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("ActExchangeItem_600")) + string.Format("[5e4641]{0}[-]", TimeUtil.GetTimeDdHhmmNew((int) this.remainSecond));
            }
            else
            {
                this.labTime.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("ActExchangeItem_700")) + string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("ActExchangeItem_100"));
            }
        }

        /// <summary>
        /// Looks up every child widget by name, adds ItemContainer components where they are
        /// missing, and hooks up the events. It builds six cost slots, three reward slots and five
        /// objects placed between the cost slots.
        /// </summary>
        private void initView()
        {
            this.btnExchange = NGUITools.FindInChild<Button>(this.obj, "btn_exchange");
            this.btnNext = NGUITools.FindInChild<Button>(this.obj, "btn_next");
            this.btnPre = NGUITools.FindInChild<Button>(this.obj, "btn_prev");
            this.labName = NGUITools.FindInChild<UILabel>(this.obj, "name");
            this.labTime = NGUITools.FindInChild<UILabel>(this.obj, "time");
            this.labelTimesLimit = NGUITools.FindInChild<UILabel>(this.obj, "timesLimit");
            this.inpNum = NGUITools.FindInChild<UIInput>(this.obj, "inp_exchnum");
            // Start at 1 so the parses in ShowNumInfo and addInpNum have a number before any
            // record is shown.
            this.inpNum.value = "1";
            this.spOver = NGUITools.FindInChild<UISprite>(this.obj, "over");
            NGUITools.SetActive(this.spOver, false);
            this.jiahaoObjs = new GameObject[5];
            for (int i = 0; i < this.jiahaoObjs.Length; i++)
            {
                this.jiahaoObjs[i] = NGUITools.FindChild(this.obj, "jaihao" + i);
            }
            this.sourceItems = new ItemContainer[6];
            this.labNums = new UILabel[6];
            this.destItem = new ItemContainer[3];
            this.labDestNum = new UILabel[3];
            for (int n = 0; n < this.sourceItems.Length; n++)
            {
                GameObject child = NGUITools.FindChild(this.obj, "source" + n);
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(child);
                container.initContainer();
                container.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                this.sourceItems[n] = container;
                this.labNums[n] = NGUITools.FindInChild<UILabel>(this.obj, "num" + n);
            }
            for (int destIndex = 0; destIndex < this.destItem.Length; destIndex++)
            {
                GameObject destChild = NGUITools.FindChild(this.obj, "dest" + destIndex);
                ItemContainer destContainer = NGUITools.AddMissingComponent<ItemContainer>(destChild);
                destContainer.initContainer();
                destContainer.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                this.destItem[destIndex] = destContainer;
                this.labDestNum[destIndex] = NGUITools.FindInChild<UILabel>(this.obj, "numdest" + destIndex);
                this.labDestNum[destIndex].color = ColorConst.WHITE_COLOR;
            }
            GameObject dest = NGUITools.FindChild(this.obj, "dest0");
            this.destPos = dest.transform.localPosition;
            this.dengyuObj = NGUITools.FindChild(this.obj, "dengyu");
            this.dengyuPos = this.dengyuObj.transform.localPosition;
            this.btnExchange.onClick = new UIWidgetContainer.VoidDelegate(this.ExchangeOnClick);
            this.btnNext.onClick = new UIWidgetContainer.VoidDelegate(this.NextOnClick);
            this.btnPre.onClick = new UIWidgetContainer.VoidDelegate(this.PreOnClick);
            // onPress tracks the held state for Update's auto-repeat. Stamping Time.time on press
            // delays the first repeat by 0.3 seconds after the tap step from onClick.
            this.btnNext.onPress = delegate (GameObject go, bool state) {
                this.pressNext = state;
                this.lastAddTime = !state ? 0f : Time.time;
            };
            this.btnPre.onPress = delegate (GameObject go, bool state) {
                this.pressPre = state;
                this.lastAddTime = 0f;
                this.lastAddTime = !state ? 0f : Time.time;
            };
            // Every edit to the quantity field is checked by OnInpNumChange.
            this.inpNum.onChange.Add(new EventDelegate(new EventDelegate.Callback(this.OnInpNumChange)));
            this.SetTime();
        }

        /// <summary>
        /// Forces the typed quantity into 1..maxNum. Text that does not parse, or a value below 1,
        /// becomes 1, and values above maxNum become maxNum. Example: maxNum 4 and typed 12 gives
        /// 4.
        /// </summary>
        private void OnInpNumChange()
        {
            int result = 0;
            if (!int.TryParse(this.inpNum.value, out result))
            {
                this.inpNum.value = "1";
            }
            else if (result < 1)
            {
                this.inpNum.value = "1";
            }
            else if (result > this.maxNum)
            {
                this.inpNum.value = this.maxNum.ToString();
            }
        }

        /// <summary>
        /// Hides the entry for a null record. Otherwise it resets the quantity to 1, restarts the
        /// countdown, fills the cost slots in order, places the reward items into the slot
        /// positions after the last cost, and then calls ShowNumInfo.
        /// </summary>
        public void SetExchangeInfo(PExchange info)
        {
            this.exchangeInfo = info;
            if (info == null)
            {
                this.obj.SetActive(false);
            }
            else
            {
                this.obj.SetActive(true);
                this.inpNum.value = 1.ToString();
                this.remainSecond = this.exchangeInfo.countdown;
                this.lastTime = Time.time;
                this.SetTime();
                int sumCap = 0;
                int countCap = 0;
                // Both caps read 0 or anything above 99 as 99. For example, sum 0 and count 3 give
                // the caption followed by 3/99.
                sumCap = (this.exchangeInfo.sum != 0) && (this.exchangeInfo.sum <= 0x63) ? (this.exchangeInfo.sum) : 0x63;
                countCap = (this.exchangeInfo.count != 0) && (this.exchangeInfo.count <= 0x63) ? (this.exchangeInfo.count) : 0x63;
                this.labName.text = this.exchangeInfo.name;
                ExchangeMode.LimitType type = (ExchangeMode.LimitType) this.exchangeInfo.type;
                this.btnExchange.label.text = LanguageManager.GetWord("ActExchangeItem_800") + countCap + "/" + sumCap;
                // Restore the default position first, because the loop below moves dengyuObj when
                // the record has fewer than six costs.
                this.dengyuObj.transform.localPosition = this.dengyuPos;
                bool firstUnused = true;
                this.num = 0;
                for (int i = 0; i < this.sourceItems.Length; i++)
                {
                    if (i < this.exchangeInfo.costList.Count)
                    {
                        this.sourceItems[i].SetActive(true);
                        NGUITools.SetActive(this.labNums[i], true);
                        this.sourceItems[i].setGoods(this.exchangeInfo.costList[i].id, 0u, true);
                        this.sourceItems[i].updateGoodsSprite(true);
                        if ((i > 0) && (this.jiahaoObjs[i - 1] != null))
                        {
                            this.jiahaoObjs[i - 1].SetActive(true);
                        }
                    }
                    else
                    {
                        this.sourceItems[i].SetActive(false);
                        NGUITools.SetActive(this.labNums[i], false);
                        if ((i > 0) && (this.jiahaoObjs[i - 1] != null))
                        {
                            this.jiahaoObjs[i - 1].SetActive(false);
                        }
                        // Only the first empty slot counts here. For example, three costs give num
                        // 3 and put dengyuObj at jiahaoObjs[2], between the last cost and the
                        // rewards.
                        if (firstUnused)
                        {
                            this.num = i;
                            firstUnused = false;
                            this.dengyuObj.transform.localPosition = this.jiahaoObjs[i - 1].transform.localPosition;
                        }
                    }
                }
                // Rewards reuse the positions of cost slots num, num+1 and onward. Example: four
                // costs and two rewards put dest0 at source4 and dest1 at source5, with
                // jiahaoObjs[4] shown between them and none after the last reward.
                for (int j = this.num; j < (this.exchangeInfo.targeList.Count + this.num); j++)
                {
                    // A reward that would fall past the sixth slot position is hidden instead of
                    // placed.
                    if (j < 6)
                    {
                        if ((j - this.num) < this.exchangeInfo.targeList.Count)
                        {
                            this.destItem[j - this.num].gameObject.SetActive(true);
                            this.labDestNum[j - this.num].gameObject.SetActive(true);
                            this.destItem[j - this.num].transform.localPosition = this.sourceItems[j].transform.localPosition;
                            this.destItem[j - this.num].setGoods(this.exchangeInfo.targeList[j - this.num].id, 0u, true);
                            this.destItem[j - this.num].updateGoodsSprite(true);
                            this.labDestNum[j - this.num].transform.localPosition = this.labNums[j].transform.localPosition;
                            this.labDestNum[j - this.num].text = this.exchangeInfo.targeList[j - this.num].count.ToString();
                            if (((j < this.jiahaoObjs.Length) && (this.jiahaoObjs[j] != null)) && ((j - this.num) != (this.exchangeInfo.targeList.Count - 1)))
                            {
                                this.jiahaoObjs[j].SetActive(true);
                            }
                        }
                        else
                        {
                            this.destItem[j - this.num].gameObject.SetActive(false);
                            this.labDestNum[j - this.num].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.destItem[j - this.num].gameObject.SetActive(false);
                        this.labDestNum[j - this.num].gameObject.SetActive(false);
                    }
                }
                // Hides reward slots beyond the length of targeList, because the loop above never
                // visits them.
                for (int k = 0; k < 3; k++)
                {
                    if ((k + 1) > this.exchangeInfo.targeList.Count)
                    {
                        this.destItem[k].gameObject.SetActive(false);
                        this.labDestNum[k].gameObject.SetActive(false);
                    }
                }
                // With true, ShowNumInfo runs a second pass on itself with false.
                this.ShowNumInfo(true);
            }
        }

        /// <summary>
        /// For each cost, it finds the owned amount: the bag count, or a money value for ids 900001
        /// to 900003. It turns the label red when the amount owned is below count times quantity,
        /// and lowers maxNum to owned divided by count. Any short cost except id 900002 disables
        /// the button. A shortfall on 900002 instead sets isDiambind_Mgr, so ExchangeOnClick asks
        /// for a second confirmation.
        /// </summary>
        public void ShowNumInfo(bool bSetNum)
        {
            this.isDiambind_Mgr = false;
            int quantity = int.Parse(this.inpNum.value);
            this.btnExchange.label.color = new Color(254f, 1f, 0.4901961f);
            this.btnExchange.label.effectStyle = UILabel.Effect.Outline;
            NGUITools.SetButtonEnabled(this.btnExchange, true);
            // 999999999 means no limit yet. If nothing lowers it, it becomes 1 at the end.
            this.maxNum = 0x3b9ac9ff;
            NGUITools.SetActive(this.spOver, (this.exchangeInfo.type != 0) && (this.exchangeInfo.count == 0));
            if ((this.exchangeInfo.type != 0) && (this.exchangeInfo.count == 0))
            {
                this.btnExchange.label.color = Color.gray;
                this.btnExchange.label.effectStyle = UILabel.Effect.None;
            }
            NGUITools.SetActive(this.spOver, false);
            for (int i = 0; i < 6; i++)
            {
                if (i < this.exchangeInfo.costList.Count)
                {
                    uint owned = (uint) Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.exchangeInfo.costList[i].id, -1);
                    int totalCost = ((int) this.exchangeInfo.costList[i].count) * quantity;
                    if (this.exchangeInfo.costList[i].id == 900001)
                    {
                        owned = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                        this.labNums[i].text = this.exchangeInfo.costList[i].count.ToString();
                    }
                    else if (this.exchangeInfo.costList[i].id == 900002)
                    {
                        owned = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                        this.labNums[i].text = this.exchangeInfo.costList[i].count.ToString();
                        this.isDiambind_Mgr = totalCost > owned;
                    }
                    else if (this.exchangeInfo.costList[i].id == 900003)
                    {
                        owned = MeVo.instance.gold;
                        this.labNums[i].text = this.exchangeInfo.costList[i].count.ToString();
                    }
                    else
                    {
                        this.labNums[i].text = owned + "/" + this.exchangeInfo.costList[i].count;
                    }
                    // Integer division gives the whole exchanges this cost allows. For example,
                    // owning 25 with a count of 10 gives 2.
                    int affordable = (int) (owned / this.exchangeInfo.costList[i].count);
                    affordable = affordable > 0 ? affordable : 0;
                    this.maxNum = Mathf.Min(this.maxNum, affordable);
                    // With a classify entry keyed 1 or 2, maxNum is also capped by count, with 0
                    // read as 99. Otherwise maxNum is replaced outright by count, and the
                    // affordability limit from above no longer applies.
                    if (this.exchangeInfo.classifyList.Find(o => ((o.key == 1) || (o.key == 2))) != null)
                    {
                        int countCap;
                        if (this.exchangeInfo.count == 0)
                        {
                            countCap = 0x63;
                        }
                        else
                        {
                            countCap = this.exchangeInfo.count;
                        }
                        int b = countCap;
                        this.maxNum = Mathf.Min(this.maxNum, b);
                    }
                    else
                    {
                        this.maxNum = this.exchangeInfo.count;
                    }
                    int sumCap = 0;
                    sumCap = (this.exchangeInfo.sum != 0) && (this.exchangeInfo.sum <= 0x63) ? (this.exchangeInfo.sum) : 0x63;
                    // The label is rewritten for each cost, so the button ends up showing the
                    // maxNum reached after the last cost.
                    this.btnExchange.label.text = LanguageManager.GetWord("ActExchangeItem_900") + this.maxNum + "/" + sumCap;
                    this.labNums[i].color = owned >= totalCost ? Color.white : Color.red;
                    // A type other than 0 together with a count of 0 also disables the button,
                    // unless the cost is id 900002.
                    if ((owned < totalCost) || ((this.exchangeInfo.type != 0) && (this.exchangeInfo.count == 0)))
                    {
                        if (this.exchangeInfo.costList[i].id != 900002)
                        {
                            this.btnExchange.label.color = Color.gray;
                            this.btnExchange.label.effectStyle = UILabel.Effect.None;
                            NGUITools.SetButtonEnabled(this.btnExchange, false);
                        }
                    }
                }
            }
            // Keeps the range 1..maxNum from being empty. This also covers a record with no costs,
            // where the loop never lowers the sentinel.
            if ((this.maxNum == 0x3b9ac9ff) || (this.maxNum == 0))
            {
                this.maxNum = 1;
            }
            if (bSetNum)
            {
                this.ShowNumInfo(false);
            }
        }

        /// <summary>
        /// The confirmation lists each reward as its coloured name, its per-exchange count when
        /// that is not 1, and the chosen quantity. On OK, it shows the waiting view for the button
        /// and sends DoExchange with the record id and quantity. When isDiambind_Mgr is set, a
        /// second alert must be accepted first.
        /// </summary>
        private void ExchangeOnClick(GameObject go)
        {
            string content = string.Empty;
            for (int i = 0; i < this.exchangeInfo.targeList.Count; i++)
            {
                string goodsName;
                string nameColor;
                GoodsConst.GetNameColor(this.exchangeInfo.targeList[i].id, out goodsName, out nameColor);
                content = content + nameColor + goodsName + ((this.exchangeInfo.targeList[i].count != 1) ? (" × " + this.exchangeInfo.targeList[i].count) : string.Empty) + "[-] ×" + this.inpNum.value;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ActExchangeItem_400") + content + "？", "OK_CANCEL", delegate {
                if (this.isDiambind_Mgr)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ActExchangeItem_500"), "ActExchange_Item", delegate {
                        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { this.btnExchange });
                        ushort count = ushort.Parse(this.inpNum.value);
                        Singleton<ExchangeMode>.Instance.DoExchange(this.exchangeInfo.id, count);
                    }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { this.btnExchange });
                    ushort count = ushort.Parse(this.inpNum.value);
                    Singleton<ExchangeMode>.Instance.DoExchange(this.exchangeInfo.id, count);
                }
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// Tap handlers step by one. Holding a button is handled by Update's repeat through
        /// onPress.
        /// </summary>
        private void NextOnClick(GameObject go)
        {
            this.addInpNum(1);
        }

        private void PreOnClick(GameObject go)
        {
            this.addInpNum(-1);
        }
    }
}
