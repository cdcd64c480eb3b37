/*
 * Builds a pop-up grid of function buttons and routes a tap on any of them to the matching module
 * view. Init registers each entry's key with its background and name sprites, then takes the
 * prefab's single button as both the clone template and the first pooled button. openActivityView
 * or openBenefitView hands one set of keys to setItems, which opens the view, grows the pool,
 * renames each shown button to its key and lays it out. activityItemOnClick dispatches on the
 * GameObject name, so that renaming is what ties a button to its target view.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using Com.Game.Module.TopList;
using Com.Game.Module.Activity;
using Com.Game.Module.ClimbTower;
using com.game.module.test;
using Com.Game.Module.Loading;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.map;
using com.elrinia.bases.display;
using com.game.module.DailyGoal;
using com.game.module.LoginAward;
using UnityEngine;
using com.game.vo;
using com.elrinia.bases.display.controler;
using Com.Game.Module.Guild;
using com.game;
using Com.Game.Module.Exploration;

namespace com.game.module.main
{
    public partial class MainActivityListView : BaseView<MainActivityListView>
    {
        //按钮图片
        private GameObject btnObj;
        /// <summary>
        /// Pool shared by both lists. It only grows, and surplus entries are hidden rather than
        /// destroyed.
        /// </summary>
        private List<Button> activityButtons;

        /// <summary>
        /// Key order sets grid position. Every key must also be in both image dictionaries, because
        /// setItems indexes them without checking.
        /// </summary>
        private List<string> activityFuncNames;
        private Dictionary<string, string> activityBgImages;
        private Dictionary<string, string> activityNameImages;

        private List<string> benefitFuncNames;
        private Dictionary<string, string> benefitBgImages;
        private Dictionary<string, string> benefitNameImages;

        static Dictionary<string, int> hgz = new Dictionary<string, int>();

        #region Mono

        public MainActivityListView()
        {
            activityFuncNames = new List<string>();
            activityBgImages = new Dictionary<string, string>();
            activityNameImages = new Dictionary<string, string>();

            benefitFuncNames = new List<string>();
            benefitBgImages = new Dictionary<string, string>();
            benefitNameImages = new Dictionary<string, string>();
        }
        public override ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        #endregion

        #region 各种动画回调

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each key can be registered once per
        /// instance. Different keys may share sprites, as two entries in Init do.
        /// </summary>
        void SetActivityImage(string key, string bgImage, string nameImage)
        {
            activityFuncNames.Add(key);
            activityBgImages.Add(key, bgImage);
            activityNameImages.Add(key, nameImage);
        }

        void SetBenefitImage(string key, string bgImage, string nameImage)
        {
            benefitFuncNames.Add(key);
            benefitBgImages.Add(key, bgImage);
            benefitNameImages.Add(key, nameImage);
        }

        protected override void Init()
        {
            // Registration order is display order, so the first key lands in the top-left cell.
            SetActivityImage("wxt", "icon_fyb", "wangxiantai");
            SetActivityImage("dzfc", "icon_dzfc", "douzhanfachang");
            SetActivityImage("dmdb", "icon_dzfc", "douzhanfachang");

            initView();
        }

        private void initView()
        {
            // The pool is created here, so setItems and GetGuideButton only work after Init has
            // run.
            activityButtons = new List<Button>();

            btnObj = FindChild("btn_qiandao");
            Button btn = btnObj.GetComponent<Button>();
            activityButtons.Add(btn);
            btn.onClick = activityItemOnClick;

            // Tapping the backdrop outside the buttons closes the pop-up.
            FindInChild<UIWidgetContainer>("background").onClick += tipbgOnClick; ;
        }

        /// <summary>
        /// Every other view is closed first, then the button's name picks the module to open. Names
        /// with no case open nothing, and CloseView still runs in every case, including a refused
        /// level check.
        /// </summary>
        private void activityItemOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            string name = go.name;
            switch (name)
            {
                case "mrfl":
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                case "qd":
                    // If the level check fails, the break skips opening the view but the pop-up
                    // still closes.
                    if (!OpenLevelLimitManager.CheckOpenState((int)eModuleId.LOGIN_AWARD, true))
                        break;
                    Singleton<LoginAwardView>.Instance.OpenView();
                    break;
                case "dljl":
                    Singleton<ActivityView>.Instance.OpenView();
                    break;
                case "dzfc":
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case "youjian":
                    Singleton<com.game.module.Mail.MailView>.Instance.OpenView();
                    break;
                case ("fyb"):
                    Singleton<ArenaView>.Instance.OpenArenaMainView();
                    break;
                case ("phb"):
                    Singleton<TopListView>.Instance.OpenView();
                    break;
                case ("wxt"):
                    Singleton<ClimbTowerView>.Instance.OpenView();
                    break;
                case ("dmdb"):
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
            }
            CloseView();
        }



        public void openBenefitView()
        {
            setItems(benefitFuncNames, benefitBgImages, benefitNameImages);
        }

        public void openActivityView()
        {
            setItems(activityFuncNames, activityBgImages, activityNameImages);
        }

        void setItems(List<String> FuncNames, Dictionary<string, string> bgImages, Dictionary<string, string> nameImages)
        {
            OpenView();

            // Only the shortfall is cloned. With 1 pooled button and 3 keys the loop runs twice;
            // with more buttons than keys it runs zero times.
            int nowCount = activityButtons.Count;
            int newCount = FuncNames.Count;
            for (int j = 0; j < newCount - nowCount; j++)
            {

                // Each clone takes the template's name, parent and layer, and gets a unit
                // transform so the layout below starts from a known state.
                GameObject go = UnityEngine.Object.Instantiate(btnObj);
                go.gameObject.name = btnObj.gameObject.name;
                go.transform.parent = btnObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));

                Button btn = go.GetComponent<Button>();
                // Every clone gets the same handler; which view opens depends only on the name
                // assigned below.
                btn.onClick = activityItemOnClick;
                activityButtons.Add(btn);
            }

            for (int i = 0; i < activityButtons.Count; i++)
            {
                if (i < (newCount))
                {
                    string name = FuncNames[i];
                    activityButtons[i].SetActive(true);
                    // activityItemOnClick and GetGuideButton match against this name.
                    activityButtons[i].gameObject.name = name;
 
                    // The grid has three columns 80 units apart starting at x = -90, and rows 100
                    // units apart from y = 88.5. For example, index 4 gives column 1, row 1, at
                    // (-10, -11.5).
                    int line = i % 3;
                    int row = i / 3;
                    activityButtons[i].gameObject.transform.localPosition = new Vector3(-90f + line * 80, 88.5f - row * 100, 0);
                    // The two button-state sprites are the background key plus the suffixes _2 and
                    // _1.
                    Singleton<MainView>.Instance.SetFuncIcon(activityButtons[i], bgImages[name]+"_2", bgImages[name] + "_1", nameImages[name]);
                }
                else
                {
                    // Buttons beyond the key count stay in the pool but are hidden.
                    activityButtons[i].SetActive(false);
                }
            }
        }
        #endregion

        private void tipbgOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Returns the first pooled button whose name matches and which is active in the hierarchy.
        /// Hidden entries never match, and null comes back when none does.
        /// </summary>
        public Button GetGuideButton(string name)
        {
            for (int i = 0; i < activityButtons.Count; i++)
            {
                if (activityButtons[i].name == name && activityButtons[i].gameObject.activeInHierarchy)
                {
                    return activityButtons[i];
                }
            }
            return null;
        }
    }
}
