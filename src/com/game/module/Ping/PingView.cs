/*
 * Drives a small status display of signal strength, clock and battery level. OpenViewByGameObject
 * must run first, because it finds the child widgets that Update and UpdateTime use. Update runs
 * every frame but refreshes only after more than three seconds. It turns the last measured network
 * delay into a signal level and shows that level by activating and coloring four sprites. The
 * battery value can be set before the view opens, because it is stored and applied when the view
 * opens.
 */
namespace com.game.module.Ping
{
    using System;
    using UnityEngine;

    internal class PingView
    {
        private static PingView _instance;
        private UISprite item1;
        private UISprite item2;
        private UISprite item3;
        private UISprite item4;
        private UISprite item5;
        private System.Collections.Generic.List<UISprite> items;
        private Color green_color = new Color(0.1568628f, 1f, 0f);
        private Color yellow_color = new Color(0.9019608f, 1f, 0f);
        private Color red_color = new Color(1f, 0f, 0.227451f, 1f);
        private Color black_color = new Color(0.2666667f, 0.2666667f, 0.2666667f, 1f);
        private Color white_color = new Color(1f, 1f, 1f, 1f);
        private Color gray_color = new Color(0.6588235f, 0.6588235f, 0.6588235f, 1f);
        private UILabel lab_Time;
        private UISlider battery;
        private GameObject _gameObject;
        private float current = 1f;
        private float _enterSceneTime;
        /// <summary>
        /// Grace period in seconds after ResetEnterScene during which the signal shows full
        /// strength whatever the delay.
        /// </summary>
        private float _keepTime = 6f;
        private float updateTime;
        private float timeUpdate;

        public static PingView Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PingView();
                }
                return _instance;
            }
        }

        protected void Init()
        {
            this.item1 = global::NGUITools.FindInChild<global::UISprite>(this._gameObject, "sign/item1");
            this.item2 = global::NGUITools.FindInChild<global::UISprite>(this._gameObject, "sign/item2");
            this.item3 = global::NGUITools.FindInChild<global::UISprite>(this._gameObject, "sign/item3");
            this.item4 = global::NGUITools.FindInChild<global::UISprite>(this._gameObject, "sign/item4");
            this.items = new System.Collections.Generic.List<UISprite>();
            this.items.Add(this.item1);
            this.items.Add(this.item2);
            this.items.Add(this.item3);
            this.items.Add(this.item4);
            this.lab_Time = global::NGUITools.FindInChild<global::UILabel>(this._gameObject, "Time");
            this.battery = global::NGUITools.FindInChild<global::UISlider>(this._gameObject, "battery");
            this.UpdateTime();
        }

        public void OpenViewByGameObject(GameObject obj)
        {
            this._gameObject = obj;
            this.Init();
            // Starting the timer here delays the first signal update by three seconds after
            // opening.
            this.updateTime = UnityEngine.Time.time;
            this.SetCurrentBatteryUI();
        }

        public void SetCurrentBattery(string value)
        {
            // Expects "charge-max", for example "45-100", which gives 0.45. Any other number of
            // parts leaves the stored level unchanged but still refreshes the slider.
            string[] parts = value.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if ((parts != null) && (parts.Length == 2))
            {
                int charge = int.Parse(parts[0]);
                int maxCharge = int.Parse(parts[1]);
                // Float division: a zero maximum yields infinity or NaN instead of throwing.
                this.current = (charge) / ((float) maxCharge);
            }
            this.SetCurrentBatteryUI();
        }

        private void SetCurrentBatteryUI()
        {
            // The check lets SetCurrentBattery run before the view opens; the stored value is
            // applied in OpenViewByGameObject.
            if (this.battery != null)
            {
                this.battery.value = this.current;
            }
        }

        public void ResetEnterScene()
        {
            this._enterSceneTime = UnityEngine.Time.time;
        }

        private void UpdateTime()
        {
            this.lab_Time.text = global::com.game.utils.TimeUtil.GetTimeHhmm((uint) global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
        }

        public void Update()
        {
            if ((UnityEngine.Time.time - this.updateTime) > 3f)
            {
                this.updateTime = UnityEngine.Time.time;
                this.UpdateTime();
                // The delay is scaled from seconds to milliseconds and capped at 2000, so 0.4
                // seconds becomes 400.
                uint delayMs = (uint) (global::com.game.module.test.Singleton<global::com.game.module.login.LoginControl>.Instance.getLastDelayTime() * 1000f);
                delayMs = Math.Min(delayMs, 0x7d0);
                if ((global::com.game.AppNet.main != null) && !global::com.game.AppNet.main.connected)
                {
                    // With a lost connection the delay is forced to the cap, which gives the
                    // lowest level unless the grace period applies.
                    delayMs = 0x7d0;
                }
                int signalLevel = 1;
                // A 400 ms delay after the grace period gives level 4; before ResetEnterScene is
                // ever called the grace period is measured from game time zero.
                if ((delayMs <= 250) || ((this.updateTime - this._enterSceneTime) < this._keepTime))
                {
                    signalLevel = 5;
                }
                else if (delayMs <= 500)
                {
                    signalLevel = 4;
                }
                else if (delayMs <= 750)
                {
                    signalLevel = 3;
                }
                else if (delayMs <= 0x3e8)
                {
                    signalLevel = 1;
                }
                else
                {
                    signalLevel = 1;
                }
                for (int i = 0; i < 4; i++)
                {
                    if (signalLevel == 1)
                    {
                        // At level 1 only the sprite at index 3 stays visible.
                        global::NGUITools.SetActive(this.items[i], i == 3);
                    }
                    else
                    {
                        // The sprite at index signalLevel - 2 is shown along with index 3: level 4
                        // shows indexes 2 and 3, and level 5 gives 3 itself, so only index 3 is
                        // shown.
                        global::NGUITools.SetActive(this.items[i], (i == (signalLevel - 2)) || (i == 3));
                    }
                }
                // Index 3 is always visible, so its color tells full strength (white) apart from
                // the lower levels (gray).
                if (signalLevel == 5)
                {
                    this.items[3].color = this.white_color;
                }
                else
                {
                    this.items[3].color = this.gray_color;
                }
            }
        }
    }
}
