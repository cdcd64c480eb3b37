/*
 * Shows a top-layer waiting overlay in one of three modes, set by whichever open method was last
 * used. Mode 1 spins the "Waiting_nei" spinner, mode 2 hides spinner and tips and waits for mask
 * clicks, and mode 3 spins and shows a tip label. Delayed opens and DelayOpenView share the
 * bReceiving flag with CloseView, so a close that comes first cancels a pending open. Buttons
 * passed to DelayOpenView stay disabled until the view closes.
 */
using System;
using com.game.manager;
using com.game.utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Com.Game.Module.Waiting
{
    public class WaitingView : com.game.module.test.BaseView<WaitingView>
    {
        public delegate void ClickCallback();

        public AssetBundleLoader loadProcess;
        private GameObject nei;
        private GameObject wai;
        private UILabel tips;
        private float _currentRotation;
        private bool _bAutoClose;
        private float lastOpenTime;

        public bool bReceiving;
        public Button[] curButton;
        private int openType;
        private ClickCallback callback;

        public WaitingView()
        {
            _bAutoClose = true;
            openType = 1;
        }

        public override string url
        {
            get { return "UI/Waiting/WaitingView.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.TopUILabyer; }
        }

        protected override bool FirstOpen
        {
            get { return true; }
        }

        protected override void Init()
        {
            nei = FindChild("Waiting_nei");
            tips = this.FindInChild<UILabel>("tips");
            tips.gameObject.SetActive(false);
            var mask = this.FindInChild<UIWidgetContainer>("mask");
            // Only mode 2 reacts to mask clicks; in modes 1 and 3 a click on the mask does
            // nothing.
            mask.onClick = onMaskClick;
            _currentRotation = 0;
        }

        private void onMaskClick(GameObject temp)
        {
            if (openType == 2)
            {
                // The first click only reveals the tips label; the second click runs the callback.
                if (!tips.gameObject.activeSelf)
                {
                    tips.gameObject.SetActive(true);
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                        // Clearing the callback makes it run at most once per OpenView2, however
                        // many later clicks arrive.
                        callback = null;
                    }
                }
            }
        }

        public override void Update()
        {
            if (!nei.activeInHierarchy)
            {
                return;
            }
            // The spinner advances 5 degrees per frame, so a full turn takes 72 frames.
            _currentRotation += 5;
            var rotation = Quaternion.AngleAxis(_currentRotation, Vector3.forward);
            var rotationOut = Quaternion.AngleAxis(_currentRotation, Vector3.back);
            nei.transform.rotation = rotation;

            //自动关闭
            if (_bAutoClose && Time.time - lastOpenTime > 10.0f)
            {
                CloseView();
            }
        }

        public void OpenView2(ClickCallback _callback)
        {
            // HandleAfterOpenView reads openType to choose what to show, so the mode is stored
            // before opening.
            openType = 2;
            callback = _callback;
            base.OpenView();
        }

        public void OpenView()
        {
            openType = 1;
            base.OpenView();
        }

        /// <summary>
        /// Opens after delay seconds (at once for 0) unless a close comes first; with a callback it
        /// opens in mode 2.
        /// </summary>
        public void OpenView(float delay, ClickCallback _callback)
        {
            vp_Timer.Callback open = () =>
            {
                if (_callback != null)
                {
                    OpenView2(_callback);
                }
                else
                {
                    OpenView();
                }
            };
            if (delay <= 0f)
            {
                open();
                return;
            }
            // bReceiving guards the timed open: a CloseView before the delay ends clears it and
            // the open is skipped. A zero delay opens at once and never sets the flag.
            bReceiving = true;
            vp_Timer.In(delay, () =>
            {
                if (bReceiving)
                {
                    open();
                }
            });
        }

        public void OpenTip(string tip = "")
        {
            if (string.IsNullOrEmpty(tip))
            {
                tip = LanguageManager.GetWord("WaitingView_100");
            }
            // With an empty or null tip, the text falls back to the localized word
            // "WaitingView_100".
            openType = 3;
            base.OpenView();
            tips.text = tip;
        }

        public void DelayOpenView(params Button[] button)
        {
            // Buttons held from an earlier call are enabled again first, so replacing them never
            // leaves old buttons stuck disabled.
            if (curButton != null)
            {
                foreach (var temp in curButton)
                {
                    NGUITools.SetButtonEnabled(temp, true);
                }
            }
            curButton = button;
            bReceiving = true;
            foreach (Button temp in curButton)
            {
                NGUITools.SetButtonEnabled(temp, false);
            }
            // The spinner shows only if no close arrives within 0.5 seconds, so quick replies
            // never flash it.
            vp_Timer.In(0.5f, CheckWaitingShow);
        }

        private void CheckWaitingShow()
        {
            if (bReceiving)
            {
                OpenView();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
            // Clearing bReceiving stops any pending delayed open from showing the view after it
            // was closed.
            bReceiving = false;
            vp_Timer.CancelAll("CheckWaitingShow");
            //获得数据，恢复
            if (curButton != null)
            {
                foreach (Button temp in curButton)
                {
                    // Null entries are skipped here because the held buttons may have been
                    // destroyed while waiting.
                    if (temp != null)
                    {
                        NGUITools.SetButtonEnabled(temp, true);
                    }
                }
                curButton = null;
            }
        }

        /// <summary>
        /// Closes after delay seconds, at once for 0.
        /// </summary>
        public void CloseView(float delay)
        {
            if (delay <= 0f)
            {
                CloseView();
                return;
            }
            vp_Timer.In(delay, () => CloseView());
        }

        protected override void HandleAfterOpenView()
        {
            if (openType == 3)
            {
                nei.SetActive(true);
                tips.gameObject.SetActive(true);
            }
            else if (openType == 2)
            {
                nei.SetActive(false);
                tips.gameObject.SetActive(false);
            }
            else
            {
                nei.SetActive(true);
                tips.gameObject.SetActive(false);
            }
            // This is the start time for the 10-second auto close in Update.
            lastOpenTime = Time.time;
        }

        protected override void HandleBeforeCloseView()
        {
        }
    }
}
