/*
 * Drives the in-battle overlay for the guild siege map: the revive and auto-quit countdown panel,
 * the siege info panel, the boss HP bar and a button that walks the player to the other of two map
 * points. State arrives through DataUpdated, which GuildSiegeMode and RoleMode raise once
 * RegisterUpdateHandler has subscribed it. DataUpdated and Revive only set counters and a CDType
 * mode. Update then advances those counters once per second through ShowReviveTime. TryOpen opens
 * this view and the battle top view only while MapParser reports a guild siege map, and closes it
 * otherwise.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.effect;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace com.game.module.GuildSiege
{
    /// <summary>
    /// Acts as one BattleViewNode: its TryOpen decides from the current map whether this overlay is
    /// shown.
    /// </summary>
    public class GuildSiegeBattleView : BaseView<GuildSiegeBattleView>, BattleViewNode
    {
        public GuildSiegeBattleView()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// Revive panel: labRevive is the root that shows and hides the whole countdown, and
        /// btn_Revive and btn_out are swapped depending on whether the countdown is a death wait or
        /// the end-of-activity exit.
        /// </summary>
        private UILabel labRevive;
        private UILabel labReviveNum;
        private Button btn_Revive;
        private Button btn_go;
        private Button btn_out;

        /// <summary>
        /// Info panel widgets filled by ShowSiegeInfo and UpdateCameNum; infoGo is their shared
        /// parent, hidden when siege data is missing.
        /// </summary>
        private UILabel labMaster;
        private UILabel labAttackNum;
        private UILabel labDefendNum;
        private UILabel labCampName;
        private UILabel labContribute;
        private UISlider sli_BossHp;
        private UILabel labBossName;
        private UILabel labBossHp;
        private GameObject infoGo;

        /// <summary>
        /// Resolves every widget by its child path, so renaming a node in the prefab makes the
        /// matching FindInChild return nothing; the panel starts hidden.
        /// </summary>
        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive, false);

            btn_out = FindInChild<Button>("revive/btn_out");
            // Leaving shows the waiting view first and then asks CopyMode to quit the copy.
            btn_out.onClick = (o) =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
            };
            btn_Revive = FindInChild<Button>("revive/btn_quit");
            // A manual revive calls ReLife(1), while the countdown in ShowReviveTime calls
            // ReLife(3) on its own when it reaches zero.
            btn_Revive.onClick = (o) =>
            {
                Singleton<RoleMode>.Instance.ReLife(1);
            };
            labReviveNum = FindInChild<UILabel>("revive/btn_quit/labnum");


            labMaster = FindInChild<UILabel>("info/curMaster");
            labAttackNum = FindInChild<UILabel>("info/attacknum");
            labDefendNum = FindInChild<UILabel>("info/defendnum");
            labCampName = FindInChild<UILabel>("info/camp");
            labContribute = FindInChild<UILabel>("info/contribute");
            btn_go = FindInChild<Button>("info/btn_go");
            btn_go.onClick = (o) =>
                {
                    MapTransferVo vo = null;
                    // The two map ids act as a toggle: standing on 99008 targets the point of
                    // 99009, and any other map targets 99008.
                    if (MeVo.instance.mapId == 99008)
                    {
                        vo = AppMap.Instance.GetMapPointByMapid(99009);
                    }
                    else
                    {
                        vo = AppMap.Instance.GetMapPointByMapid(99008);
                    }
                    // Pathing needs both a resolved map point and a live controller for the
                    // player; if either is missing the click does nothing.
                    if (vo != null && AppMap.Instance.me.Controller != null)
                    {
                        // The map point's x and z become the target, with y fixed at 0.
                        AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(vo.x, 0, vo.z), 0, null, false, true);
                    }
                };

            infoGo = FindChild("info");

            sli_BossHp = this.FindInChild<UISlider>("bossnamebg");
            labBossName = this.FindInChild<UILabel>("bossnamebg/name");
            labBossHp = this.FindInChild<UILabel>("bossnamebg/hp");
        }

        /// <summary>
        /// Resets both counters and the mode to Normal on every open, so a countdown left over from
        /// an earlier session never resumes.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            time = 0;
            reviveTime = 0;
            needRevive = false;
            cdType = CDType.Normal;

            NGUITools.SetActive(labRevive, false);

            ShowSiegeInfo();

            // The button caption follows the same map-id test as the btn_go click, so the text
            // names the point it will walk to.
            if (MeVo.instance.mapId == 99008)
            {
                this.btn_go.FindInChild<UILabel>("label2").text = LanguageManager.GetWord("GuildSiegeBattleView_100");
            }
            else
            {
                this.btn_go.FindInChild<UILabel>("label2").text = LanguageManager.GetWord("GuildSiegeBattleView_200");
            }
        }

        public override void Update()
        {
            // UpdateTime throttles the body to once per second of game time, which is what makes
            // each decrement in ShowReviveTime count as one second.
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1f;
                if (reviveTime > 0 || time > 0)
                {
                    ShowReviveTime();
                }

                // Every tick rewrites the role-count text on the map point for 99009 with the
                // attacker and defender current and maximum counts from m_CampNum.
                if (Singleton<GuildSiegeMode>.Instance.m_CampNum != null)
                {
                    MapTransferVo vo = AppMap.Instance.GetMapPointByMapid(99009);
                    if (vo != null && Singleton<GuildSiegeMode>.Instance.m_CampNum != null)
                    {
                        MapPointDisplay display = AppMap.Instance.GetMapPoint(vo.id.ToString());
                        if (display != null)
                        {
                            display.ShowRoleNum(string.Format(LanguageManager.GetWord("GuildSiegeBattleView_300"), Singleton<GuildSiegeMode>.Instance.m_CampNum.attNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.attMaxNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.defNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.defMaxNum));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called once per second while either counter is positive. Both counters drop on every
        /// call, even the one not in use, so the unused one goes below zero.
        /// </summary>
        private void ShowReviveTime()
        {
            time--;
            reviveTime--;
            NGUITools.SetActive(labRevive, true);
            // Death mode, for example with revive 5: the label reads 4, 3, 2, 1, 0 over five
            // ticks, and at 0 the label hides and ReLife(3) runs.
            if (cdType == CDType.DIE && reviveTime >= 0)
            {
                btn_Revive.gameObject.SetActive(true);
                btn_out.gameObject.SetActive(false);
                labRevive.text = reviveTime + LanguageManager.GetWord("GuildSiegeBattleView_400");
                if (reviveTime == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    needRevive = false;
                    Singleton<RoleMode>.Instance.ReLife(3);
                }
            }
            else if (cdType == CDType.ActOver && time >= 0)
            {
                // End-of-activity mode: gameOver sets time to 11, so the label shows 10 down to 0,
                // and at 0 the quit request is sent.
                btn_Revive.gameObject.SetActive(false);
                btn_out.gameObject.SetActive(true);
                labRevive.text = LanguageManager.GetWord("GuildSiegeBattleView_500") + time + LanguageManager.GetWord("GuildSiegeBattleView_600");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, true);
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false); //自动退出
                }
            }
        }

        #region 死亡

        /// <summary>
        /// Always loads the map's revive delay into reviveTime. The mode only changes from Normal
        /// to DIE, so once it is DIE or ActOver a later death just restarts the counter.
        /// </summary>
        public void Revive()
        {
            reviveTime = Singleton<MapControl>.Instance.CurMapVo.revive;
            needRevive = true;
            if (cdType != CDType.Normal)
                return;
            cdType = CDType.DIE;
        }

        #endregion

        /// <summary>
        /// Backing field for cdType, the mode ShowReviveTime reads to pick the death or exit
        /// countdown.
        /// </summary>
        private CDType _cdType;

        private float UpdateTime;
        /// <summary>
        /// Seconds left before the automatic quit. It only becomes positive through gameOver.
        /// </summary>
        private int time;

        /// <summary>
        /// Seconds left before the automatic revive. Revive sets it, and a RoleMode relife event
        /// clears it.
        /// </summary>
        private float reviveTime;

        private bool needRevive;

        private CDType cdType
        {
            get
            {
                return _cdType;
            }
            set
            {
                _cdType = value;
            }
        }

        /// <summary>
        /// Both models feed the same DataUpdated. Each += must be matched by the -= in
        /// CancelUpdateHandler, or DataUpdated runs once per extra subscription.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSiegeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSiegeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // GuildSiegeMode codes: 3 starts the end countdown only if IsActEnd is set, 5 redraws
            // the info panel and 6 refreshes the camp counts. Other codes are ignored.
            if (sender == Singleton<GuildSiegeMode>.Instance)
            {
                if (code == 3)
                {
                    if (GuildSiegeMode.IsActEnd)
                    {
                        gameOver();
                    }
                }
                else if (code == 5)
                {
                    ShowSiegeInfo();
                }
                else if (code == 6)
                {
                    UpdateCameNum();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                // When the role comes back to life by any route, the death countdown stops and the
                // panel hides.
                if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_RELIFE)
                {
                    reviveTime = 0;
                    NGUITools.SetActive(labRevive, false);
                }
            }
        }

        /// <summary>
        /// Fills labDefendNum with attacker and defender current and maximum counts. It is cleared
        /// when no count data has arrived yet.
        /// </summary>
        public void UpdateCameNum()
        {
            if (Singleton<GuildSiegeMode>.Instance.m_CampNum != null)
            {
                labDefendNum.text = string.Format(LanguageManager.GetWord("GuildSiegeBattleView_700"), Singleton<GuildSiegeMode>.Instance.m_CampNum.attNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.attMaxNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.defNum, Singleton<GuildSiegeMode>.Instance.m_CampNum.defMaxNum);
            }
            else
            {
                labDefendNum.text = string.Empty;
            }
        }

        private void ShowSiegeInfo()
        {
            // Both the map info and the self info are needed; if either is missing the info panel
            // and the boss bar are hidden together.
            if (Singleton<GuildSiegeMode>.Instance.SiegeMapInfo == null || Singleton<GuildSiegeMode>.Instance.SiegeSelfInfo == null)
            {
                infoGo.SetActive(false);
                sli_BossHp.gameObject.SetActive(false);
                return;
            }
            infoGo.SetActive(true);
            labMaster.text = LanguageManager.GetWord("GuildSiegeBattleView_800") + ColorUtils.GetColorText("[1aba00]", Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.guildName);

            string commitNumText = string.Empty;
            // Builds one line per rank entry: a numbered prefix from the format word, the entry's
            // val, a full-width colon and its key in gold. For example, two entries give two
            // lines, each ending with a newline.
            for (int i = 0; i < Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.rankList.Count; i++)
            {
                commitNumText = commitNumText +
                    string.Format(LanguageManager.GetWord("GuildSiegeBattleView_900"), (i + 1)) +
                    Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.rankList[i].val +
                    "：" + ColorUtils.GetColorText("[FED600]", Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.rankList[i].key + "\n");
            }
            labAttackNum.text = commitNumText;

            // The score line is left empty for members of the guild whose id matches SiegeGuildId.
            if (MeVo.instance.guildId == Singleton<GuildSiegeMode>.Instance.SiegeGuildId)
            {
                labCampName.text = string.Empty;
            }
            else
            {
                labCampName.text = LanguageManager.GetWord("GuildSiegeBattleView_1000") + ColorUtils.GetColorText("[FED600]", Singleton<GuildSiegeMode>.Instance.SiegeSelfInfo.guildScore.ToString());
            }

            labContribute.text = LanguageManager.GetWord("GuildSiegeBattleView_1100") + ColorUtils.GetColorText("[FED600]", Singleton<GuildSiegeMode>.Instance.SiegeSelfInfo.repu.ToString());

            // A zero or negative hpFull hides the bar, which also keeps the division below from
            // running with a zero divisor.
            if (Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.hpFull > 0)
            {
                sli_BossHp.gameObject.SetActive(true);
                // The cast forces float division, so hp 300 of hpFull 1200 gives 0.25 instead of
                // integer 0.
                sli_BossHp.value = (float)Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.hp / Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.hpFull;
                labBossHp.text = Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.hp + "/" + Singleton<GuildSiegeMode>.Instance.SiegeMapInfo.hpFull;
            }
            else
            {
                sli_BossHp.gameObject.SetActive(false);
            }
            //显示复活所需金币
            if (Singleton<MapControl>.Instance.CurMapVo != null && Singleton<MapControl>.Instance.CurMapVo.revive_cost.Length > 0)
            {
                // Only the first entry of revive_cost is shown on the revive button.
                labReviveNum.text = Singleton<MapControl>.Instance.CurMapVo.revive_cost[0].ToString();
            }
        }

        /// <summary>
        /// Waits two seconds before switching to the exit countdown. It overrides a death countdown
        /// already in progress, because cdType is set without a check.
        /// </summary>
        private void gameOver()
        {
            vp_Timer.In(2, () =>
            {
                time = 11;
                cdType = CDType.ActOver;
            });
        }

        /// <summary>
        /// Opens the battle top view before this view. A false return means the current map is not
        /// a guild siege map and this view has been closed.
        /// </summary>
        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.IsGuildSiege == true)
            {
                battle.OpenTopView();
                OpenView();

                resetUi();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        private void resetUi()
        {
        }

        public override void OpenView()
        {
            base.OpenView();

            // After the base open, on a guild siege map only, MapMonstWhere(0) is requested from
            // MapControl.
            if (MapParser.Instance.IsGuildSiege)
                Singleton<MapControl>.Instance.MapMonstWhere(0);
        }
    }
}
