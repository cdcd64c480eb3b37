/*
 * Shows a tip popup with one action button whose caption and click handler depend on the tip kind.
 * Callers go through openView, which stores kind, text and map id and then opens the view.
 * HandleAfterOpenView then reads those fields to bind the button and label. Both handlers close
 * the popup after acting.
 */
using UnityEngine;
using com.game.Public.Message;
using System;
using com.game.module.map;
using com.game.module.fight;
using com.game.module.test;
using com.game.utils;

using com.game.vo;
using com.game.manager;
using com.game;
using com.game.module.Love;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class LoveTipsView : BaseView<LoveTipsView>
{
    private Button btnGo;
    private UILabel txtEquipName;
    public enum LoveTipsType
    {
        rewardBox = 1,
        LoveDie = 2,
    }
    private LoveTipsType Type = LoveTipsType.rewardBox;
    private string tips = string.Empty;
    private uint mapId;

    public override string url
    {
        get { return "UI/Love/LoveTipsView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    public override ViewType viewType
    {
        get { return ViewType.CityView; }
    }

    public override bool IsCloseCantrol
    {
        get { return false; }
    }

    protected override void Init()
    {
        this.FindInChild<Button>("anchor/btn_close").onClick = delegate (GameObject o)
        {
            CloseView();
        };
        btnGo = this.FindInChild<Button>("anchor/btn_go");
        txtEquipName = this.FindInChild<UILabel>("anchor/tips");
    }
    /// <summary>
    /// The fields must be set before OpenView, because HandleAfterOpenView reads them once the view
    /// is open; a mapId of 0 reaches changeScene unchanged.
    /// </summary>
    public void openView(LoveTipsType Type = LoveTipsType.rewardBox, string tips = "",uint mapId = 0)
    {
        this.Type = Type;
        this.tips = tips;
        this.mapId = mapId;
        OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        // A kind outside these two cases leaves the button's handler and caption as they were last
        // set.
        switch (Type)
        {
            case LoveTipsType.rewardBox:
                btnGo.onClick = OnEnterGoOnClick;
                btnGo.label.text = LanguageManager.GetWord("LoveTipsView_100");
                break;
            case LoveTipsType.LoveDie:
                btnGo.onClick = OnLoveDieGoOnClick;
                btnGo.label.text = LanguageManager.GetWord("LoveTipsView_200");
                break;
        }
        txtEquipName.text = tips;
    }
    public void OnEnterGoOnClick(GameObject go)
    {
        // Opens the love view on its reward-box page.
        Singleton<LoveView>.Instance.OpenView(viewType: LoveViewType.rewardBox);
        CloseView();
    }
    public void OnLoveDieGoOnClick(GameObject go)
    {
        // Uses the map id stored by the most recent openView call.
        Singleton<MapMode>.Instance.changeScene(mapId);
        CloseView();
    }
}
