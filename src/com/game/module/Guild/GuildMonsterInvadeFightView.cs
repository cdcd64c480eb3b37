/*
 * Battle overlay for the guild monster invasion. It shows stage progress, the revive cost and a
 * revive countdown, and it drives a remaining-time label that the battle view hands over. TryOpen
 * decides whether the overlay shows at all. Once it is open, Revive starts the countdown, and
 * Update ticks both the countdown and the event clock once per second. Refreshes come from the
 * invasion and role modes through DataUpdated, which RegisterUpdateHandler subscribes. The
 * countdown value reviveTime is shared by Update, ShowReviveTime, DataUpdated and the open and
 * close hooks, and a value above zero means the player is waiting to revive.
 */
using com.game.module.map;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Proto;
using com.game.module.test;
using com.game.module.battle;
using Com.Game.Module.Waiting;
using Com.Game.Module.SystemSetting;
using com.game;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Implements BattleViewNode, so the battle view can probe it through TryOpen and pass its
    /// shared widgets in through SetObjects.
    /// </summary>
    public class GuildMonsterInvadeFightView : BaseView<GuildMonsterInvadeFightView>, BattleViewNode
    {
        private UILabel curStage;
        private UILabel labRevive;
        private UILabel labReviveNum;
        private Button btn_Revive;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive.gameObject, false);
            btn_Revive = FindInChild<Button>("revive/btn_quit");
            // The revive button sends ReLife(1) directly. The countdown is cleared only when
            // RoleMode later reports UPDATE_ROLE_RELIFE.
            btn_Revive.onClick = (go) =>
            {
                Singleton<RoleMode>.Instance.ReLife(1);
            };
            labReviveNum = FindInChild<UILabel>("revive/btn_quit/labnum");

            curStage = FindInChild<UILabel>("info/curStage/Label");
        }

        protected override void HandleAfterOpenView()
        {
            // updateInfo, which runs just below, closes this waiting view again, and so do later
            // fight-info updates.
            Singleton<WaitingView>.Instance.OpenView();
            NGUITools.SetActive(labRevive.gameObject, false);
            // Resetting to zero drops any countdown left from an earlier opening, so Update does
            // not tick it until Revive is called.
            reviveTime = 0;
            updateInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing the overlay mid-countdown still sends ReLife(4), the same request the
            // countdown sends when it reaches zero.
            if (reviveTime > 0)
            {
                reviveTime = 0;
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        private void updateInfo()
        {
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }

            // Only the first revive_cost entry is shown. A missing map or an empty cost array
            // leaves the label's previous text in place.
            if (Singleton<MapControl>.Instance.CurMapVo != null && Singleton<MapControl>.Instance.CurMapVo.revive_cost.Length > 0)
            {
                labReviveNum.text = Singleton<MapControl>.Instance.CurMapVo.revive_cost[0].ToString();
            }

            int progress = Singleton<GuildMonsterInvadeMode>.Instance.CurProgress;
            int totleNum = Singleton<GuildMonsterInvadeMode>.Instance.MaxProgress;
            // Shows progress as "current/max" inside an NGUI colour tag, so stage 3 of 10 appears
            // as "3/10" in that colour.
            curStage.text = string.Format("[1aba00]{0}[-]", (progress + "/" + totleNum));
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMonsterInvadeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMonsterInvadeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates are ignored while the overlay is hidden; its content is refreshed on the
            // next open through updateInfo.
            if (gameObject != null && gameObject.activeSelf == true)
            {
                if (code == Singleton<GuildMonsterInvadeMode>.Instance.UPDATE_MONSTERFIGHT_INFO)
                {
                    if (Singleton<WaitingView>.Instance.IsOpened)
                    {
                        Singleton<WaitingView>.Instance.CloseView();
                    }
                    updateInfo();
                }
                else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_ROLE_RELIFE)
                {
                    reviveTime = 0;
                    NGUITools.SetActive(labRevive.gameObject, false);
                }
            }
        }

        private UILabel remainTimeLabel;
        private float UpdateTime = 0;
        private void SetLeftTimeValue()
        {
            // Seconds left until the event's exit time by the server clock, clamped to zero so a
            // late tick shows 00:00.
            int allLeftTime = (int)Singleton<GuildMonsterInvadeMode>.Instance.TimeExit - 
                com.game.module.SystemData.ServerTime.Instance.Timestamp;

            if (allLeftTime < 0)
            {
                allLeftTime = 0;
            }

            // Minutes and seconds are padded to two digits, so 125 seconds shows "02:05". Minutes
            // are not capped at 59, so 3700 seconds shows "61:40".
            int minu = allLeftTime / 60;
            string m = minu < 10 ? "0" + minu : minu + "";

            int sec = allLeftTime % 60;
            string s = (sec) < 10 ? "0" + (sec) : (sec) + "";

            remainTimeLabel.text =m+":"+s;
        }

        public override void Update()
        {
            // UpdateTime holds the time of the next allowed tick, so the body runs at most once
            // per second of game time whatever the frame rate.
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1;

                if (reviveTime > 0)
                {
                    ShowReviveTime();
                }

                // remainTimeLabel stays null until SetObjects is called, and the clock is not
                // drawn before then.
                if (remainTimeLabel != null)
                {
                    SetLeftTimeValue();
                }
            }
        }

        static UIWidgetContainer.VoidDelegate dte;
        /// <summary>
        /// Seconds left before the forced revive. Update calls ShowReviveTime only while this is
        /// above zero, and each call lowers it by one.
        /// </summary>
        private float reviveTime;
        void ShowReviveTime()
        {
            // Because the value drops before it is drawn, a countdown started at 10 first shows 9
            // and reaches 0 on its tenth tick.
            reviveTime -= 1;
            NGUITools.SetActive(labRevive.gameObject, true);
            // Update only calls this while reviveTime is above zero, so after the decrement this
            // test always passes.
            if (reviveTime >= 0)
            {
                btn_Revive.gameObject.SetActive(true);
                labRevive.text = reviveTime + LanguageManager.GetWord("GuildMonsterInvadeFightView_100");

                if (Singleton<SystemSettingMode>.Instance.sysAutoRevive == true)
                {
                    // With auto-revive on, ReLife(1) fires at 5 seconds left, and ReLife(4) still
                    // fires at zero if the player is not yet revived; otherwise ReLife(4) fires only at zero.
                    if (reviveTime == 5)
                    {
                        NGUITools.SetActive(labRevive.gameObject, false);
                        Singleton<RoleMode>.Instance.ReLife(1);
                    }
                    else if (reviveTime == 0)
                    {
                        NGUITools.SetActive(labRevive.gameObject, false);
                        Singleton<RoleMode>.Instance.ReLife(4);
                    }
                }
                else
                {
                    if (reviveTime == 0)
                    {
                        NGUITools.SetActive(labRevive.gameObject, false);
                        Singleton<RoleMode>.Instance.ReLife(4);
                    }
                }
            }
        }

        public  void Revive()
        {
            // Starts the countdown from the current map's revive value. CurMapVo is read without a
            // null check, so a map must already be loaded.
            reviveTime = Singleton<MapControl>.Instance.CurMapVo.revive;
        }

        public void SetObjects(UILabel label, Button stop)
        {
            remainTimeLabel = label;
            // The stop button passed in is made visible, but only the label reference is kept.
            stop.SetActive(true);
        }

        public bool TryOpen(BattleView battle)
        {
            // The overlay opens only on a guild monster invasion map while the event-time flag is
            // set. In every other case it is closed and false is returned.
            if (MapParser.Instance.IsGuildMonsterInvade && 
                Singleton<GuildMonsterInvadeMode>.Instance.isGuileMonsterTime==true)
            {
                this.OpenView();
                return true;
            }
            else
            {
                this.CloseView();
                return false;
            }
        }

    }
}
