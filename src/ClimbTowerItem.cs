/*
 * Manages one stage item in the climb-tower map UI. Init looks up the guide and bg children and
 * resets the item's state. Set then compares the stage row's id with ClimbTowerMode's MapId and
 * LastMapId to show the guide marker, tint bg white or gray, and flag the stage to fight.
 * SetBoxItem tints the same bg for box items. Init must run before Set or SetBoxItem, because both
 * use guide or bg.
 */
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.module.map;
using Com.Game.Module.ClimbTower;
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ClimbTowerItem : MonoBehaviour
{
    public delegate void VoidDelegate(ClimbTowerItem cti);
    public delegate void VoidLayer(com.game.data.SysThroughVo tv);

    private Camera uiCamera;
    private UITexture bg;
    private GameObject guide;

    private bool isInit;
    public bool isPass { get; set; }

    /// <summary>
    /// 闯关表数据
    /// </summary>
    public com.game.data.SysThroughVo ThroughVo { get; set; }
    public bool IsFightMap { get; set; }
    public static int OnCenterIndex { get; set; }
    public bool IsRole { get; set; }
    /// <summary>
    /// 是否是宝箱
    /// </summary>
    public bool IsBaoXiang { get; set; }
    /// <summary>
    /// 是否可以打开宝箱
    /// </summary>
    public bool CanOpenBox { get; set; }

    void Start()
    {
        if (!this.isInit)
        {
            this.Init();
        }
    }

    public void Init()
    {
        if (!this.isInit)
        {
            // Only the first Init stores the UI camera; later calls still reset the flags and look
            // up the children again.
            this.uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        }
        IsFightMap = false;
        this.isInit = true;
        ThroughVo = null;
        guide = NGUITools.FindChild(gameObject, "guide");
        guide.SetActive(false);
        bg = NGUITools.FindInChild<UITexture>(gameObject, "bg");
    }


    public void Set(com.game.data.SysThroughVo vo)
    {
        IsBaoXiang = false;
        ThroughVo = vo;
        if (Singleton<ClimbTowerMode>.Instance.MapId == vo.id)
        {
            guide.SetActive(true);
        }
        else
        { 
            guide.SetActive(false);
        }
        // A stage counts as passed when its id is at or below LastMapId. For example, LastMapId 5
        // tints ids 1 to 5 white and id 6 gray.
        if (vo.id <= Singleton<ClimbTowerMode>.Instance.LastMapId)
        {
            isPass = true;
            bg.color = com.game.consts.ColorConst.WHITE_COLOR;
        }
        else
        {
            isPass = false;
            bg.color = com.game.consts.ColorConst.GRAY_COLOR;
        }
        // && binds tighter than ||, so unLock holds when MapId is above vo.id, or when MapId
        // equals LastMapId and is nonzero.
        bool unLock = Singleton<ClimbTowerMode>.Instance.MapId > vo.id || Singleton<ClimbTowerMode>.Instance.MapId == Singleton<ClimbTowerMode>.Instance.LastMapId && Singleton<ClimbTowerMode>.Instance.MapId != 0;
        if (!unLock)
        {
            // Set only ever turns IsFightMap on; only Init resets it to false.
            if (Singleton<ClimbTowerMode>.Instance.MapId == vo.id)
            {
                IsFightMap = true;
            }
        }
    }

    public void SetBoxItem(bool isOverStage)
    {
        if (isOverStage)
        {
            bg.color = com.game.consts.ColorConst.WHITE_COLOR;
        }
        else
        {
            bg.color = com.game.consts.ColorConst.GRAY_COLOR;
        }
    }

    void Update()
    {

    }
}
