/*
 * Lets the player use one of two experience items, 100314 and 100313, or buy them from the mall
 * when none are held. Init loads both item records, finds the two item blocks and wires their use
 * buttons. UpdateGoods fills the counts, button texts and the hhhd marker when the view opens and
 * again whenever GoodsMode raises UPDATE_GOODS. Each use button uses its item through
 * GoodsControl, asking for confirmation first when MeVo.NowAddition equals a set value. When the
 * bag holds none, the button opens BuyMallView if the mall entry still allows buying.
 */
using System;
using UnityEngine;
using com.game.module.test;

using com.game.manager;
using com.game.data;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.vo;
using com.game.module.Mall;
using com.game.Public.Message;
using Com.Game.Module.Manager;

/// <summary>
/// Marked for xLua hotfix injection in stateless mode.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DailyCopyExpView : BaseView<DailyCopyExpView>
{
    private const uint EXP_COPY_GOODS = 100314;
    private const uint MEDIUM_COPY_GOODS = 100313;

    private Button btn_close;
    private GameObject item1;
    private Button btn_use1;
    private ItemContainer ic_Item1;
    private ItemContainer ic_Item2;
    private UISprite item1_effect;
    private GameObject item2;
    private Button btn_use2;
    private UISprite item2_effect;
    private float NowAdd;

    private SysItemVo item1Vo;
    private SysItemVo item2Vo;
    
    public override string url
    {
        //override为本View的url
        get { return "UI/DailyDungeon/DailyCopyExpView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        //override layerType为本View在哪个UI层
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        //override为可销毁标记
        get { return true; }
    }
    public override bool IsShowMoney
    {
        get { return true; }
    }

    protected override void Init()
    {
        // Both records are loaded before the effect frames below read their color.
        item1Vo = BaseDataMgr.instance.GetDataById<SysItemVo>(EXP_COPY_GOODS);
        item2Vo = BaseDataMgr.instance.GetDataById<SysItemVo>(MEDIUM_COPY_GOODS);
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = (UnityEngine.GameObject o) =>
        {
            CloseView();
        };

        item1 = FindChild("item1");
        ic_Item1 = NGUITools.FindChild(item1, "item").AddMissingComponent<ItemContainer>().initContainer();
        btn_use1 = NGUITools.FindInChild<Button>(item1, "btn_use");
        item1_effect = NGUITools.FindInChild<UISprite>(item1, "item/effect_background");

        btn_use1.onClick = OnDoubleClick;
        item2 = FindChild("item2"); 
        ic_Item2 = NGUITools.FindChild(item2, "item").AddMissingComponent<ItemContainer>().initContainer();
        btn_use2 = NGUITools.FindInChild<Button>(item2, "btn_use");
        item2_effect = NGUITools.FindInChild<UISprite>(item2, "item/effect_background");

        btn_use2.onClick = OnHalfClick;
        item1_effect.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        // The string "1" is appended to the frame name for the item's color to form the effect
        // sprite name.
        item1_effect.spriteName = UIUtils.getItemFrameNameByColor(item1Vo.color) + 1;
        item2_effect.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        item2_effect.spriteName = UIUtils.getItemFrameNameByColor(item2Vo.color) + 1;
    }

    protected override void HandleAfterOpenView()
    {
        UpdateGoods();
    }

    private void UpdateGoods()
    {
        ic_Item1.setGoods(EXP_COPY_GOODS, 0);
        // The bag count is cast to uint for the display count.
        ic_Item1.setItemCount((uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(EXP_COPY_GOODS,-1),true, true);
        ic_Item1.updateGoodsSprite();

        ic_Item2.setGoods(MEDIUM_COPY_GOODS, 0);
        ic_Item2.setItemCount((uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(MEDIUM_COPY_GOODS,-1), true, true);
        ic_Item2.updateGoodsSprite();
        // Button text 100 or 200 depends on whether any of the first item is held; the second
        // button uses 300 or 400 the same way.
        if (ic_Item1.itemCount() > 0)
        {
            btn_use1.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("DailyCopyExpView_100");
        }
        else
        {
            btn_use1.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("DailyCopyExpView_200");
        }
        if (ic_Item2.itemCount() > 0)
        {
            btn_use2.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("DailyCopyExpView_300");
        }
        else
        {
            btn_use2.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("DailyCopyExpView_400");
        }
        // The hhhd child is hidden on both buttons while NowAddition is nonzero; otherwise each
        // shows only when its own item count is nonzero.
        if (MeVo.instance.NowAddition != 0)
        {
            btn_use1.FindChild("hhhd").SetActive(false);
            btn_use2.FindChild("hhhd").SetActive(false);
        }
        else
        {
            btn_use1.FindChild("hhhd").SetActive(true && ic_Item1.itemCount() != 0);
            btn_use2.FindChild("hhhd").SetActive(true && ic_Item2.itemCount() != 0);
        }
    }

    private void OnDoubleClick(GameObject go)
    {
        int GoodCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(EXP_COPY_GOODS);
        if (GoodCount > 0)
        {
            // A NowAddition of exactly 50 asks for confirmation first and uses the item only on
            // OK; any other value uses it at once.
            if (MeVo.instance.NowAddition == 50)
            {
                string msg = LanguageManager.GetWord("DailyCopyExpView_500");
                ConfirmMgr.Instance.ShowCommonAlert(msg, "OK_CANCEL", UseExpGoods1, string.Empty);
            }
            else 
                UseExpGoods1();
        }
        else
        {
            byte type = 2;
            PLimitGoods pLimitGoods = null ;
            // Mall lookup uses type 2 and the item's id; a null result does nothing here.
            pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(type, (uint)item1Vo.id);
            if (pLimitGoods != null)
            {
                // The buy view opens when purchases remain (count > 0) or the item has no limit
                // (sum == 0); with sum 3 and count 0, control falls to UseExpGoods1 instead.
                if (pLimitGoods.count > 0 || pLimitGoods.sum == 0)//剩余大于零可买或不限购
                {
                        Singleton<BuyMallView>.Instance.OpenView(pLimitGoods, type);
                }
                else
                {
                       UseExpGoods1();
                }
            }
        }
    }
    void UseExpGoods1()
    {
        // Uses the stack returned by GetPGoodsByGoodsId; with none, nothing is used and no message
        // is shown.
        PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(EXP_COPY_GOODS);
        if (pGoods != null)
        {
            //使用物品
            Singleton<GoodsControl>.Instance.UseGoods(pGoods.id);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(EXP_COPY_GOODS);
            MessageManager.Show(string.Format(LanguageManager.GetWord("DailyCopyExpView_600"), itemVo.name));
        }
    }


    private void OnHalfClick(GameObject go)
    {
        int GoodCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(MEDIUM_COPY_GOODS);
        if (GoodCount > 0)
        {
            // Confirmation here is triggered at NowAddition 100, not at 50 as for the first item.
            if (MeVo.instance.NowAddition == 100)
            {
                string msg = LanguageManager.GetWord("DailyCopyExpView_700");
                ConfirmMgr.Instance.ShowCommonAlert(msg, "OK_CANCEL", UseExpGoods2, string.Empty);
            }
                
            else
                UseExpGoods2();
        }
        else
        {
            byte type = 2;
            PLimitGoods pLimitGoods = null;
            pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(type, (uint)item2Vo.id);
            if (pLimitGoods != null)
            {
                // Unlike the first button, an entry with no purchases left does nothing, and a
                // null entry only logs.
                if (pLimitGoods.count > 0 || pLimitGoods.sum == 0)//剩余大于零可买或不限购
                {
                    Singleton<BuyMallView>.Instance.OpenView(pLimitGoods, type);
                }
            }
            else
            {
                Debug.Log("Null");
            }
        }
    }

    void UseExpGoods2()
    {
        //使用中阶经验物品
            PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(MEDIUM_COPY_GOODS);
            if (pGoods != null)
            {
                //使用物品
                Singleton<GoodsControl>.Instance.UseGoods(pGoods.id);
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(MEDIUM_COPY_GOODS);
                MessageManager.Show(string.Format(LanguageManager.GetWord("DailyCopyExpView_800"), itemVo.name));
            }
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Paired with CancelUpdateHandler, which removes this same delegate so the refresh stops
        // once handlers are cancelled.
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
    }

    //删除监听

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
    }

    //监听事件；当物品改变时，刷新模块

    public override void DataUpdated(System.Object sender, int code)
    {
        // Only goods changes raised by GoodsMode refresh the counts and labels.
        if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
        {
            UpdateGoods();
        }
    }
    
   
}
