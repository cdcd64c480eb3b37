/*
 * Relays a character's action events to its skill controller and to the game's map, battle and UI
 * systems. Assigning SkillController caches MeControler and sets the ActionMgr's city-state
 * display, and the other handlers read MeControler, so the setter has to run first. DeathCallBack
 * branches on entity type and, for the local player, on the current map to pick a revive or
 * failure flow. LoopStop and InitLoopNum share a counter that decides when a repeated action
 * returns to "idel". Every member first checks its own static XLua DelegateBridge; when that
 * bridge is assigned, the call is forwarded to it and the C# body is skipped.
 */
using System.Globalization;
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.data;
using com.game.sound;
using com.game.module.map;
using com.game.module.test;
using com.game.module.ShenMoDian;
using com.game.module.battle;
using com.game.Public.Revive;
using com.game.module.WildBoss.view;
using com.game.module.PVPLd;
using com.game.module.GuildSiege;
using com.game.module.BraveDuel;
using com.elrinia.bases.display.character;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Speech;
using Com.Game.Module.Boss;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.Role;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Exploration;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Copy;
using Com.Game.Module.GoldHit;
using Com.Game.Module.Arena;
using Com.Game.Module.Adventure;
using Com.Game.Module.PvpDuel;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ActionEventController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Backing field for SkillController. It stays null until the setter runs, which is why
    /// CheckDamanage and ShowActionEffect test it before use.
    /// </summary>
    private com.elrinia.bases.controller.SkillController skillController;

    /// <summary>
    /// Derived in the SkillController setter from skillController.MeController. DeathCallBack and
    /// ShowFootShadow read it without a null test.
    /// </summary>
    public com.elrinia.bases.display.controler.ActionControler MeControler;

    /// <summary>
    /// One hotfix bridge per member. Each is null unless assigned from outside, and while it is
    /// null the member's own body runs.
    /// </summary>
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    private static XLua.DelegateBridge __Hotfix0_get_SkillController;
    private static XLua.DelegateBridge __Hotfix0_set_SkillController;
    private static XLua.DelegateBridge __Hotfix0_CheckDamanage;
    private static XLua.DelegateBridge __Hotfix0_ShowActionEffect;
    private static XLua.DelegateBridge __Hotfix0_DeathCallBack;
    private static XLua.DelegateBridge __Hotfix0_ShowFootShadow;
    private static XLua.DelegateBridge __Hotfix0_NoBeFind;
    private static XLua.DelegateBridge __Hotfix0_WinCallBack;
    private static XLua.DelegateBridge __Hotfix0_LoopStop;
    private static XLua.DelegateBridge __Hotfix0_InitLoopNum;

    /// <summary>
    /// Without a ctor bridge, the constructor does nothing beyond leaving the fields at their
    /// defaults.
    /// </summary>
    public ActionEventController()
    {
        XLua.DelegateBridge dlgt = _c__Hotfix0_ctor;
        if (dlgt != null)
        {
            dlgt.__Gen_Delegate_Imp13(this);
        }
    }

    public com.elrinia.bases.controller.SkillController SkillController
    {
        get
        {
            XLua.DelegateBridge v = __Hotfix0_get_SkillController;

            if (v != null)
            {
                // With a bridge assigned, the getter returns the bridge's result instead of the
                // field. LoopStop goes through this getter.
                return v.__Gen_Delegate_Imp212(this);
            }

            return skillController;
        }

        set
        {
            XLua.DelegateBridge dlgt135 = __Hotfix0_set_SkillController;
            if (dlgt135 != null)
            {
                dlgt135.__Gen_Delegate_Imp21(this, value);
                return;
            }
            // The order matters: the field is stored first because MeControler is derived from it,
            // and the type checks below read MeControler.
            this.skillController = value;
            this.MeControler = this.skillController.MeController;
            var action = this.transform.GetComponent<ActionMgr>();
            int type = MeControler.GetMeVo().Type;            
            // A Player2 entity with NpcUseRoleMode is shown as a normal player. For example, Type
            // Player2 with NpcUseRoleMode true passes EntityType_Player to CheckIsShowCityState.
            if (type == EntityType.EntityType_Player2 && MeControler.GetMeVo().NpcUseRoleMode)
                type = EntityType.EntityType_Player;
            // showType ends as 2 or 0. A changed body with a nonzero ChangedTargetType gives 2;
            // failing that, a PlayerVo with a FightSpirit gives 2; otherwise it stays 0.
            int showType = 0;
            if (MeControler != null && MeControler.GetMeVo() != null && MeControler.GetMeVo().ChangedBody && MeControler.GetMeVo().ChangedTargetType != 0)
            {
                showType = 2;
            }
            
            if (showType == 0)
                showType = MeControler != null && MeControler.GetMeVoByType<PlayerVo>() != null && MeControler.GetMeVoByType<PlayerVo>().FightSpirit != null ? 2 : 0;
            // The current map's type is read from MapParser, so a map must already be loaded when
            // the controller is assigned.
            action.CheckIsShowCityState(type, MapParser.Instance.MapVo.type, true, showType);
        }
    }

    private void CheckDamanage(int attNum)
    {
        XLua.DelegateBridge dlgt133 = __Hotfix0_CheckDamanage;
        if (dlgt133 != null)
        {
            dlgt133.__Gen_Delegate_Imp39(this, attNum);
            return;
        }        
        // Damage is checked only when a controller exists and CanExeCheckDamage allows it;
        // otherwise the event is dropped without effect.
        if (this.skillController != null && this.skillController.CanExeCheckDamage())
        {
            this.skillController.CheckDamage(attNum);
        }
    }

    private void ShowActionEffect(int value)
    {
        XLua.DelegateBridge dlgt133 = __Hotfix0_ShowActionEffect;
        if (dlgt133 != null)
        {
            dlgt133.__Gen_Delegate_Imp39(this, value);
            return;
        }
        // With no controller assigned yet, the event is ignored.
        if (this.skillController != null)
        {
            this.skillController.ShowEffect();
        }
    }

    private void DeathCallBack(int type)
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_DeathCallBack;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp39(this, type);
            return;
        }
        // Exactly one branch runs, chosen by vo.Type: monster, player NPC, trump, or any other
        // type in the final else.
        var vo = MeControler.GetMeVo();
        if (vo.Type == EntityType.EntityType_Monster)
        {
            SysMonsterVo monVo = MeControler.GetMeVoByType<MonsterVo>().MonsterVO;
            // Monsters are removed by their Id, formatted as an invariant-culture string.
            MonsterMgr.Instance.RemoveMonster(vo.Id.ToString(CultureInfo.InvariantCulture));
        }
        else if (vo.Type == EntityType.EntityType_PlayerNpc)
        {
            PlayerVo pvo = vo as PlayerVo;
            // A player NPC is taken out of its master's follow list, keyed by its own Id and
            // followMasterId.
            PlayerMgr.instance.removeFollow(pvo.Id, pvo.followMasterId);
        }
        else if (vo.Type == EntityType.EntityType_Trump)
        {
            TrumpVo bvo = vo as TrumpVo;
            // A trump owned by another player triggers a ShenMoDian update and a coroutine check
            // on its master, but only when the map is not synced and IsZiFu is false.
            if (MapParser.Instance.NeedSyn == false && (bvo.MasterVo != null && bvo.MasterVo.Id != MeVo.instance.Id && !MapParser.Instance.IsZiFu))
            {
                ShenMoDianMode.Instance.Update(true);
                CoroutineManager.StartCoroutine(MapControl.Instance.CheckAuthChangeTrump(bvo.MasterVo), true);
            }
            // This is a reference comparison: only the local player's own trump reports HP 0 and
            // tells the trump skill controller that the pet is dead.
            if ((vo as TrumpVo).MasterVo == MeVo.instance)
            {
                Com.Game.Module.Trump.TrumpControl.Instance.SendHpChange(vo.Id, 0);
                MeControler.trumpSkillController.PetDead();
            }
            // The death object replaces the cloth visual. The cloth is hidden only when both Me
            // and GoCloth exist.
            if (MeControler.GoDeath != null)
            {
                if (MeControler.Me != null && MeControler.Me.GoCloth != null)
                {
                    MeControler.Me.GoCloth.SetActive(false);
                }
                MeControler.GoDeath.SetActive(true);
            }
        }
        else
        {
            if (ChangeCamaraTORView.Instance.IsOpened)
            {
                ChangeCamaraTORView.Instance.RoleDead(vo.Id, MeControler.transform);
            }
            // The comparison is by reference to MeVo.instance, so the revive handling below runs
            // only for the local player.
            if (vo == MeVo.instance)
            {                
                //玩家死亡
                if (!MapMode.InStory)
                {
                    SoundMgr.Instance.PlaySceneAudio("1008", false);
                    MapMode.Instance.RoleDeath(MeVo.instance.Id);
                }
                // The first matching map test wins, so order matters. A map that is both
                // IsWildBoss and IsCrystal opens ReviveView with reviveNum and never reaches the
                // crystal branch.
                if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsStarMaze || MapParser.Instance.IsMySticalFb || MapParser.Instance.IsConvoyMap || MapParser.Instance.IsCrossBoss || MapParser.Instance.IsMPAKMap)
                {
                    ReviveView.Instance.OpenView(MapMode.Instance.reviveNum);
                }
                else if (MapParser.Instance.IsCrystal)
                {
                    WildBossBattleView.Instance.Revive();
                }else if (MapParser.Instance.MapId == (uint)WorldBossHelper.MapType.worldBoss)
                {
                    BossTipsView.Instance.Revive();
                }else if(MapParser.Instance.IsMemoryStream)
                {
                    MemoryStreamTipsView.Instance.Revive();
                }
                else if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsGuildPreBattleMap)
                {
                    PVPLuanDouBattleView.Instance.Revive();
                }
                else if (MapParser.Instance.IsGuildSiege)
                {
                    GuildSiegeBattleView.Instance.Revive();
                }
                else if (MapParser.Instance.IsGuildMonsterInvade && GuildMonsterInvadeMode.Instance.isGuileMonsterTime)
                {

                    GuildMonsterInvadeFightView.Instance.Revive();
                }
                else if (MapParser.Instance.IsGuardMap && !GuildMonsterInvadeMode.Instance.isGuileMonsterTime)
                {
                    // On a guard map outside the monster-invade time, a local revive is requested
                    // immediately instead of opening a view.
                    RoleMode.Instance.ReLife((byte)Game.Msg.ReliveResult.ReliveResult_Locatalrevive);
                }
                else if (MapParser.Instance.IsTeamHookCopy)
                {
                    TeamDungeonHookTipsView.Instance.Revive();
                }else if (MapParser.Instance.IsKingWarFinals)
                {
                    KingWarFinalFightView.Instance.Revive();
                }else if(GuildBossMode.Instance.IsGuildBossMap(MapParser.Instance.MapId) || BossRandomMode.Instance.IsSummonBossMap())
                {
                    GuildBossTipsView.Instance.Revive();
                }else if (MapParser.Instance.IsGuildPromotionMap)
                {
                    GuildWarPromotion.Instance.Revive();
                }else if (ClimbTowerMode.Instance.IsTowerMapId(MapParser.Instance.MapId))
                {
                    
                }else if (!ExplorationMode.Instance.isExplorationCopy(MapParser.Instance.MapId) &&
                          !FiveRefineMode.Instance.IsStrenStoneMap(MapParser.Instance.MapId) &&
                          !TeamCopyMode.Instance.IsTeamCopyMap() &&
                          !MapParser.Instance.IsWildBoss &&
                          !MapParser.Instance.IsCrystal &&
                          !MapParser.Instance.IsStarMaze &&
                          !MapParser.Instance.IsMySticalFb &&
                          !MapParser.Instance.IsCrossBoss && 
                          !MapParser.Instance.IsMPAKMap && 
                          !MapParser.Instance.IsCrossTeamDuel)
                {
                    if (MapParser.Instance.MapId != (uint) WorldBossHelper.MapType.taofaRoom &&
                        MapParser.Instance.MapId != 0 &&
                        MapParser.Instance.MapId != (uint) WorldBossHelper.MapType.demonGate &&
                        MapParser.Instance.MapId != 97102 &&
                        !MapParser.Instance.IsPVPMap && !MapParser.Instance.IsKingWarRank &&
                        !MapParser.Instance.IsPkRoom && !MapParser.Instance.IsConvoyMap)
                    {
                        if (!(MapParser.Instance.MapVo.type == 3 &&
                              MapParser.Instance.MapVo.subtype == 7))
                        {
                            if (SpeechMgr.Instance.IsAssassinSpeech)
                            {
                                SpeechMgr.Instance.PlaySpeech((int) SpeechMgr.SpeechID.ASSASSIN_DIED);
                            }
                            // Inside a story, neither the revive view nor the copy failure view is
                            // opened.
                            if (!MapMode.InStory)
                            {
                                // Map 19001 opens ReviveView with a count of 0, in place of the
                                // copy failure view.
                                if (MapParser.Instance.MapId == 19001)
                                {
                                    ReviveView.Instance.OpenView(0);
                                }
                                else
                                {
                                    CopyControl.Instance.OpenCopyFailView((int) CopyResultState.CopyResultState_Fail, 0);
                                }
                            }
                        }
                    }

                    // The inner block already excludes MapId 0, so this separate test is the only
                    // thing that runs for map 0: it opens the GoldHit failure panel.
                    if (MapParser.Instance.MapId == 0)
                    {
                        GoldHitMainView.Instance.OpenFailPannel(false);
                    }
                }
            }
            // This runs for every entity in the final else branch, not only the local player. Each
            // non-follower death is passed to the arena and luan-dou handlers, then to the
            // mode-specific handlers that match the current map.
            if (!MeControler.GetMeVoByType<PlayerVo>().IsFollow())
            {   //演武台
                ArenaControl.Instance.OneHeroDeath(MeControler.Me as PlayerDisplay);
                //乱斗赛
                LuanDouMiniMode.Instance.OnePlayerDeth(MeControler.Me as PlayerDisplay);
                if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 7)
                { //历练场
                    AdventureControl.Instance.OneHeroDeath(MeControler.Me as PlayerDisplay);
                }
                if (MapParser.Instance.IsPVPMap && PVPDuelMode.Instance.IsVSRobot())
                {
                    PVPDuelControl.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                }
                if(TeamCopyMode.Instance.IsTeamCopyMap() && TeamCopyMode.Instance.IsTeammateRobot())
                {
                    TeamCopyMode.Instance.PlayerDeath(MeControler.Me);
                }
                // For a PVP robot, the tests are tried in order (PVP map, team copy, brave duel)
                // and only the first match is notified.
                if (PlayerRobotMgr.Instance.IsPVPRobot)
                {
                    if (MapParser.Instance.IsPVPMap)
                        PVPDuelControl.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                    else if (TeamCopyMode.Instance.IsTeamCopyMap())
                        TeamCopyMode.Instance.PlayerDeath(MeControler.Me);
                    else if (MapParser.Instance.isBraveDuel)
                        BraveDuelControl.Instance.PlayerDeath(MeControler.Me as PlayerDisplay);
                }
            }            
            // Runs for every entity in the final else branch: any followers whose master is the
            // dead entity are removed.
            var playerMgr = PlayerMgr.instance;
            playerMgr.removeFollowsByMaster(vo.Id);
        }
    }


    public void ShowFootShadow(int show)
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_ShowFootShadow;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp39(this, show);
            return;
        }
        // Any nonzero value shows both the foot shadow and the fashion effect, and 0 hides both.
        this.MeControler.Me.ShowFootShadow(show != 0);
        this.MeControler.Me.SetFashionEffectVisible(show != 0);
    }

    public void NoBeFind(int NoBefind)
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_NoBeFind;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp39(this, NoBefind);
            return;
        }
        // Without a controller or display object, the call is ignored.
        if (MeControler == null || MeControler.Me == null)
        {
            return;
        }
        else
        {
            // Only exactly 1 turns hiding on. Any other value, such as 0 or 2, turns it off and
            // calls CheckHide to recompute visibility.
            MeControler.Me.NoBeFind = NoBefind == 1;
            if (!MeControler.Me.NoBeFind)
            {
                MeControler.Me.CheckHide();
            }
        }
    }

    /// <summary>
    /// 胜利后id回掉
    /// </summary>
    private void WinCallBack()
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_WinCallBack;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp13(this);
            return;
        }
        // If MapParser or its MapVo is missing, the award notification is skipped, but the action
        // still returns to "idel" below.
        if (MapParser.Instance != null && MapParser.Instance.MapVo != null)
        {
            if (MapParser.Instance.MapVo.type != 1)//打副本结束
            {
                AwardControl.Instance.winActionPlayOver();
            }
        }
        gameObject.GetComponent<ActionMgr>().SetImmediately("idel");
    }

    /// <summary>
    /// Counts how many times LoopStop has been reached since the last InitLoopNum. It is shared
    /// only by these two methods.
    /// </summary>
    private int loopNum = 0;
    /// <summary>
    /// 动作循环点，一个动作播放不止一次
    /// </summary>
    private void LoopStop(int num)
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_LoopStop;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp39(this, num);
            return;
        }
        // The counter is incremented before the comparison. With num 3 after InitLoopNum, the
        // first two calls give loopNum 1 and 2 and reset skill data, and the third gives 3 and
        // switches to "idel". Any num of 0 or less switches on the first call.
        ++loopNum;
        if (num <= loopNum)
        {
            var action = this.transform.GetComponent<ActionMgr>();
            action.SetImmediately("idel");
        }
        else
        {
            SkillController.ResetData();
        }
    }

    public void InitLoopNum()
    {
        XLua.DelegateBridge dlgt134 = __Hotfix0_InitLoopNum;
        if (dlgt134 != null)
        {
            dlgt134.__Gen_Delegate_Imp13(this);
            return;
        }
        // Without this reset, the count carries over from the previous looped action, and the next
        // one would stop early.
        loopNum = 0;
    }

}
