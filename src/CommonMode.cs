/*
 * Routes a panel id to the view that should open. OpenPanel refuses the guild panel when guildId
 * is 0 and reopens the goods guide view for HuangJin. For other ids it closes every view,
 * reactivates MainView if it is still listed as open, and opens by guide id, except that
 * LimitStore and Gouxing open nothing there. OpenGoodsGuidePanel first tries goods-source, mall
 * and VIP shortcuts, then falls back to OpenPanel and opens the mall view itself for LimitStore
 * and Gouxing. The file also has a helper that returns an alpha fade-in player, a lower clamp to 1
 * and an ancestor test.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.PVP.CompetitorsCallEnter;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using com.game.consts;
using com.game.module.Bag;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.Mall;
using UnityEngine;
using com.game.Public.Message;


using com.game.Public.Confirm;
using PCustomDataType;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CommonMode : BaseMode<CommonMode>
{
    public void OpenPanel(int panelId)
    {
        // 如果是联盟，检查
        if (panelId == PanelIdEnum.Guild)
        {
            // With guildId 0 an OK/Cancel alert is shown instead and no view is closed or opened.
            if (MeVo.instance.guildId == 0)
            {
                // 提示
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsGuideToGetView_500"), ConfirmCommands.OK_CANCEL);
                return;
            }
        }

        if (panelId == PanelIdEnum.HuangJin)
        {
            // Closing before opening makes the view reopen on the regular tab even if it is
            // already showing. The early return keeps all other views open.
            com.game.module.test.Singleton<GoodsGuideToGetView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)PanelTabIdEnum.regular, true);
            return;
        }
        ViewManager.CloseAllView();
        // CloseAllView runs first, so MainView is set active again here only while it is still in
        // the open list.
        if (ViewManager.openViewList.Contains(Singleton<MainView>.Instance))
        {
            Singleton<MainView>.Instance.gameObject.SetActive(true);
        }
        switch (panelId)
        {
            // For LimitStore and Gouxing nothing opens here. OpenGoodsGuidePanel opens
            // MallShopView for these ids after this method returns.
            case PanelIdEnum.LimitStore:
                break;
            case PanelIdEnum.Gouxing:
                break;

            // Id 117 closes every view a second time before the same guide-id open that the
            // default case uses.
            case 117:
                ViewManager.CloseAllView();
                UIGuideConst.openByUIGuideID(panelId);
                break;
            default:
                UIGuideConst.openByUIGuideID(panelId);
                break;

        }
    }

    public void OpenGoodsGuidePanel(int panelId, OpenShopViewCallBack openShopCallBack, uint goodsId, GuideSourceItemVO vo)
    {
        // The goods source shortcut needs a nonzero goodsId. With goodsId 0 these panel ids fall
        // through to OpenPanel.
        if ((panelId == PanelIdEnum.Bag || panelId == PanelIdEnum.MainBag || panelId == PanelIdEnum.KingWarDetailAttackView) && goodsId != 0)
        {
            Singleton<GoodsSourceView>.Instance.OpenViewByPanleID(goodsId, panelId);
            return;
        }
        // vo is read only when panelId is Gouxing or VipPanel, because && short-circuits. Other
        // ids may pass a null vo.
        if (panelId == PanelIdEnum.Gouxing && vo.parm1 > 0)
        {
            // parm2 is cast to byte, so values above 255 wrap, e.g. 257 becomes 1.
            Singleton<MallShopView>.Instance.OpenView((MallShopView.OpenType)vo.parm1, (byte)vo.parm2, openShopCallBack);
            return;
        }
        if (panelId == PanelIdEnum.VipPanel && vo.parm1 > 0)
        {
            Singleton<VIPView>.Instance.OpenView((uint)vo.parm1);
            return;
        }
        OpenPanel(panelId);

        switch (panelId)
        {
            case PanelIdEnum.LimitStore:
                // The callback is passed on only when this guide flag is set. Otherwise the shop
                // opens without it and openShopCallBack is dropped.
                if (GuideScriptManager.Instance.GetGuideFlag(GuideConstant.CLOSE_SECRETSTORE_SCRIPT_ID))
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, openShopCallBack, StoreShopConst.StoreType.storeType_SecretShop);
                }
                else
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.storeType_SecretShop);
                }
                break;
            case PanelIdEnum.Gouxing:
                if (GuideScriptManager.Instance.GetGuideFlag(GuideConstant.CLOSE_SECRETSTORE_SCRIPT_ID))
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, openShopCallBack, StoreShopConst.StoreType.storeType_SecretShop);
                }
                else
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.storeType_SecretShop);
                }
                break;
        }
    }

    /// <summary>
    /// Each step reuses a component found by FindInChild. A new TweenAlpha fading from 0 to 1 over
    /// 0.5 s is added only when none is found. The returned TweenPlay is not linked to the tween
    /// here.
    /// </summary>
    public TweenPlay GetOpenViewAlphaTween(GameObject gameObject)
    {
        TweenAlpha openViewTween = NGUITools.FindInChild<TweenAlpha>(gameObject);
        if (openViewTween == null)
        {
            openViewTween = gameObject.AddComponent<TweenAlpha>();
            openViewTween.duration = 0.5f;
            openViewTween.from = 0;
            openViewTween.to = 1;
            openViewTween.method = (UITweener.Method)7;
        }

        TweenPlay tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject);
        if (tweenPlay == null)
        {
            tweenPlay = gameObject.AddComponent<TweenPlay>();
        }
        return tweenPlay;
    }

    #region 工具方法

    /// <summary>
    /// 获取有效值的下限
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public float GetfloatMinValue(float value)
    {
        // Values below 1 are raised to 1, e.g. 0.3 gives 1 and 2.5 stays 2.5. NaN also gives 1
        // because the comparison is false.
        float minValue = 1;
        if (value >= 1)
        {
            minValue = value;
        }
        return minValue;

    }

    /// <summary>
    /// Walks up the hierarchy one level per recursive call, so it returns true for any ancestor,
    /// not only the direct parent. It returns false once a root is reached without meeting parent.
    /// </summary>
    public static bool IsChild(GameObject parent, GameObject child)
    {
        if (child.transform.parent == null)
            return false;
        if (child.transform.parent == parent.transform)
        {
            return true;
        }
        else
        {
            return IsChild(parent, child.transform.parent.gameObject);
        }
    }
    #endregion
}
