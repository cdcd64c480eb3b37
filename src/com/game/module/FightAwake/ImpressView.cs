/*
 * Shows the imprint screen for fight spirits: a left tab list of spirit types, eight imprint slots
 * for the selected spirit, a detail panel for one imprint with its upgrade cost, a popup listing
 * all imprint items, and a 3D model of the selected spirit. On open, the slot wrappers are built
 * first, then slot locks are computed from the selected spirit's level, then the tab list is
 * filled and its first entry selected, and finally the red-dot arrows are evaluated using the
 * open-slot count the lock step stored. Selecting a tab goes through UpdateLeftItem, which fills
 * the slots and then the detail panel via UpdateRightItem. Shared state lives partly here
 * (CurFsId, OpenNum, the arrow list) and partly in the ImpressMode singleton (current spirit,
 * selected slot position, essence count, bag). The view re-renders when that singleton raises
 * dataUpdated.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.elrinia.bases.display.character;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.FightAwake
{
    public class ImpressView : BaseView<ImpressView>
    {
        private Button btn_ShowAll;
        private Button btn_close_AllImpressView;
        private GameObject AllImpressView;
        private UIScrollView AllScrollView;
        private UIGrid AllGrid;
        private GameObject AllGo;
        private UISprite btnAllIcon;

        /// <summary>
        /// Holds the eight slot wrappers built by initList; index i is the slot whose 1-based
        /// position is i + 1, which is how imprint pos values and SysImprintingOpen rows are mapped
        /// onto slots.
        /// </summary>
        private List<ImpressItemLeft> ImpressItemLeftList = new List<ImpressItemLeft>();
        private UILabel FightAwakeLvl; //战魂等级
        /// <summary>
        /// The imprint currently shown in the detail panel, chosen in UpdateLeftItem from the
        /// selected slot position, or the first imprint when that slot is empty.
        /// </summary>
        public PImprint CurrentPGoods;
        private GameObject showRight;
        private UISprite rightItem;
        private UISprite rightIcon;
        private UISprite needIcon;
        private UISprite rightEffect;
        private UILabel rightLv;
        private UILabel rightProperty;
        private UILabel rightPropertyAdd;
        private UILabel Curproperty;
        private UILabel Nextproperty;
        private UILabel needExpLabel;
        private UILabel needExp;
        private GameObject bg2;
        private Button btn_Up;
        private Button btn_Replace;

        private GameObject none;

        private UIScrollView leftScrollView;
        private UIGrid leftGrid;
        private GameObject leftGo;

        /// <summary>
        /// Fight spirit id sent with upgrade requests and used for the model scale; replaced
        /// whenever an owned spirit tab is selected.
        /// </summary>
        public uint CurFsId = 10000;
        public PImprint CurPImprint;
        private GameObject modelContianer;

        /// <summary>
        /// Tabs keyed by their GameObject name, which UpdateFsView sets to the spirit id string, so
        /// the first sorted id can be looked up to select it.
        /// </summary>
        private Dictionary<string, global::UIToggle> togList = new Dictionary<string, global::UIToggle>();
        private GameObject curMode;
        private RoleDisplay roleMode;
        /// <summary>
        /// Arrow sprites of the tab list in sorted tab order, so index i matches infoList[i] in
        /// UpdateUpByFsView.
        /// </summary>
        private List<global::UISprite> spList = new List<global::UISprite>();
        /// <summary>
        /// Last tab selected for an owned spirit; it is turned back on when an unowned tab is
        /// clicked.
        /// </summary>
        private UIToggle curTab;
        /// <summary>
        /// Number of slots open for the current spirit, written by UpdateLeftSuo and read by
        /// UpdateUpByFsView.
        /// </summary>
        private int OpenNum;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            btn_ShowAll = FindInChild<Button>("btn_ShowAll"); 
            btn_ShowAll.onClick = OnBtnShowAllOnClick;
            AllImpressView =FindChild("AllImpressView");
            // The popup starts hidden and is shown only by the show-all button.
            AllImpressView.SetActive(false);
            btn_close_AllImpressView=FindInChild<Button>("AllImpressView/btn_close");
            btn_close_AllImpressView.onClick = (o) =>
            {
                AllImpressView.SetActive(false);
            };

            AllScrollView =FindInChild<UIScrollView>("AllImpressView/ScrollView");
            AllGrid=FindInChild<UIGrid>("AllImpressView/ScrollView/Grid");
            AllGo=FindChild("AllImpressView/ScrollView/Grid/bagItem");
            btnAllIcon = FindInChild<UISprite>("btn_ShowAll/icon");
            btnAllIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            btnAllIcon.spriteName = "620001";
            // Needs AllGrid and AllGo found just above; the same grid is rebuilt again on every
            // open.
            UpdateShowAllView();
            FightAwakeLvl = FindInChild<UILabel>("FightAwakeLvl");
            showRight = FindChild("showRight");
            rightItem = FindInChild<UISprite>("showRight/itemRight");
            rightIcon = FindInChild<UISprite>("showRight/itemRight/icon");
            rightEffect = FindInChild<UISprite>("showRight/itemRight/effect");
            rightLv = FindInChild<UILabel>("showRight/itemRight/lv");
            rightProperty = FindInChild<UILabel>("showRight/itemRight/property");
            rightPropertyAdd = FindInChild<UILabel>("showRight/itemRight/Add");

            Curproperty = FindInChild<UILabel>("showRight/bottom/Curproperty");
            Nextproperty = FindInChild<UILabel>("showRight/bottom/Nextproperty");
            needExp = FindInChild<UILabel>("showRight/bottom/needExp");
            needExpLabel = FindInChild<UILabel>("showRight/bottom/needExpLabel");
            bg2 = FindChild("showRight/bottom/bg2");
            btn_Up = FindInChild<Button>("btn_Up");
            btn_Replace = FindInChild<Button>("btn_Replace");
            needIcon = FindInChild<UISprite>("showRight/bottom/needIcon");

            none = FindChild("none");

            leftScrollView = FindInChild<UIScrollView>("left");
            leftGrid = FindInChild<UIGrid>("left/grid");
            leftGo = FindChild("left/grid/0");
            modelContianer = FindChild("modelContianer");
        }

        protected override void HandleAfterOpenView()
        {
            // Order matters: initList must fill the slot wrappers before UpdateLeftSuo indexes
            // them, UpdateLeftSuo sets OpenNum before UpdateUpByFsView reads it, and UpdateFsView
            // must create one grid child per spirit before UpdateUpByFsView calls GetChild for
            // each.
            initList();
            UpdateShowAllView();
            UpdateLeftSuo();
            UpdateFsView();
            UpdateUpByFsView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Deactivates the root so DataUpdated, which checks activeSelf, ignores model updates
            // while the view is closed.
            this.gameObject.SetActive(false);
        }

        private void OnBtnShowAllOnClick(GameObject go)
        {
            AllImpressView.SetActive(true);

        }

        private void initList()
        {
            // Cleared first so repeated opens do not append a second set of eight wrappers.
            ImpressItemLeftList.Clear();
            for (int i = 0; i < 8; i++)
            {
                // Slots are looked up by the child names "1" to "8".
                GameObject slotObj = FindChild("ItemAll/" + (i + 1));
                ImpressItemLeft ImpressItemLeft = new ImpressItemLeft(slotObj);
                ImpressItemLeftList.Add(ImpressItemLeft);
            }
            UpdateSelect();
        }

        public void UpdateSelect()
        {
            // level counts how many SysImprintingOpen thresholds the summed level of all
            // FightAwakeMode entries reaches; levels summing to 25 against thresholds 10, 20, 30
            // give level 2.
            int level = 0;
            int levelSum = 0;
            for (int i = 0; i < Singleton<FightAwakeMode>.Instance.InfoList.Count; i++)
            {
                levelSum += Singleton<FightAwakeMode>.Instance.InfoList[i].lvl;
            }
            List<SysImprintingOpen> list = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            int curLayer = Singleton<ClimbTowerMode>.Instance.GetCurLayer();
            for (int i = 0; i < list.Count; i++)
            {
                if (levelSum >= list[i].lvl)
                {
                    level++;
                }
            }

            // Only the slot at ImpressMode.currentPos shows its Select marker, and only when its
            // 0-based index does not exceed level; with level 2 that allows positions 1 to 3.
            // Every other slot's marker is turned off.
            for (int i = 0; i < ImpressItemLeftList.Count; i++)
            {
                if (Singleton<ImpressMode>.Instance.currentPos == i + 1)
                {
                    if (level >= i)
                    {
                        NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(false);
                    }
                }
                else
                {
                    NGUITools.FindChild(ImpressItemLeftList[i].obj, "Select").SetActive(false);
                }
            }
        }


        // 右侧战魂的数据加载
        public void UpdateRightItem(PImprint goods)
        {

                // The replace button opens the bag view whether or not an imprint is shown.
                btn_Replace.onClick = (o) =>
                {
                    Singleton<ImpressBagView>.Instance.OpenView();
                };
                if (goods != null)
                {
                    btn_Up.isEnabled = true;
                    showRight.SetActive(true);
                    none.SetActive(false);
	                NGUITools.SetActive(needExpLabel,true);
	                NGUITools.SetActive(needIcon,true);
	                NGUITools.SetActive(needExp,true);
	                // Both lookups use goodsId: the item row supplies icon, color and id, and the
	                // imprinting row supplies the per-level growth and cost tables.
	                SysItemVo SysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
	                SysImprinting impressVo = BaseDataMgr.instance.GetDataById<SysImprinting>(goods.goodsId);
	                // grow[0][0] holds the attribute id used to build the "Role.Attr" language
	                // key, and grow[0][lvl] the value at the current level, so levels index the
	                // row directly starting from 1.
	                rightProperty.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0])) +
	                                     string.Format("[1aba00]{0}[-]", "+" + impressVo.grow[0][goods.lvl]);
	                Curproperty.text = LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0]) + " +" + impressVo.grow[0][goods.lvl];
	                // The last index of grow[0] is the maximum level: with a row of length 4
	                // (attribute id plus three values), level 3 is maxed, so upgrading is disabled
	                // and the cost widgets are hidden.
	                if (goods.lvl == impressVo.grow[0].Length - 1)
	                {
	                    btn_Up.isEnabled = false;
	                    Nextproperty.text = LanguageManager.GetWord("ImpressView_200");
	                    bg2.SetActive(false);
	                    NGUITools.SetActive(needExpLabel, false);
	                    NGUITools.SetActive(needIcon, false);
	                    NGUITools.SetActive(needExp, false);
	                }
	                else
	                {
	                    bg2.SetActive(true);
	                    // The next-level text shows only the raw value at lvl + 1, without the
	                    // attribute name.
	                    Nextproperty.text = impressVo.grow[0][goods.lvl + 1].ToString();
	                    // The cost of upgrading from level lvl sits at exp[lvl - 1], so exp is
	                    // indexed from level 1; the label reads owned/required, green when essence
	                    // covers it and red otherwise.
	                    if (impressVo.exp[goods.lvl - 1] <= Singleton<ImpressMode>.Instance.EssenceNum)
	                    {
	                        needExpLabel.text = string.Format("[1aba00]{0}[-]", Singleton<ImpressMode>.Instance.EssenceNum + "/" +
	                                                                            impressVo.exp[goods.lvl - 1].ToString());
	                    }
	                    else
	                    {
	                        needExpLabel.text = string.Format("[ee0001]{0}[-]", Singleton<ImpressMode>.Instance.EssenceNum + "/" +
	                                                                            impressVo.exp[goods.lvl - 1].ToString());
	                    }
	                }
	                rightLv.color = GoodsConst.GetColor((uint) SysItemVo.id);
	                rightLv.text = LanguageManager.GetWord("Role.Attr" + impressVo.grow[0][0]) + "Lv" + goods.lvl.ToString();
	                rightIcon.atlas = GetAtlasFromeIconId((uint) SysItemVo.icon);
	                rightIcon.spriteName = SysItemVo.icon.ToString();
	                // The frame sprite name is derived from the item color with "1" appended.
	                rightEffect.spriteName = UIUtils.getItemFrameNameByColor(SysItemVo.color) + "1";
	                // The cost icon comes from item 900029, the same id passed to the acquisition
	                // guide when essence falls short.
	                var goodsSysVo = BaseDataMgr.instance.GetDataById<SysItemVo>(900029);
	                needIcon.atlas = GetAtlasFromeIconId((uint) goodsSysVo.icon);
	                needIcon.spriteName = goodsSysVo.icon.ToString();
	                // If the atlas has no sprite named after the icon id, the fixed sprite
	                // "100000" is shown instead.
	                if (rightIcon.atlas.GetSprite(SysItemVo.icon.ToString())==null)
	                {
	                    rightIcon.spriteName = "100000";
	                }
	                // The handler is replaced on every call and captures this goods and impressVo,
	                // so it always acts on the imprint currently displayed; the request carries
	                // CurFsId and the imprint's slot pos.
	                btn_Up.onClick = e =>
	                {
	                    // Guards the exp lookup; when the level is past the end of the cost table,
	                    // the click does nothing.
	                    if (goods.lvl - 1 < impressVo.exp.Length)
	                    {
	                        if (Singleton<ImpressMode>.Instance.EssenceNum >= impressVo.exp[goods.lvl - 1])
	                        {
	                            Singleton<ImpressControl>.Instance.GetImprintUpgrade(CurFsId, goods.pos);
	                        }
	                        else
	                        {
	                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900029, true);
	                        }

                        }
                    };
                }
                else
                {
                    // With no imprint, the button only shows a message, and the early return skips
                    // the check below.
                    showRight.SetActive(false);
                    none.SetActive(true);
                btn_Up.onClick = e =>
                {
                    MessageManager.Show(LanguageManager.GetWord("ImpressView_100"));
                };
                return;
                }
            
            if (!showRight.activeSelf)
            {
                btn_Up.isEnabled = false;
            }
        }

        /// <summary>
        /// Both branches look up the CommonIcon atlas, so the result is that atlas whatever the
        /// icon id; a missing sprite is handled by the caller's fallback to "100000".
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas mAtlas= Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (mAtlas == null|| mAtlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            else
            {
                return mAtlas;
            }
        }

        /// <summary>
        /// 加载资源资源完成
        /// </summary>
        /// <param name="go"></param>
        void CreateMode(GameObject go, RoleDisplay rm)
        {
            // Called back by DisplayCreater with the loaded model; the previous model and its
            // RoleDisplay are released first so only one model stays in the container.
            SysFightAwakeVo sysFightAwakeVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(CurFsId);
            if (this.roleMode != null)
            {
                this.roleMode.Dispose();
            }
            if (curMode != null)
            {
                UnityEngine.Object.Destroy(curMode);
            }

            // If the view was closed while the model loaded, the new object is destroyed instead
            // of being attached.
            if (!this.IsOpened)
            {
                GameObject.Destroy(go);
                return;
            }

            roleMode = rm;
            curMode = go;
            go.transform.parent = modelContianer.transform;
            go.transform.localPosition = Vector3.zero;

            // Scale comes from model_radio2 of the spirit at CurFsId, which AddClickEvent sets
            // before requesting the model.
            go.transform.localScale = Vector3.one * sysFightAwakeVo.model_radio2;
            // The model is turned 180 degrees about the vertical axis, its collider is disabled
            // and it is moved to the "Mode" layer.
            go.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, Vector3.up);
            if (go.GetComponent<Collider>() != null)
            {
                go.GetComponent<Collider>().enabled = false;
            }
            go.SetLayer(UnityEngine.LayerMask.NameToLayer("Mode"));
        }

        //刷新是否有可升级战魂
        private void UpdateUpByFsView()
        {
            // Cleared because UpdateFsView appends to spList without clearing; the list is then
            // rebuilt from the grid in the same sorted order.
            spList.Clear();
            List<PFightSpirit> PFSIdList = Singleton<ImpressMode>.Instance.FightIdList; //玩家已经装备的战魂Pid列表
            List<SysFightAwakeVo> infoList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>(); // 战魂资料全部id
            // Same sort as UpdateFsView, so infoList[i] describes grid child i.
            infoList.Sort((SysFightAwakeVo x, SysFightAwakeVo y) => { return comparison(x, y); });
            var itemCount = infoList.Count;
            // Relies on UpdateFsView having created at least one child per spirit, because
            // GetChild is called for every index up to the larger of the two counts.
            for (int i = 0; i < leftGrid.transform.childCount || i < itemCount; ++i)
            {
                GameObject go = leftGrid.transform.GetChild(i).gameObject;
                UISprite spri = go.FindInChild<UISprite>("Arrow");
                spList.Add(spri);
            }
            for (int i = 0; i < itemCount; ++i)
            {
                spList[i].gameObject.SetActive(false);
                PFightSpirit curPImprint = PFSIdList.Find((PFightSpirit o) => o.fsId == infoList[i].id);
                // The sort puts owned spirits first, so the first unowned entry ends the scan.
                if (curPImprint == null)
                {
                    spList[i].gameObject.SetActive(false);
                    break;
                }
                // A spirit holding more imprints than OpenNum gets no arrow; OpenNum comes from
                // the selected spirit in UpdateLeftSuo and is applied to every spirit here.
                if (curPImprint.imprint.Count > OpenNum)
                {
                    continue;
                }
                else
                {
                    // The arrow shows when the bag has items and the spirit has a free open slot,
                    // for example OpenNum 3 with 2 imprints equipped.
                    if (Singleton<ImpressMode>.Instance.BagList.Count > 0 && curPImprint.imprint.Count < OpenNum)
                    {
                        //有可以装备的战魂
                        spList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        // Otherwise the arrow shows if any equipped imprint below the end of its
                        // cost table can be upgraded with the current essence, using the same
                        // exp[lvl - 1] cost as the upgrade button.
                        for (int j = 0; j < curPImprint.imprint.Count; j++)
                        {
                            SysImprinting sysImprinting = BaseDataMgr.instance.GetDataById<SysImprinting>(curPImprint.imprint[j].goodsId);
                            if (curPImprint.imprint[j].lvl - 1 >= sysImprinting.exp.Length)
                            {
                                continue;
                            }
                            if (Singleton<ImpressMode>.Instance.EssenceNum >= sysImprinting.exp[curPImprint.imprint[j].lvl - 1])
                            {
                                spList[i].gameObject.SetActive(true);
                                break;
                            }
                            else
                                continue;
                        }
                    }
                }

            }
        }


        /// <summary>
        /// 刷新战魂左侧战魂栏位数据
        /// </summary>
        private void UpdateFsView()
        {

            togList.Clear();
            
            List<PFightSpirit> PFSIdList = Singleton<ImpressMode>.Instance.FightIdList; //玩家已经装备的战魂Pid列表List
            List<SysFightAwakeVo> infoList = BaseDataMgr.instance.GetDataListByType<SysFightAwakeVo>(); //所有战魂Sys列表
            // Owned spirits sort first, then by ascending id; see comparison.
            infoList.Sort((SysFightAwakeVo x, SysFightAwakeVo y) => { return comparison(x, y); });
            var itemCount = infoList.Count;
            // Existing grid children are reused and missing ones are cloned from the template
            // leftGo, so the grid ends with at least one child per spirit; surplus children are
            // hidden below.
            for (int i = 0; i < leftGrid.transform.childCount||i<itemCount; ++i)
            {
                GameObject go = null;
                if (i < leftGrid.transform.childCount)
                {
                    go = leftGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(leftGo);
                    go.transform.parent = leftGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < itemCount)
                {
                    // The child is named after the spirit id; the toggle on it shares that name
                    // and becomes its key in togList.
                    go.name = infoList[i].id.ToString();
                    SysFightAwakeVo curSFA = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(infoList[i].id);
                    UILabel lab = go.FindInChild<UILabel>("name");
                    UILabel selectLab = go.FindInChild<UILabel>("select/name");
                    lab.text = curSFA.name;
                    selectLab.text = curSFA.name;
                    UISprite icon = go.FindInChild<UISprite>("head/icon");
                    icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    icon.spriteName = curSFA.icon.ToString();
                    // Null when the player does not own this spirit; AddClickEvent then shows a
                    // message instead of switching.
                    PFightSpirit curPFightSpirit = PFSIdList.Find((PFightSpirit o) => o.fsId == infoList[i].id);

                    global::UIToggle btn = go.GetComponent<global::UIToggle>();
                    if (!togList.ContainsKey(btn.name))
                    {
                        togList.Add(btn.name, btn);
                    }
                    AddClickEvent(btn, curPFightSpirit, curSFA);
                }
                else
                {
                    go.SetActive(false);
                }
                //获取每个节点的箭头列表
                UISprite spri = go.FindInChild<UISprite>("Arrow");
                // Appended without clearing; UpdateUpByFsView, which runs after this, clears and
                // rebuilds the list.
                spList.Add(spri);
            }
            //初始化的时候拿最低的等级检查FightId
            togList[infoList[0].id.ToString()].value = true;
            Singleton<ImpressMode>.Instance.CurPFightSpirit = PFSIdList.Find((o) => o.fsId == infoList[0].id);
            UpdateLeftItem(PFSIdList.Find((o) => o.fsId == infoList[0].id).imprint);
            // Lays out the grid again after children were shown, hidden or cloned, and scrolls
            // back to the start.
            leftGrid.Reposition();
            leftScrollView.ResetPosition();
        }

        private int comparison(SysFightAwakeVo x, SysFightAwakeVo y)
        {
            // Compares y's ownership to x's, so an owned x sorts before an unowned y
            // (false.CompareTo(true) is -1). Ties fall back to id, so two owned spirits 10002 and
            // 10001 end up ordered 10001, 10002.
            var res = (Singleton<ImpressMode>.Instance.FightIdList.Find((o) => (o.fsId == y.id)) != null).CompareTo(Singleton<ImpressMode>.Instance.FightIdList.Find((o) => (o.fsId == x.id)) != null);
            if (res==0)
            {
                res = x.id.CompareTo(y.id);
            }
            return res;
        }

        /// <summary>
        /// 添加点击按钮事件
        /// </summary>
        /// <param name="btn">按钮对象</param>
        /// <param name="data">按钮对应的战魂内容</param>
        private void AddClickEvent(UIToggle btn, PFightSpirit data, SysFightAwakeVo vo)
        {
            // Only the switch to the checked state is handled; unchecking a tab does nothing.
            btn.onStateChange = delegate(bool state)
            {
                if (state)
                {
                    if (data != null)
                    {
                        // For an owned spirit, the id, the singleton's current spirit, the slots
                        // and the model are all switched, and this tab is remembered in curTab.
                        CurFsId = data.fsId;
                        Singleton<ImpressMode>.Instance.CurPFightSpirit = data;
                        UpdateLeftItem(data.imprint);
                        DisplayCreater.CreateFightSpiritObj(vo, CreateMode);
                        curTab = UIToggle.current;


                    }
                    else
                    {
                        // For an unowned spirit, the message is shown and curTab is turned back
                        // on; UIToggle.current converts to true through Unity's object-to-bool
                        // conversion while it exists.
                        MessageManager.Show(LanguageManager.GetWord("ImpressView_300"));
                        curTab.value = UIToggle.current;
                    }
                }
            };
        }
        /// <summary>
        /// 刷新战魂左侧背包数据
        /// </summary>
        private void UpdateLeftItem(List<PImprint> imprint)
        {
            List<PImprint> PImprints = imprint;
            // An empty list still calls UpdateLeftSuo so every slot is reset to empty with the
            // right lock state, and the detail panel is swapped for the empty placeholder.
            if (imprint.Count == 0)
            {
                    UpdateLeftSuo();
                    showRight.SetActive(false);
                    none.SetActive(true);
                    return;
    
            }
            else
            {
                // UpdateLeftSuo clears every slot before the loop below fills the occupied ones.
                UpdateLeftSuo();
                showRight.SetActive(true);
                none.SetActive(false);
            }
            // Sorts the caller's list in place by pos, so the list held by ImpressMode is
            // reordered too.
            imprint.Sort((PImprint x, PImprint y) => { return comparison(x, y); });
            for (int i = 0; i < imprint.Count; i++)
            {
                if (PImprints[i] != null)
                {
                    var SysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(PImprints[i].goodsId);
                    if (PImprints != null)
                    {
                        SysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(PImprints[i].goodsId);
                        // pos is 1-based, so the imprint goes to slot pos - 1 whatever its index
                        // in the list.
                        ImpressItemLeftList[PImprints[i].pos - 1].SetDate(SysItemVo, PImprints[i].pos,
                            PImprints[i], false);
                    }
                    else
                    {
                        ImpressItemLeftList[i].SetDate(SysItemVo, i + 1, PImprints[i], false);
                    }
                }
                if (Singleton<ImpressMode>.Instance.currentPos == i + 1)
                {
                    CurrentPGoods = imprint.Find((PImprint o) => o.pos == i + 1);
                }
            }

            //显示右侧战魂信息
            CurrentPGoods = imprint.Find((PImprint o) => o.pos == Singleton<ImpressMode>.Instance.currentPos);
            // When the selected slot is empty, the first imprint by pos is shown instead and
            // currentPos moves to it; imprints at pos 2 and 5 with currentPos 3 select pos 2, and
            // UpdateSelect moves the marker.
            if (CurrentPGoods == null)
            {
                CurrentPGoods = imprint[0];
                Singleton<ImpressMode>.Instance.currentPos = imprint[0].pos;
                UpdateSelect();
            }
    
            if (CurrentPGoods!=null)
            {
                UpdateRightItem(CurrentPGoods);
            }
            else
            {
                UpdateRightItem(null);
            }
        }

        private int comparison(PImprint x, PImprint y)
        {
            var res = x.pos.CompareTo(y.pos);
            return res;
        }
        /// <summary>
        /// 刷新左侧装备格子状态
        /// </summary>
        private void UpdateLeftSuo()
        {
            int openNum = 0;
            int EquipIndex = 0;
            // Without a current spirit nothing is changed, including OpenNum.
            if (Singleton<ImpressMode>.Instance.CurPFightSpirit == null)
            {
                return;
            }
            // The selected spirit's level is compared with each SysImprintingOpen threshold. Row i
            // controls slot i, and initList creates eight slots, so the table must have no more
            // rows than that.
            EquipIndex = Singleton<ImpressMode>.Instance.CurPFightSpirit.lvl;
            List<SysImprintingOpen> infoList = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            int level=infoList[0].lvl;
            for (int i = 0; i < infoList.Count; i++)
            {
                // A slot is locked while the level is below its threshold; SetDate with null
                // clears the slot and marks whether it is open.
                ImpressItemLeftList[i].SetSuo(EquipIndex >= infoList[i].lvl ? false : true);
                ImpressItemLeftList[i].SetDate(null,i+1,null, EquipIndex >= infoList[i].lvl ? true : false);
                // level becomes the threshold of the first locked slot that follows an open one;
                // thresholds 1, 10, 20 with spirit level 12 give level 20 and openNum 2.
                if (i>0)
                {
                    if (infoList[i].lvl>EquipIndex&&EquipIndex>=infoList[i-1].lvl)
                    {
                        level = infoList[i].lvl;
                    }
                }
                if (EquipIndex >= infoList[i].lvl)
                {
                    openNum += 1;
                }
            }
            // The hint label is hidden only when that threshold is 0; otherwise it shows the
            // threshold between the language words.
            NGUITools.SetActive(FightAwakeLvl, !(level==0));
            FightAwakeLvl.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("ImpressView_400") + level+ LanguageManager.GetWord("ImpressView_500")) +
                                 string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("ImpressView_600"));
            OpenNum = openNum;
        }

        /// <summary>
        /// 刷新查看隐藏栏位
        /// </summary>
        private void UpdateShowAllView()
        {
            // Lists every item of type 23 and subtype 1, in table order.
            List<SysItemVo> Voinfo = BaseDataMgr.instance.GetDataListByType<SysItemVo>().FindAll(o => o.type == 23 && o.subtype == 1);
            var itemCount = Voinfo.Count;
            // Same reuse-or-clone pattern as the tab list, with AllGo as the template and surplus
            // children hidden.
            for (int i = 0; i < AllGrid.transform.childCount|| i<itemCount; ++i)
            {
                GameObject go = null;
                if (i < AllGrid.transform.childCount)
                {
                    go = AllGrid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(AllGo);
                    go.transform.parent = AllGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                if (i < itemCount)
                {
                    // A new wrapper is created for each item on every rebuild.
                    ImpressItemAll ImpressItemAll = new ImpressItemAll(go);
                    ImpressItemAll.SetDate(Voinfo[i]);
                }
                else
                {
                    go.SetActive(false);
                }
            }
            AllGrid.Reposition();
            AllScrollView.ResetPosition();
        }

        public override void Destroy()
        {
            base.Destroy();
            // After the base cleanup, destroys the model instance and disposes its RoleDisplay.
            if (curMode != null)
            {
                GameObject.Destroy(curMode);
            }
            if (this.roleMode != null)
            {
                this.roleMode.Dispose();
                this.roleMode = null;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler.
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 1 re-renders the slots and detail panel from the current spirit and then the
            // arrows; codes 2, 3 and 7 only re-evaluate the arrows. All codes are ignored while
            // the view's object is inactive.
            if (code == 1)//战魂背包界面战魂穿戴
            {
                if (gameObject != null&& gameObject.activeSelf)
                {
                    UpdateLeftItem(Singleton<ImpressMode>.Instance.CurPFightSpirit.imprint);
                    if (spList != null)
                    {
                        UpdateUpByFsView();
                    }
                }

            }
            else if (code == 3)
            {
                if (gameObject != null&& spList!=null&& gameObject.activeSelf)
                {
                    UpdateUpByFsView();
                }
            }
            else if (code == 2)//穿戴战魂红点
            {

                if (gameObject != null&& spList!=null&& gameObject.activeSelf)
                {
                    UpdateUpByFsView();
                }
            }
            else if (code == 7)//扫荡战魂红点
            {

                if (gameObject != null&& spList!=null&& gameObject.activeSelf)
                {
                    UpdateUpByFsView();
                }

            }
        }
    }
}
