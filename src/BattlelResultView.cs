/*
 * Shows a battle result popup with three label and value rows, a description, an optional coloured
 * win, draw or loss title and a row of reward icons. Callers open it through OpenViewByVO, which
 * stores the result VO and close callback before running the base open; the overridden OpenView
 * only throws. Init looks up the child widgets and wires the auto-close component, and
 * HandleAfterOpenView fills them from resultVO on each open. Closing runs the stored callback
 * first and then CloseView.
 */
using System;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using com.elrinia.bases.debug;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using XLua;

/// <summary>
/// The XLua Hotfix attribute marks the class so its methods can be replaced from Lua at run time.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class BattlelResultView : BaseView<BattlelResultView>
{
    #region 属性
    /// <summary>
    /// 显示的UI
    /// </summary>
    public override string url { get { return "UI/GuildBattle/BattlelResultView.assetbundle"; } }
    public override ViewType viewType { get { return ViewType.BattleView; } }

    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

    public override bool IsFullUI { get { return false; } }

    public override bool isDestroy
    {
        get { return true; }
    }

    public enum ResultViewType
    {
        GuildBattle,
    }

    public UILabel lab_1;
    public UILabel lab_val1;
    public UILabel lab_2;
    public UILabel lab_val2;
    public UILabel lab_3;
    public UILabel lab_val3;
    public UILabel title;
    public UILabel desc;

    /// <summary>
    /// Must be set before HandleAfterOpenView runs. valList needs at least three rows of at least
    /// two strings each, or the fixed indexes there throw.
    /// </summary>
    public BattleResultViewVO resultVO;

    /// <summary>
    /// Replaced on every OpenViewByVO call, including with null when no callback is passed. A null
    /// value is skipped on close.
    /// </summary>
    public Action closeCallBack;

    private UIGrid grid;
    private GameObject rewardTemp;
    private BattleResultAutoGoCity autoGoCity;

    #endregion

    #region 公共方法

    protected override void Init()
    {
        lab_1 = FindInChild<UILabel>("lab_1");
        lab_val1 = FindInChild<UILabel>("lab_val1");
        lab_2 = FindInChild<UILabel>("lab_2");
        lab_val2 = FindInChild<UILabel>("lab_val2");
        lab_3 = FindInChild<UILabel>("lab_3");
        lab_val3 = FindInChild<UILabel>("lab_val3");
        title = FindInChild<UILabel>("title");
        desc = FindInChild<UILabel>("desc");
        grid = FindInChild<UIGrid>("grid");
        rewardTemp = FindChild("grid/item");
        // The template stays hidden so it never shows as an empty slot. Each clone is activated on
        // its own when a reward is added.
        rewardTemp.SetActive(false);

        // AddMissingComponent reuses an existing component or adds one. Its callback routes into
        // OnCloseBtnClick, so the stored close callback runs before the view closes.
        autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
        autoGoCity.callBack = OnCloseBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        lab_1.text = resultVO.valList[0][0];
        lab_val1.text = resultVO.valList[0][1];
        lab_2.text = resultVO.valList[1][0];
        lab_val2.text = resultVO.valList[1][1];
        lab_3.text = resultVO.valList[2][0];
        lab_val3.text = resultVO.valList[2][1];

        desc.text = resultVO.desc;

        // 1 gives a yellow win title, 2 a white draw title and 3 an orange (243, 152, 0) loss
        // title. Any other value leaves the title text and colour unchanged.
        switch (resultVO.result)
        {
            case 1:
                title.text = LanguageManager.GetWord("PvPDuelResultView_100"); // 胜利
                title.color = Color.yellow;
                break;
            case 2:
                title.text = LanguageManager.GetWord("PvPDuelResultView_200"); // 平局
                title.color = Color.white;
                break;
            case 3:
                title.text = LanguageManager.GetWord("PvPDuelResultView_300"); // 失败
                title.color = new Color(243 / 255f, 152 / 255f, 0 / 255f);
                break;
        }

        // When isShowResult is false the title is hidden even though its text and colour were set
        // above.
        NGUITools.SetActive(title, resultVO.isShowResult);

        if (resultVO.reward != null)
        {
            foreach (PKeyValue reward in resultVO.reward)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                // key is passed as the goods and val as the displayed count before the sprite is
                // refreshed.
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                item.setGoods(reward.key, 0);
                item.setItemCount(reward.val, true);
                item.updateGoodsSprite();
            }
        }

        // The grid is laid out before the offset below, so the shift applies to the final child
        // positions.
        grid.Reposition();

        if (resultVO.reward != null && resultVO.reward.Count > 0)
        {
            // The grid moves left by 45 units for each reward after the first, e.g. 1 reward gives
            // x = 0 and 3 rewards give x = -90. y is kept and z is reset to 0.
            grid.transform.localPosition = new Vector3((resultVO.reward.Count - 1) * -45, grid.transform.localPosition.y, 0);
        }
    }

    public override void OpenView()
    {
        // Opening without a VO would leave resultVO unset for HandleAfterOpenView, so this entry
        // point only throws a localized message.
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
    }

    public void OpenViewByVO(BattleResultViewVO vo, Action closeCallBack = null)
    {
        resultVO = vo;
        this.closeCallBack = closeCallBack;
        // Calls the base OpenView directly to bypass the throwing override above.
        base.OpenView();
    }

    #endregion

    #region 事件处理

    private void OnCloseBtnClick()
    {
        if (closeCallBack != null)
        {
            closeCallBack.Invoke();
        }
        CloseView();
    }
    #endregion
}
