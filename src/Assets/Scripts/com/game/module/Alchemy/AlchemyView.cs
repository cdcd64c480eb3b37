/*
 * Runs a tabbed equipment-upgrade window. Each UIToggle tab opens one sub-view singleton, but only
 * if its feature passes OpenLevelLimitManager.CheckOpenState; Init points that singleton's
 * gameObject at a child of this window. Most tabs also attach the shared SimpleEquipList to that
 * sub-view's UIPanel. Callers choose the starting tab by setting currentClickNavID, directly or
 * through OpenStrengthenView and OpenRebornView, before OpenView; HandleAfterOpenView then selects
 * that toggle a frame later so its handler opens the sub-view. curTab remembers the last tab that
 * opened, so a locked tab can hand the selection back, and Update keeps each tab's hhhd objects in
 * step with flags on the mode singletons.
 */
using com.game.manager;
using com.game.module.Alchemy;
using com.game.module.Alchemy.Gem;
using com.game.module.test;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{

    class AlchemyView : BaseView<AlchemyView>
    {
        /// <summary>
        /// Asset bundle holding this window's UI; every child path searched in Init must exist
        /// inside it.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Alchemy/Alchemy.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// Goes with Destroy below, which clears the sub-view singletons whose gameObjects point
        /// into this window.
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Runs base.Destroy first, then calls Clear on each sub-view singleton that Init bound to
        /// a child of this window, including the alert.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Singleton<EquipmentUpAlert>.Instance.Clear();
            Singleton<Polish.PolishView>.Instance.Clear();
            Singleton<GemView>.Instance.Clear();
            Singleton<Refine.RefineView>.Instance.Clear();
            Singleton<Strengthen.StrengthenView>.Instance.Clear();
            Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.Clear();
            Singleton<Temper.TemperView>.Instance.Clear();
        }

        /// <summary>
        /// The alert is closed before the base close so it does not stay open after the window that
        /// contains it.
        /// </summary>
        public override void CloseView()
        {
            Singleton<EquipmentUpAlert>.Instance.CloseView();
            base.CloseView();
        }

        private UILabel txtTitle;
        public Button btnClose;
        private UIToggle chkEquipment;
        public UIToggle chkGem;
        public UIToggle chkPolish;
        public UIToggle chkRefine;
        public UIToggle chkSoul;
        public UIToggle chkReborn;
        public UIToggle chkTemper;
        /// <summary>
        /// Last toggle whose handler passed its open check; it stays null until one has, and a
        /// refused tab reselects it.
        /// </summary>
        private UIToggle curTab;
        private GameObject hhhd_gem;
        private GameObject hhhd_qianghua;
        private GameObject hhhd_refine;
        private GameObject hhhd_polish;
        private GameObject hhhd_polish2;
        private GameObject hhhd_soul;
        private GameObject hhhd_reborn;
        private GameObject hhhd_temper;
        /// <summary>
        /// Chooses which tab HandleAfterOpenView selects. Each successful tab handler updates it,
        /// so a later OpenView returns to the last tab used unless a caller sets it first.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
        public enum NAVIGATION_TYPE
        {
            /// <summary>
            /// HandleAfterOpenView has a case for NAV_Reborn (8) but none for NAV_REBORN (5), so
            /// only NAV_Reborn selects the reborn tab.
            /// </summary>
            NAV_ALCHEMY = 1, NAV_Gem = 3, NAV_POLISH = 4, NAV_REBORN = 5, NAV_REFINE = 6, NAV_SOUL = 7, NAV_Reborn = 8, NAV_Temper = 9,
        }
        private int currentGoldConsume = 0;

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 2;
            }
        }
        protected override void Init()
        {
            txtTitle = FindInChild<UILabel>("bg/title_bg/title");
            btnClose = FindInChild<Button>("btn_close");
            // The close button goes through the overridden CloseView, so the alert closes as well.
            btnClose.onClick = go => CloseView();
            chkEquipment = FindInChild<UIToggle>("function/chb_menu_zhuangbei");
            chkGem = FindInChild<UIToggle>("function/chb_menu_Fuwen");
            chkPolish = FindInChild<UIToggle>("function/chb_menu_xilian");
            chkRefine = FindInChild<UIToggle>("function/chb_menu_refine");
            chkSoul = FindInChild<UIToggle>("function/ckb_soul");
            chkReborn = FindInChild<UIToggle>("function/chb_menu_reborn");
            chkTemper = FindInChild<UIToggle>("function/chb_menu_temper");

            // With GameConfig.IS_BANSHU set, the polish and refine tabs are hidden; their hhhd
            // lookups below still run.
            if (GameConfig.IS_BANSHU)
            {
                chkPolish.SetActive(false);
                chkRefine.SetActive(false);
            }
            // Each tab toggle holds its own hint child named hhhd, and the polish tab also has
            // hhhd2; most start hidden here and Update sets them from then on.
            hhhd_qianghua = NGUITools.FindChild(chkEquipment.gameObject, "hhhd");
            hhhd_gem = NGUITools.FindChild(chkGem.gameObject, "hhhd");
            hhhd_refine = NGUITools.FindChild(chkRefine.gameObject, "hhhd");
            hhhd_polish = NGUITools.FindChild(chkPolish.gameObject, "hhhd");
            hhhd_temper = NGUITools.FindChild(chkTemper.gameObject, "hhhd");
            hhhd_polish2 = NGUITools.FindChild(chkPolish.gameObject, "hhhd2");
            hhhd_soul = NGUITools.FindChild(chkSoul.gameObject, "hhhd");
            hhhd_reborn = NGUITools.FindChild(chkReborn.gameObject, "hhhd");
            hhhd_polish.SetActive(false);
            hhhd_temper.SetActive(false);
            hhhd_qianghua.SetActive(false);
            hhhd_gem.SetActive(false);
            hhhd_refine.SetActive(false);
            hhhd_soul.SetActive(false);

            // Each sub-view singleton is given a child of this window as its gameObject and
            // hidden, so none shows until its tab handler opens it.
            Singleton<global::Com.Game.Module.Soul.SoulView>.Instance.gameObject = FindChild("Soul");
            Singleton<global::Com.Game.Module.Soul.SoulView>.Instance.gameObject.SetActive(false);

            Singleton<Strengthen.StrengthenView>.Instance.gameObject = FindChild("EquipmentIntensify");
            Singleton<Strengthen.StrengthenView>.Instance.gameObject.SetActive(false);

            Singleton<EquipmentUpAlert>.Instance.gameObject = FindChild("EquipmentUpAlert");
            Singleton<EquipmentUpAlert>.Instance.gameObject.SetActive(false);

            Singleton<Polish.PolishView>.Instance.gameObject = FindChild("Polish");
            Singleton<Polish.PolishView>.Instance.gameObject.SetActive(false);
            Singleton<GemView>.Instance.gameObject = FindChild("GemView");
            Singleton<GemView>.Instance.gameObject.SetActive(false);
            Singleton<Refine.RefineView>.Instance.gameObject = FindChild("Refine");
            Singleton<Refine.RefineView>.Instance.gameObject.SetActive(false);
            Singleton<Temper.TemperView>.Instance.gameObject = FindChild("Temper");
            Singleton<Temper.TemperView>.Instance.gameObject.SetActive(false);
            Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.gameObject = FindChild("Reborn");
            Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.gameObject.SetActive(false);

            // These values are set before any onStateChange handler is assigned, so no tab handler
            // runs during Init; the equipment tab starts selected.
            chkRefine.value = false;

            chkEquipment.value = true; // 装备强化
            // Each handler receives true when its toggle is selected and false when it is
            // deselected, and closes its sub-view on false.
            chkEquipment.onStateChange = onEquipmentStateChange;
            chkGem.onStateChange = onRuneStateChange;
            chkPolish.onStateChange = onPolishStateChange;
            chkRefine.onStateChange = onRefineStateChange;
            chkSoul.onStateChange = onSoulStateChange;
            chkReborn.onStateChange = onRebornStateChange;
            chkTemper.onStateChange = onTemperChange;
        }


        /// <summary>
        /// Same flow as the other tab handlers. On selection it checks the feature with
        /// CheckOpenState. If the feature is open, it records the toggle in curTab, sets
        /// currentClickNavID, opens TemperView, attaches SimpleEquipList to it and sets the title;
        /// otherwise it reselects curTab.
        /// </summary>
        private void onTemperChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(362, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_Temper;
                    Singleton<Temper.TemperView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<Temper.TemperView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2500");
                }
                else
                {
                    // Falls back to the last tab that opened; curTab is null until one has.
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<Temper.TemperView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Same flow for the strengthen sub-view; this is the tab selected in Init and the default
        /// nav id.
        /// </summary>
        private void onEquipmentStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(2, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
                    Singleton<Strengthen.StrengthenView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<Strengthen.StrengthenView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_100");
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<Strengthen.StrengthenView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Opens the window on the strengthen tab with an equipment slot preselected. preSelectPos
        /// is stored on SimpleEquipList before OpenView, so it is already set when the tab handler
        /// opens the list a frame later.
        /// </summary>
        public void OpenStrengthenView(int pos)
        {
            Singleton<global::Assets.Scripts.com.game.module.Role.Equip.SimpleEquipList>.Instance.preSelectPos = pos;
            currentClickNavID = NAVIGATION_TYPE.NAV_ALCHEMY;
            OpenView();
        }


        /// <summary>
        /// Handler for chkGem, which opens GemView with the same flow.
        /// </summary>
        private void onRuneStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(52, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_Gem;
                    Singleton<GemView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<GemView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_200");
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<GemView>.Instance.CloseView();
            }
        }
        private void onPolishStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(54, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_POLISH;
                    Singleton<Polish.PolishView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<Polish.PolishView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_300");
                    // Opening the polish tab marks it as visited in AlchemyMode.haveClickPolish,
                    // which keeps Update from showing hhhd_polish again.
                    if (hhhd_polish.activeSelf)
                    {
                        Singleton<AlchemyMode>.Instance.haveClickPolish = true;
                        hhhd_polish.SetActive(false);
                    }
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<Polish.PolishView>.Instance.CloseView();
            }
        }
        private void onRefineStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(124, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<Refine.RefineView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<Refine.RefineView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2400");
                    // Records on AlchemyMode that the refine tab has been opened.
                    Singleton<AlchemyMode>.Instance.RefineShowTipOpened = true;
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<Refine.RefineView>.Instance.CloseView();
            }
        }

        private void onSoulStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(177, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_SOUL;
                    Singleton<global::Com.Game.Module.Soul.SoulView>.Instance.OpenView();
                    openSimpleEquipList(Singleton<global::Com.Game.Module.Soul.SoulView>.Instance.gameObject);
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2600");
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<global::Com.Game.Module.Soul.SoulView>.Instance.CloseView();
            }
        }

        private void onRebornStateChange(bool state)
        {
            if (state)
            {
                // Unlike the other tabs, reborn checks the id taken from RebornView.panelID and
                // does not attach SimpleEquipList.
                if (OpenLevelLimitManager.CheckOpenState(Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.panelID, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_Reborn;
                    Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("AlchemyView_2700");
                }
                else
                {
                    if (curTab != null)
                        curTab.value = true;
                }
            }
            else
            {
                Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Waits one frame, then marks the toggle as starting active and selects it, which runs the
        /// matching handler assigned in Init.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes the shared equip list and the sub-views before the window goes, then asks
        /// AlchemyMode to recheck every red point with CHECK_RED_POINT_ALL.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<global::Assets.Scripts.com.game.module.Role.Equip.SimpleEquipList>.Instance.CloseView();
            Singleton<Strengthen.StrengthenView>.Instance.CloseView();
            Singleton<Polish.PolishView>.Instance.CloseView();
            Singleton<GemView>.Instance.CloseView();
            Singleton<Refine.RefineView>.Instance.CloseView();
            Singleton<global::game.module.Alchemy.Reborn.RebornView>.Instance.CloseView();
            Singleton<Temper.TemperView>.Instance.CloseView();
            Singleton<AlchemyMode>.Instance.DataUpdate(AlchemyMode.CHECK_RED_POINT_ALL);
        }

        private void openSimpleEquipList(GameObject go)
        {
            // Puts SimpleEquipList under the given sub-view's UIPanel at a fixed local offset,
            // tagged as an Alchemy parent; go is expected to carry a UIPanel component.
            Singleton<global::Assets.Scripts.com.game.module.Role.Equip.SimpleEquipList>.Instance.OpenView(go.GetComponent<UIPanel>(), new Vector3(-378, -61), SimpleEquipParentType.Alchemy);
        }

        /// <summary>
        /// Opens the window with the reborn tab preselected through currentClickNavID.
        /// </summary>
        public void OpenRebornView()
        {
            currentClickNavID = NAVIGATION_TYPE.NAV_Reborn;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Selection is deferred through delayToChangeToggle. The coroutine host varies
            // (chkEquipment for most cases), but the toggle passed in is the one selected. A value
            // with no case selects nothing.
            switch (currentClickNavID)
            {
                case NAVIGATION_TYPE.NAV_ALCHEMY:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkEquipment));
                    break;
                case NAVIGATION_TYPE.NAV_Gem:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkGem));
                    break;
                case NAVIGATION_TYPE.NAV_POLISH:
                        chkEquipment.StartCoroutine(delayToChangeToggle(chkPolish));
                        // Clears the polish hint here too, matching onPolishStateChange.
                        if (hhhd_polish.activeSelf)
                        {
                            Singleton<AlchemyMode>.Instance.haveClickPolish = true;
                            hhhd_polish.SetActive(false);
                        }
                    break;
                case NAVIGATION_TYPE.NAV_REFINE:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkRefine));
                    break;
                case NAVIGATION_TYPE.NAV_SOUL:
                    chkEquipment.StartCoroutine(delayToChangeToggle(chkSoul));
                    break;
                case NAVIGATION_TYPE.NAV_Reborn:
                    chkReborn.StartCoroutine(delayToChangeToggle(chkReborn));
                    break;
                case NAVIGATION_TYPE.NAV_Temper:
                    chkTemper.StartCoroutine(delayToChangeToggle(chkTemper));
                    break;
            }

            // Sets these two hints right away instead of waiting for Update.
            hhhd_gem.SetActive(Singleton<Polish.RuneMode>.Instance.ShowTips);
            hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());

            // Moves the window's local y to 0 and keeps x and z.
            var pt = gameObject.transform.localPosition;
            pt.y = 0;
            gameObject.transform.localPosition = pt;
        }
        /// <summary>
        /// Time.time after which Update may refresh the reborn hint again.
        /// </summary>
        private float nextShowTipsTime = 0;
        /// <summary>
        /// Most hint objects are recomputed every frame from mode flags.
        /// </summary>
        public override void Update()
        {
            // 刷新:
            hhhd_qianghua.SetActive(Singleton<AlchemyMode>.Instance.StrenShowTip);
            hhhd_gem.SetActive(Singleton<Polish.RuneMode>.Instance.ShowTips);
            hhhd_refine.SetActive(Singleton<AlchemyMode>.Instance.CheckRefineShowTip());
            hhhd_polish.SetActive(Singleton<Polish.PolishMode>.Instance.ShowRedPoint && !Singleton<AlchemyMode>.Instance.haveClickPolish); // 没点击过系统 一但点击过
            hhhd_polish2.SetActive(Singleton<Polish.PolishMode>.Instance.ShowTips); // 点击过系统， 可以操作了

            hhhd_temper.SetActive(Singleton<Temper.TemperMode>.Instance.ShowTips);

            hhhd_soul.SetActive(Singleton<global::Com.Game.Module.Soul.SoulMode>.Instance.iSshowHHHD);
            // The reborn hint is refreshed at most once per second: a check at Time.time 10.2 sets
            // the next at 11.2. It passes false as CheckOpenState's second argument, unlike the
            // tab handlers.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
                hhhd_reborn.SetActive(Singleton<global::game.module.Alchemy.Reborn.RebornMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(126, false));
            }
        }
    }
}
