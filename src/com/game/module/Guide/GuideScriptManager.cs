/*
 * Starts scripted guides by integer type and tracks whether one is running. BeginScript applies
 * per-type skip rules and an optional delay. DoGuideScript then loads the script table from an
 * asset bundle on first use, and ScriptLoaded parses the XML into GuideScriptEntry objects and
 * calls BeginScript again with the stored type. Once the table is loaded, RunScript runs at once
 * or is handed to whichever of FunOpenMgr or two popup views is busy, and it stops the previous
 * entry before starting the new one. TriggerGuide maps a trigger value to configured guides and
 * begins one. SetCurrentGuideButton, SetCurrentGuideToggle and Clear manage one-shot click hooks
 * on the control a guide points at.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.Chat;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.RechangeAdd;
using Com.Game.Module.ZeroGift;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.GetTrumpEffectView;
using com.game.module.main;
using com.game.module.NpcDialog;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.utils;
using UnityEngine;

namespace com.game.module.Guide
{
    internal class GuideScriptManager
    {
        public static GuideScriptManager Instance = new GuideScriptManager();

        /// <summary>
        /// Null until the first DoGuideScript call. Init replaces it with an empty dictionary
        /// before the asset loads, so calls made during loading find no entries and RunScript does
        /// nothing for them.
        /// </summary>
        private Dictionary<int, GuideScriptEntry> scriptDict;

        /// <summary>
        /// Last requested guide type. DoGuideScript stores it before loading so ScriptLoaded can
        /// begin that type, and RunScript reads it to pick the entry.
        /// </summary>
        public int curGuideType;

        /// <summary>
        /// Entry whose IsRunning state IsInGuide mirrors. BeginScript clears it for type 233 so the
        /// isInGuide flag is reported until RunScript sets an entry again.
        /// </summary>
        private GuideScriptEntry curGuideEntry;

        private bool isInGuide;

        /// <summary>
        /// Entry that the next RunScript stops before starting a new one; it stays set after
        /// CacelGuideState.
        /// </summary>
        private GuideScriptEntry runEntry;

        public SysGuideVo CurrentTriggeredGuideVo;

        public UIWidgetContainer CurrentGuideButton;
        /// <summary>
        /// Pending handler added by SetCurrentGuideToggle, held so Clear can remove it before it
        /// fires.
        /// </summary>
        private EventDelegate.Callback onChang;

        public bool IsInTeamDungeonGuide
        {
            get
            {
                if (this.curGuideType == 233 && this.IsInGuide())
                {
                    return true;
                }
                return false;
            }
        }

        public bool Isforce { get; set; }

        /// <summary>
        /// Applies per-type skip rules before running anything. In TW_CHECK mode types 208 and 1
        /// are dropped, 234 and 239 are dropped once isGetFirstPay exceeds 1, 241 from VIP level 7,
        /// and 242 unless IsShowMainHHHD is set. Type 233 ignores delay and always waits 0.5
        /// seconds.
        /// </summary>
        public void BeginScript(int guideType, float delay = 0f)
        {
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (guideType == 208)
                {
                    return;
                }
                if (guideType == 1)
                {
                    return;
                }
            }

            if (guideType == 234 || guideType == 239)
            {
                if (Singleton<RechangeAddMode>.Instance.isGetFirstPay > 1)
                {
                    return;
                }
            }
            else if (guideType == 241)
            {
                if (Singleton<VIPModel>.Instance.vipLevel >= 7)
                {
                    return;
                }
            }
            else if (guideType == 242)
            {
                if (!Singleton<ZeroGiftMode>.Instance.IsShowMainHHHD)
                {
                    return;
                }
            }
            else if (guideType == 233)
            {
                // Type 233 marks the guide active at once and clears curGuideEntry, so IsInGuide
                // returns true during the 0.5 second wait instead of reading an older entry.
                this.curGuideType = guideType;
                Singleton<TaskModel>.Instance.DataUpdate(17);
                this.isInGuide = true;
                this.curGuideEntry = null;
                vp_Timer.In(0.5f,
                    delegate
                    {
                        this.DoGuideScript(guideType);
                    });

                return;
            }
            // A zero delay runs synchronously, which is the path ScriptLoaded takes when it
            // re-enters with 0f.
            if (delay != 0f)
            {
                vp_Timer.In(delay,
                    delegate
                    {
                        this.DoGuideScript(guideType);
                    });
            }
            else
            {
                this.DoGuideScript(guideType);
            }

            return;
        }

        private void DoGuideScript(int guideType)
        {
            this.curGuideType = guideType;
            if (this.scriptDict == null)
            {
                this.Init();
                // ScriptLoaded starts the guide once the file is read
                return;
            }
            // Only one gate is used, checked in this order. The chosen owner calls RunScript
            // later, and RunScript reads curGuideType at that time, so a newer request made
            // meanwhile is the one that runs.
            if (FunOpenMgr.Instance.IsRunning)
            {
                FunOpenMgr.Instance.AddGuideCallBack(new Action(this.RunScript));
            }
            else if (Singleton<CommonGetTreasureView>.Instance.IsOpened)
            {
                Singleton<CommonGetTreasureView>.Instance.AddGuideCallBack(new Action(this.RunScript));
            }
            else if (Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
            {
                Singleton<CommonNewItemsAlertView>.Instance.AddGuideCallBack(new Action(this.RunScript));
            }
            else
            {
                this.RunScript();
            }
        }

        /// <summary>
        /// While an entry exists its IsRunning value overwrites the flag, so flags set by
        /// TriggerGuide or by type 233 only hold until RunScript assigns an entry.
        /// </summary>
        public bool IsInGuide()
        {
            if (this.curGuideEntry != null)
            {
                this.isInGuide = this.curGuideEntry.IsRunning;
            }
            return this.isInGuide;
        }

        /// <summary>
        /// Marks the guide finished without calling Stop on the entry.
        /// </summary>
        public void CacelGuideState()
        {
            this.isInGuide = false;
            if (this.curGuideEntry != null)
            {
                this.curGuideEntry.IsRunning = false;
            }
        }

        private void RunScript()
        {
            // Unknown types do nothing and leave any running entry untouched.
            if (this.scriptDict.ContainsKey(this.curGuideType))
            {
                if (this.runEntry != null)
                {
                    this.runEntry.Stop();
                }
                GuideScriptEntry guideScriptEntry;
                this.runEntry = guideScriptEntry = this.scriptDict[this.curGuideType];
                GuideScriptEntry guideScriptEntry2 = guideScriptEntry;
                this.curGuideEntry = guideScriptEntry2;
                // Copied here so later SetCurrentGuideButton and SetCurrentGuideToggle calls pass
                // it to GuideView.
                this.Isforce = guideScriptEntry2.isforce;
                guideScriptEntry2.Run();
            }
        }

        private void Init()
        {
            this.scriptDict = new Dictionary<int, GuideScriptEntry>();
            AssetManager.Instance.LoadAsset<TextAsset>("Eml/Guide.assetbundle",
                delegate(TextAsset textObj)
                {
                    this.ScriptLoaded(textObj);
                }, null, true, true, true, false, true);
        }

        private void ScriptLoaded(TextAsset textObj)
        {
            if(textObj==null)
            {
                return;
            }
            XMLNode xMLNode = XMLParser.Parse(textObj.ToString());
            // Reads every script node under the first guide node. The @name attribute, parsed with
            // int.Parse, is the key, so a later node with the same name replaces an earlier one.
            foreach (XMLNode node in xMLNode.GetNodeList("guide>0>script"))
            {
				GuideScriptEntry value = new GuideScriptEntry();
				value.ParseNode(node);
                scriptDict[int.Parse(node.GetValue("@name"))] = value;
            }
            // Re-enters BeginScript, so the skip rules are applied again for the type stored
            // before loading.
            this.BeginScript(this.curGuideType, 0f);
        }

        /// <summary>
        /// Scans every configured guide whose trigger_type matches and whose condition list
        /// contains value. When several match, the last one in the list is kept and begun. Returns
        /// whether any matched.
        /// </summary>
        public bool TriggerGuide(uint value, TriggerType triggerType)
        {
            List<SysGuideVo> guideVoList = BaseDataMgr.instance.GetGuideVoList();
            bool result = false;
            foreach (SysGuideVo guideVo in guideVoList)
            {
                int[] arrayStringToInt = guideVo.condition.GetArrayStringToInt();
                if (guideVo.trigger_type == (int)triggerType && Array.IndexOf(arrayStringToInt, (int)value) >= 0)
                {
                    result = true;
                    this.CurrentTriggeredGuideVo = guideVo;
                }
            }
            if (result)
            {
                // With the treasure view open nothing starts yet: the whole trigger is re-run
                // after that view closes, and true is returned.
                if (Singleton<CommonGetTreasureView>.Instance.IsOpened)
                {
                    Singleton<CommonGetTreasureView>.Instance.AfterCloseGuideDelegate = delegate
                    {
                        this.TriggerGuide(value, triggerType);
                    };
                    return result;
                }
                // Open views are closed before the guide begins.
                if (Singleton<NpcDialogView>.Instance.gameObject != null && Singleton<NpcDialogView>.Instance.gameObject.activeInHierarchy)
                {
                    Singleton<NpcDialogView>.Instance.CloseView();
                }
                Singleton<GuideView>.Instance.CloseView();
                ViewManager.CloseAllView(false, null);
                this.isInGuide = true;
                this.BeginScript(this.CurrentTriggeredGuideVo.guideID, 0f);
            }
            return result;
        }

        public bool GetGuideFlag(int guideType)
        {
            // Flags are stored per type; for example, type 109 uses the key Guide_Flag109.
            return LocalVarManager.GetBool("Guide_Flag" + guideType);
        }

        public void SetGuideFlag(int guideType, bool value)
        {
            LocalVarManager.SetBool("Guide_Flag" + guideType, value);
        }

        /// <summary>
        /// Raw delegates are assigned first, so null arguments clear hooks left by an earlier call.
        /// Non-null ones are wrapped to fire once: each wrapper clears its own slot, then calls
        /// through only while the button object still exists and is still CurrentGuideButton, so a
        /// hook on a replaced button does nothing.
        /// </summary>
        public void SetCurrentGuideButton(UIWidgetContainer currentGuideButton, UIWidgetContainer.GuideDelegate beforeClickGuideButtonDelegate = null, UIWidgetContainer.GuideDelegate afterClickGuideButtonDelegate = null)
        {
            Singleton<GuideView>.Instance.bForce = this.Isforce;
            this.CurrentGuideButton = currentGuideButton;
            this.CurrentGuideButton.guideBeforeClickDelegate = beforeClickGuideButtonDelegate;
            this.CurrentGuideButton.guideAfterClickDelegate = afterClickGuideButtonDelegate;
            if (beforeClickGuideButtonDelegate != null)
            {
                this.CurrentGuideButton.guideBeforeClickDelegate = delegate
                {
                    this.CurrentGuideButton.guideBeforeClickDelegate = null;
                    if (currentGuideButton && currentGuideButton == this.CurrentGuideButton)
                    {
                        beforeClickGuideButtonDelegate.Invoke();
                    }
                };
            }
            if (afterClickGuideButtonDelegate != null)
            {
                this.CurrentGuideButton.guideAfterClickDelegate = delegate
                {
                    this.CurrentGuideButton.guideAfterClickDelegate = null;
                    if (currentGuideButton && currentGuideButton == this.CurrentGuideButton)
                    {
                        afterClickGuideButtonDelegate.Invoke();
                    }
                };
            }
        }

        /// <summary>
        /// The handler fires on the first onChange of the toggle. It calls clickCallback only if
        /// this toggle is still the current guide control, then removes itself.
        /// </summary>
        public void SetCurrentGuideToggle(UIToggle currentGuideToggle, Action clickCallback)
        {
            Singleton<GuideView>.Instance.bForce = this.Isforce;
            this.CurrentGuideButton = currentGuideToggle;
			onChang = new EventDelegate.Callback(()=>{
                if (CurrentGuideButton==currentGuideToggle)
                    clickCallback.Invoke();
                EventDelegate.Remove(currentGuideToggle.onChange, onChang);
                onChang=null;
            });
            EventDelegate.Add(currentGuideToggle.onChange, onChang);
        }

        /// <summary>
        /// Detaches both click hooks, and any toggle handler that has not yet fired, from the
        /// current guide control.
        /// </summary>
        public void Clear()
        {
            if (this.CurrentGuideButton != null)
            {
                this.CurrentGuideButton.guideBeforeClickDelegate = null;
                this.CurrentGuideButton.guideAfterClickDelegate = null;
            }


            if (this.CurrentGuideButton is UIToggle&&onChang!=null)
            {
				UIToggle toggle=this.CurrentGuideButton as UIToggle;
                EventDelegate.Remove(toggle.onChange, onChang);
                onChang=null;
            }
        }

        /// <summary>
        /// Returns without starting while the NPC dialog is active; otherwise closes the guide,
        /// chat and all other views before beginning.
        /// </summary>
        public static void TriggerGuideForTest(int guideType)
        {
            if (Singleton<NpcDialogView>.Instance.gameObject != null && Singleton<NpcDialogView>.Instance.gameObject.activeInHierarchy)
            {
                return;
            }
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ChatView>.Instance.CloseView();
            ViewManager.CloseAllView(false, null);
            GuideScriptManager.Instance.BeginScript(guideType, 0f);
        }
    }
}
