/*
 * Drives a two-tab challenge window: one tab is a tower climb with a scrolling column of floor
 * items, the other a monster-siege screen with three teammate slots and three monster models. Init
 * builds both panels once and names each tab toggle after a copy ID from
 * CopyMode.ChallengeCopyList. Selecting a toggle goes through OnStateChange, which checks the open
 * state and calls SetTyoe. SetTyoe records LastOpenState, switches the panel and refreshes it from
 * ClimbTowerMode or GuardMode. Later model events arrive through the handlers added in OnRegiest
 * and removed in OnRemove. The tower side keeps ClimbTowerMode.isInbox in step with
 * UpdateTowerStatus, and UpdateCurLayer reads that flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.ClimbTower;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Guild;
using com.game.Public;
using com.elrinia.bases.debug;
using com.game.module.Task;
using Com.Game.Module.GuardShengZong;
using com.game.utils;
using com.game.consts;
using com.game.module.ICanDo;
using com.game.module.Mall;
using com.game.module.map;
using com.game.module.effect;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using XLua;

/// <summary>
/// XLua's Hotfix attribute lets this class's methods be replaced from Lua at run time; Stateless
/// means the patches get no per-object Lua state.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ChallengeCopyView : SimpleView
{
    /// <summary>
    /// SetTyoe handles ClimbTower in one branch and treats every other value as DaMing.
    /// </summary>
    public enum ChallengeType
    {
        ClimbTower = 1,//挑战千重楼
        DaMing = 2 // 怪物攻城
    }

    private ChallengeType SubType;

    private GameObject ckbList;
    private GameObject ClimbTower;
    private GameObject DaMing;

    private Button btnAddPlayer;
    private Button btn_Start;
    private Button btn_GetReWard;


    /// <summary>
    /// Init looks up this many toggles named "0", "1", … under "function", and reads the same
    /// number of ChallengeCopyList entries, so that list needs at least this many.
    /// </summary>
    private static int functionNum = 2;
    private UIScrollView mScrollView;
    private UILabel labCurLayer;
    private UILabel lab_MonstTxt;
    private GameObject m_unlockGoodsObj;
    private GameObject m_unlockGoodsObj2;
    private ItemContainer m_unlockItemContainer;
    private ItemContainer m_unlockItemContainer2;
    private GameObject grid;
    private List<ClimbTowerItem> itemList;
    private GameObject GuideObj;
    private UIGrid Grid;
    private UIScrollView RewardScrollView;

    private const float delta = 50f;
    private const float gapLX = -1734f;
    private const float gapMX = -902.5f;
    private const float gapRX = -32f;
    private int moveCount;
    private float targetPosX;
    /// <summary>
    /// Stays false through the first UpdateTowerStatus call in Init, so that call skips the branch
    /// that focuses the current floor when ClimbTowerMode.isUpdate is set.
    /// </summary>
    public bool isInit;

    /// <summary>
    /// Kept in child order. After Init each toggle's name holds a copy ID as text, which
    /// ShowByType, OnFirstShow and OnStateChange read back.
    /// </summary>
    private List<UIToggle> FunctionList = new List<UIToggle>();
    private Button btnClose;


    // 怪物攻城
    private Button btnBegin;
    private List<GameObject> monsterBg;
    private List<UISprite> numImages;
    private List<UISprite> tzImages;
    private List<UILabel> roleNames;
    private UILabel timeInfo;
    private GameObject effectBg;
    private GameObject txtRule;
    private GameObject boss1;
    private GameObject boss2;
    private GameObject boss3;
    private List<UILabel> teammateNames;
    private List<GameObject> teammateTips;
    private List<UISprite> teammateHeads;
    private List<Button> teammateButtons;
    /// <summary>
    /// Three slots each, indexed like the teammate slots and the boss1..boss3 positions. A null
    /// entry means there is no model; ShowModel and Clear check for null.
    /// </summary>
    private RoleDisplay[] RoleModels;
    private BaseDisplay[] MonsterModels;
    /// <summary>
    /// Paired by index with monsterRotations. playerRotations is indexed by teammate slot in
    /// LoadRoleCallBack.
    /// </summary>
    private uint[] monsterIds = new uint[] { 710003, 710002, 710001};
    private float[] monsterRotations = new float[] {315, 25, 145 };
    private float[] playerRotations = new float[] { 145, 215, 315 };
    /// <summary>
    /// Each monster load callback reads and then increments this value. Models are therefore placed
    /// under monsterBg in the order their loads finish, not by their index in monsterIds.
    /// </summary>
    private int monsterIndex;
    private GameObject sweep;
    private GameObject sweepTip;
    private UISprite sweepBg;
    private Button btnSweep;
    private UILabel sweepInfo;
    private GameObject thGameObject;
    /// <summary>
    /// This public field can be written directly, which skips the CheckLog call in the property
    /// setter.
    /// </summary>
    public uint _LastOpenState = OpenLevelLimitManager.OPEN_CHALLENGE_TOWER;

    public uint LastOpenState
    {
        // The setter passes the new value to OpenLevelLimitManager.CheckLog before storing it.
        get {
            return _LastOpenState;
        }
        set
        {
            OpenLevelLimitManager.CheckLog((int)value);
            _LastOpenState = value;
        }
    }
   
    
    /// <summary>
    /// Copied into ClimbTowerMode.isUpdate whenever the tower tab opens. When it is false, the tab
    /// also asks for fresh data through GetTowerInfo.
    /// </summary>
    public bool isUpdate;
    private GameObject effectObj;

    /// <summary>
    /// Scroll targets looked up by a tower item's numeric name minus one. The item named "3"
    /// scrolls the panel to y 0. The eleven entries cover names 1 to 11.
    /// </summary>
    private List<float> y_pos = new List<float>() { 250f, 100f, 0f, -50f, -200f, -350f, -500f, -650f, -800f, -950f, -1100f };
    private int Count;
    private char[] layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };


    protected override void Init()
    {
        ckbList = FindChild("function");
        ClimbTower = FindChild("ClimbTower");
        DaMing = FindChild("DaMing");

        for (int i = 0; i < functionNum; i++)
        {
            var toggle = NGUITools.FindInChild<UIToggle>(ckbList, i.ToString());

            FunctionList.Add(toggle);
        }

        for (int i = 0; i < FunctionList.Count; i++)
        {
            var csv = Singleton<CopyMode>.Instance.ChallengeCopyList[i];
            UIToggle tog = FunctionList[i];
            // From here on the toggle's name is the copy ID. OnStateChange compares it with
            // OPEN_CHALLENGE_TOWER as text, and the other methods parse it with int.Parse.
            tog.name = csv.ID.ToString();

            // Only the entry with this ID has its "hhhd" sprite changed here; the others keep the
            // prefab's state.
            if (csv.ID == 47)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(tog.gameObject, "hhhd"), Singleton<CopyMode>.Instance.isShowGuardHhhd);
            }

            UILabel bg_labTitle = tog.FindInChild<UILabel>("bg/name");
            string title = csv.name;
            FunctionList[i].FindInChild<UILabel>("highlight/name").text = title;
            bg_labTitle.text = title;
            // Both toggles share one handler, which uses UIToggle.current to tell which toggle
            // fired.
            tog.onStateChange = OnStateChange;
        }

       
        isInit = false;
        itemList = new List<ClimbTowerItem>();

        btnAddPlayer = NGUITools.FindInChild<Button>(ClimbTower, "Main/btn_add");

        btn_Start = NGUITools.FindInChild<Button>(ClimbTower, "Main/btn_start");
        btn_GetReWard = NGUITools.FindInChild<Button>(ClimbTower, "Main/btn_GetReward");
        // Stays hidden until UpdateTowerStatus finds the ninth floor passed.
        btn_GetReWard.SetActive(false);
        mScrollView = NGUITools.FindInChild<UIScrollView>(ClimbTower, "Main/Items");
        labCurLayer = NGUITools.FindInChild<UILabel>(ClimbTower, "Main/curLayer/label");
        lab_MonstTxt = NGUITools.FindInChild<UILabel>(ClimbTower, "Main/monstLayer/lab_txt");
        m_unlockGoodsObj = NGUITools.FindChild(ClimbTower, "Main/unlock/spr_goods/icon");

        // Components are added at run time and initialised here, before UpdateCurLayer calls
        // setGoods on them.
        m_unlockItemContainer = m_unlockGoodsObj.AddComponent<ItemContainer>();
        m_unlockItemContainer.initContainer();

        m_unlockGoodsObj2 = NGUITools.FindChild(ClimbTower, "Main/unlock/spr_goods/icon2");

        m_unlockItemContainer2 = m_unlockGoodsObj2.AddComponent<ItemContainer>();
        m_unlockItemContainer2.initContainer();

        btnAddPlayer.onClick = this.AddPlayerClick;

        GuideObj = NGUITools.FindChild(ClimbTower, "Guide");
        // Shown again only when a tower tab opens while the guide task condition in SetTyoe or
        // HandleOnShow holds.
        GuideObj.SetActive(false);

        grid = NGUITools.FindChild(ClimbTower, "Main/Items/Grid");
        // Must run before UpdateTowerStatus, which indexes itemList[9] and itemList[10].
        InitItemList();


        btn_Start.onClick = this.StartOnClick;
        btn_GetReWard.onClick = this.GetReward;
        // Runs while isInit is still false, which matters for the focus branch in
        // UpdateTowerStatus. isInit is set to true right after.
        UpdateTowerStatus();
        isInit = true;

        //------guard-------//
        boss1 = NGUITools.FindChild(DaMing, "all/boss1");
        boss2 = NGUITools.FindChild(DaMing, "all/boss2");
        boss3 = NGUITools.FindChild(DaMing, "all/boss3");
        btnBegin = NGUITools.FindInChild<Button>(DaMing, "all/btn_kaisi");
        btnBegin.onClick = this.BeginOnClick;

        timeInfo = NGUITools.FindInChild<UILabel>(DaMing, "all/time");
        effectBg = NGUITools.FindChild(DaMing, "all/guard/Shd");

        sweep = NGUITools.FindChild(DaMing, "all/teammates/sweep");
        sweepTip = NGUITools.FindChild(DaMing, "all/teammates/sweeptip");
        btnSweep = NGUITools.FindInChild<Button>(DaMing, "all/teammates/sweep/btn_sweep");
        sweepInfo = NGUITools.FindInChild<UILabel>(DaMing, "all/teammates/sweep/info");
        sweepBg = NGUITools.FindInChild<UISprite>(DaMing, "all/teammates/sweep/sweepbg");
        // The sweep cost icon uses the item ID GOODS_SANGDANG, as text, as its sprite name in the
        // CommonIcon atlas, drawn at 32x28.
        sweepBg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        sweepBg.spriteName = AssetConst.GOODS_SANGDANG.ToString();
        sweepBg.SetDimensions(32, 28);
        btnSweep.onClick = this.SweepOnClick;

        // Hidden by LoadRoleCallBack as soon as any teammate model finishes loading.
        thGameObject = NGUITools.FindChild(DaMing, "all/guard/th").gameObject;

        monsterBg = new List<GameObject>();
        numImages = new List<UISprite>();
        tzImages = new List<UISprite>();
        roleNames = new List<UILabel>();
        teammateNames = new List<UILabel>();
        teammateTips = new List<GameObject>();
        teammateHeads = new List<UISprite>();
        teammateButtons = new List<Button>();
        RoleModels = new RoleDisplay[3];
        MonsterModels = new BaseDisplay[3];
        // The child names run boss1..boss3, so list index i - 1 is the slot.
        for (int i = 1; i <= 3; i++)
        {
            GameObject monsterTrans = NGUITools.FindChild(DaMing, "all/boss" + i);
            monsterBg.Add(NGUITools.FindChild(monsterTrans, "bossBg"));
            numImages.Add(NGUITools.FindInChild<UISprite>(monsterTrans, "num"));
            tzImages.Add(NGUITools.FindInChild<UISprite>(monsterTrans, "tz"));
            // The "tz" sprite is turned off but kept as the parent transform for that slot's role
            // model.
            tzImages[i - 1].enabled = false;
            roleNames.Add(NGUITools.FindInChild<UILabel>(monsterTrans, "name"));
        }
        for (int i = 1; i <= 3; i++)
        {
            GameObject playerTrans = NGUITools.FindChild(DaMing, "all/teammates/item" + i);
            UISprite head = NGUITools.FindInChild<UISprite>(playerTrans, "button/touxiang");
            teammateHeads.Add(head);
            head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            teammateNames.Add(NGUITools.FindInChild<UILabel>(playerTrans, "line/name"));
            teammateTips.Add(NGUITools.FindChild(playerTrans, "tip"));
            Button btn = NGUITools.FindInChild<Button>(playerTrans, "button");
            // All three buttons share one handler, which finds the slot by comparing the clicked
            // object with teammateButtons.
            btn.onClick = this.TeammateOnClick;
            teammateButtons.Add(btn);
        }
        // Reset before any monster is created, because the load callbacks use it to choose their
        // parent.
        monsterIndex = 0;
        for (int i = 0; i < monsterIds.Length; i++)
        {
            MonsterVo monster = new MonsterVo();
            monster.Type = 400;
            monster.monsterId = monsterIds[i];
            monster.Name = "monster";
            // NoAi is set, and LoadMonsterCallback later removes the AI controller, so these
            // models only stand on screen.
            monster.NoAi = true;
            monster.CurHp = 100000;
            // radio and rotation are declared inside the loop body, so each callback captures its
            // own values. The scale is 60 * 45 * 0.01 = 27 on each axis.
            int radio = 45;
            float rotation = monsterRotations[i];
            monster.ModelLoadCallBack = (dp) => LoadMonsterCallback(dp, radio, rotation);
            BaseDisplay display = MonsterDisplay.CreateMonster(monster);
            // Stored at once, so Clear and ShowModel can reach the display even before its model
            // has loaded.
            MonsterModels[i] = display;
        }
    }

    /// <summary>
    /// Calls base.Show directly, so the override's tab selection by LastOpenState does not run.
    /// </summary>
    public void UpdateNewViewInfo()
    {

        base.Show();

    }

    protected override void HandleOnHide()
    {
        // Cleared on hide, so HandleOnShow's restore branches only match after LastPanalID is set
        // again.
        Singleton<CopyMode>.Instance.LastPanalID = 0;
    }

    protected override void HandleOnShow()
    {
        // Acts only when the view reopens after a copy. It restores the panel named by
        // LastPanalID, following the same steps as SetTyoe but leaving LastOpenState alone, and
        // then clears the flag.
        if (Singleton<CopyMode>.Instance.isOpenViewAfterCopy)
        {
            if (Singleton<CopyMode>.Instance.LastPanalID == OpenLevelLimitManager.OPEN_CHALLENGE_TOWER)
            {
                //千重楼
                if (MeVo.instance.guildId != 0)
                {                        
                    Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
                }

                ClimbTower.SetActive(true);
                DaMing.SetActive(false);

                if (Singleton<TaskModel>.Instance.NextTaskID == 100034u &&
                    !Singleton<TaskModel>.Instance.CurrentMainTaskVo.CanCommit && !Singleton<ClimbTowerMode>.Instance.isInbox)
                {
                    // Shows the guide only while the next task is 100034, the current main task
                    // cannot be committed yet, and the tower is not in its reward-box state.
                    GuideObj.SetActive(true);
                }
                else
                {
                    GuideObj.SetActive(false);
                }


                Singleton<ClimbTowerMode>.Instance.isUpdate = isUpdate;
                if (!isUpdate)
                {
                    Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
                }
                
                // Re-registers ClimbTowerMainView's handler only if that view has already been
                // initialised.
                if (Singleton<ClimbTowerMainView>.Instance.isInit)
                {
                    Singleton<ClimbTowerMainView>.Instance.RegisterUpdateHandler();
                }
            }

            else if (Singleton<CopyMode>.Instance.LastPanalID == OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME)
            {
                //怪物攻城
                UpdateTeammates();
                UpdateGuardInfo();
                UpdateSweepInfo();
                Singleton<GuardMode>.Instance.ApplyGuradInfo();
                // Teammate info is requested only when GuardMode.curPage is 0.
                if (Singleton<GuardMode>.Instance.curPage == 0)
                {
                    Singleton<GuardMode>.Instance.ApplyTeammateInfo();
                }
                // Removes the previous effect by its child name before loading a new one, so
                // repeated shows do not stack effects. effectObj stays null until the load
                // finishes, and ShowModel and UpdateDateGuard skip it until then.
                GameObject old = NGUITools.FindChild(effectBg, "effect");
                if (old != null)
                {
                    GameObject.Destroy(old);

                }
                effectObj = null;

                string url = UrlUtils.GetMainEffectUrl("20032");
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    if (null != prefab)
                    {
                        
                        // The load is asynchronous, so the view may have been torn down by the
                        // time this runs.
                        if (effectBg == null)
                        {
                            return;
                        }

                        GameObject go = GameObject.Instantiate(prefab);

                        CommonEffectControler.DoGameObject(go, url);

                        // Kept inactive while it is reparented and reset, then switched on and
                        // moved to the Viewport layer.
                        go.SetActive(false);
                        go.name = "effect";
                        Vector3 temp = go.transform.localScale;
                        go.transform.parent = effectBg.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        go.transform.localEulerAngles = Vector3.zero;
                        go.SetActive(true);
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));

                        // This reads back the 0.1 scale just set, so every particle's start size
                        // and speed are multiplied by 0.1: a start size of 2 becomes 0.2.
                        Vector3 parentScale = go.transform.localScale;
                        ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(true);
                        foreach (ParticleSystem particle in particles)
                        {
                            // 缩放粒子特效大小                    
                            particle.startSize *= parentScale.x;
                            particle.startSpeed *= parentScale.x;
                        }

                        effectObj = go;
                        // If the teammate selection view is open, the new effect starts hidden;
                        // ShowModel(true) can show it again.
                        if (Singleton<GuardSelectView>.Instance.gameObject != null
                            &&
                            Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy
                            )
                        {
                            effectObj.SetActive(false);
                        }
                    }

                }, null, true, true, false, false, true);
            }

            // Cleared so the next ordinary show does not restore the panel again.
            Singleton<CopyMode>.Instance.isOpenViewAfterCopy = false;
        }
    }

    public void OpenByGuide(ChallengeType type)
    {
        // Uses base.Show rather than this class's Show, so the tab comes only from the ShowByType
        // call below.
        base.Show();

        if (type == ChallengeType.ClimbTower)
        {
            // The tower branch leaves LastOpenState to SetTyoe, which the toggle's state change
            // reaches through OnStateChange.
            ShowByType(OpenLevelLimitManager.OPEN_CHALLENGE_TOWER);
        }
        else
        {
            // Kept as the last mode too: on a view built this frame the toggles start later, and the
            // challenge tab's own toggle then shows the view again by LastOpenState.
            LastOpenState = OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME;
            ShowByType(OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME);
        }
    }

    /// <summary>
    /// Reached through the GUILD_MENBER_HRLP event in UpdateHandle. It starts the first item marked
    /// IsFightMap and does nothing if there is none.
    /// </summary>
    public void OnHelpClick()
    {
        //当前关卡
        foreach (ClimbTowerItem item in itemList)
        {
            if (item.IsFightMap)
            {
                StartFight(item);
                break;
            }
        }
    }

    private void SweepOnClick(GameObject go)
    {
        // A sweep click needs level 100. This is a separate limit from the level 48 that
        // UpdateSweepInfo uses to show the sweep block.
        if (MeVo.instance.Level < 100)
        {
            MessageManager.ShowError(LanguageManager.GetWord("GuardMainView_600"));
        }
        else
        {
            // A sweep needs 5 of the item. With fewer, the auto-buy view opens for the missing
            // amount and gets ConfrimSweep as its callback. With 3 in the bag it offers 2.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(AssetConst.GOODS_SANGDANG, -1) < 5)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyViewSangDang(AssetConst.GOODS_SANGDANG, "sangdang" + AssetConst.GOODS_SANGDANG, true, ConfrimSweep, null, (uint)(5 - Singleton<GoodsMode>.Instance.getGoodsCountInBag(AssetConst.GOODS_SANGDANG, -1)));
            }
            else
            {
                ConfrimSweep();
            }
        }
    }

    private void ConfrimSweep()
    {
        // The result comes back through the UPDATE_GUARD_SWEEP event, which UpdateGuardHandler
        // turns into a reward popup. The waiting view is tied to btnSweep.
        Singleton<CopyPointMode>.Instance.ApplyFastFight(40002u, 1, false);
        Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSweep });
    }

    private void BeginOnClick(GameObject go)
    {
        // If the entry-time check fails, the click does nothing. Otherwise a confirm dialog is
        // shown first when CheckNeedTips asks for one.
        if (Singleton<GuardMode>.Instance.CheckEnterTime())
        {
            if (Singleton<GuardMode>.Instance.CheckNeedTips())
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuardMainView_200"), "OK_CANCEL", ConfirmBegin, NGUIText.Alignment.Automatic);
            }
            else
            {
                ConfirmBegin();
            }
        }
    }

    /// <summary>
    /// Shows or hides all role models, all monster models and the loaded effect together. Empty
    /// slots and an effect that has not loaded yet are skipped.
    /// </summary>
    public void ShowModel(bool value)
    {
        if (RoleModels == null || MonsterModels == null)
        {
            return;
        }
        for (int i = 0; i < RoleModels.Length; i++)
        {
            if (RoleModels[i] != null)
            {
                RoleModels[i].GoBase.SetActive(value);
            }
        }
        for (int i = 0; i < MonsterModels.Length; i++)
        {
            if (MonsterModels[i] != null)
            {
                MonsterModels[i].GoBase.SetActive(value);
            }
        }
        if (effectObj != null)
        {
            effectObj.SetActive(value);
        }
    }

    private void ConfirmBegin()
    {
        // Asks GuardMode to start the challenge, sets OtherCopyView._isDestory to false, then
        // closes every view.
        Singleton<GuardMode>.Instance.ApplyStartChallenge();
        Singleton<OtherCopyView>.Instance._isDestory = false;
        ViewManager.CloseAllView();
    }

    private void TeammateOnClick(GameObject go)
    {
        if (!Singleton<GuardMode>.Instance.CheckEnterTime())
            return;
        // Finds the slot by the clicked object. If nothing matches, index ends at
        // teammateButtons.Count.
        int index = 0;
        for (index = 0; index < teammateButtons.Count; index++)
        {
            if (go == teammateButtons[index].gameObject)
            {
                break;
            }
        }

        // The bosses and effect backdrop stay hidden while the selection view is open.
        // UpdateDateGuard shows them again on SHOW_GUARD_EFFECT.
        if (effectBg != null)
        {
            boss1.SetActive(false);
            boss2.SetActive(false);
            boss3.SetActive(false);
            effectBg.SetActive(false);
        }
        Singleton<GuardSelectView>.Instance.OpenView(index);
    }

    private void LoadMonsterCallback(BaseDisplay display, int radio, float rotation)
    {

        // If OtherCopyView is not open when the model arrives, the display is disposed and not
        // placed.
        if (!Singleton<OtherCopyView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }

        // The parent comes from the shared counter, not from the monster's own index.
        display.GoBase.transform.parent = monsterBg[monsterIndex++].transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = new Vector3(0, 0f, 0);
        // radio is a percentage of 60: 45 gives a scale of 27.
        display.GoBase.transform.localScale = new Vector3(60f, 60f, 60f) * radio * 0.01f;
        display.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);
        NGUITools.RemoveComponent<com.elrinia.bases.controller.MonsterAiController>(display.Controller.gameObject);

    }

    #region 重写

    public override void Show()
    {
        // If the last tab differs from the first list entry, that tab is selected again. Otherwise
        // OnFirstShow picks one. Selecting a toggle fires OnStateChange before base.Show runs.
        if ((int)LastOpenState != Singleton<CopyMode>.Instance.ChallengeCopyList[0].ID)
        {
            ShowByType(LastOpenState);
        }
        else
        {
            OnFirstShow();
        }
        base.Show();
    }

    #endregion


    /// <summary>
    /// Selects the first toggle whose copy ID passes CheckOpenState. If none passes, it still
    /// selects the first toggle, whose handler then applies its own open check.
    /// </summary>
    private void OnFirstShow()
    {
        foreach (var item in FunctionList)
        {
            int funID = int.Parse(item.name);
            if (OpenLevelLimitManager.CheckOpenState(funID))
            {
                item.value = true;
                return;
            }
        }
        FunctionList[0].value = true;
    }



    /// <summary>
    /// Empties the widget lists and disposes every model, then clears itemList before the base
    /// class clears its own state.
    /// </summary>
    public override void Clear()
    {
        monsterBg.Clear();
        numImages.Clear();
        tzImages.Clear();
        roleNames.Clear();
        teammateNames.Clear();
        teammateTips.Clear();
        teammateHeads.Clear();
        teammateButtons.Clear();
        foreach (RoleDisplay role in RoleModels)
        {
            if (role != null)
            {
                role.Dispose();
            }
        }
        foreach (BaseDisplay monst in MonsterModels)
        {
            if (monst != null)
            {
                monst.Dispose();
            }
        }
        itemList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Selects every toggle whose parsed name equals Type. If none matches, nothing changes. The
    /// int and uint operands are compared as long.
    /// </summary>
    public void ShowByType(uint Type)
    {
        for (int i = 0; i < FunctionList.Count; i++)
        {
            if (int.Parse(FunctionList[i].name) == Type)
            {
                FunctionList[i].value = true;
            }
        }
    }


    private void OnStateChange(bool state)
    {
        // Only a toggle turning on is handled. Turning off is ignored.
        if (state)
        {
            UIToggle ui = UIToggle.current;
            if (ui.name == OpenLevelLimitManager.OPEN_CHALLENGE_TOWER.ToString())
            {
                // If the chosen tab is not open yet, the tab in LastOpenState is selected again.
                // Any toggle not named with the tower ID is treated as the siege tab.
                if (OpenLevelLimitManager.CheckOpenState(OpenLevelLimitManager.OPEN_CHALLENGE_TOWER, true))
                {
                    SetTyoe(ChallengeType.ClimbTower);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME, true))
                {
                    SetTyoe(ChallengeType.DaMing);
                }
                else
                {
                    ShowByType(LastOpenState);
                }
            }
        }
    }

    public void SelectRole(int index, PCustomDataType.PDefendTeammate playInfo)
    {
        // The choice is stored in GuardMode first, so a later UpdateTeammates call redraws the
        // same teammate.
        Singleton<GuardMode>.Instance.selectTeammates[index] = playInfo;
        UpdateTeammate(index, Singleton<GuardMode>.Instance.selectTeammates[index]);
    }

    protected override void OnRegiest()
    {
        // GuardMode.dataUpdated gets two handlers, UpdateGuardHandler and UpdateDateGuard.
        // OnRemove detaches each subscription added here.
        Singleton<ClimbTowerMode>.Instance.dataUpdated += UpdateHandle;
        Singleton<GuardMode>.Instance.dataUpdated += UpdateGuardHandler;
        Singleton<GuardMode>.Instance.dataUpdatedWithParam += UpdateGuard;
        Singleton<GuardMode>.Instance.dataUpdated += UpdateDateGuard;
    }

    protected override void OnRemove()
    {
        Singleton<ClimbTowerMode>.Instance.dataUpdated -= UpdateHandle;
        Singleton<GuardMode>.Instance.dataUpdated -= UpdateGuardHandler;
        Singleton<GuardMode>.Instance.dataUpdatedWithParam -= UpdateGuard;
        Singleton<GuardMode>.Instance.dataUpdated -= UpdateDateGuard;
    }

    private void UpdateDateGuard(object sender, int code)
    {
        //显示特效
        if (code == Singleton<GuardMode>.Instance.SHOW_GUARD_EFFECT)
        {
            if (effectObj != null)
            {
                boss1.SetActive(true);
                boss2.SetActive(true);
                boss3.SetActive(true);
                effectBg.SetActive(true);
            }
        }
    }

    private void UpdateGuard(object sender, int code, object param)
    {
        // Reacts only to CHOOSE_ROLE_RETURN from GuardMode. param is cast with as to PGuardInfo,
        // which carries the slot index and the teammate.
        if (sender == Singleton<GuardMode>.Instance && code == Singleton<GuardMode>.Instance.CHOOSE_ROLE_RETURN)
        {
            var data = param as PGuardInfo;
            SelectRole(data.index, data.info);
        }
    }

    
    private void UpdateGuardHandler(object sender, int code)
    {
        if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_COPY_INFO)
        {
            UpdateGuardInfo();
        }
        else if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_SWEEP)
        {
            UpdateSweepInfo();                
            if (Singleton<GuardMode>.Instance.SweepMsg != null)
            {
                // Queues every goods entry of every reward group, then every extra reward, and
                // then calls addComplete(0).
                for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.reward.Count; i++)
                {
                    for (int j = 0; j < Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods.Count; j++)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].id, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].count, Singleton<GuardMode>.Instance.SweepMsg.reward[i].goods[j].bind);
                    }
                }
                for (int i = 0; i < Singleton<GuardMode>.Instance.SweepMsg.extraReward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].id, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].count, Singleton<GuardMode>.Instance.SweepMsg.extraReward[i].bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }
    }

    private void UpdateSweepInfo()
    {
        // Below level 48 only the tip is shown. From 48 up the count reads bag/5, red under 5 and
        // green otherwise: 3 in the bag shows a red "3/5".
        if (MeVo.instance.Level >= 48)
        {
            sweep.SetActive(true);
            sweepTip.SetActive(false);
            sweepInfo.color = ColorConst.WHITE_COLOR;
            int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(AssetConst.GOODS_SANGDANG, -1);
            if (bagCount < 5)
            {
                sweepInfo.text = String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GuardMainView_400")) + ColorUtils.GetColorText("[ee0001]", "" + bagCount + "/5");
            }
            else
            {
                sweepInfo.text = String.Format("[8b7560]{0}[-]", LanguageManager.GetWord("GuardMainView_500")) + ColorUtils.GetColorText("[1aba00]", "" + bagCount + "/5");
            }
        }
        else
        {
            sweep.SetActive(false);
            sweepTip.SetActive(true);
        }
    }

    private void UpdateGuardInfo()
    {
        timeInfo.color = ColorConst.WHITE_COLOR;
        // Shows remaining entries over the maximum: maxTime 3 with useTime 1 reads "2/3".
        timeInfo.text = LanguageManager.GetWord("GuardMainView_300") + "[00EBFF]" + (Singleton<GuardMode>.Instance.maxTime - Singleton<GuardMode>.Instance.useTime) + "/" + Singleton<GuardMode>.Instance.maxTime + "[-]";
    }

    private void UpdateHandle(object sender, int type)
    {
        // A reset-times update rebuilds the tower column. The guild-help event starts the current
        // fight.
        if (Singleton<ClimbTowerMode>.Instance.UPDATE_RESET_TIMES == type)
        {
            UpdateTowerStatus();
        }
        else if (ClimbTowerMode.GUILD_MENBER_HRLP == type)
        {
            OnHelpClick();
        }
    }

    public void SetTyoe(ChallengeType type)
    {
        if (type == ChallengeType.ClimbTower)
        {
            // LastOpenState is set before the panel switches, so a later refusal in OnStateChange
            // falls back to this tab.
            LastOpenState = OpenLevelLimitManager.OPEN_CHALLENGE_TOWER;
            if (MeVo.instance.guildId != 0)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
            }

            ClimbTower.SetActive(true);
            DaMing.SetActive(false);

            if (Singleton<TaskModel>.Instance.NextTaskID == 100034u &&
                !Singleton<TaskModel>.Instance.CurrentMainTaskVo.CanCommit && !Singleton<ClimbTowerMode>.Instance.isInbox)
            {
                GuideObj.SetActive(true);
            }
            else
            {
                GuideObj.SetActive(false);
            }

            Singleton<ClimbTowerMode>.Instance.isUpdate = isUpdate;
            if (!isUpdate)
            {
                Singleton<ClimbTowerMode>.Instance.GetTowerInfo();
            }
            
            if (Singleton<ClimbTowerMainView>.Instance.isInit)
            {
                Singleton<ClimbTowerMainView>.Instance.RegisterUpdateHandler();
            }
        }
        else
        {
            LastOpenState = OpenLevelLimitManager.OPEN_CHALLENGE_MONSTERCOME;
            ClimbTower.SetActive(false);
            DaMing.SetActive(true);
            //怪物攻城
            UpdateTeammates();
            UpdateGuardInfo();
            UpdateSweepInfo();
            Singleton<GuardMode>.Instance.ApplyGuradInfo();
            if (Singleton<GuardMode>.Instance.curPage == 0)
            {
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
            // Removes the old effect by name and clears effectObj until the new load completes, as
            // HandleOnShow does.
            GameObject old = NGUITools.FindChild(effectBg, "effect");
            if (old != null)
            {
                GameObject.Destroy(old);

            }
            effectObj = null;

            string url = UrlUtils.GetMainEffectUrl("20032");
            AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
            {
                if (null != prefab)
                {
                    if (effectBg == null)
                    {
                        return;
                    }
                    GameObject go = GameObject.Instantiate(prefab);

                    CommonEffectControler.DoGameObject(go, url);

                    go.SetActive(false);
                    go.name = "effect";
                    Vector3 temp = go.transform.localScale;
                    go.transform.parent = effectBg.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));

                    Vector3 parentScale = go.transform.localScale;
                    ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem particle in particles)
                    {
                        // 缩放粒子特效大小                    
                        particle.startSize *= parentScale.x;
                        particle.startSpeed *= parentScale.x;
                    }

                    effectObj = go;
                    if (Singleton<GuardSelectView>.Instance.gameObject != null
                       &&
                       Singleton<GuardSelectView>.Instance.gameObject.activeInHierarchy
                        )
                    {
                        effectObj.SetActive(false);
                    }
                }

            }, null, true, true, false, false, true);
        }
    }


    private void UpdateTeammates()
    {
        // Always redraws three slots, so selectTeammates needs at least three entries. A null
        // entry shows an empty slot.
        for (int i = 0; i < 3; i++)
        {
            UpdateTeammate(i, Singleton<GuardMode>.Instance.selectTeammates[i]);
        }
    }

    void UpdateTeammate(int i, PCustomDataType.PDefendTeammate playerVo)
    {
        // An empty slot shows its number label, a placeholder name ending in the slot number (slot
        // 0 shows 1), and the tip, and disposes any model.
        if (playerVo == null)
        {
            numImages[i].gameObject.SetActive(true);
            teammateNames[i].text = LanguageManager.GetWord("GuardMainView_100") + (i + 1);
            teammateTips[i].SetActive(true);
            teammateHeads[i].gameObject.SetActive(false);
            roleNames[i].gameObject.SetActive(false);
            if (RoleModels[i] != null)
            {
                RoleModels[i].Dispose();
                RoleModels[i] = null;
            }
        }
        else
        {
            numImages[i].gameObject.SetActive(false);
            roleNames[i].gameObject.SetActive(true);
            string name = playerVo.name;
            teammateNames[i].text = roleNames[i].text = name;
            teammateTips[i].SetActive(false);
            teammateHeads[i].gameObject.SetActive(true);
            teammateHeads[i].spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
            // The old model is disposed before a new RoleDisplay is built, so each slot holds at
            // most one model.
            if (RoleModels[i] != null)
            {
                RoleModels[i].Dispose();
                RoleModels[i] = null;
            }
            RoleModels[i] = new RoleDisplay();
            // i is a method parameter, so the callback keeps this slot's index.
            RoleModels[i].CreateRole(playerVo.job, playerVo.weapon,playerVo.weaponStar, playerVo.fashion,playerVo.fashionStar, playerVo.wing,playerVo.wingAwakeLevel, (go) => LoadRoleCallBack(go, i), 1);
            // The model is parented at once and again in LoadRoleCallBack when it finishes
            // loading.
            RoleModels[i].GoBase.transform.parent = tzImages[i].gameObject.transform;
        }
    }

    public void LoadRoleCallBack(GameObject go, int index)
    {
        // The placeholder object is hidden when the first teammate model loads.
        if (thGameObject.activeSelf)
        {
            thGameObject.SetActive(false);
        }

        RoleModels[index].GoBase.transform.parent = tzImages[index].gameObject.transform;
        tzImages[index].gameObject.GetComponent<UISprite>().enabled = false;

        NGUITools.SetActive(RoleModels[index].GoBase,true);
        RoleModels[index].GoBase.transform.localPosition = new Vector3(0f, 0f, 0);
        // Sets rotation by slot from playerRotations and a fixed scale of 35. The clothing's
        // BoxCollider is disabled.
        RoleModels[index].GoBase.transform.localRotation = Quaternion.AngleAxis(playerRotations[index], Vector3.up);
        RoleModels[index].GoBase.transform.localScale = new Vector3(35f, 35f, 35f);
        RoleModels[index].GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true);
        RoleModels[index].GoCloth.GetComponent<BoxCollider>().enabled = false;
    }


    #region 原有方法
    /// <summary>
    /// Returns the id of the first tower row whose stage matches, or 0 when none does.
    /// </summary>
    private int GetStageMapId(int stage)
    {
        List<SysThroughVo> towerVoList = BaseDataMgr.instance.GetTowerList();

        foreach (var tower in towerVoList)
        {
            if (tower.stage == stage)
            {
                return tower.id;
            }
        }

        return 0;
    }

    private void UpdateTowerStatus()
    {
        // Does nothing until ClimbTowerMode has a MapId.
        if (Singleton<ClimbTowerMode>.Instance.MapId == 0)
        {
            return;
        }

        ushort stage = Singleton<ClimbTowerMode>.Instance.CurStage;
        // isInbox is reset before the loop because UpdateCurLayer, called inside it, reads the
        // flag to choose which reward column to show.
        Singleton<ClimbTowerMode>.Instance.isInbox = false;
       
        int tmpTowerIndex = GetStageMapId(stage);

        // Default focus is item 9, used when no floor matches MapId.
        int focusIndex = 9;


        // Skips the first and last items: with 11 children, i runs from 1 to 9. The walk starts at
        // the stage's first tower id and follows each row's next field, so item i shows the
        // stage's i-th floor.
        for (int i = 1; i < itemList.Count-1; i++)
        {
            ClimbTowerItem item = itemList[i];
            item.Init();

            if (i > 0 && i < 10)
            {
                //索引找id
                SysThroughVo towerIndexVo = BaseDataMgr.instance.GetTower((uint)tmpTowerIndex);
                //下一关ID
                tmpTowerIndex = towerIndexVo.next;


                // After Init, when ClimbTowerMode.isUpdate is set, the floor equal to MapId gets
                // focus and is set on its item.
                if (isInit && towerIndexVo.id == Singleton<ClimbTowerMode>.Instance.MapId &&
                    Singleton<ClimbTowerMode>.Instance.isUpdate)
                {
                    focusIndex = i;
                    item.Set(towerIndexVo);
                    UpdateCurLayer(towerIndexVo);

                }
                else if (towerIndexVo.id >= Singleton<ClimbTowerMode>.Instance.MapId)//服务器的映射信息大于当前
                {
                    if (towerIndexVo.stage == stage)
                    {
                        item.Set(towerIndexVo);
                    }

                    if (towerIndexVo.id == Singleton<ClimbTowerMode>.Instance.MapId)//如果服务器存储的id 等于当前现实的 选中改框
                    {
                        focusIndex = i; //切换centerOnChild对象
                        UpdateCurLayer(towerIndexVo);
                    }

                }
                else if (towerIndexVo.id <= Singleton<ClimbTowerMode>.Instance.LastMapId) //小于已过关卡
                {
                    item.Set(towerIndexVo);
                    //已过关卡 显示勾
                    //显示为已通关
                }


            }
        }

        itemList[10].Init();
        // Item 10 is the stage's reward box, opened according to whether the ninth floor is
        // passed.
        itemList[10].SetBoxItem(itemList[9].isPass);

        if (itemList[9].isPass)//第10关 通关 
        {
            Singleton<ClimbTowerMode>.Instance.isInbox = true;
            focusIndex = 10;
            btn_GetReWard.SetActive(true);
           
            // The layer shown is the tower id one below the last next value read in the loop.
            UpdateCurLayer(BaseDataMgr.instance.GetTower((uint)tmpTowerIndex - 1));
        }
        else
        {
            Singleton<ClimbTowerMode>.Instance.isInbox = false;
            btn_GetReWard.SetActive(false);
        }

        // Scrolls to the focused item by its name.
        LeftOn(itemList[focusIndex].transform);
       
    }

    private void LeftOn(Transform target, Vector3 panelL, Vector3 panelR)
    {
        if (target == null || mScrollView == null || mScrollView.panel == null) return;
        // The target's name must be a number from 1 to 11. The item named "10" moves the panel to
        // (-180, -950) with spring strength 8.
        int count = int.Parse(target.gameObject.name);
        Vector3 Vec = new Vector3(-180f, 0, 0);
        Vec.y = y_pos[count - 1];
        SpringPanel.Begin(mScrollView.panel.cachedGameObject, Vec, 8f);

        
    }

    //向左滑动 形成执行中的效果
    void LeftOn(Transform target)
    {
        // Skips the scroll when the scroll view or its panel is missing.
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 localItemPos = target.position;
            LeftOn(target, corners[1], corners[3]);

        }

    }

    void LeftOn2(Transform target, int pos)
    {
        if (target != null && RewardScrollView != null && RewardScrollView.panel != null)
        {
            Vector3 Vec = GetVector3Pos(pos + 1);
            SpringPanel.Begin(RewardScrollView.panel.cachedGameObject, Vec, 8f);
        }
    }

    Vector3 GetVector3Pos(int pos)
    {
        Vector3 Vec = new Vector3(0, -1, 0);
        // Positions 1 to 3 keep x at -21. Later positions step 72 left from -165: position 5 gives
        // -309.
        if (pos <= 3)
        {
            Vec.x = -21;
        }
        else if (pos > 3 && pos <= Count - 2)
        {
            Vec.x = -165 + ((pos - 3) * -72);
        }
        else if (pos > Count - 2)
        {
            Vec.x = -165 + ((pos - 3) * -72);
        }
        return Vec;
    }

    #endregion

    #region 响应事件
    /// <summary>
    /// Starts the first item marked IsFightMap. If there is none, nothing happens.
    /// </summary>
    private void StartOnClick(GameObject go)
    {
        //当前关卡
        foreach (ClimbTowerItem item in itemList)
        {
            if (item.IsFightMap)
            {
                StartFight(item);
                break;
            }
        }
    }

    private void StartFight(ClimbTowerItem item)
    {
        // The layer is stored before the scene change starts, and the tower view is closed after
        // it.
        Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;
        Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id);
        Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
    }

    private void GetReward(GameObject go)
    {
        Singleton<ClimbTowerControl>.Instance.OpenBox();
    }

    private void AddPlayerClick(GameObject go)
    {
        // Outside a guild a message is shown. With ClimbTowerMode.num at 0, guild members are
        // requested and the helper view opens. Otherwise another message is shown.
        if (MeVo.instance.guildId == 0)
        {
            MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_1000"));
        }
        else if (Singleton<ClimbTowerMode>.Instance.num == 0)
        {
            Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);

            Singleton<ICanDoView>.Instance.OpenView();
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_1100"));
        }
    }

    private void InitItemList()
    {
        itemList.Clear();
        // Each index up to childCount must have a child with that number as its name.
        // AddMissingComponent keeps components already present.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            ClimbTowerItem item = NGUITools.AddMissingComponent<ClimbTowerItem>(grid.transform.Find(i.ToString()).gameObject);
            Button btn = NGUITools.AddMissingComponent<Button>(item.gameObject);
            btn.onClick = this.ChallengeOnClick;

            itemList.Add(item);
        }
    }

    private void ChallengeOnClick(GameObject obj)
    {
        ClimbTowerItem item = obj.GetComponent<ClimbTowerItem>();
        // The current fight floor updates the info panel. An openable box opens. Any other floor
        // updates the panel with its item.
        if (item.IsFightMap)
        {
            UpdateCurLayer(item.ThroughVo);
        }
        else if (item.CanOpenBox)
        {
            Singleton<ClimbTowerControl>.Instance.OpenBox();
        }
        else
        {
            UpdateCurLayer(item.ThroughVo, item);
        }
    }

    private void UpdateCurLayer(SysThroughVo tv, ClimbTowerItem go = null)
    {
        // A null floor leaves the panel as it is, so items that were never set show nothing new.
        if (tv == null)
        {
            return;
        }

        labCurLayer.text = Singleton<ClimbTowerMode>.Instance.GetFullName(tv);
        SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)tv.map_id);
        if (mapVo != null)
        {
            lab_MonstTxt.text = mapVo.desc;
        }
        Dictionary<uint, object> medalDic = BaseDataMgr.instance.GetDicByType<SysMedal>();
        int[][] selection = null;
        // In the box state the reward is parsed from the floor's goods and the second slot is
        // hidden. Otherwise it comes from spirit_point, and the second slot shows item 900000 with
        // the floor's soul_point as the count.
        if (Singleton<ClimbTowerMode>.Instance.isInbox)
        {
            selection = StringUtils.GetArrayStringToInt4(tv.goods);
            m_unlockItemContainer2.SetActive(false);

        }
        else
        {
            selection = StringUtils.GetArrayStringToInt4(tv.spirit_point);
            m_unlockItemContainer2.setGoods(900000u, 0, true);
            m_unlockItemContainer2.setItemCount((uint)tv.soul_point);
            m_unlockItemContainer2.SetBind(0);
            m_unlockItemContainer2.updateGoodsSprite();
            m_unlockItemContainer2.SetActive(true);
        }
        // Each parsed row is [goods id, count] for one job, and job N reads row N - 1. If the
        // table has no row for the job, the slot is left unchanged.
        if (selection.Length > MeVo.instance.job - 1)
        {
            m_unlockItemContainer.setGoods((uint)selection[MeVo.instance.job - 1][0], 0, true);
            m_unlockItemContainer.setItemCount((uint)selection[MeVo.instance.job - 1][1]);
            m_unlockItemContainer.SetBind(0);
            m_unlockItemContainer.updateGoodsSprite();
        }

        SysMapVo vo = BaseDataMgr.instance.GetMapVo(uint.Parse(tv.map_id.ToString()));

        // Start and add-helper buttons appear only for the current MapId floor, and only up to
        // layer 9.
        if (tv.id == Singleton<ClimbTowerMode>.Instance.MapId && tv.layer <= 9)
        {
            btn_Start.SetActive(true);
            btnAddPlayer.SetActive(true);
        }
        else
        {
            btn_Start.SetActive(false);
            btnAddPlayer.SetActive(false);
        }

    }
    #endregion


}
