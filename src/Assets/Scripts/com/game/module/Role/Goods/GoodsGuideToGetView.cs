/*
 * Shows the ways a given item can be obtained. OpenTheView stores the item id and parses that
 * item's guide_to config into a list of GuideSourceItemVO entries. It then opens the view, unless
 * CommonGetTreasureView is already open. Once the view is open, HandleAfterOpenView either shows a
 * "none" object or calls ShowThisView. ShowThisView clones a hidden row template once per entry,
 * stacks the rows downward and wires each row's button to a detail view, a shop view, a mall
 * purchase or CommonMode's guide panel. The fields goodsId, voList, isShowMsg and isMedicineGoods
 * are set in OpenTheView and read later when the rows are built.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.module.Mall;
using System.Collections.Generic;
using com.game.module.TrumpRoom;
using com.game.module.test;
using UnityEngine;
using com.game.Public;
using PCustomDataType;
using com.game.utils;
using com.elrinia.bases.display.controler;
using Com.Game.Utils;
using com.game.module.SystemData;
using com.game.module.GetTrumpEffectView;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    /// <summary>
    /// Popup view on the top UI layer, loaded from its asset bundle; isDestroy returns true. Its
    /// row list is filled before OpenView is called.
    /// </summary>
    public class GoodsGuideToGetView : BaseView<GoodsGuideToGetView>
    {
        /// <summary>
        /// Header label naming the item; it is hidden when OpenTheView is called with ShowMsg
        /// false.
        /// </summary>
        private UILabel msg;


        /// <summary>
        /// mainObj is the parent for the cloned rows, and showMsg is the row template that Init
        /// hides, so only clones are visible.
        /// </summary>
        private GameObject mainObj, showMsg;
        /// <summary>
        /// One cloned row per voList entry, in the same order; the array is reallocated on each
        /// ShowThisView.
        /// </summary>
        private GameObject[] showMsges;
        private List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
        private uint goodsId;
        /// <summary>
        /// Both flags take the same ShowMsg argument in OpenTheView. isMedicineGoods is cleared
        /// after the first special shop row for goods id 5, so only that one row takes the shop
        /// branch until the next OpenTheView.
        /// </summary>
        private bool isShowMsg = true;
        private bool isMedicineGoods = true;

        public override string url
        {
            get
            {
                return "UI/Bag/GoodsGuideToGetView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            msg = this.FindInChild<UILabel>("msg");
            mainObj = FindChild("main");
            showMsg = FindChild("main/showMsg");
            // The close button only closes the view; it does not reset goodsId or voList.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
            // The template stays inactive; AddChild copies it, and each copy is activated on its
            // own.
            showMsg.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // voList was already filled by OpenTheView before OpenView, so an empty list here
            // means the item has no guide config row or its guide_to holds no entries.
            if (voList.Count > 0)
            {
                ShowThisView();
            }
            else
            {
                FindChild("none").SetActive(true);
            }
        }

        public void OpenTheView(uint goodsId, bool ShowMsg = true)
        {
            this.goodsId = goodsId;
            // The list is rebuilt on every call, so entries from an earlier item never carry over.
            voList = GetGoodsData(goodsId);
            isShowMsg = ShowMsg;
            isMedicineGoods = ShowMsg;
            //打开的时候先判断是否处于获得展示界面
            if (Singleton<CommonGetTreasureView>.Instance.IsOpened == true)
            {
                // The fields above are already updated at this point, but the view stays closed
                // while the treasure display is open.
                return;
            }
            OpenView();
        }

        /// <summary>
        /// Reads the SysGuideProduct row keyed by the item id and splits guide_to into integer
        /// rows. In each row, value 0 is the source id and value 1 is the star count; values 2 to 4
        /// fill parm1 to parm3 when present. Each row must hold at least two values, or the
        /// indexing throws. Example: row [42,3,0,0,1001] gives id 42, star 3, parm1 0, parm2 0 and
        /// parm3 1001. A missing config row returns an empty list.
        /// </summary>
        public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
            List<GuideSourceItemVO> vo = new List<GuideSourceItemVO>();
            SysGuideProduct guide = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (guide != null)
            {
                string conf = guide.guide_to;
                int[][] confArray = StringUtils.GetArrayStringToInt2(conf);
                for (int i = 0; i < confArray.Length; i++)
                {
                    GuideSourceItemVO item = new GuideSourceItemVO(confArray[i][0],confArray[i][1]);
                    if (confArray[i].Length > 2)
                    {
                        item.parm1 = confArray[i][2];
                    }
                    if (confArray[i].Length > 3)
                    {
                        item.parm2 = confArray[i][3];
                    }
                    if (confArray[i].Length > 4)
                    {
						item.parm3 = confArray[i][4];
					}
                    vo.Add(item);
                }
            }
            return vo;
        }

        private void ShowThisView()
        {
            string txt1 = "";
            string txt2 = "";
            // GetNameColor fills the two strings, which are joined as txt2 then txt1. The "[-]"
            // that follows ends the NGUI color run opened before it.
            GoodsConst.GetNameColor(goodsId, out txt1, out txt2);
        
            NGUITools.SetActive(msg, isShowMsg);
           
            msg.text = ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_200")) + txt2 + txt1 + "[-]" + ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_300"));

            // Every branch below creates exactly one row per entry, so index never passes the
            // array length.
            showMsges = new GameObject[voList.Count];
            // Rows start at the template's position. After each row, y drops by that row's name
            // label height plus 52, so taller names push later rows further down.
            Vector3 pos = showMsg.transform.localPosition;
            int index = 0;
            foreach (GuideSourceItemVO vo in voList)
            {
                // An entry with id 2000 builds a row from the item's own formula. Need[0] is the
                // required item id and Need[1] the required count.
                if (vo.id == 2000)
                {
                    showMsges[index] = NGUITools.AddChild(mainObj, showMsg);
                    showMsges[index].transform.localPosition = pos;
                    showMsges[index].SetActive(true);
                    Button btn_go = NGUITools.FindInChild<Button>(showMsges[index], "btn_go");
                    btn_go.label.text = LanguageManager.GetWord("GoodsGuideToGetView_900");
                    btn_go.highLight.spriteName = "anniu2";
                    btn_go.background.spriteName = "anniu1";
                    btn_go.label.color = ColorConst.BUTTON_LABEL_COLOR;
                    btn_go.label.effectStyle = UILabel.Effect.Outline;
                    btn_go.label.effectColor = UIStyleMgr.BUTTON_A_OUTLINE_COLOR;
                    btn_go.label.effectDistance = new Vector2(1.2f, 1.2f);
                    btn_go.setHighlightColor(ColorConst.BUTTON_LABEL_COLOR);
                    NGUITools.FindInChild<UISprite>(showMsges[index], "fengexian3").spriteName = "diban06";
                    NGUITools.FindInChild<UILabel>(showMsges[index], "name").text = LanguageManager.GetWord("GoodsGuideToGetView_1000");
                    SysItemVo goodVO = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    int[] Need = StringUtils.GetArrayStringToInt(goodVO.formula);
                    PGoods show = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId((uint)Need[0]);
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)Need[0], -1);
                    SysItemVo NeedVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)Need[0]);
                    UISprite hhhd = NGUITools.FindInChild<UISprite>(btn_go.gameObject, "hhhd");
                    // The hhhd marker shows only when both the bag count and gold suffice.
                    // Example: with Need [301,10] and other "500", it shows with 12 items and 600
                    // gold, and is hidden with 9 items or 400 gold.
                    if (count >= Need[1] && int.Parse(goodVO.other) <= MeVo.instance.gold)
                    {
                        NGUITools.SetActive(hhhd, true);
                    }
                    else
                    {
                        NGUITools.SetActive(hhhd, false);
                    }
                    // The handler captures show and count as they were when the row was built, so
                    // the bag is not re-read on click, and gold is not checked here. A null show
                    // gives one message; a count below Need[1] gives another.
                    btn_go.onClick = delegate(GameObject e)
                    {
                        if (show != null)
                        {
                            if (count >= Need[1])
                            {
                                CloseView();
                                Singleton<GoodsDetailView>.Instance.OpenTheView(show);
                            }
                            else
                            {
                                MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_1100") + NeedVo.name + LanguageManager.GetWord("GoodsGuideToGetView_1200"));
                            }
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_1300") + NeedVo.name);
                        }
                    };
                    pos.y -= NGUITools.FindInChild<UILabel>(showMsges[index], "name").height + 52;
                }
                else
                    if (goodsId == 5 && isMedicineGoods)
                    {
                        isMedicineGoods = false;
                        SysGuideLimitVo item = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                        showMsges[index] = NGUITools.AddChild(mainObj, showMsg);
                        showMsges[index].transform.localPosition = pos;
                        showMsges[index].SetActive(true);
                        Button btn_go = NGUITools.FindInChild<Button>(showMsges[index], "btn_go");
                        btn_go.onClick = delegate(GameObject e) {
                            // Opens the mall shop on item type with argument 12, then closes this
                            // view.
                            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, 12, null);
                            CloseView();
                        };

                        NGUITools.FindInChild<UILabel>(showMsges[index], "name").text = item.name;
                        pos.y -= NGUITools.FindInChild<UILabel>(showMsges[index], "name").height + 52;
                    }
                    else
                    {
                        SysGuideLimitVo item = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                        // pan and i are copied per row so each click handler reads its own entry.
                        // Capturing index would give its final value after the loop.
                        int pan = (int)vo.id;
                        int i = index;
                        showMsges[index] = NGUITools.AddChild(mainObj, showMsg);
                        showMsges[index].transform.localPosition = pos;
                        showMsges[index].SetActive(true);
                        Button btn_go = NGUITools.FindInChild<Button>(showMsges[index], "btn_go");
                        // Ids 42 and 46 get a different button label and separator sprite from all
                        // other ids. Both branches share the button styling.
                        if ((pan == 42) || ( pan== 46) )
                        {
                            btn_go.label.text = LanguageManager.GetWord("GoodsGuideToGetView_1400");
                            btn_go.highLight.spriteName = "anniu2";
                            btn_go.background.spriteName = "anniu1";
                            btn_go.label.color = ColorConst.BUTTON_LABEL_COLOR;
                            btn_go.label.effectStyle = UILabel.Effect.Outline;
                            btn_go.label.effectColor = UIStyleMgr.BUTTON_A_OUTLINE_COLOR;
                            btn_go.label.effectDistance = new Vector2(1.2f, 1.2f);
                            btn_go.setHighlightColor(ColorConst.BUTTON_LABEL_COLOR);
                            NGUITools.FindInChild<UISprite>(showMsges[index], "fengexian3").spriteName = "diban04";
                        }
                        else
                        {
                            btn_go.label.text = LanguageManager.GetWord("GoodsGuideToGetView_1500");
                            btn_go.highLight.spriteName = "anniu2";
                            btn_go.background.spriteName = "anniu1";
                            btn_go.label.color = ColorConst.BUTTON_LABEL_COLOR;
                            btn_go.label.effectStyle = UILabel.Effect.Outline;
                            btn_go.label.effectColor = UIStyleMgr.BUTTON_A_OUTLINE_COLOR;
                            btn_go.label.effectDistance = new Vector2(1.2f, 1.2f);
                            btn_go.setHighlightColor(ColorConst.BUTTON_LABEL_COLOR);
                            NGUITools.FindInChild<UISprite>(showMsges[index], "fengexian3").spriteName = "diban06";
                        }

                        NGUITools.FindInChild<UILabel>(showMsges[index], "name").text = item.name;

                    // When the guide entry needs a higher level than the player's, the button is
                    // disabled and no click handler is attached. The level text is shown either
                    // way.
                    if (item.lvl > MeVo.instance.Level)
                    {
                        NGUITools.FindInChild<UILabel>(showMsges[index], "lvl").text = "Lv." + item.lvl.ToString();
                        NGUITools.FindInChild<Button>(showMsges[index], "btn_go").isEnabled = false;
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(showMsges[index], "lvl").text = "Lv." + item.lvl.ToString();
                        NGUITools.FindInChild<Button>(showMsges[index], "btn_go").onClick = delegate(GameObject obj) {
                            // The open-level check runs on click, before the view closes, so a
                            // blocked feature leaves this view open.
                            if (!OpenLevelLimitManager.CheckOpenState(pan, true))
                            {
                                return;
                            }
                            CloseView();
                            GuideSourceItemVO vo1 = voList[i];

                            //商城
                            if ((pan == 42) || (pan == 46))
                            {
                                byte shopType = 1;
                                byte ShowType = 1;
                                if (pan == 46)
                                {
                                    shopType = 2;
                                }
                                PLimitGoods data = null;
                                if (vo1.parm3 != 0)
                                {
                                    data = Singleton<MallMode>.Instance.GetPLimitgoods(5, (uint)vo1.parm3);
                                    ShowType = 5;
                                    if (data == null)
                                    {
                                        ShowType = shopType;
                                        data = Singleton<MallMode>.Instance.GetPLimitgoods(shopType, (uint)vo1.parm3);
                                    }
                                }
                                else
                                {
                                    data = Singleton<MallMode>.Instance.GetPLimitgoods(5, goodsId);
                                    ShowType = 5;
                                    if (data == null)
                                    {
                                        ShowType = shopType;
                                        data = Singleton<MallMode>.Instance.GetPLimitgoods(shopType, goodsId);
                                    }
                                }
                                if (data != null)
                                {

                                    // An entry found in type 5 opens only if count is above 0 or
                                    // sum is 0. Otherwise the lookup repeats in shopType, and the
                                    // block below handles the result. Example: pan 46 with parm3
                                    // 0, where type 5 returns count 0 and sum 3. ShowType becomes
                                    // 2 and (2, goodsId) is looked up. If that result passes the
                                    // same count/sum test, BuyMallView opens with 2; otherwise
                                    // message 1600 shows.
                                    if (ShowType == 5)
                                    {
                                        if (data.count > 0 || data.sum == 0)
                                        {
                                            Singleton<BuyMallView>.Instance.OpenView(data, ShowType);
                                        }
                                        else
                                        {
                                            ShowType = shopType;
                                            if (vo1.parm3 != 0)
                                            {
                                                data = Singleton<MallMode>.Instance.GetPLimitgoods(shopType, (uint)vo1.parm3);
                                            }
                                            else
                                            {
                                                data = Singleton<MallMode>.Instance.GetPLimitgoods(shopType, goodsId);
                                            }
                                        }

                                    }
                                    // This is skipped when the type 5 entry has already opened,
                                    // because ShowType is still 5.
                                    if (ShowType != 5)
                                    {
                                        if (data != null && (data.count > 0 || data.sum == 0))
                                        {
                                            Singleton<BuyMallView>.Instance.OpenView(data, shopType);
                                        }
                                        else
                                        {
                                            MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_1600"));
                                        }

                                    }

                                }
                                else
                                {
                                    // No mall entry in either shop type hands off to CommonMode's
                                    // guide panel, with OpenShowBuyItemView as its callback.
                                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(pan, new OpenShopViewCallBack(OpenShowBuyItemView), goodsId, vo1);
                                }
                            }
                            else
                            {
                                Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(pan, new OpenShopViewCallBack(OpenShowBuyItemView), goodsId, vo1);
                            }
                        };
                    }
                    // This spacing applies to both the goods-5 row and the general rows; the id
                    // 2000 row does its own spacing above.
                    pos.y -= NGUITools.FindInChild<UILabel>(showMsges[index], "name").height + 52;
                }
                // Fills five sprites named "stars/1" to "stars/5". Example: star 3 makes sprites 1
                // to 3 "star02" and sprites 4 and 5 "star01".
                for (int s = 1; s <= 5; s++)
                {
                    NGUITools.FindInChild<UISprite>(showMsges[index], "stars/"+s).spriteName = (s <= vo.star) ? "star02" : "star01";
                }
                index++;
            }
        }

        /// <summary>
        /// 打开秘宝限时
        /// </summary>
        public void OpenShowBuyLimitView()
        {
            // Looks up goodsId in shop type 2 and continues only when the player's vip is strictly
            // above vipLimit. Sale types 2 to 5 also need a positive count. A nonzero startTime
            // limits opening to the span from startTime to endTime in server time. Only then does
            // the mall's buy view open with type 2.
            PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(2, goodsId);
            if (goods != null && MeVo.instance.vip > goods.vipLimit)
            {
                if (goods.saleType == 2 || goods.saleType == 3)
                {
                    if (goods.count <= 0)
                        return;

                }
                else if (goods.saleType == 4 || goods.saleType == 5)
                {
                    if (goods.count <= 0)
                        return;
                }
                if (goods.startTime > 0 &&
                    (goods.startTime > ServerTime.Instance.Timestamp || goods.endTime < ServerTime.Instance.Timestamp))
                    return;

                Singleton<MallView>.Instance.buyView.OpenView(goods, 2);

            }
        }
      
        /// <summary>
        /// 打开购买道具界面
        /// </summary>
        public void OpenShowBuyItemView()
        {           
            // Used as the guide panel callback; it opens the mall buy view for goodsId from shop
            // type 1, and does nothing when there is no such entry.
            PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsId);
            if (goods != null)
            {
                Singleton<MallView>.Instance.buyView.OpenView(goods, 1);                       
            }           
        }
    }

    /// <summary>
    /// One parsed guide_to row. parm1 to parm3 stay 0 when the row is shorter. A nonzero parm3
    /// replaces goodsId in the mall lookups above.
    /// </summary>
    public class GuideSourceItemVO
    {
        public uint id;
        public int star;
        public int parm1;
        public int parm2;
        public int parm3;

        /// <summary>
        /// The id arrives as int from the parsed config and is stored as uint, which matches the
        /// uint keys used for the SysGuideLimitVo lookups.
        /// </summary>
        public GuideSourceItemVO(int id, int star)
        {
            this.id = (uint)id;
            this.star = star;
        }

    }
}
