/*
 * Drives the wheel panel: six labels show the drawn attribute choices, and an arrow sprite spins
 * to the chosen one. The draw button sends a draw request and marks the parent view, and the
 * change button sends a refresh request; both stamp lastTime. When the parent calls updateView
 * after new attributes arrive, the labels are refilled. If a position is set, turnToIndex then
 * starts a tween whose completion unlocks the panel and asks the parent to redraw.
 */
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.sound;
    using global::com.game.vo;
    using System;
    using System.Collections;
    using UnityEngine;

    public class MarryRingPropGet : BaseView<MarryRingPropGet>
    {
        private UILabel attr1;
        private UILabel attr2;
        private UILabel attr3;
        private UILabel attr4;
        private UILabel attr5;
        private UILabel attr6;
        private UILabel spendDiam;
        private UISprite arrow;
        private Button btn_play;
        private Button btn_change;
        private UISprite stoneIcon;
        private float lastTime;
        private int ITEM_NUM = 6;
        private int TURN_ROTATION = 0xca8;

        /// <summary>
        /// Sends a refresh without the cooldown check, but its timestamp still delays the next draw
        /// by 1.5 seconds.
        /// </summary>
        private void changeAttr(GameObject go)
        {
            this.lastTime = Time.time;
            Singleton<MarryRingControl>.Instance.sendRefresh();
        }

        private void drawAttr(GameObject go)
        {
            if (this.isAllowOperate())
            {
                this.lastTime = Time.time;
                // Keeps the wheel visible on the parent's next updateView so the spin can play.
                this.parent.isDrawAction = true;
                Singleton<MarryRingControl>.Instance.sendDraw();
            }
        }

        /// <summary>
        /// True once 1.5 seconds have passed since the last request and no spin is running.
        /// </summary>
        private bool isAllowOperate()
        {
            return (((Time.time - this.lastTime) >= 1.5f) && !this.isPlaying);
        }

        protected override void Init()
        {
            base.Init();
            this.btn_play = base.FindInChild<Button>("btn_Play");
            this.btn_play.onClick = new UIWidgetContainer.VoidDelegate(this.drawAttr);
            this.btn_change = base.FindInChild<Button>("btn_change");
            this.btn_change.onClick = new UIWidgetContainer.VoidDelegate(this.changeAttr);
            this.arrow = base.FindInChild<UISprite>("arrow");
            this.attr1 = base.FindInChild<UILabel>("items/reward_0/prop");
            this.attr2 = base.FindInChild<UILabel>("items/reward_1/prop");
            this.attr3 = base.FindInChild<UILabel>("items/reward_2/prop");
            this.attr4 = base.FindInChild<UILabel>("items/reward_3/prop");
            this.attr5 = base.FindInChild<UILabel>("items/reward_4/prop");
            this.attr6 = base.FindInChild<UILabel>("items/reward_5/prop");
            this.spendDiam = base.FindInChild<UILabel>("spend2");
            this.stoneIcon = base.FindInChild<UISprite>("spend1/lsicon");
            this.stoneIcon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.stoneIcon.spriteName = "100120";
            // The cost label shows the first diamond amount of the price entry with id 0x12aa.
            SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x12aa);
            this.spendDiam.text = dataById.diam[0] + string.Empty;
        }

        private void OnRotationEnd()
        {
            SoundMgr.Instance.Stop("3026", false);
            // Waits one second after the spin before the parent switches panels and the panel
            // unlocks.
            vp_Timer.In(1f, () => {
               this.parent.updateView();
               this.isPlaying = false;
               this.btn_change.isEnabled = true;
           }, null);
        }

        /// <summary>
        /// Each of the ITEM_NUM slots covers 360/6 = 60 degrees. Index 2 gives 3240 + 120 = 3360,
        /// which is negated to -3360 on the z axis as the tween target.
        /// </summary>
        public void turnToIndex(int index)
        {
            // isPlaying blocks draws and the parent's close button, and btn_change stays disabled,
            // until OnRotationEnd resets both.
            this.isPlaying = true;
            this.btn_change.isEnabled = false;
            int slotAngle = 360 / this.ITEM_NUM;
            int angle = slotAngle * index;
            Vector3 vector = new Vector3(0f, 0f, ((this.TURN_ROTATION + angle) * -1));
            Hashtable args = new Hashtable();
            args.Add("time", 5f);
            args.Add("rotation", vector);
            args.Add("oncomplete", new Action(this.OnRotationEnd));
            args.Add("easeType", iTween.EaseType.easeOutCubic);
            iTween.RotateTo(this.arrow.gameObject, args);
            SoundMgr.Instance.PlayUIAudio("3026", 0f, false);
        }

        public void updateView()
        {
            byte pos = Singleton<MarryRingMode>.Instance.getPos();
            this.attr1.text = Singleton<MarryRingMode>.Instance.getPropDesc(0);
            this.attr2.text = Singleton<MarryRingMode>.Instance.getPropDesc(1);
            this.attr3.text = Singleton<MarryRingMode>.Instance.getPropDesc(2);
            this.attr4.text = Singleton<MarryRingMode>.Instance.getPropDesc(3);
            this.attr5.text = Singleton<MarryRingMode>.Instance.getPropDesc(4);
            this.attr6.text = Singleton<MarryRingMode>.Instance.getPropDesc(5);
            // Label i matches wheel slot i, so the 1-based pos spins to slot pos - 1; with pos 0
            // no spin starts and isPlaying is left unchanged.
            if (pos > 0)
            {
                this.turnToIndex(pos - 1);
            }
        }

        public bool isPlaying { get; set; }

        public MarryRingStrengthView parent { get; set; }
    }
}
