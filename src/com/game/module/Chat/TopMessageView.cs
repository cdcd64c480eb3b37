/*
 * TopMessageView plays a queue of top-of-screen announcements, each a name plus a type that picks
 * one of three localized texts. AddMsg only queues, and OpenView opens the view when something is
 * queued. Each cycle runs UpdateInfo, which pops the front item into the labels and loads an
 * effect asynchronously. Once the effect arrives, timers set its run time, fade the labels at 2.5
 * seconds, and after Duration seconds either show the next item or close the view.
 * HandleBeforeCloseView cancels the named timers.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.test;
using com.game.manager;
using UnityEngine;
using com.game.vo;
using Com.Game.Utils;
using com.game.module.Chat;
using com.game.sound;
using com.game.module.main;
using com.game.Public.Confirm;
using Com.Game;
using com.game.module.effect;
using Com.Game.Module.Manager;
using com.game.module.matchRoom;
using com.game.module.SystemData;

namespace Com.Game.Module.Chat
{
    public class TopMessageView : BaseView<TopMessageView>
    {
        public const float Duration = 3f;

        public override string url
        {
            get { return "UI/Chat/TopMessageView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private class TopMessItem
        {
            public string s_name;
            public int m_ItemType;
        }

        /// <summary>
        /// Created lazily by AddMsg; null and empty both mean there is nothing to show.
        /// </summary>
        private List<TopMessItem> m_messList;

        private UILabel nameLabel;
        private UILabel content1;
        private UIAnchor anchor;
        private GameObject EffectObj;

        protected override void Init()
        {
            content1 = FindInChild<UILabel>("view/content1");
            nameLabel = FindInChild<UILabel>("view/content2");
            anchor = FindInChild<UIAnchor>("view/content2/content3");
            EffectObj = FindChild("view/EffectObj");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();
        }

        GameObject _bodyEffect = null;

        private void UpdateInfo()
        {
            UpdateMessage();
            _bodyEffect = null;
            // The labels stay hidden until the effect has loaded, so the text and the effect
            // appear together.
            content1.gameObject.SetActive(false);
            nameLabel.gameObject.SetActive(false);
            if (_bodyEffect == null)
            {
                EffectMgr.Instance.CreateMainEffect("60032",
                    Vector3.zero, true, null, true, 0, 0,
                    (GameObject go) =>
                    {
                        // The effect loads asynchronously, so if the view closed or went inactive
                        // in the meantime, the new object is destroyed instead of being attached.
                        if (gameObject == null || !IsOpened)
                        {
                            GameObject.Destroy(go);
                            return;
                        }
                        if (gameObject.activeSelf == false)
                        {
                            GameObject.Destroy(go);
                            return;
                        }
                        _bodyEffect = go;

                        NGUITools.SetLayer(_bodyEffect, LayerMask.NameToLayer("TopUI"));

                        _bodyEffect.transform.parent = EffectObj.transform;
                        // The effect is parented under EffectObj and shifted 110 units down; the
                        // SetLayer call above puts it on the TopUI layer.
                        _bodyEffect.transform.localPosition = new Vector3(0, -110, 0);
                        _bodyEffect.transform.localRotation = Quaternion.identity;
                        _bodyEffect.SetActive(true);

                        if (nameLabel == null)
                        {
                            nameLabel = FindInChild<UILabel>("view/content2");
                            anchor = FindInChild<UIAnchor>("view/content2/content3");
                        }

                        EffectControler ec = go.GetComponent<EffectControler>();
                        ec.SetLoop(true);

                        // Cancelling before scheduling keeps one pending call of each method when
                        // items follow each other. Timeline from load: at 0.2 s the effect time is
                        // set to Duration, at 2.5 s the labels fade over 0.3 s, and at 3 s
                        // ShowItem moves on, so the fade ends 0.2 s before the next item.
                        vp_Timer.CancelAll("GetEffectTime");
                        vp_Timer.In(0.2f, GetEffectTime);
                        vp_Timer.CancelAll("DestroyContent");
                        vp_Timer.In(2.5f, DestroyContent);
                        content1.gameObject.SetActive(true);
                        nameLabel.gameObject.SetActive(true);
                        anchor.enabled = true;
                        ShowItem();
                    },
                    false, false, true
                );
            }

        }

        private void GetEffectTime()
        {
            // Runs 0.2 s after the effect loads and sets the EffectTime found under EffectObj to
            // run Duration seconds on a loop.
            EffectObj.GetComponentInChildren<EffectTime>().time = Duration;
            EffectObj.GetComponentInChildren<EffectTime>().loop = true;
        }

        private void DestroyContent()
        {
            // Fades both labels from full alpha to 0.1 over 0.3 s; UpdateMessage sets their labels
            // back to alpha 1 for the next item.
            content1.gameObject.AddComponent<TweenAlphas>();
            content1.GetComponent<TweenAlphas>().duration = 0.3f;
            content1.GetComponent<TweenAlphas>().from = 1f;
            content1.GetComponent<TweenAlphas>().to = 0.1f;

            nameLabel.gameObject.AddComponent<TweenAlphas>();
            nameLabel.GetComponent<TweenAlphas>().duration = 0.3f;
            nameLabel.GetComponent<TweenAlphas>().from = 1f;
            nameLabel.GetComponent<TweenAlphas>().to = 0.1f;

            nameLabel.GetComponent<TweenAlphas>().PlayForward();
            content1.GetComponent<TweenAlphas>().PlayForward();
        }

        public void AddMsg(string name, int t = 0)
        {
            if (m_messList == null)
            {
                m_messList = new List<TopMessItem>();
            }
            TopMessItem item = new TopMessItem();
            item.s_name = name;
            item.m_ItemType = t;
            m_messList.Add(item);
        }

        public override void OpenView()
        {
            // Opening with an empty queue is ignored, and an open view is not reopened; its
            // pending ShowItem timer picks up items added later.
            if (m_messList == null || m_messList.Count <= 0)
            {
                return;
            }
            if (!IsOpened)
            {
                base.OpenView();
            }
        }

        public void UpdateMessage()
        {
            if (m_messList == null || m_messList.Count <= 0)
            {
                return;
            }
            // Resets alpha on every UILabel under both labels, undoing the fade that
            // DestroyContent left on the previous item.
            foreach (Transform key in content1.GetComponentsInChildren<Transform>())
            {
                if (key.GetComponent<UILabel>() != null)
                {
                    key.GetComponent<UILabel>().alpha = 1f;
                }
            }
            foreach (Transform key in nameLabel.GetComponentsInChildren<Transform>())
            {
                if (key.GetComponent<UILabel>() != null)
                {
                    key.GetComponent<UILabel>().alpha = 1f;
                }
            }
            nameLabel.text = m_messList[0].s_name;
            // Types 0 and 1 each map to their own word key; any other value falls back to
            // TopMessageView_300.
            if (m_messList[0].m_ItemType == 0)
            {
                content1.text = LanguageManager.GetWord("TopMessageView_100");
            }
            else if (m_messList[0].m_ItemType == 1)
            {
                content1.text = LanguageManager.GetWord("TopMessageView_200");
            }
            else
            {
                content1.text = LanguageManager.GetWord("TopMessageView_300");
            }
            // Removing here makes the list a FIFO: each call with a non-empty queue consumes one
            // item.
            m_messList.RemoveAt(0);
        }

        private void ShowItem()
        {
            // After Duration seconds the queue decides: if it is empty the view closes, otherwise
            // UpdateInfo starts the next item's cycle.
            vp_Timer.In(Duration, delegate()
            {
                if (m_messList == null || m_messList.Count <= 0)
                {
                    CloseView();
                }
                else
                {
                    UpdateInfo();
                }
            });
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("GetEffectTime");
            vp_Timer.CancelAll("DestroyContent");
            _bodyEffect = null;
        }
    }
}
