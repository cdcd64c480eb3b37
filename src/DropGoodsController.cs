/*
 * Turns a dropped object into a one-time pickup: either a healing or mana potion, or a box. Start
 * reads the drop type, item id and count from the GameObject name, and marks types 1 and 2 as
 * potions. Every frame, Update calls PickUp, which checks Me's pick flags, the half-auto mode, the
 * phase state and how close the player is (GetBox), then picks up the drop. A potion pickup
 * restores HP or MP from the item table and disposes the drop. A box pickup records the screen
 * position and the drop key in BattleMode. FlyToMe is a separate path: a coroutine moves the drop
 * onto the player, adds it to the battle item count, disposes it and then calls the
 * FlyOverCallBack hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.module.battle;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.elrinia.bases.display.character;
using com.game.sound;
using com.elrinia.bases.display;
using com.game.consts;
using Com.Game.Module.Buff;
using com.game.manager.collection;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.module.Convoy;
using com.game.vo;
using Com.Game;
using Com.Game.Module.SystemSetting;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DropGoodsController : MonoBehaviour
{
    /// <summary>
    /// Both pickup paths set this first. Once it is true, BePicked and PickUp do nothing, so a drop
    /// is collected at most once.
    /// </summary>
    protected bool isGetBox = false;
    protected bool isMedicine = false;
    private bool isHPMedicine = false;//血瓶
    private bool isMPMedicine = false;//蓝瓶
    public uint goodsValue;
    private int dropType;
    public uint dropNum;
    /// <summary>
    /// Set to Time.time in Start. Box pickups set it to -1 so the later "startTime &gt; 0" elapsed
    /// test can no longer pass.
    /// </summary>
    protected float startTime;
    public BaseDisplay Me;
    private void Start()
    {
        // The name must hold at least three '-' separated integers; e.g. "1-2001-3" gives dropType
        // 1, goodsValue 2001, dropNum 3. With fewer parts the array index throws, and a
        // non-numeric part makes Parse throw.
        string[] strArr = this.gameObject.name.Split('-');
        this.dropType = int.Parse(strArr[0]);
        this.goodsValue = uint.Parse(strArr[1]);
        this.dropNum = uint.Parse(strArr[2]);
        this.startTime = Time.time;
        // Only types 1 and 2 become medicine; 698, 699, 700 and every other value go to default
        // and are treated as boxes.
        switch (this.dropType)
        {
            case 1:
                this.isHPMedicine = true;
                isMPMedicine = false;
                this.isMedicine = true;
                break;
            case 2:
                this.isMPMedicine = true;
                this.isHPMedicine = false;
                this.isMedicine = true;
                break;
            case 698:
            case 699:
            case 700:
            default:
                isMedicine = false;
                this.isHPMedicine = false;
                isMPMedicine = false;
                break;
        }
    }
    /// <summary>
    /// Unlike PickUp, this checks no distance, flags or timing; only the isGetBox guard stops a
    /// second pickup.
    /// </summary>
    public void BePicked()
    {
        if (!this.isGetBox)
        {
            if (this.isMedicine)
            {
                this.pickUpMedicine();
            }
            else
            {
                this.pickUpBox();
            }
        }
    }
    private void Update()
    {
        PickUp();
    }
    public virtual void PickUp()
    {
        if (!isGetBox)
        {
            if (isMedicine)
            {
                // First case: auto-pick is off but picking is allowed, so the medicine is taken
                // only when the player stands within GetBox range (4.5 here).
                if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))
                {
                    pickUpMedicine();
                }
                else
                {
                    // With auto-pick allowed, half-auto mode takes the medicine at any distance,
                    // otherwise the player must be within 1.5.
                    if ((!Me.cannotAutoPick && !Me.cannotPick) && (BattleMode.Instance.IsHalfAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))))
                    {
                        pickUpMedicine();
                    }
                    else
                    {
                        if (MapMode.CanGoToNextPhase)
                        {
                            // The medicine is removed without being applied and isGetBox stays
                            // false; this also happens when cannotAutoPick is set and the player
                            // is out of range.
                            Me.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Manual box pickup needs the player in the 4.5 range; startTime is then cleared.
                if (Me.cannotAutoPick && !Me.cannotPick && AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))
                {
                    pickUpBox();
                    startTime = -1f;
                }
                else if (!Me.cannotAutoPick && !Me.cannotPick && (this.startTime > 0 && (Time.time - this.startTime) > 0.2f || (BattleMode.Instance.IsHalfAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position) || MapMode.CanGoToNextPhase))))
                {
                    // Reached when neither flag is set and any one of these holds: more than 0.2 s
                    // since Start, half-auto mode, player within 1.5, or CanGoToNextPhase. E.g.
                    // spawned at 10.0, the check at 10.25 gives 0.25 > 0.2 and the box is picked.
                    pickUpBox();
                    this.startTime = -1f;
                }
            }
        }
    }
    private void pickUpMedicine()
    {
        // The flag is set before the effects so no later frame can apply the potion twice.
        this.isGetBox = true;
        this.ShowMasterAddAttr();
        Me.Dispose();
        SoundMgr.Instance.PlayUIAudio("3024");
    }
    protected void pickUpBox()
    {
        this.isGetBox = true;
        OpenBoxCallBack();
    }
    private void OpenBoxCallBack()
    {
        // World position goes through the main camera to screen space and then through the UI
        // camera, so GoodsPos is a position in UI-camera world space.
        Vector3 goodsPos = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);
        goodsPos = MapControl.Instance.MyCamera.UiCamera.ScreenToWorldPoint(goodsPos);
        BattleMode.Instance.GoodsPos = goodsPos;
        BattleMode.Instance.AddDropKey(Me.GetVo().Key);
        switch (this.dropType)
        {
            case 700:   //获取金币
                SoundMgr.Instance.PlayUIAudio("3023");
                if (Me.cannotAutoPick)
                {
                    // Only shown when auto-pick is off. Integer Random.Range excludes its upper
                    // bound, so the text is +30 to +49 and is display only.
                    HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me, HeadInfoItemType.Gold, "+" + UnityEngine.Random.Range(30, 50), true);
                }
                break;
            case 698:   //获取钱币
                SoundMgr.Instance.PlayUIAudio("3025");
                break;
        }
    }
    public bool GetBox(Vector3 pos)
    {
        // Tests a square on x and z and ignores height. E.g. player (3,0,1) against a drop at the
        // origin: dx = 3, which is within 4.5 (cannotAutoPick) but not within 1.5.
        float offset = Me.cannotAutoPick ? 4.5f : 1.5f;
        if ((Mathf.Abs(pos.x - transform.position.x) <= offset) && (Mathf.Abs(pos.z - transform.position.z) <= offset))
        {
            return true;
        }
        return false;
    }
    //吃药时加主角属性
    private void ShowMasterAddAttr()
    {
        Vector3 vec = this.gameObject.transform.position;
        SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(this.goodsValue);
        // The item's value string is parsed into ints: value[0] selects flat (any value but 2) or
        // ratio (2) and value[1] is the amount, so at least two numbers are required.
        int[] value = StringUtils.GetStringToInt(sysItemVo.value);
        int valueType = value[0];
        uint curValue = (uint)value[1];
        string str = string.Empty;
        if (this.isHPMedicine && !MeVo.instance.isNouseHp())  //加血时
        {
            if (valueType == 2)
            {
                // Ratio mode reads the amount as ten-thousandths of max HP, rounded up: Hp 5000
                // and amount 1500 give ceil(5000 × 0.15) = 750.
                curValue = (uint)Mathf.CeilToInt(MeVo.instance.Hp * (curValue / (float)10000));
            }
            // Clamps to the maximum: CurHp 4800 + 750 ≥ 5000 sets CurHp to 5000, while the
            // floating text below still shows +750.
            if ((MeVo.instance.CurHp + curValue) < MeVo.instance.Hp)
            {
                MeVo.instance.CurHp += curValue;
            }
            else
            {
                MeVo.instance.CurHp = MeVo.instance.Hp;
            }
            if (AppMap.Instance.me.Controller != null)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.HP,
                    "+" + curValue, (int)HeadInfoTipType.TIP, (int)TipFrom.DRUG);
            }
            if (MapParser.Instance.NeedSyn)
            {
                BuffControl.Instance.BuffUpdateHpMp(2, 0, 1, curValue);
            }
        }
        if (this.isMPMedicine && !MeVo.instance.isNouseMp())//加蓝时
        {
            if (valueType == 2)
            {
                // Same ten-thousandths rule against max MP: Mp 2000 and amount 2500 give 500.
                curValue = (uint)Mathf.CeilToInt(MeVo.instance.Mp * (curValue / (float)10000));
            }
            if ((MeVo.instance.CurMp + curValue) < MeVo.instance.Mp)
            {
                MeVo.instance.CurMp += curValue;
            }
            else
            {
                MeVo.instance.CurMp = MeVo.instance.Mp;
            }
            if (AppMap.Instance.me.Controller != null)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(AppMap.Instance.me, HeadInfoItemType.MP,
                    "+" + curValue, (int)HeadInfoTipType.TIP, (int)TipFrom.DRUG);
            }
        }
    }
    /// <summary>
    /// Shared by every instance; it counts flights started while fewer than 30 were queued, and
    /// spaces their start delays.
    /// </summary>
    public static int flyNum = 0;
    public void FlyToMe()
    {
        StartCoroutine(_FlyToMe());
    }
    IEnumerator _FlyToMe()
    {
        if (flyNum < 30)
        {
            // The delay uses the current count, then increments it: with flyNum 2 the wait is 0.1
            // s and flyNum becomes 3. At 30 or more there is no wait and no increment.
            yield return new WaitForSeconds(0.05f * flyNum++);
        }
        MeDisplay disPlay;
        disPlay = AppMap.Instance.me;
        Me.ShowFootShadow(false);
        EffectMgr.Instance.ClearFoTarget(this.gameObject);
        float temp = 1;
        Vector3 scale = transform.localScale;
        // Each frame the drop shrinks from scale 1 toward 0.8 at 2 per second and moves 6 ×
        // deltaTime of the remaining gap toward the player's base.
        while (AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
        {
            yield return 0;
            if (temp > 0.8)
            {
                temp -= Time.deltaTime * 2;
                transform.localScale = scale * temp;
            }
            if (disPlay.GoBase == null)
            {
                break;
            }
            Vector3 pos = disPlay.GoBase.transform.position;
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 6);
            // The flight stops only after the shrink has finished and the drop is within
            // sqrMagnitude 0.3 of the target.
            if (temp <= 0.8 && (transform.position - pos).sqrMagnitude <= 0.3) break;
        }
        // Also runs when the loop ends because the player or its base is gone, so the item is
        // counted in that case as well.
        BattleView.Instance.AddItemNum(goodsValue, dropNum, false);
        Me.Dispose();
        flyNum--;
        // Decrements also run for flights that never incremented, so the counter is clamped to
        // stay non-negative.
        flyNum = Mathf.Max(0, flyNum);
        FlyOverCallBack();
    }
    public virtual void FlyOverCallBack()
    {
    }
}
