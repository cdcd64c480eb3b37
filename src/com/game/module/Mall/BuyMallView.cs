/*
 * Shows a purchase dialog for one limited-stock mall entry (a PLimitGoods) and sends the buy
 * request for the chosen quantity. OpenView stores the goods and the open type.
 * HandleAfterOpenView then fills the item icon, name, description, price and owned count, and sets
 * the starting quantity. The slider and the three step buttons each keep _buyNum, the "n/cap"
 * input label, the slider position and the total-cost label in step, using plGoods.count as the
 * cap, or 99 through newCount when count is 0. A TweenPosition slides the window aside for a model
 * or name-colour preview, and closing tears down the preview, the role model and the label
 * registration.
 */
using System;
using com.game.consts;
using Assets.Scripts.com.game.module.Preview;
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;

namespace com.game.module.Mall
{
    public class BuyMallView : BaseView<BuyMallView>
    {
        public override string url
        {
            get
            {
                return "UI/Mall/BuyMallView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy { get { return true; } }

        private GameObject rolePreViewGo;
        private GameObject labelPreViewGo;
        private ItemContainer item;
        private UILabel labName;
        private UILabel labHav;
        private UILabel labDesc;
        private UILabel labPrice;
        private UILabel labNeed;
        private UILabel labInput;
        private UILabel labNamePreview;
        private UISprite spPrice;
        private UISprite spNeed;
        public Button btnBuy;
        public Button btnClose;


        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;


        /// <summary>
        /// The chosen quantity. Several handlers write it directly to skip the BuyNum setter's
        /// clamping and label text, and then write the labels themselves.
        /// </summary>
        private int _buyNum;
        /// <summary>
        /// Passed unchanged to MallMode.ApplyBuyGoods on purchase; it stays 1 until OpenView
        /// overwrites it.
        /// </summary>
        private byte openType = 1;
        private bool isFashion;//是否为时装
        private bool isShowPreview;
        private bool isDisPlay;
        private bool isColorChange;
        /// <summary>
        /// disPlayId and displayType come from the item's display data; the model preview only
        /// opens when disPlayId is above 0.
        /// </summary>
        private uint disPlayId;
        private GoodsDisplayType displayType;
        private TweenPosition tweenPosition;
        /// <summary>
        /// Invoked once at the end of HandleAfterOpenView and then cleared, so it does not run
        /// again on a later open.
        /// </summary>
        public EventDelegate.Callback guideCallback;

        private UISlider bar;

        /// <summary>
        /// The setter floors the value at 1. With no limit (sum 0 or count uint.MaxValue) it shows
        /// the bare number; otherwise it clamps to count and shows "n/count". The total is n times
        /// price, e.g. count 5, price 20, set 7 gives 5, "5/5" and 100.
        /// </summary>
        private int BuyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                if (plGoods.sum == 0 || plGoods.count == uint.MaxValue)
                {
                    labInput.text = _buyNum.ToString();
                }
                else
                {
                    if (_buyNum > plGoods.count)
                    {
                        _buyNum = (int)plGoods.count;
                    }
                    labInput.text = _buyNum + "/" + plGoods.count;
                }
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        private PCustomDataType.PLimitGoods plGoods;
        /// <summary>
        /// The quantity cap for the slider and buttons when plGoods.count is 0 (set to 99); a value
        /// of 0 means plGoods.count is the cap. HandleAfterOpenView resets it on each open, and the
        /// handlers only raise it to 99.
        /// </summary>
        private int newCount;
        protected override void Init()
        {
            // Kept hidden until HandleAfterOpenView has filled the contents and activates it.
            gameObject.SetActive(false);
            tweenPosition = this.FindInChild<TweenPosition>("window");
            // onTweenFinised runs whenever the window slide ends, in either direction, and shows
            // or hides the name preview to match.
            EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);
            rolePreViewGo = this.FindChild("window/modelpreview");
            rolePreViewGo.SetActive(false);
            labelPreViewGo = this.FindChild("window/labelpreview");
            labelPreViewGo.SetActive(false);
            labNamePreview = labelPreViewGo.FindInChild<UILabel>("name");

            item = FindChild("window/item").AddComponent<ItemContainer>().initContainer();

            labName = FindInChild<UILabel>("window/name");
            labHav = FindInChild<UILabel>("window/hav");
            labDesc = FindInChild<UILabel>("window/desc");
            labPrice = this.FindInChild<UILabel>("window/price/value");
            labNeed = this.FindInChild<UILabel>("window/need/value");
            spPrice = this.FindInChild<UISprite>("window/price/icon");
            spNeed = this.FindInChild<UISprite>("window/need/icon");

            labInput = this.FindInChild<UILabel>("window/num/input");

            btnBuy = FindInChild<Button>("window/btn_buy");
            btnClose = FindInChild<Button>("window/btn_close");

            // btn_a is bound to ReductionNum, which raises the quantity by one; btn_d to AddNum,
            // which lowers it by one; btn_m to RideNum, which steps by about ten.
            FindInChild<Button>("window/num/btn_a").onClick = ReductionNum;
            FindInChild<Button>("window/num/btn_d").onClick = AddNum;
            FindInChild<Button>("window/num/btn_m").onClick = RideNum;
            btnBuy.onClick = onBuyClick;
            btnClose.onClick = onCloseClick;
            bar = FindInChild<UISlider>("window/num/bar");
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Puts the window back at the tween's start so that the position checks in
            // onPreViewClick and onCloseClick begin from "from".
            tweenPosition.ResetToBeginning();
            tweenPosition.transform.localPosition = tweenPosition.from;
            // Goes through the setter only for an initial label; the quantity and labels are
            // overwritten near the end of this method.
            BuyNum = 1;
            // Only the first entry of plGoods.items is used here and elsewhere, so the list must
            // hold at least one item.
            item.setGoods(plGoods.items[0].id);
            item.setItemCount(plGoods.items[0].count);
            item.SetBind(plGoods.items[0].bind);
            item.updateGoodsSprite();

            spNeed.spriteName = spPrice.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);

            // A pipe-separated name holds one entry per job, picked with job minus 1; e.g. "A|B|C"
            // with job 2 shows "B". A pipe at index 0 is not taken as a separator because IndexOf
            // must be above 0.
            if (plGoods.name.IndexOf('|') > 0)
            {
                string[] nameArr = plGoods.name.Split('|');
                labName.text = nameArr[MeVo.instance.job - 1];
            }
            else
            {
                labName.text = plGoods.name;
            }

            labPrice.text = plGoods.price.ToString();
            // The owned count comes from the bag and is wrapped in an NGUI colour tag between two
            // localized strings.
            labHav.text = LanguageManager.GetWord("MallPuyView_100") + string.Format("[4958c5]{0}[-]", Singleton<GoodsMode>.Instance.getGoodsCountInBag(plGoods.items[0].id).ToString()) + LanguageManager.GetWord("MallPuyView_200");

            if (plGoods.describe.IndexOf('|') > 0)
            {
                string[] desArr = plGoods.describe.Split('|');
                labDesc.text = desArr[MeVo.instance.job - 1];
            }
            else
            {
                labDesc.text = plGoods.describe;
            }

            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(plGoods.items[0].id);
            if (itemData != null)
            {
                // A display string longer than one character is parsed to integers: the first is
                // the GoodsDisplayType and the second the display id. Without item data, no model
                // preview is offered.
                isDisPlay = itemData.display.Length > 1;
                if (isDisPlay)
                {
                    int[] disPlay = StringUtils.GetStringToInt(itemData.display);
                    displayType = (GoodsDisplayType)disPlay[0];
                    disPlayId = (uint)disPlay[1];
                }
            }
            else
            {
                isDisPlay = false;
            }

            isShowPreview = GoodsConst.isShowPreview(plGoods.items[0].id);
            isColorChange = GoodsConst.IsNameColorChangeCard(plGoods.items[0].id);
            // Hides the name preview and drops its label from auto colour change, so nothing from
            // a previous open carries over.
            labelPreViewGo.SetActive(false);
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            gameObject.SetActive(true);
            // The preview opens by itself for name-colour cards and items with display data.
            // onPreViewClick checks isShowPreview first, so the gift bag preview wins when that
            // flag is also set.
            if (isColorChange || isDisPlay)
            {
                onPreViewClick();
            }

            if (guideCallback != null)
            {
                guideCallback();
                guideCallback = null;
            }

            // A count of 0 gives a fixed cap of 99; any other count leaves newCount at 0 and uses
            // plGoods.count as the cap.
            if (plGoods.count == 0)
            {
                newCount = 99;
            }
            else
            {
                newCount = 0;
            }

            // Both branches start _buyNum at the item's num field, or at newCount when there is no
            // item data. They then register onChangeSlid, place the slider at quantity/cap and
            // write the labels, e.g. num 3 with count 10 gives slider 0.3 and "3/10". Setting
            // bar.value may fire onChangeSlid, which recomputes the quantity from the slider.
            if (newCount == 0)
            {
                if (itemData != null)
                {
                    _buyNum = itemData.num;
                }
                else
                {
                    _buyNum = newCount;
                }
                NGUITools.SetLayer(labelPreViewGo, LayerMask.NameToLayer("TopUI"));
                bar.onChange.Add(new EventDelegate(onChangeSlid));
                bar.value =Mathf.Clamp(bar.value, 0f, 1f);
                bar.value = (float)BuyNum / plGoods.count;
                labInput.text = _buyNum + "/" + plGoods.count;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
            else
            {
                if (itemData != null)
                {
                    _buyNum = itemData.num;
                }
                else
                {
                    _buyNum = newCount;
                }
                NGUITools.SetLayer(labelPreViewGo, LayerMask.NameToLayer("TopUI"));
                bar.onChange.Add(new EventDelegate(onChangeSlid));
                bar.value = Mathf.Clamp(bar.value, 0f, 1f);
                bar.value = (float)BuyNum / newCount;
                labInput.text = _buyNum + "/" + newCount;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// plGoods must be set before base.OpenView, because HandleAfterOpenView reads
        /// plGoods.items[0], name, describe and price.
        /// </summary>
        public void OpenView(PCustomDataType.PLimitGoods plGoods, byte openType)
        {
            this.openType = openType;
            this.plGoods = plGoods;
            base.OpenView();
        }

        /// <summary>
        /// Turns the slider position into a quantity, rounding half away from zero, then snaps the
        /// slider onto that whole step. E.g. bar 0.25 with cap 10 gives 2.5, rounded to 3, and the
        /// slider moves to 0.3. The result is clamped to 1..cap and the labels are written
        /// directly.
        /// </summary>
        private void onChangeSlid()
        {
            if (plGoods.count == 0)
            {
                newCount = 99;
            }

            if (newCount == 0)
            {
                bar.value = Mathf.Clamp(bar.value, 0f, 1f);
                _buyNum = (int)Math.Round(bar.value * plGoods.count, MidpointRounding.AwayFromZero);
                // Reaching or passing the cap pins the slider at its right end.
                if (_buyNum >= plGoods.count)
                {
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / plGoods.count;
                }
                if (_buyNum > plGoods.count)
                {
                    _buyNum = (int)plGoods.count;
                }
                // A zero at the left end becomes 1, and the slider is left where it is in that
                // case.
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                else
                {
                    bar.value = (float)BuyNum / plGoods.count;
                }

                labInput.text = _buyNum + "/" + plGoods.count;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
            else
            {
                bar.value = Mathf.Clamp(bar.value, 0f, 1f);
                _buyNum = (int)Math.Round(bar.value * newCount, MidpointRounding.AwayFromZero);
                if (_buyNum >= newCount)
                {
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / newCount;
                }
                if (_buyNum > newCount)
                {
                    _buyNum = newCount;
                }
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                else
                {
                    bar.value = (float)BuyNum / newCount;
                }

                labInput.text = _buyNum + "/" + newCount;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// Lowers the quantity by one through the setter, which floors it at 1, then moves the
        /// slider to quantity/cap unless the floor was hit. E.g. 4 of cap 10 becomes 3, with slider
        /// 0.3.
        /// </summary>
        private void AddNum(GameObject obj)
        {
            if (plGoods.count == 0)
            {
                newCount = 99;
            }

            BuyNum--;
            if (BuyNum <= 0)
            {
                BuyNum = 1;
            }
            else
            {
                if (newCount == 0)
                {
                    bar.value = (float)BuyNum / plGoods.count;
                }
                else
                {
                    bar.value = (float)BuyNum / newCount;
                }
            }

            if (newCount == 0)
            {
                labInput.text = _buyNum + "/" + plGoods.count;
            }
            else
            {
                labInput.text = _buyNum + "/" + newCount;
            }
            labNeed.text = (_buyNum * plGoods.price).ToString();
        }

        /// <summary>
        /// Raises the quantity by one. At or past the cap it is set to the cap and the slider is
        /// pinned at 1; otherwise the slider moves to quantity/cap.
        /// </summary>
        private void ReductionNum(GameObject obj)
        {
            if (plGoods.count == 0)
            {
                newCount = 99;
            }

            BuyNum++;

            if (newCount == 0)
            {
                if (BuyNum >= plGoods.count)
                {
                    BuyNum = (int)plGoods.count;
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / plGoods.count;
                }

                labInput.text = _buyNum + "/" + plGoods.count;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
            else
            {
                if (BuyNum >= newCount)
                {
                    BuyNum = newCount;
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / newCount;
                }

                labInput.text = _buyNum + "/" + newCount;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// A remainder of 1 to 3 rounds up to the next ten; any other remainder adds ten. E.g. 12
        /// becomes 20, 15 becomes 25 and 10 becomes 20. With cap 99, 95 becomes 105 and is then
        /// clamped to 99, with the slider at 1.
        /// </summary>
        private void RideNum(GameObject obj)
        {
            if (plGoods.count == 0)
            {
                newCount = 99;
            }

            int remainder = BuyNum % 10;
            if (remainder > 0 && remainder < 4)
            {
                BuyNum = BuyNum + (10 - remainder);
            }
            else
            {
                BuyNum += 10;
            }

            if (newCount == 0)
            {
                if (BuyNum >= plGoods.count)
                {
                    BuyNum = (int)plGoods.count;
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / plGoods.count;
                }

                labInput.text = _buyNum + "/" + plGoods.count;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
            else
            {
                if (BuyNum >= newCount)
                {
                    BuyNum = newCount;
                    bar.value = 1f;
                }
                else
                {
                    bar.value = (float)BuyNum / newCount;
                }

                labInput.text = _buyNum + "/" + newCount;
                labNeed.text = (_buyNum * plGoods.price).ToString();
            }
        }

        /// <summary>
        /// Closes the dialog, then requests the purchase with the open type, the goods id and the
        /// current quantity.
        /// </summary>
        private void onBuyClick(GameObject obj)
        {
            CloseView();
            Singleton<MallMode>.Instance.ApplyBuyGoods(openType, plGoods.id, (uint)BuyNum);
        }

        /// <summary>
        /// Opens one of three previews: the gift bag preview, the model preview (which also slides
        /// the window aside), or the name-colour label preview that moves between the tween ends.
        /// </summary>
        private void onPreViewClick()
        {
            if (isShowPreview)//礼包虚拟预览
            {
                Singleton<GiftBagPreviewView>.Instance.OpenView(plGoods.items[0].id);
            }
            else if (isDisPlay)
            {

                if (disPlayId > 0)
                {
                    tweenPosition.PlayForward();
                    Singleton<ModelPreview>.Instance.OpenView(displayType, disPlayId, false);
                }
            }
            else
            {

                if (isColorChange == false)
                {
                    return;
                }

                EventDelegate.Add(tweenPosition.OnEnd, onTweenFinised);
                // At the start position it shows the label and slides forward; at the end position
                // it hides the label and slides back. A click while the window is mid-slide
                // matches neither check and does nothing.
                if (tweenPosition.transform.localPosition == tweenPosition.from)
                {
                    labelPreViewGo.SetActive(isColorChange);
                    tweenPosition.PlayForward();
                }
                else if (tweenPosition.transform.localPosition == tweenPosition.to)
                {
                    labelPreViewGo.SetActive(false);
                    tweenPosition.PlayReverse();
                }
            }
        }

        /// <summary>
        /// Close is ignored while the window is between tween ends, so the slide always finishes
        /// before the view closes.
        /// </summary>
        private void onCloseClick(GameObject go)
        {
            if (tweenPosition.transform.localPosition != tweenPosition.from && tweenPosition.transform.localPosition != tweenPosition.to)
            {
                return;
            }
            CloseView();
        }
        /// <summary>
        /// Closes the model preview if it is open, disposes the role model, drops the label from
        /// auto colour change and clears MallShopView's open callback, then runs the base close.
        /// </summary>
        private void CloseView()
        {
            if (Singleton<ModelPreview>.Instance.IsOpened)
            {
                Singleton<ModelPreview>.Instance.CloseView();
            }
            DestroyRole();
            Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            Singleton<MallShopView>.Instance.openShopViewcallback = null;
            base.CloseView();
        }

        /// <summary>
        /// Once the window has slid out for a name-colour card, shows the player's name in the
        /// preview label and registers it for automatic colour change. At any other end position,
        /// it hides the label and unregisters it.
        /// </summary>
        private void onTweenFinised()
        {
            if (tweenPosition.transform.localPosition == tweenPosition.to)
            {
                if (isColorChange)
                {
                    labelPreViewGo.SetActive(true);
                    Singleton<LabelColorAutoChangeUtils>.Instance.Add(labNamePreview);
                    labNamePreview.text = MeVo.instance.Name;
                }
            }
            else
            {
                labelPreViewGo.SetActive(false);
                Singleton<LabelColorAutoChangeUtils>.Instance.Remove(labNamePreview);
            }
        }

        /// <summary>
        /// Public entry that only disposes the role model; it leaves the view itself open.
        /// </summary>
        public void destroy()
        {
            DestroyRole();
        }

        private void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }


    }

}
