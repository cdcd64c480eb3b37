/*
 * Hosts the mount panel, which switches between two child sub-views, "single" and "double", each
 * bound to its own singleton view. Opening resets both data-received flags in MountMode, asks
 * MountControl and LoveControl for mount info, and shows only the chosen sub-view. SetVisible
 * dismisses the waiting view once both flags are set. Closing restores the standard camera and has
 * MountMode recheck the red-point state.
 */
using com.game;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.Public.Message;
using com.net.interfaces;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.sound;
using com.game.module.Love;
using com.game.Public.Rules;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Love;

/// <summary>
/// Marks the class for xLua hotfix injection in stateless mode.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountView : BaseView<MountView>
{
    #region screen

    private bool m_IsDouble;

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    public override bool isDestroy
    {
        get { return false; }
    }

    public override int panelID
    {
        get { return 125; }
    }

    #endregion 

    #region mono

    protected override void Init()
    {
        FindInChild<Button>("single/preview_view/rule").onClick = (GameObject o) =>
        {
            RulesView.instance.ShowWindow(this.panelID, null);
        };

        // Each sub-view is bound to its existing child object, then closed, so both start hidden
        // until HandleAfterOpenView picks one.
        Singleton<DoubleMountView>.Instance.gameObject = FindChild("double");
        Singleton<DoubleMountView>.Instance.CloseView();
        Singleton<SingleMountView>.Instance.gameObject = FindChild("single");
        Singleton<SingleMountView>.Instance.CloseView();
    }

    /// <summary>
    /// The flag is stored before opening, because HandleAfterOpenView reads it to choose the double
    /// or the single sub-view.
    /// </summary>
    public void OpenView(bool isDouble = false)
    {
        m_IsDouble = isDouble;
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        float x = 0f;
        float y = 0f;
        Vector3 pos = gameObject.transform.position;
        CameraManager.AdjustModeCamera(new Vector3(x, y, pos.z), new Vector3(25f, 0f, 0f));
        // Both flags are cleared before the two info requests, so SetVisible waits for fresh
        // replies instead of earlier ones.
        Singleton<MountMode>.Instance.SingleMountDataReps = Singleton<MountMode>.Instance.DoubleMountDataReps = false;
        Singleton<MountControl>.Instance.GetMountInfo();
        Singleton<LoveControl>.Instance.GetMountInfo();
        if (m_IsDouble)
        {
            Singleton<SingleMountView>.Instance.CloseView();
            Singleton<DoubleMountView>.Instance.OpenView();
        }
        else
        {
            Singleton<SingleMountView>.Instance.OpenView();
            Singleton<DoubleMountView>.Instance.CloseView();
        }
    }

    protected override void HandleBeforeCloseView()
    {
        CameraManager.AdjustStandardModeCamera();
        Singleton<MountMode>.Instance.DataUpdate(MountMode.CHECK_MOUNT_RED_POINT);
    }

    #endregion

    #region update
    public void SetVisible()
    {
        // Both replies must have arrived; with just one of them, the waiting view stays up.
        if (Singleton<MountMode>.Instance.DoubleMountDataReps && Singleton<MountMode>.Instance.SingleMountDataReps)
        {
            Singleton<WaitingView>.Instance.CloseView();
        }
    }
    #endregion

    #region screen

    public override void CloseView()
    {
        base.CloseView();
    }

    public override void Clear()
    {
        base.Clear();
        // Both sub-views are closed, but only the single one is cleared and destroyed here.
        Singleton<SingleMountView>.Instance.CloseView();
        Singleton<DoubleMountView>.Instance.CloseView();
        Singleton<SingleMountView>.Instance.Clear();
        Singleton<SingleMountView>.Instance.Destroy();
    }

    #endregion
}
