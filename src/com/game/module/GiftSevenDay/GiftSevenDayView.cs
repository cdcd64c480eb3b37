/*
 * Runs a seven-day event panel: day toggles on the left, tabs for each day, and a content area.
 * The content area shows tasks, limited goods, or a ranking activity with reward bands and a 3D
 * prize model. HandleAfterOpenView calls GetMaxDay, UpdateInfo, UpdateLefthhhd, DailyRewards and
 * OnLeftChange(1) in that order, because later steps read MaxDay and the Info message that
 * UpdateInfo fetches. A day builds its tabs from SysSevenDayVo and SysListActivityVo rows. A tab
 * sets curType, and UpdateSevenDayShow sends 5 to mall goods, 6 and above to rankings, and other
 * values to tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using Proto;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.main;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.fight.arpg;
using com.game.module.Bag;
using com.game.consts;
using PCustomDataType;
using Com.Game.Module.TopList;
using Com.Game.Module.Role;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Trump;

using com.game;
using com.game.manager;
using com.game.utils;
using com.game.module.effect;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayView : BaseView<GiftSevenDayView>
    {
        #region UI组件
        /// <summary>
        /// Values match SysListActivityVo.type. Ranking tab objects are named with these numbers,
        /// so UpdateSevenDayShow parses a tab name straight into this enum.
        /// </summary>
        private enum ActivitiesType
        {
            ZhanLi = 20002,

            //魔导阶位
            JingJie = 20004,

            //有没阶级形象
            DengJi = 20001,
            Pet = 20021,
            Charm = 20005,
            Copy = 20006,
            streng = 20007,
            maid = 20008,
            mount = 20009,
            relic = 20010,
            wing = 20011,
            fightAwake = 20012,
            spirit = 20013,
        }

        UIGrid itemsGrid;
        /// <summary>
        /// Template day toggle (left/panel/grid/1); InitActivity clones it once for each extra
        /// ranking day.
        /// </summary>
        GameObject leftGo;
        UIGrid listGrid;
        UIScrollView leftScrollview;
        /// <summary>
        /// Every day toggle on the left: the scene's own children plus the clones from
        /// InitActivity. Their names must parse as uint day numbers for UpdateInfo and
        /// UpdateLefthhhd.
        /// </summary>
        List<UIToggle> leftToggle = new List<UIToggle>();

        /// <summary>
        /// All SysSevenDayVo rows, loaded once. The filters in OnLeftChange and UpdateSevenDayShow
        /// use type as the day and subtype as the tab key.
        /// </summary>
        List<SysSevenDayVo> sDayVos;

        /// <summary>
        /// Task row wrappers over the children of list/grid. UpdateSevenDayShow clones the first
        /// one when a day has more tasks than wrappers.
        /// </summary>
        List<GiftSevenDayItem> items = new List<GiftSevenDayItem>();

        //reachs
        List<DailyRewardItem> dailyRewards = new List<DailyRewardItem>();

        UILabel TypeLabel;

        /// <summary>
        /// Scroll list for the limited goods tab. newGridGameObject is the template row that
        /// UpdateSevenDayShow copies when more rows are needed.
        /// </summary>
        UIScrollView newScrollview;
        UIGrid newGrid;
        GameObject newGridGameObject;

        private UIScrollView lists;
        private GameObject activitys;
        private UILabel labTitle;
        private UILabel labTime;
        private UILabel labInfo;
        private UILabel labInfo2;
        private UIGrid grid;
        private GameObject itemMode;


        public UIToggle btn_activitieMode;

        /// <summary>
        /// Ranking activity now on screen. The starting value 0 matches no case, so GetRankModeType
        /// uses its default until a ranking tab is opened.
        /// </summary>
        private ActivitiesType curActivityType = 0;

        private UIAnchor anchor;

        private UILabel labInfoSystem;

        private UIToggle firstTog;

        /// <summary>
        /// Every tab created so far across all days, starting with firstTog. OnLeftChange switches
        /// them all off, and SelectFirst shows only the ones that belong to the chosen day.
        /// </summary>
        private List<UIToggle> toglist = new List<UIToggle>();

        private GameObject model;
        private SpinWithMouse spin;
        public MallPuyView buyView;
        /// <summary>
        /// RoleModel, petModel and curMode hold whatever model LoadModel last built. ClearModel and
        /// the next LoadModel dispose or destroy them.
        /// </summary>
        public RoleDisplay RoleModel;
        private PetDisplay petModel;
        /// <summary>
        /// Id passed from LoadModel to the CreateMode callback, which looks the fight-awake row up
        /// again.
        /// </summary>
        private uint NowFightID;
        private GameObject curMode;

        /// <summary>
        /// Ranking activities whose end value is above 8 and below 30, one per type. Each adds one
        /// day toggle to the left column.
        /// </summary>
        private List<SysListActivityVo> infoList = new List<SysListActivityVo>();

        /// <summary>
        /// All ranking activities, keeping the first row per type. Used to build the ranking tabs
        /// and their markers for a given day.
        /// </summary>
        private List<SysListActivityVo> infoListAll = new List<SysListActivityVo>();

        /// <summary>
        /// Last event day as computed by GetMaxDay. Once Info.openDays passes it, markers are
        /// hidden and daily rewards show as expired.
        /// </summary>
        private int MaxDay = 7;

        private bool[] EnoughMoneyList = new bool[7];

        #endregion

        public override string url
        {
            get { return "UI/GiftSevenDay/GiftSevenDayView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 286; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// Releases the purchase sub-view before the base class tears down the view.
        /// </summary>
        public override void Destroy()
        {
            if (buyView != null)
            {
                buyView.destroy();
            }
            base.Destroy();
        }

        /// <summary>
        /// Finds widgets and wraps the children already placed in the scene. InitActivity must run
        /// after leftGo and listGrid are found, because it clones the first into the second.
        /// </summary>
        protected override void Init()
        {
            // The scene's first tab is the template every later tab is cloned from; it is tagged
            // with key 1.
            firstTog = this.FindInChild<UIToggle>("type/1");
            firstTog.onStateChange = OnStageChange;
            TogData data = firstTog.gameObject.AddComponent<TogData>();
            data.type = 1;

            toglist.Add(firstTog);



            buyView = new MallPuyView(NGUITools.FindChild(gameObject, "buyMall"));

            this.FindInChild<Transform>("btn_close").GetComponent<Button>().onClick = (g) =>
            {
                CloseView();
            };
            newScrollview = this.FindInChild<UIScrollView>("listNew");
            newGrid = this.FindInChild<UIGrid>("listNew/grid");
            newGridGameObject = FindChild("listNew/grid/0");

            var leftPanel = FindChild("left/panel/grid");
            listGrid = this.FindInChild<UIGrid>("left/panel/grid");
            leftGo = FindChild("left/panel/grid/1");
            leftScrollview = this.FindInChild<UIScrollView>("left/panel");
            lists = FindChild("list").GetComponent<UIScrollView>();

            // Collects the day toggles already in the scene, the template leftGo included.
            foreach (Transform t in leftPanel.transform)
            {
                leftToggle.Add(t.GetComponent<UIToggle>());
                
            }
            sDayVos = BaseDataMgr.instance.GetDataListByType<SysSevenDayVo>();

            itemsGrid = this.FindInChild<UIGrid>("list/grid");
            foreach (Transform t in itemsGrid.transform)
            {
                GiftSevenDayItem item = new GiftSevenDayItem(t.gameObject);
                items.Add(item);
            }

            var reach = FindChild("reachs/grid");
            foreach (Transform t in reach.transform)
            {
                var daily = new DailyRewardItem(t.gameObject);
                dailyRewards.Add(daily);
            }
            // The cumulative reward slot is added last, so it sits at the index after the per-day
            // slots.
            dailyRewards.Add(new DailyRewardItem(FindChild("reachAll")));

            TypeLabel = this.FindInChild<UILabel>("TypeLabel");

            InitActivity();

            activitys = FindChild("activities");

            model = NGUITools.FindChild(activitys, "model");
            spin = NGUITools.FindInChild<SpinWithMouse>(model, "spin");
            labTitle = this.FindInChild<UILabel>("activities/title");
            labTime = this.FindInChild<UILabel>("activities/time");
            labInfo = this.FindInChild<UILabel>("activities/info1");
            labInfo2 = this.FindInChild<UILabel>("activities/info2");
            anchor = this.FindInChild<UIAnchor>("activities/info2");

	        labInfoSystem = this.FindInChild<UILabel>("activities/info");
            // The look button opens the ranking list for the activity on screen and then closes
            // this view.
            this.FindInChild<UIWidgetContainer>("activities/look").onClick = (GameObject obj) =>
            {
                byte type = GetRankModeType();
                OnGoToList(obj, type);
            };
            grid = this.FindInChild<UIGrid>("activities/items/grid");
            itemMode = FindChild("activities/items/grid/0");

            // Resets the reward scroll each time the band grid is laid out again.
            grid.onReposition = this.FindInChild<UIScrollView>("activities/items").ResetPosition;

        }

	    /// <summary>
	    /// Maps the shown activity type to the byte that TopListView and RankMode.CountdownTime
	    /// take. Any other value, including the starting 0, falls back to 2, the same as ZhanLi.
	    /// </summary>
	    private byte GetRankModeType()
	    {
		    switch (curActivityType)
		    {
			    case ActivitiesType.DengJi: //有没等级排行
                    return 1;
			    case ActivitiesType.JingJie: //魔导等阶排行
                    return 4;
                case ActivitiesType.ZhanLi: //有没战力排行
                    return 2;
			    case ActivitiesType.Pet: //宝宝战力排行
                    return 21;
			    case ActivitiesType.Charm: //魅力排行
                    return 5;
			    case ActivitiesType.Copy: //闯关排行
                    return 6;
			    case ActivitiesType.streng: //强化等级排行
                    return 7;
			    case ActivitiesType.maid: //侍魂等级排行
                    return 8;
			    case ActivitiesType.mount: //坐骑进阶排行
                    return 9;
			    case ActivitiesType.relic: //圣物等级排行
                    return 10;
			    case ActivitiesType.wing: //翅膀进阶排行
                    return 11;
			    case ActivitiesType.fightAwake: //战魂觉醒排行
                    return 12;
			    case ActivitiesType.spirit: //元神觉醒排行
                    return 13;
			    default:
				    return 2;
		    }
	    }

	    /// <summary>
	    /// Opens the ranking list first, then closes this view.
	    /// </summary>
	    private void OnGoToList(GameObject obj, byte type)
        {
	        Singleton<TopListView>.Instance.OpenView(type, false);
            CloseView();
        }

        #region 数据更新 事件
        //种类面板
        UILabel labTime7Day;
        /// <summary>
        /// Tab key to tab object, for the current day only. OnLeftChange replaces it; keys of 6 and
        /// above are ranking tabs.
        /// </summary>
        Dictionary<uint, GameObject> togDic = new Dictionary<uint, GameObject>();

        private void onToggleChange(bool state)
        {
            if (state)
            {
                int type = int.Parse(UIToggle.current.name);
                curActivityType = (ActivitiesType)type;
                UpdateItems(Singleton<RankMode>.Instance.acitivitysDictionary[(uint)type]);
                lists.gameObject.SetActive(false);
                newScrollview.gameObject.SetActive(false);
                activitys.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Fills the ranking panel. Header labels come from the first row and every row becomes a
        /// reward band, so the list must not be empty.
        /// </summary>
        void UpdateItems(List<SysListActivityVo> listAcitivitys)
        {

            labTitle.text = listAcitivitys[0].name;
	        // The day shown is activity_end[0] - 1, the same offset InitActivity uses for toggle
	        // names. For an end of 8, the format gets 7 and 24.
	        var sd = string.Format(LanguageManager.GetWord("GiftSevenDayView_100") + LanguageManager.GetWord("TopListActivitiesView_1900"), (listAcitivitys[0].activity_end[0] - 1), 24);
            // Only some types set labInfoSystem; for JingJie, Pet, Charm and Copy it keeps the
            // text the previous activity left in it.
            switch (listAcitivitys[0].type)
            {
                case (int)ActivitiesType.ZhanLi:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2000");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_200"), 
                        listAcitivitys[0].prompt_limit, string.Empty);
                    break;
                case (int)ActivitiesType.JingJie:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2100");
                    break;
                case (int)ActivitiesType.DengJi:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2200");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_300"),
                        listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_400"));
                    break;
                case (int)ActivitiesType.Pet:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2300");
                    break;
                case (int)ActivitiesType.Charm:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2400");
                    break;
                case (int)ActivitiesType.Copy:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2500");
                    break;


                case (int) ActivitiesType.streng:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2600");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_500"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_600"));
                    break;
                case (int) ActivitiesType.maid:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2700");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_700"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_800"));
                    break;
                case (int) ActivitiesType.mount:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2800");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_900"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_1000"));
                    break;
                case (int)ActivitiesType.relic:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2900");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_1100"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_1200"));
                    break;
                case (int)ActivitiesType.wing:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_3000");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_1300"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_1400"));
                    break;
                case (int)ActivitiesType.fightAwake:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_3100");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_1500"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_1600"));
                    break;
                case (int)ActivitiesType.spirit:
                    labInfo.text = sd;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_3200");
                    labInfoSystem.text = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), LanguageManager.GetWord("GiftSevenDayView_1700"), listAcitivitys[0].prompt_limit, LanguageManager.GetWord("GiftSevenDayView_1800"));
                    break;
            }

            // Re-enables the anchor so the second info label is placed again after its text
            // changed.
            anchor.enabled = true;

            // Walks as many slots as the larger of the row count and the existing children. With 5
            // rows and 3 children, slots 3 and 4 are cloned from itemMode; with 2 rows and 3
            // children, slot 2 is hidden.
            int listCount = Mathf.Max(listAcitivitys.Count, grid.transform.childCount);
            var rankOne = NGUITools.FindChild(this.activitys, "one").transform;
            for (int i = 0; i < listCount; i++)
            {
                Transform item = grid.transform.Find(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                }
                // Slots are looked up by name, so naming each clone after its index lets the next
                // call reuse it.
                item.name = i.ToString();
                item.localScale = new Vector3(0.8f, 0.8f, 1);

                if (i < listAcitivitys.Count)
                {
                    item.gameObject.SetActive(true);
                    // The rank 1 row is hidden in the grid; it fills the separate one panel and
                    // loads the prize model instead. Every other band is given the previous row so
                    // it can print a rank range.
                    if (listAcitivitys[i].rank != 1)
                        InitItem(item.gameObject, listAcitivitys[i], i > 0 ? listAcitivitys[i - 1] : null);
                    else
                    {
                        item.gameObject.SetActive(false);
                        InitItemOne(rankOne.gameObject, listAcitivitys[i]);
                    }
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Bands at rank 3, 10 and 50 get their own colours. Every other rank, 0 included, uses
        /// Color1_color.
        /// </summary>
        Color GetColor(int index )
        {
            Color c = new Color();
            switch(index)
            {
                case 3:
                    c = ColorConst.PURPLE_COLOR;
                break;
                case 10:
                c = ColorConst.BLUEItem_COLOR;
                break;
                case 50:
                c = ColorConst.GREEN_COLOR;
                break;
                default:
                c = ColorConst.Color1_color;
                break;
            }
            return c;
        }
        #endregion

        #region 模型
        /// <summary>
        /// Disposes the models after the base clear, so no display is kept past the view's content.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ClearModel();
        }

        /// <summary>
        /// Disposing and nulling both fields lets LoadModel start from nothing, and lets the
        /// callbacks see that no model is held.
        /// </summary>
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (petModel != null)
            {
                petModel.Dispose();
                petModel = null;
            }
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="sv"></param>
        private void LoadModel(SysListActivityVo sv)
        {
            // Each call first throws away the previous prize model, so switching activities never
            // stacks models under model.
            ClearModel();
            petModel = new PetDisplay();
            RoleModel = new RoleDisplay();

            if (curMode != null)
                GameObject.Destroy(curMode);

            // Mount previews skip the standard camera; LoadRoleCallBack2 sets its own camera once
            // the mount arrives.
            if (sv.show_type != 4)
            {

                CameraManager.AdjustStandardModeCamera();
            }
            // show holds one id per job, picked with the 1-based job minus one. Types 1 and 5
            // build the player character, 2 a fight-awake object, 3 a trump pet and 4 a mount; any
            // other type builds nothing.
            switch (sv.show_type)
            {
                case 1:
                    {
                        var wid = sv.show[MeVo.instance.job - 1];
                        var wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(wid);
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, wid, 0, 0, 0, go => LoadRoleCallBack(go));
                    }
                    break;
                case 2:
                    {
                        var vo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(sv.show[MeVo.instance.job - 1]);

                        NowFightID = vo.id;
                        DisplayCreater.CreateFightSpiritObj(vo, CreateMode);
                    }
                    break;
                case 3:
                    {
                        // A trump build replaces the empty petModel created above with the display
                        // that CreatePet returns.
                        var trumpVo = TrumpLogic.CreateTrumpVo(sv.show[MeVo.instance.job - 1], 1, 0, 0);
                        trumpVo.ModelLoadCallBack = (go) => onTrumpModelLoadBack(go);
                        petModel = PetDisplay.CreatePet(trumpVo);
                    }
                    break;
                    case 4:
                    {
                        var sysMountVo = BaseDataMgr.instance.GetDataById<SysMount>(sv.show[MeVo.instance.job - 1]);
                        // The role is built with zero outfit ids and then given the mount named in
                        // show.
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, go => LoadRoleCallBack2(go), 1);
                        RoleModel.ChangeMount(sv.show[MeVo.instance.job - 1]);
                    }
                    break;
                case 5:
                    {
                        var fashionId = sv.show[MeVo.instance.job - 1];
                        var wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);
                        RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, fashionId, 0, go => LoadRoleCallBack(go));
                    }
                    break ;

            }
        }

        /// <summary>
        /// 坐骑模型
        /// </summary>
        /// <param name="go"></param>
        private void LoadRoleCallBack2(GameObject go)
        {
            // Places the mount preview. If the view closed while loading, the object is destroyed
            // instead.
            if (!base.IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }

            CameraManager.AdjustModeCamera(new Vector3(0, 0, gameObject.transform.position.z), new Vector3(25, 0, 0));
            
            model.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                spin.target = RoleModel.GoBase.transform;
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(0, -50, 0);
                RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 215, 0);
                RoleModel.GoBase.transform.localScale = new Vector3(100, 100, 100);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                var am = RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (am != null)
                    am.SetImmediately("show");

                // Hides every child of the cloth object, so only the cloth object itself stays
                // visible.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
		            {
                        RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
		            }
            }
        }

        /// <summary>
        /// 元神模型
        /// </summary>
        /// <param name="go"></param>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Places a loaded trump pet. A closed view disposes it; otherwise it is parented under
            // model, turned by show_angle from its config, moved to the Mode layer and given its
            // action.
            var trump = (PetDisplay)go;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }

            model.SetActive(true);
            // Spinning targets the first child, so mouse drags turn the pet inside its base.
            spin.target = trump.GoBase.transform.GetChild(0);
            trump.GoBase.transform.parent = model.transform;

            var meVo = trump.GetMeVoByType<TrumpVo>();
            var YOffset = TrumpView.ModelDisplayYOffset(meVo.SysTrump.id);
            trump.GoBase.transform.localPosition = new Vector3(0, -70, 0);
            trump.GoBase.transform.localRotation = Quaternion.Euler(trump.GoBase.transform.localRotation.x, meVo.SysTrump.show_angle, trump.GoBase.transform.localRotation.z);
            trump.GoBase.transform.localScale = new Vector3(140, 140, 140);
            NGUITools.SetLayer(trump.GoBase, LayerMask.NameToLayer("Mode"));
            trump.BoxCollider.enabled = false;
            var am = trump.GoCloth.GetComponent<ActionMgr>();
            if (am != null)
            {
                am.SetImmediately("arder1");
            }
        }

        /// <summary>
        /// 角色模型回调
        /// </summary>
        /// <param name="go"></param>
        public void LoadRoleCallBack(GameObject go)
        {
            // Shows the character preview with both weapons hidden and the show action played. It
            // works on RoleModel, which must still be the display that started the load.
            if (!base.IsOpened && go != null)
            {
                GameObject.Destroy(go);
                return;
            }
            model.SetActive(true);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                spin.target = RoleModel.GoBase.transform.GetChild(0);
                RoleModel.GoBase.transform.parent = model.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(4, -74, -150);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoBase.transform.localScale = new Vector3(140, 140, 140);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                if (RoleModel.GoWeapon02 != null)
                {
                    RoleModel.GoWeapon02.gameObject.SetActive(false);
                }
                var am = RoleModel.GoCloth.GetComponent<ActionMgr>();
                if (am != null)
                {
                    am.CheckIsShowCityState(100, 1);
                    am.SetImmediately("show");
                }
            }
        }

        /// <summary>
        ///  显示战魂模型
        /// </summary>
        /// <param name="go"></param>
        /// <param name="rm"></param>
        void CreateMode(GameObject go, RoleDisplay rm)
        {
            // Takes over the fight-awake object. It disposes any held role display and destroys
            // the previous curMode before checking that the view is open, then keeps rm and go so
            // the next LoadModel can discard them.
            var sys = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(NowFightID);
            model.SetActive(true);
            if (RoleModel != null)
                RoleModel.Dispose();
            if (curMode != null)
                GameObject.Destroy(curMode);

            if (!IsOpened)
            {
                GameObject.Destroy(go);
                return;
            }
            RoleModel = rm;
            curMode = go;

            go.transform.parent = model.transform;
            go.transform.localPosition = new Vector3(0, -95, 0);
            go.transform.localScale = new Vector3(90, 90, 90);
            go.transform.localEulerAngles = new Vector3(0, 180, 0);

            if (go.GetComponent<Collider>() != null)
                go.GetComponent<Collider>().enabled = false;

            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            spin.target = go.transform;
        }
            #endregion
        #region 第一名
        /// <summary>
        /// Fills the first-place panel: loads the prize model and shows up to four rewards for the
        /// player's job.
        /// </summary>
        void InitItemOne(GameObject item, SysListActivityVo sv)
        {
            var reward = sv.reward;

            LoadModel(sv);

            // reward[job - 1] is a list of pairs: [i][0] is the goods id and [i][1] the count.
            // With 2 pairs, slots item0 and item1 show and item2 and item3 hide.
            var count = reward[MeVo.instance.job - 1].Length;

            for (int i = 0; i < 4; i++)
            {
                // AddMissingComponent attaches a container on first use and reuses it afterwards;
                // a null result skips the slot.
                var itemCon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item" + i)).initContainer();
                if (itemCon == null)
                    continue;

                if (i < count)
                {
                    itemCon.gameObject.SetActive(true);
                    itemCon.setGoods(reward[MeVo.instance.job - 1][i][0]);
                    itemCon.setItemCount(reward[MeVo.instance.job - 1][i][1], true, false);
                    itemCon.updateGoodsSprite();
                }
                else
                {
                    itemCon.gameObject.SetActive(false);
                }
            }
        }
        #endregion
        #region 左边菜单
        /// <summary>
        /// Fills one band row with its rank label, its colour and up to four rewards, using the
        /// same per-job layout as InitItemOne.
        /// </summary>
        void InitItem(GameObject item,SysListActivityVo sv,SysListActivityVo lastSv )
        {
            var reward = sv.reward;
            int count = reward[MeVo.instance.job - 1].Length;
            // Rank 0 marks the open-ended last band. Its text starts at the previous row's rank
            // plus one, so it needs a previous row; after rank 50 it reads 51 with the
            // GiftSevenDayView_1900 suffix.
            if (sv.rank == 0)
            {
                NGUITools.FindInChild<UILabel>(item, "value").text = LanguageManager.GetWord("TopListActivitiesView_1100") + (lastSv.rank + 1) + LanguageManager.GetWord("GiftSevenDayView_1900");
            }
            else
            {
                // With no previous row, only the rank itself is printed. Otherwise the range
                // starts after the previous band, so ranks 3 then 10 print 4-10.
                NGUITools.FindInChild<UILabel>(item, "value").text = LanguageManager.GetWord("TopListActivitiesView_1100") + (lastSv == null ? sv.rank.ToString() : (lastSv.rank + 1) + "-" + sv.rank) + LanguageManager.GetWord("TopListActivitiesView_1200");
            }
            NGUITools.FindInChild<UILabel>(item, "value").color =GetColor(sv.rank);
            for (int i = 0; i < 4; i++)
            {
                var itemCon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item" + i)).initContainer();
                if (itemCon == null)
                    continue;

                if (i < count)
                {
                    itemCon.gameObject.SetActive(true);
                    itemCon.setGoods(reward[MeVo.instance.job - 1][i][0]);
                    itemCon.setItemCount(reward[MeVo.instance.job - 1][i][1], true, false);
                    itemCon.updateGoodsSprite();
                }
                else
                {
                    itemCon.gameObject.SetActive(false);
                }
            }
        }
        #endregion
        #region 刷新界面
        /// <summary>
        /// Builds the two activity lists, then adds one left toggle for each entry in infoList.
        /// </summary>
        void InitActivity()
        {
            {
                // End values 9 to 29 give shown days 8 to 28, since the day is activity_end[0] -
                // 1.
                List<SysListActivityVo> infoListnew = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>().FindAll(o => o.activity_end[0] > 8 && o.activity_end[0] < 30);
                List<SysListActivityVo> allInfos = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>();

                // A type already in the list keeps its first row; later rows with the same type
                // are dropped.
                for (int i = 0; i < infoListnew.Count; i++)
                    if (infoList.Find(o => o.type == infoListnew[i].type) == null)
                        infoList.Add(infoListnew[i]);

                for (int i = 0; i < allInfos.Count; i++)
                    if (infoListAll.Find(o => o.type == allInfos[i].type) == null)
                        infoListAll.Add(allInfos[i]);
            }
            if (infoList != null)
            {
                int count = infoList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject hht = null;
                    hht = GameObject.Instantiate(leftGo);

                    // The toggle name is the day number, which UpdateInfo and UpdateLefthhhd read
                    // back with uint.Parse.
                    hht.name = (infoList[i].activity_end[0] - 1).ToString();
                    NGUITools.FindInChild<UILabel>(hht, "hightlight/label").text = LanguageManager.GetWord("GiftSevenDayView_2000") + (infoList[i].activity_end[0] - 1) + LanguageManager.GetWord("GiftSevenDayView_2100");
                    NGUITools.FindInChild<UILabel>(hht, "background/label").text = LanguageManager.GetWord("GiftSevenDayView_2200") + (infoList[i].activity_end[0] - 1) + LanguageManager.GetWord("GiftSevenDayView_2300");
                    hht.transform.parent = listGrid.transform;
                    hht.transform.localPosition = Vector3.zero;
                    hht.transform.localScale = Vector3.one;
                    if (i < count)
                    {
                        leftToggle.Add(hht.GetComponent<UIToggle>());
                    }
                }
                listGrid.Reposition();
                leftScrollview.ResetPosition();
            }
        }

        /// <summary>
        /// The order matters. MaxDay must be set before markers are drawn, and UpdateInfo loads
        /// Info, which UpdateLefthhhd and DailyRewards read at once. Day 1 is selected last.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<MoneyView>.Instance.OpenView();
            // Marks the panel as already opened in the shared mode.
            Singleton<GiftSevenDayMode>.Instance.isFirstOpen = false;
            //获取一共开启的天数
            GetMaxDay();

            UpdateInfo();
            UpdateLefthhhd();
            DailyRewards();
            OnLeftChange(1);

        }

        /// <summary>
        /// Takes the larger of 7 and the largest activity_end[0], then subtracts one. Ends of 8 and
        /// 15 give 14; if no end passes 7, the result is 6.
        /// </summary>
        void GetMaxDay()
        {
            var sList = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>();
            for(int i = 0; i < sList.Count; i ++)
            {
                if(sList[i].activity_end[0]>MaxDay)
                {
                    MaxDay = (int)sList[i].activity_end[0];
                }
            }
            MaxDay = MaxDay - 1;
        }

        void CheckEnoughMoney()
        {
            for(int i = 1; i < 8; i ++)
            {
                var limitList = Singleton<MallMode>.Instance.getPlimitgoods(6).FindAll(p => p.subType == i);
                for(int j = 0; j < limitList.Count; j ++)
                {
                    if(limitList[j].moneyType == 1)
                    {
                        if(MeVo.instance.bindingDiamond > limitList[j].price)
                        {
                            EnoughMoneyList[i - 1] = true;
                            break;
                        }
                    }
                    else
                    {
                        if(MeVo.instance.diamond > limitList[j].price)
                        {
                            EnoughMoneyList[i - 1] = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the money bar that HandleAfterOpenView opened.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<MoneyView>.Instance.gameObject.SetActive(false);
        }


        #region logic data

        /// <summary>
        /// 当前查看的天数
        /// </summary>
        public uint CurDay { get { return curDay; } set {  curDay = value; } }
        /// <summary>
        /// Tab key now shown: 5 is limited goods, 6 and above a ranking activity, other values a
        /// task subtype, and 0 means none.
        /// </summary>
        private uint curType = 0;
        /// <summary>
        /// Day now shown; it stays 0 until OnLeftChange first runs.
        /// </summary>
        private uint curDay = 0;
        /// <summary>
        /// Time.time after which Update next refreshes the countdown.
        /// </summary>
        private float updateTime = 0;
        /// <summary>
        /// Latest seven-day message from GiftSevenDayMode. Most methods here read it, so UpdateInfo
        /// must set it first.
        /// </summary>
        private GiftSevenDayAchieveMsg_29_63 Info;

        void OnTypeChange(uint type)
        {
            curType = type;
            UpdateSevenDayShow();
        }

        /// <summary>
        /// Redraws the content for curDay and curType. It does nothing until both are non-zero;
        /// then it refreshes the tab markers and picks one of three panels.
        /// </summary>
        void UpdateSevenDayShow()
        {
            if (curType == 0) return;
            if (curDay == 0) return;


            // The ranking panel is hidden first and only the ranking branch turns it back on, so
            // an unknown ranking type leaves it blank.
            activitys.gameObject.SetActive(false);

            // A tab's marker shows when Info has an entry for this day and tab whose doList is not
            // empty. Tabs above 5 are left alone here; their markers come from TophhhdList.
            foreach (var temp in togDic.Keys)
            {
                UISprite tempHhhd = NGUITools.FindInChild<UISprite>(togDic[temp].gameObject, "hhhd");


                // On day 5, the result for tab 5 is drawn on the marker of tab 4, and only when
                // the matching entry is not the first one in Info.list.
                if (curDay == 5 && temp == 5)
                {
                    if (Info.list.FindIndex(p => p.type == curDay && p.subtype == temp && p.doList.Count > 0) > 0)
                    {
                        tempHhhd = NGUITools.FindInChild<UISprite>(togDic[temp - 1].gameObject, "hhhd");
                        NGUITools.SetActive(tempHhhd, Info.list.FindIndex(p => p.type == curDay && p.subtype == temp && p.doList.Count > 0) >= 0);
                    }
                }
                else
                {
                    if (temp == 5)
                    {
                        NGUITools.SetActive(tempHhhd, Info.list.FindIndex(p => p.type == curDay && p.subtype == temp && p.doList.Count > 0) >= 0);
                    }
                    else
                        if (temp < 5)
                        {
                            NGUITools.SetActive(tempHhhd, Info.list.FindIndex(p => p.type == curDay && p.subtype == temp && p.doList.Count > 0) >= 0);
                        }
                }

                // Once the event is past MaxDay, every marker is off.
                if (Info.openDays > MaxDay)
                {
                    NGUITools.SetActive(tempHhhd, false);
                }
            }

            UpdateLefthhhd();

            if (curType == 5)
            {
                lists.gameObject.SetActive(false);
                newScrollview.gameObject.SetActive(true);


                // Goods come from mall list 6, filtered to subType equal to the day. Children are
                // reused, template copies are added when short, and extra children are hidden:
                // with 3 goods and 5 children, children 3 and 4 hide.
                var datas = Singleton<MallMode>.Instance.getPlimitgoods(6).FindAll(p => p.subType == curDay);
                int count = datas.Count;
                for (int i = 0; i < newGrid.transform.childCount || i < count; i++)
                {
                    GameObject child = null;
                    if (i < newGrid.transform.childCount)
                    {
                        child = newGrid.transform.GetChild(i).gameObject;
                        child.SetActive(true);
                    }
                    else
                    {
                        child = NGUITools.AddChild(newGrid.gameObject, newGridGameObject);
                        child.transform.parent = newGrid.transform;
                        child.transform.localPosition = Vector3.zero;
                        child.transform.localScale = Vector3.one;
                    }

                    if (i < count)
                    {
                        // A fresh wrapper is built over the child on every refresh.
                        var item = new sevenBuyLimitItem(child);
                        item.SetData(datas[i]);
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }
                newGrid.Reposition();
                newScrollview.ResetPosition();
            }
            else if(curType >= 6)
            {
                // Ranking tabs are named by activity type, so the tab name gives the key into
                // RankMode's activity dictionary.
                int type = int.Parse(curTogs.name);
                if (!Singleton<RankMode>.Instance.acitivitysDictionary.ContainsKey((uint)type))
                    return;

                // Recording the type as viewed clears its marker both here and in GethhhdRight.
                if(!Singleton<GiftSevenDayMode>.Instance.TophhhdList.Contains((uint)type))
                {
                    Singleton<GiftSevenDayMode>.Instance.TophhhdList.Add((uint)type);
                }
                UpdateLefthhhd();

                UISprite tempTop = NGUITools.FindInChild<UISprite>(togDic[curType].gameObject, "hhhd");
                NGUITools.SetActive(tempTop, false);
                curActivityType = (ActivitiesType)type;
                UpdateItems(Singleton<RankMode>.Instance.acitivitysDictionary[(uint)type]);
                lists.gameObject.SetActive(false);
                newScrollview.gameObject.SetActive(false);
                activitys.gameObject.SetActive(true);
            }
            else
            {
                lists.gameObject.SetActive(true);
                newScrollview.gameObject.SetActive(false);
                var data = new List<SysSevenDayVo>();
                var achieve = new PAchieve();
                // Task rows for this day and tab. Without a server entry they are ordered by id;
                // otherwise SevenDayComparison orders them.
                data = sDayVos.FindAll(d => d.type == curDay && d.subtype == curType);
                // Find may return null when the server sent no entry for this day and subtype; the
                // rows are then ordered by id alone.
                achieve = Info.list.Find(p => p.type == curDay && p.subtype == curType);
                data.Sort((x, y) => achieve == null ? x.id.CompareTo(y.id) : SevenDayComparison(x, y, achieve));

                // Runs to the larger of rows and wrappers. Wrappers past the row count hide, and
                // rows past the wrapper count clone items[0] into the grid.
                for (int i = 0; i < data.Count || i < items.Count; i++)
                {
                    if (i >= data.Count)
                    {
                        items[i].SetActive(false);
                        continue;
                    }
                    var vo = data[i];
                    GiftSevenDayItem item = null;
                    if (i < items.Count)
                    {
                        item = items[i];
                    }
                    else
                    {
                        item = items[0].Clone(itemsGrid.gameObject);
                        items.Add(item);
                    }


                    var a = Info.list.Find(p => p.type == curDay && p.subtype == data[i].subtype);

                    // The item receives the day's achievement entry, which may be null, together
                    // with MaxDay.
                    item.SetData(vo, a, MaxDay);

                    item.SetActive(true);
                }
                itemsGrid.Reposition();
            }
        }

        /// <summary>
        /// Orders tasks: ids in doList first, then ids in neither list, then doneList, with ids
        /// ascending inside each group. With x in doList and y in neither, the second comparison
        /// gives -1, so x comes first.
        /// </summary>
        int SevenDayComparison(SysSevenDayVo x, SysSevenDayVo y, PAchieve achieve)
        {
            int cmp;
            // Comparing x against y makes a done task sort later; the doList check below compares
            // y against x, so a task in doList sorts earlier.
            cmp = achieve.doneList.Contains(x.id).CompareTo(achieve.doneList.Contains(y.id));

            if (cmp == 0)
            {
                cmp = achieve.doList.Contains(y.id).CompareTo(achieve.doList.Contains(x.id));
            }
            else
            {
                return cmp;
            }

            if (cmp == 0)
            {
                return x.id.CompareTo(y.id);
            }
            else
            {
                return cmp;
            }
        }

        /// <summary>
        /// Refreshes the countdown label about once a second, using the rank type of
        /// curActivityType whichever tab is open. A countdown at or below 0 shows a fixed word
        /// instead.
        /// </summary>
        public override void Update()
        {
            if (Time.time > updateTime)
            {
	            byte type = GetRankModeType();
	            updateTime = Time.time + 1;
	            var sd = Singleton<RankMode>.Instance.CountdownTime(type);

	            if (sd > 0)
		            labTime.text = string.Format("[ee0001]{0}[-]", TimeUtil.GetTimeDdHhmmss((int)sd));
	            else
		            labTime.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("TopListActivitiesView_400"));
            }
        }
        /// <summary>
        /// Every handler added here is removed in CancelUpdateHandler, so the two methods must
        /// change together.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 1 refreshes the day markers and the content, and code 2 only the daily rewards;
        /// other codes do nothing.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                UpdateLefthhhd();
                UpdateSevenDayShow();
            }
            else if (code == 2)
            {
                DailyRewards();
            }


        }

        /// <summary>
        /// Only the mall's UPDATE_ZHEGOUSHANGDIAN code redraws the content, which covers the
        /// limited goods tab.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_ZHEGOUSHANGDIAN)
            {
                UpdateSevenDayShow();
            }
        }

        /// <summary>
        /// 七日奖励
        /// </summary>
        void DailyRewards()
        {


            // Binds each reward slot to day i + 1 and its server record; a slot with no record for
            // its day is left as it was. Info is read at the top of each pass before being fetched
            // again, so it must be set before the first call.
            var reward = new PSevenDayDailyReward();
            for (int i = 0; i < dailyRewards.Count; i++)
            {
                var daily = dailyRewards[i];
                var day = (uint)(i + 1);
                var vo = BaseDataMgr.instance.GetDataById<SysSevenDayRewardVo>(day);
                var sed = Info.dailyReward.Find(p => p.day == day);
                Info = Singleton<GiftSevenDayMode>.Instance.Info;
                if (sed == null)
                {
                    continue;
                }

                // Until the event reaches day 8, the day-8 slot shows the day-8 record with n
                // replaced by the sum of n over days 1 to openDays. With openDays 3 and n values
                // 2, 0 and 1, it shows 3.
                if (day == 8 && Info.openDays != 8)
                {
                    reward = Info.dailyReward.Find(p => p.day == 8);
                    reward.n = 0;

                    for (int j = 0; j < Info.openDays; j++)
                    {

                        var dayReward = Info.dailyReward.Find(p => p.day == j+1);
                        if (dayReward == null)
                        {
                            continue;
                        }
                        reward.n = reward.n + dayReward.n;
                    }

                    daily.SetData(vo, reward);
                    
                    SetRewardEffect(daily.itemContainer, vo, reward, daily.name, daily);
                }
                else
                {
                    daily.SetData(vo, sed);
                    SetRewardEffect(daily.itemContainer, vo, sed, daily.name, daily);
                }
            }
        }

        /// <summary>
        /// Sets a reward slot's look and click. An expired event greys the slot and shows the
        /// expired mark. Otherwise, slots whose config type is at most openDays, or is 8, follow
        /// the record's state: 1 shows the effect, 0 greys and 2 shows hasGet. Later days stay
        /// grey.
        /// </summary>
        void SetRewardEffect(ItemContainer ic, SysSevenDayRewardVo vo, PSevenDayDailyReward pdd, string title, DailyRewardItem dr = null)
        {
            if (ic == null)
                return;
            //过期的，置灰
            if (Info.openDays > MaxDay)
            {
                ic.IsGray = true;
                ic.FindChild("yiguoqi").gameObject.SetActive(true);
                return;
            }
            //可领取显示特效
            bool showEffect = false;
            Info = Singleton<GiftSevenDayMode>.Instance.Info;
            if (vo.type <= Info.openDays || vo.type == 8)
            {
                showEffect = pdd.state == 1;
                ic.IsGray = pdd.state == 0;
            }
            else
            {
                showEffect = false;
                ic.IsGray = true;
            }

            if (dr != null && dr.hasGet != null)
            {
                NGUITools.SetActive(dr.hasGet, pdd.state == 2);
            }
            

            // The effect is found by name. When it is missing it is loaded, and the callback looks
            // again, so two loads finishing close together still leave one object named r_effect.
            var eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                string strEffectUrl = UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(strEffectUrl, (prefab) => {
                    if (!IsOpened)
                        return;
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (prefab != null)
                    {
                        eff = GameObject.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(eff, strEffectUrl);
                        eff.SetActive(false);
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true, false, false, true);
            }
            // A claimable slot requests the reward for pdd.day; any other slot opens the tips view
            // with its config and title.
            if (showEffect)
            {
                ic.onClick = (e) => { Singleton<GiftSevenDayControl>.Instance.GetDailyReward(pdd.day); };
            }
            else
            {
                ic.onClick = (e) => { Singleton<GiftSevenDayTipsView>.Instance.OpenView(vo,ic.gameObject, title); };
            }
        }




        /// <summary>
        /// Sets each day toggle's marker. Days after openDays never show one. Earlier days show one
        /// when a task entry for the day has doList items or GethhhdRight finds an unviewed
        /// ranking. Past MaxDay every marker is off.
        /// </summary>
        void UpdateLefthhhd()
        {
            foreach (var toggle in leftToggle)
            {
                var index = uint.Parse(toggle.name);

                var hhhd = NGUITools.FindInChild<UISprite>(toggle.gameObject, "hhhd");
                if (index > Info.openDays)
                {
                    NGUITools.SetActive(hhhd, false);
                }
                else
                {
                    NGUITools.SetActive(hhhd, Info.list.FindIndex(p => p.type == index && p.doList.Count > 0) >= 0 || GethhhdRight(index));
                }

                if (Info.openDays > MaxDay)
                {
                    NGUITools.SetActive(hhhd, false);
                }
            }
        }

        /// <summary>
        /// True only for the current open day, and only while some ranking activity shown on that
        /// day is missing from TophhhdList.
        /// </summary>
        bool GethhhdRight(uint type)
        {
            foreach(SysListActivityVo so in infoListAll.FindAll(d => d.activity_end[0] - 1 == type))
            {
                if(!Singleton<GiftSevenDayMode>.Instance.TophhhdList.Contains((uint)so.type)&&type == Info.openDays)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads Info and wires every day toggle. Locked days show a message and switch back to
        /// curTog, which is still null on first open, so nothing switches back then. Open days
        /// record the toggle and load the day.
        /// </summary>
        void UpdateInfo()
        {
            Info = Singleton<GiftSevenDayMode>.Instance.Info;
            foreach (var t in leftToggle)
            {
                var index = uint.Parse(t.name);

                if (index > Info.openDays)
                {
                    t.onStateChange = (s) =>
                    {
                        if (s)
                        {
                            MessageManager.Show(LanguageManager.GetWord("GiftSevenDayView_2400") + index + LanguageManager.GetWord("GiftSevenDayView_2500"));
                            if (curTog != null)
                            {
                                curTog.value = true;
                            }
                        }
                    };
                }
                else
                {
                    t.onStateChange = (s) =>
                    {
                        if (s)
                        {
                            curTog = UIToggle.current;
                            OnLeftChange(index);
                            UpdateLefthhhd();
                        }
                    };
                }

            }
        }

        /// <summary>
        /// Tab handler: reads the tab's TogData key and passes it to OnTypeChange.
        /// </summary>
        void OnStageChange(bool state)
        {
            if (state)
            {
                curTogs = UIToggle.current;

                uint index = curTogs.GetComponent<TogData>().type;
                OnTypeChange(index);
            }
        }

        #region 左边

        /// <summary>
        /// Last open day toggle picked; locked days switch back to it.
        /// </summary>
        UIToggle curTog;
        /// <summary>
        /// Last tab switched on; the ranking branch of UpdateSevenDayShow reads its name.
        /// </summary>
        UIToggle curTogs = UIToggle.current;
        List<UIToggle> togList = new List<UIToggle>();


        /// <summary>
        /// Rebuilds the tab row for a new day and selects its first tab; choosing the day already
        /// shown does nothing.
        /// </summary>
        void OnLeftChange(uint day)
        {
            if (day != curDay)
            {
                togDic = new Dictionary<uint, GameObject>();
                //先拿到当天所有的sevenday到新的list。里面包含类型和name
                var typs = new Dictionary<uint, string>();
                // Task tabs map subtype to the row name; a later row with the same subtype
                // overwrites the name.
                foreach (var vo in sDayVos.FindAll(d => d.type == day))
                {
                    typs[vo.subtype] = vo.name;
                }

                // Ranking tabs are keyed type_limit + 5 and store the activity type as text. A
                // type_limit of 1 gives key 6, so curType 6 goes to the ranking branch.
                foreach (var vo in infoListAll.FindAll(d => d.activity_end[0] - 1 == day))
                {
                    int containsIndex = vo.type_limit;
                    typs[(uint)(containsIndex + 5)] = vo.type.ToString();
                }

                var parent = this.FindInChild<UIGrid>("type");
                foreach(var tog in toglist)
                {
                    tog.value = false;
                    tog.startsActive = false;
                }
                UIToggle newTog = null;
                List<GameObject> togList = new List<GameObject>();

                foreach (var type in typs.Keys)
                {
                    // A tab is looked up by its key, then by its stored text, and only then cloned
                    // from firstTog with a fresh TogData. Ranking clones are named by activity
                    // type and task clones by key.
                    var togObj = NGUITools.FindChild(parent.gameObject, type.ToString());
                    if(togObj == null)
                    {
                        togObj = NGUITools.FindChild(parent.gameObject, typs[type].ToString());
                        if (togObj == null)
                        {
                            togObj = NGUITools.AddChild(parent.gameObject, firstTog.gameObject);
                            NGUITools.RemoveComponent<TogData>(togObj);
                            TogData data = togObj.AddComponent<TogData>();

                            newTog = togObj.GetComponent<UIToggle>();
                            toglist.Add(newTog);
                            newTog.onStateChange = OnStageChange;
                            
                            if (type >= 6)
                            {
                                togObj.name = typs[type];

                            }
                            else
                            {
                                togObj.name = type.ToString();

                            }
                            data.type = type;

                        }
                        
                    }

                    

                    togList.Add(togObj);

                    var label = NGUITools.FindInChild<UILabel>(togObj, "background/label");
                    label.text = typs[type];
                    var labelHight = NGUITools.FindInChild<UILabel>(togObj, "hightlight/label");
                    labelHight.text = typs[type];
                    // typs keys are unique within one call, and togDic is new for each day, so Add
                    // meets no duplicate key here.
                    togDic.Add(type, togObj);
                    // Limited goods and ranking tabs are hidden here. Ranking tabs also get a
                    // marker while their type is unviewed on the current open day, and their
                    // labels use the activity name instead of the stored type text.
                    if(type == 5)
                    {
                        togObj.SetActive(false);
                    }

                    if (type >= 6)
                    {
                        togObj.SetActive(false);
                        var hhhd = NGUITools.FindInChild<UISprite>(togObj.gameObject, "hhhd");
                        NGUITools.SetActive(hhhd, !Singleton<GiftSevenDayMode>.Instance.TophhhdList.Contains(uint.Parse(togObj.name)) && day == Info.openDays);

                        label.text = infoListAll.Find(d => d.activity_end[0] - 1 == day && d.type == int.Parse(typs[type])).name;
                        labelHight.text = infoListAll.Find(d => d.activity_end[0] - 1 == day && d.type == int.Parse(typs[type])).name;
                    
                    }

                    
                }

                // curDay is set before SelectFirst, so the later OnTypeChange sees the new day.
                curDay = day;
                SelectFirst(togList);
            }
        }

        /// <summary>
        /// Turns the day's first tab on at once. On the next frame it sets each tab in toglist
        /// active by whether it belongs to this day and lays out the grid; after 0.2 seconds it
        /// loads the first tab's content. The list must hold at least one tab.
        /// </summary>
        void SelectFirst(List<GameObject> list)
        {
            
            list[0].GetComponent<UIToggle>().value = true;
            vp_Timer.In(0, () =>
            {
                foreach (var toggle in toglist)
                {
                    toggle.SetActive(list.Contains(toggle.gameObject));
                }
                var grid = this.FindInChild<UIGrid>("type");
                grid.Reposition();
            });
            vp_Timer.In(0.2f, () =>
            {
                OnTypeChange(list[0].GetComponent<TogData>().type);
            });
        }
        #endregion
        #endregion
        #endregion
    }
}
