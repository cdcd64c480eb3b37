/*
 * Runs the in-battle overlay for PvP and brave-duel maps, showing the time left and the opponent's
 * level, head icon, HP and MP. TryOpen opens it only on those maps and must hand over the shared
 * top time label before OpenView, because opening starts the countdown, which writes to that
 * label. The opponent record comes from PlayerMgr, fetched on open or on map event 40004. Update
 * keeps the bars in step each frame and unhides the panel once a record exists. Closing restores
 * game control and flags PVPDuelView to refresh its info.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using System;
using com.game;
using com.game.vo;
using Com.Game.Module.PvpDuel;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using com.game.ui;
using Com.Game.Module.Manager;

namespace Com.Game.Module.PvpDuel
{
    public class PVPFightView : BaseView<PVPFightView>, BattleViewNode
    {
        #region define

        private UILabel remainTimeLabel = null;

        private UILabel vserHealthLabel;
        private UILabel vserMagicLabel;
        private UISlider vserSldHp;
        private UISlider vserSldMagic;
        private UISprite vserHeadSprite;
        private UILabel vserLevel;
        private UILabel vserName;


        private int pvHash = 0;

        /// <summary>
        /// Opponent record. It is null until PlayerMgr supplies one, and the opponent display
        /// methods return early while it is null.
        /// </summary>
        private PlayerVo vsPlayerAttr;

        private uint remainTime;

        #endregion

        #region internal

        private bool isSend = false;

        #endregion

        #region implement BaseView

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Must run before OpenView: the label becomes the countdown target, and the exit button is
        /// made visible.
        /// </summary>
        public void SetObjects(UILabel label, Button stop)
        {
            remainTimeLabel = label;
            stop.SetActive(true);
        }

        protected override void Init()
        {
            pvHash = 0;

            vserHealthLabel = this.FindInChild<UILabel>("sld_hp/hp");
            vserMagicLabel = this.FindInChild<UILabel>("sld_mp/hp");
            vserSldHp = this.FindInChild<UISlider>("sld_hp");
            vserSldMagic = this.FindInChild<UISlider>("sld_mp");
            vserHeadSprite = this.FindInChild<UISprite>("icon_touxiang");
            vserLevel = this.FindInChild<UILabel>("lv");

            vserHeadSprite.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
        }

        public override void RegisterUpdateHandler()
        {
            // Listens for map data events; CancelUpdateHandler removes the same handler, so the
            // two must stay paired.
            MapMode.Instance.dataUpdated += UpdateLeftTimeHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The panel starts hidden and is shown by UpdatePlayersInfo once an opponent record
            // exists, either during this call or later from Update.
            gameObject.SetActive(false);
            UpdateLeftTime();
            InitPlayerInfo();
            // While the duel is still waiting to start, game control is switched off;
            // HandleBeforeCloseView turns it back on.
            if (PVPDuelMode.Instance.NeedWaiting)
            {
                PkStartCountdownControl.SetGameControl(false);
            }

            PVPDuelMode.Instance.ApplyFight();
            // The record is fetched after InitPlayerInfo, so that call only draws the opponent if
            // a record was already held.
            vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
        }


        public override void CancelUpdateHandler()
        {
            MapMode.Instance.dataUpdated -= UpdateLeftTimeHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Skips the reset when the view was not opened.
            if(!IsOpened)
                return;
            pvHash = 0;
            PkStartCountdownControl.SetGameControl(true);
            PVPDuelMode.Instance.NeedWaiting = false;
            PVPDuelView.Instance.needUpdateInfo = true;
            vsPlayerAttr = null;
        }


        #endregion

        #region function

        private void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo();
        }

        /// <summary>
        /// 更新玩家信息
        /// </summary>
        void UpdatePlayersInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }

            gameObject.SetActive(true);
            vserHeadSprite.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);
            vserLevel.text = RoleRebornMode.Instance.GetShowLv(vsPlayerAttr.Level);
        }

        void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }

        private void UpdateLeftTimeHandler(object sender, int code)
        {
            // Code 2 refreshes the countdown. Code 40004 fills in the opponent only when none is
            // held yet, so a later 40004 does not replace it.
            if (code == 2)
                UpdateLeftTime();
            else if (code == 40004 && vsPlayerAttr == null)
            {
                vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
            }
        }

        public void UpdateLeftTime()
        {
            // An expire of 999999 hides the countdown label, but the timer below is still
            // rescheduled.
            if (MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }
            // Cancelling by method name first stops repeated calls from stacking timers. The new
            // timer starts after 1 s and repeats once per second, as many times as there are
            // seconds left.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            int remainSec = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            vp_Timer.In(1f, UpdatePvpduelFightViewLeftTime, remainSec, 1f);
        }

        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }

        private void SetLeftTimeValue()
        {
            int remainSec = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // Clamped so an ended match reads 00:00 rather than a negative time.
            if (remainSec < 0)
            {
                remainSec = 0;
            }
            // Formats as mm:ss with two-digit padding: 125 s gives "02:05". Minutes are not
            // capped, so 6000 s gives "100:00".
            int minute = remainSec/60;
            string MStr = (minute < 10 ? "0" + minute : "" + minute);
            int second = remainSec%60;
            string SStr = (second < 10 ? "0" + second : "" + second);
            remainTimeLabel.text = MStr + ":" + SStr;
            if (remainSec <= 0 )
            {
                if (isSend)
                {
                    return;
                }
                isSend = true;
            }
            else
            {
                isSend = false;
            }
        }

        public void UpdateVserInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }
            // HP and MP are cast to int before display.
            UpdateVserHealth((int) vsPlayerAttr.CurHp, (int) vsPlayerAttr.Hp);
            UpdateVserMagic((int) vsPlayerAttr.CurMp, (int) vsPlayerAttr.Mp);
        }

        public void UpdateVserHealth(Int64 curHp, Int64 hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            vserHealthLabel.text = curHp + "/" + hp;
            // The bar tweens over 0.5 s to current divided by max; 300 of 1200 gives 0.25.
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, curHp/(float) hp);
        }

        public void UpdateVserMagic(int curMp, int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, curMp/(float) mp);
        }

        public override void Update()
        {
            base.Update();
            // While hidden, Update keeps retrying the opponent panel, which is shown once a record
            // exists.
            if (!gameObject.activeInHierarchy)
            {
                UpdatePlayersInfo();
            }
            UpdateVserInfo();
        }

        public override void Clear()
        {
            // Dropping the opponent makes the display methods return early until a new record is
            // fetched.
            vsPlayerAttr = null;
        }

        public bool TryOpen(BattleView battle)
        {
            // Only PvP or brave-duel maps use this overlay, which replaces the battle view's top
            // view; other maps return false and leave the battle view as it is.
            if (MapParser.Instance.IsPVPMap || MapParser.Instance.isBraveDuel)
            {
                battle.CloseTopView(false);

                this.SetObjects(battle._topTimeLabel2, MainTopRightView.Instance.btnExit);

                OpenView();

                return true;
            }
            return false;
        }

        #endregion
    }
}
