/*
 * Runs the soul-hunting screen: it shows hunt targets, the crystal and chip counters, and a paged
 * view of the soul bag, which is repository 0 of SoulMode.m_AllSoulInfo. Init wires the buttons,
 * turns one grid hole into 20 reusable slots and builds the monster list. From then on the view
 * redraws only in response to SoulMode dataUpdated and dataUpdatedWithParam events, which are
 * subscribed in RegisterUpdateHandler. Hunts go out through SoulControl.request6. In auto mode,
 * each crystal update (UPDATE_8) schedules the next hunt through vp_Timer until crystals run short
 * or AutoStopSoulHuntView is called. The bag list is re-sorted with comparison on open, on close
 * and on UPDATE_21.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Soul
{
    public class SoulHuntView : BaseView<SoulHuntView>
    {
        /// <summary>
        /// Created once by loadRoleMode and released by destoryModel, which both Clear and
        /// HandleBeforeCloseView call.
        /// </summary>
        private RoleDisplay RoleModel;

        private Transform modelContianer;
        private UISprite modelRQBg;

        private UIGrid bagGrid;
        private UIGrid lockGrid;

        private Transform roleHoleParent;

        private byte autEatType;
        private GameObject eatTypeView;
        private Button btn_eattypeSelect, btn_eattypeClose;
        private UIToggle togAutoEat;
        private UIGrid eattypeGrid;
        private UILabel labEattype;
        private UILabel txtFightPoint;

        public Button btnEat;
        public Button btnOneKeyGet;
        public Button btnGet;
        public Button btnCatch;
        public Button btnExchange;
		/// <summary>
		/// Set by UpdateSoulInfo to the monster item whose color matches
		/// SoulMode.m_curLightSoulMonster.
		/// </summary>
		private SoulMonsterItem curSoulMonster;
        /// <summary>
        /// Cleared in Clear so the view holds no guide callback after it is torn down.
        /// </summary>
        public System.Action GuideFunc;
        
        private Button currPageBtn;
        private List<SoulMonsterItem> m_soulMonsterList;
        private UILabel lab_soulcry;
        private UISprite lab_soulcryIcon;
        private Button btn_buhuo;
        private UILabel lab_buhuo;

        #region  塞选灵气
        private int Pagenum = 1;
        private UIPopupList pop_Select;
        /// <summary>
        /// Maps each localized popup label to an eat-type value from 0 to 3. OnselectEatType looks
        /// up the selected label here.
        /// </summary>
        private Dictionary<string, int> m_PopItemList;
        /// <summary>
        /// The eat type last chosen in the popup; GetAutoeatType returns it as a byte and
        /// getAutoEatColor maps it to a color threshold.
        /// </summary>
        private int m_SelectValue;
        #endregion

        #region  灵像信息面板

        private UILabel lab_CostCount;
        private UILabel lab_BreakCount;

        #endregion

        #region  碎片背包面板

        /// <summary>
        /// One wrapper per visible bag slot, 20 in all. The same slots are refilled for every page
        /// instead of being created per page.
        /// </summary>
        private SoulGameObject[] m_bagSoulList;

        private UIGrid m_bagGrid;
        private UIGrid m_bagPageView;
        /// <summary>
        /// Slots per bag page; UpdateBagSoulInfo turns the page index into a list offset as page *
        /// 20.
        /// </summary>
        public static int i_bagPageSize = 20;
        /// <summary>
        /// Page count. Init recomputes it as the rounded-up quotient of SoulMode.i_bagSize by
        /// i_bagPageSize, and the page buttons wrap around at this value.
        /// </summary>
        public static int i_PageSize = 10;
        private UnityEngine.GameObject m_GridObj;
        private UILabel lab_page;
        private Button btn_pageUP;
        private Button btn_pageDO;
        private GameObject hhhd_hunt;
        private GameObject hhhd_autohunt;
        private UICenterOnChild centerOnChild;


        /// <summary>
        /// Zero-based page shown in the bag; the page label displays it plus one.
        /// </summary>
        public int i_PageIndex = 0;
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        private Vector3 scale;
        private UILabel btn_autoLabel;
        /// <summary>
        /// True while auto hunting runs. It controls whether updateHunJing schedules another hunt
        /// and whether UPDATE_19 ends the run.
        /// </summary>
        private bool isAuto;
        private Button btn_autohunt;
        private Button btn_hunt;

        #endregion

        private GameObject buhuoObj;
        private GameObject Sprite_BreakCount;
        /// <summary>
        /// Set only when UPDATE_20 arrives; UpdateBagSoulInfo reads it to light the newest slot's
        /// effect and always clears it again.
        /// </summary>
        private bool effectActivity;
        /// <summary>
        /// Last soul-chip count shown; updateBreakSoulCount replays the chip effect only when the
        /// live count differs from this.
        /// </summary>
        private int preBreakSoulCount;

        public override string url
        {
            get
            {
                return "UI/Soul/SoulHuntView.assetbundle";

            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        /// <summary>
        /// Also passed to RulesView so the rules window opens the entry for this panel.
        /// </summary>
        public override int panelID
        {
            get { return 177; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// Drops the guide callback and disposes the role model before the base teardown runs.
        /// </summary>
        public override void Clear()
        {
            GuideFunc = null;
            destoryModel();
            base.Clear();
        }

        protected override void Init()
        {

            // The sixth child of left/monster, named "5", is the capture item;
            // BuildSoulMonsterListUI appends it after the regular monsters.
            buhuoObj = FindChild("left/monster/5");
            

            // Rounded-up division: a bag size of 100 gives 5 pages, and 105 gives 5 with remainder
            // 5, so the next line makes it 6.
            i_PageSize = SoulMode.i_bagSize / i_bagPageSize;
            i_PageSize = SoulMode.i_bagSize % i_bagPageSize > 0 ? i_PageSize + 1 : i_PageSize;

            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };

            FindInChild<UIWidgetContainer>("rule").onClick = (go) => { RulesView.instance.ShowWindow(panelID, null); };


            // Auto hunting is stopped, with its notice, before the exchange view opens, so no
            // timer fires behind it.
            FindInChild<Button>("right/btn_duihuan").onClick = (go) => { AutoStopSoulHuntView(true); Singleton<SoulExchangeView>.Instance.OpenView(); };
            btn_autohunt = FindInChild<Button>("btn_autohunt");
            btn_hunt = FindInChild<Button>("btn_hunt");
            btn_autoLabel = FindInChild<UILabel>("btn_autohunt/label");
            btn_autoLabel.text = LanguageManager.GetWord("SoulHuntView_100");
            // A single button both starts and stops auto mode, depending on isAuto.
            btn_autohunt.onClick = delegate(GameObject e)
            {
                if (isAuto)
                {
					AutoStopSoulHuntView(true);
                }
                else
                {
                    // The cost is read back from the label that UpdateSoulInfo fills, so that
                    // label must already hold a number; uint.Parse throws on anything else.
                    uint costNum = uint.Parse(lab_soulcry.text);
                    uint haveNum = Singleton<SoulMode>.Instance.m_SoulCrystal;
                    if (costNum > haveNum)
                    {
                        // On a shortage the get-guide opens for the same goods whose icon marks
                        // the crystal cost.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900009, true);
                    }
                    else
                    {
                        // isNeedSoul is set so that a later shortage during the run shows a notice
                        // instead of reopening the get-guide.
                        isAuto = true;
                        isNeedSoul = true;
                        btn_autoLabel.text = LanguageManager.GetWord("SoulHuntView_200");
                        btn_hunt.isEnabled = false;
                        Singleton<SoulControl>.Instance.request6();
                    }
                }
            };
            // A manual hunt clears isAuto first, so the UPDATE_19 reply does not try to stop an
            // auto run.
            btn_hunt.onClick = delegate(GameObject e)
            {
                uint costNum = uint.Parse(lab_soulcry.text);
                uint haveNum = Singleton<SoulMode>.Instance.m_SoulCrystal;
                if (costNum > haveNum)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900009, true);
                }
                else
                {
                    isAuto = false;
                    Singleton<SoulControl>.Instance.request6();
                }
                
            };
            FindInChild<Button>("btn_autoeat").onClick = OnEatClick;
            pop_Select = FindInChild<UIPopupList>("btn_select");
            pop_Select.items.Clear();
            m_PopItemList = new Dictionary<string, int>();
            m_PopItemList[LanguageManager.GetWord("SoulHuntView_300")] = 0;
            m_PopItemList[LanguageManager.GetWord("SoulHuntView_400")] = 1;
            m_PopItemList[LanguageManager.GetWord("SoulHuntView_500")] = 2;
            m_PopItemList[LanguageManager.GetWord("SoulHuntView_600")] = 3;

            hhhd_hunt = FindChild("btn_hunt/hhhd");
            hhhd_autohunt = FindChild("btn_autohunt/hhhd");
            foreach (KeyValuePair<string, int> v in m_PopItemList)
            {
                pop_Select.items.Add(v.Key);
            }
            pop_Select.value = LanguageManager.GetWord("SoulHuntView_700");
            // The handler is added only after the popup's items and value have been set up, and
            // the popup itself is then hidden.
            EventDelegate.Add(pop_Select.onChange, OnselectEatType);
            pop_Select.SetActive(false);
            lab_buhuo = FindInChild<UILabel>("left/lab_buhuo");
            // The capture cost is written once here and is not refreshed by later updates.
            lab_buhuo.text = Singleton<SoulMode>.Instance.m_CatchCost.ToString();
            btn_buhuo = FindInChild<Button>("left/btn_buhuo");
            btn_buhuo.onClick = OnClickBuHuo;



            lab_CostCount = FindInChild<UILabel>("left/soulcost/lab_soulcost");
            FindInChild<UISprite>("left/soulcost/icon").spriteName = BaseDataMgr.instance.getGoodsVo(900009).icon.ToString();
            lab_BreakCount = FindInChild<UILabel>("left/soulbreak/lab_soulbreak");
            FindInChild<UISprite>("left/soulbreak/icon").spriteName = "suihun";
            lab_soulcry = FindInChild<UILabel>("left/monster/lab_soulcry");
            lab_soulcryIcon = FindInChild<UISprite>("left/monster/lab_soulcry/icon");
            lab_soulcryIcon.spriteName = BaseDataMgr.instance.getGoodsVo(900009).icon.ToString();
            Sprite_BreakCount = FindChild("left/soulbreak/zhiyin");
            Sprite_BreakCount.SetActive(false);


            m_bagPageView = FindInChild<UIGrid>("right/pageView");
            m_bagGrid = FindInChild<UIGrid>("right/pageView/grid");
            // The existing hole0 child serves as the template that every other bag slot is cloned
            // from.
            m_GridObj = NGUITools.FindChild(m_bagGrid.gameObject, "hole0");
            scale = NGUITools.FindChild(m_bagGrid.gameObject, "hole0").transform.localScale;

            centerOnChild = NGUITools.FindChild(this.gameObject, "right/pageView").GetComponent<UICenterOnChild>();
            // Swiping the page view ends in OnCenterFinish, which switches to the page named by
            // the centered child.
            centerOnChild.onCenterFinish = OnCenterFinish;


            
            m_bagSoulList = new SoulGameObject[i_bagPageSize];

            //get the hole prefab
            m_bagSoulList[0] = new SoulGameObject();
            m_bagSoulList[0].gameobject = m_GridObj;
            m_bagSoulList[0].m_SoulItem.typeNum = 154;
            m_bagSoulList[0].Init(SoulRepos.bag);

            for (int i = 1; i < m_bagSoulList.Length; i++)
            {

                m_bagSoulList[i] = new SoulGameObject();
                m_bagSoulList[i].gameobject = NGUITools.AddChild(m_bagGrid.gameObject, m_GridObj);
                m_bagSoulList[i].m_SoulItem.typeNum = 154;
                m_bagSoulList[i].Init(SoulRepos.bag);
            }

            // Lays out the newly added clones in grid order.
            m_bagGrid.Reposition();


            lab_page = FindInChild<UILabel>("right/page/lab_page");
            btn_pageUP = FindInChild<Button>("right/page/up");
            btn_pageDO = FindInChild<Button>("right/page/do");
            btn_pageUP.onClick = OnPageUP;
            btn_pageDO.onClick = OnPageDO;



            // The ten numbered page buttons are hidden; paging goes through the up/down buttons
            // and swiping.
            for (int i = 0; i < 10; i++)
            {
                Button page = FindInChild<Button>("right/page/" + i);
                page.SetActive(false);
            }

            // Must run after the slots exist, because ChangePage fills them through
            // UpdateBagSoulInfo.
            ChangePage(0);
			BuildSoulMonsterListUI();
			
        }

        /// <summary>
        /// An inactive centered child is ignored. Otherwise the child's name is taken as the page
        /// index, and a name that is not a number is only logged.
        /// </summary>
        private void OnCenterFinish()
        {
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            int selectPage = 0;
            try
            {
                selectPage = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(selectPage);

            }
            catch (Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }

        }

        /// <summary>
        /// The clicked button's name is taken as the page index.
        /// </summary>
        private void OnPageBtnClick(GameObject go)
        {
            int selectPage = int.Parse(go.name);
            ChangePage(selectPage);
        }

        /// <summary>
        /// The page is stored without clamping; UpdateBagSoulInfo fills slots past the end of the
        /// list with null.
        /// </summary>
        public void ChangePage(int page)
        {

            i_PageIndex = page;
            UpdateBagSoulInfo(0);
        }



        /// <summary>
        /// Builds the list only once. Up to five monsters from GetSysSoulMonsterList are paired
        /// with children 0 to 4 of left/monster by position, and the capture item is added last
        /// with the first SysSoulColor row. updatebuHuo reads index 5, which is the capture item
        /// only when five monsters were added.
        /// </summary>
        private void BuildSoulMonsterListUI()
        {
            if (m_soulMonsterList != null) { return; }
            m_soulMonsterList = new List<SoulMonsterItem>();
            List<SysSoulColor> data = Singleton<SoulMode>.Instance.GetSysSoulMonsterList();
            GameObject soulmonsterGridObject = FindChild("left/monster");
            for (int i = 0; i < data.Count && i < 5; i++)
            {
                m_soulMonsterList.Add(new SoulMonsterItem(soulmonsterGridObject.transform.GetChild(i).gameObject, data[i]));
            }
            List<SysSoulColor> datalist = BaseDataMgr.instance.GetDataListByType<SysSoulColor>();
            m_soulMonsterList.Add(new SoulMonsterItem(buhuoObj, datalist[0]));
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, which removes exactly these two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam += ModeUpdateWithParam;
        }


        public override void CancelUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<SoulMode>.Instance.dataUpdatedWithParam -= ModeUpdateWithParam;
        }

        

        /// <summary>
        /// preBreakSoulCount is synced before updateBreakSoulCount runs, so opening the view does
        /// not replay the chip effect.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<SoulMode>.Instance.isFirstOpen = true;
            Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Sort((j, k) => comparison(j, k));
            updateHunJing();
            preBreakSoulCount = (int)Singleton<SoulMode>.Instance.m_SoulChip;
            updateBreakSoulCount();
            UpdateSoulInfo();
            UpdateBagSoulInfo(0);
            hhhd_autohunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
            hhhd_hunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
        }
        /// <summary>
        /// Sorts in descending order. Souls whose type is not 100 come first, then higher color,
        /// then higher type, then higher level. For example, x of type 100 against y of type 5
        /// gives true.CompareTo(false) = 1, so x sorts after y.
        /// </summary>
        private int comparison(PSoul x, PSoul y)
        {
            int retval = (BaseDataMgr.instance.GetDataById<SysSoul>(y.soulId).type != 100) .CompareTo(BaseDataMgr.instance.GetDataById<SysSoul>(x.soulId).type != 100);
            if (retval == 0)
            {
                retval = BaseDataMgr.instance.GetDataById<SysSoul>(y.soulId).color.CompareTo(BaseDataMgr.instance.GetDataById<SysSoul>(x.soulId).color);
                if (retval == 0)
                {
                    retval = BaseDataMgr.instance.GetDataById<SysSoul>(y.soulId).type.CompareTo(BaseDataMgr.instance.GetDataById<SysSoul>(x.soulId).type);
                    if (retval == 0)
                    {
                        retval = y.lvl.CompareTo(x.lvl);
                    }
                }

            }
            return retval;
        }

        /// <summary>
        /// Ends auto mode with its notice, hides monster effects and frees the model. It then
        /// re-sorts the bag and raises UPDATE_22 so other listeners see the final order.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            AutoStopSoulHuntView(true);
            if (m_soulMonsterList != null)
            {
                foreach (SoulMonsterItem item in m_soulMonsterList)
                {
                    item.HideEffect();
                }
            }
            destoryModel();
            Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Sort((j, k) => comparison(j, k));
            Singleton<SoulMode>.Instance.DataUpdate(Singleton<SoulMode>.Instance.UPDATE_22);
        }

        /// <summary>
        /// Wraps forward: with 5 pages, index 4 moves to 0.
        /// </summary>
        private void OnPageUP(GameObject o)
        {
            i_PageIndex++;
            i_PageIndex = i_PageIndex >= i_PageSize ? 0 : i_PageIndex;
            UpdateBagSoulInfo(0);
        }

        /// <summary>
        /// Wraps backward: index 0 moves to i_PageSize - 1.
        /// </summary>
        private void OnPageDO(GameObject o)
        {
            i_PageIndex--;
            i_PageIndex = i_PageIndex < 0 ? i_PageSize - 1 : i_PageIndex;
            UpdateBagSoulInfo(0);
        }

        /// <summary>
        /// Auto mode is stopped before the confirm dialog opens. The dialog's checkbox default is
        /// reset to false, and request12 is sent only if the player confirms.
        /// </summary>
        private void OnClickBuHuo(GameObject o)
        {
            AutoStopSoulHuntView();
            string msg = string.Format(LanguageManager.GetWord("SoulHuntView_800"),
                                                  Singleton<SoulMode>.Instance.m_CatchCost,
                                                  Singleton<SoulMode>.Instance.m_CatchSize,
                                                  Singleton<SoulMode>.Instance.m_CatchMax);
            ConfirmView2.defultCkbValue = false;
            ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "SoulCatch", new ClickCallback(() => { Singleton<SoulControl>.Instance.request12(); }));
        }

        /// <summary>
        /// The hunt hints are refreshed on every event. Codes 10 and 8 are exclusive of each other,
        /// while the later checks run independently. All branches except UPDATE_20 clear
        /// effectActivity.
        /// </summary>
        private void ModeUpdate(object sender, int code)
        {
            hhhd_autohunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
            hhhd_hunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
            if (sender == Singleton<SoulMode>.Instance)
            {
                if (code == Singleton<SoulMode>.Instance.UPDATE_10)
                {
                    effectActivity = false;
                    UpdateSoulInfo();
                }
                else if (code == Singleton<SoulMode>.Instance.UPDATE_8)
                {
                    effectActivity = false;
                    updateHunJing();
                }
                if (code == Singleton<SoulMode>.Instance.UPDATE_12)
                {
                    effectActivity = false;
                    updatebuHuo();
                }
                // When a hunt reply arrives during auto mode, the run ends without the stop
                // notice.
                if (code == Singleton<SoulMode>.Instance.UPDATE_19)//请求灵像狩猎消息返回
                {
                    effectActivity = false;
					if(isAuto)
					{
						AutoStopSoulHuntView(false);
					}
                }
                if (code == Singleton<SoulMode>.Instance.UPDATE_20)//请求灵像装备消息返回
                {
                    // Arms UpdateBagSoulInfo to light the slot of the newest soul.
                    effectActivity = true;

                    // Jumps to the page that holds the last soul, e.g. 45 souls with 20 per page
                    // gives page 2. When the count is an exact multiple such as 40, the index
                    // lands on page 1, which holds the last filled slot.
                    if (Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Count > ((i_PageIndex + 1) * i_bagPageSize) && (i_PageIndex + 1) < 10)
                    {
                        i_PageIndex = (Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Count - 1) / i_bagPageSize;
                    }
                    else if(Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Count < ((i_PageIndex + 1) * i_bagPageSize) && (i_PageIndex + 1) <= 10)
                    {
                        i_PageIndex = (Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Count - 1) / i_bagPageSize;
                    }
                    UpdateBagSoulInfo(0);
                    lab_page.text = string.Format("{0}/{1}", i_PageIndex + 1, i_PageSize);

                    updateBreakSoulCount();
                }

                // Re-sorts the shared bag list only; the slots show the new order on the next
                // redraw.
                if (code == Singleton<SoulMode>.Instance.UPDATE_21)
                {
                    effectActivity = false;
                    Singleton<SoulMode>.Instance.m_AllSoulInfo[0].Sort((j, k) => comparison(j, k));
                }


            }
        }

        /// <summary>
        /// For UPDATE_1 the payload must be a boxed byte; unboxing any other type throws
        /// InvalidCastException.
        /// </summary>
        private void ModeUpdateWithParam(object sender, int code, object obj)
        {
            hhhd_autohunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
            hhhd_hunt.SetActive(Singleton<SoulMode>.Instance.isShowCanHunt);
            if (sender == Singleton<SoulMode>.Instance)
            {
                if (code == Singleton<SoulMode>.Instance.UPDATE_1)
                {
                    UpdateBagSoulInfo((byte)obj);
                }
            }
        }

        /// <summary>
        /// Only repository 0 is drawn; any other value returns at once. Slot i shows list entry
        /// page * 20 + i. For example, page 1 with 25 souls fills slots 0 to 4 with entries 20 to
        /// 24 and clears slots 5 to 19. j counts the filled slots.
        /// </summary>
        private void UpdateBagSoulInfo(byte ropes)
        {

            if (ropes != 0)
                return;

            lab_page.text = string.Format("{0}/{1}", i_PageIndex + 1, i_PageSize);

            List<PSoul> pageSoulList = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];


            int j = 0;
            for (int i = 0; i < i_bagPageSize; i++)
            {
                int index = (i_PageIndex * i_bagPageSize) + i;
                if (index >= pageSoulList.Count)
                {
                    m_bagSoulList[i].SetSoul(null);

                }
                else
                {
                    j++;
                    m_bagSoulList[i].SetSoul(pageSoulList[index]);

                }
                // Every slot effect is switched off before the optional effect below turns one
                // back on.
                m_bagSoulList[i].effObj.SetActive(false);
            }

            // Lights the effect on the last filled slot (j - 1) only when it differs from the slot
            // lit last time. With 7 souls on the page, slot 6 lights up, and a repeat with 7 does
            // nothing. The flag is cleared either way.
            if (effectActivity)
            {
                if (m_bagSoulList.Length >= j)
                {
                    int a = 0;
                    if (preeffectNum != j - 1)
                    {
                        if (m_bagSoulList.Length >= j)
                        {
                            if (j > 0)
                            {
                                // The first five particle systems get sizes from effectGo in
                                // order; any extras keep their own size.
                                foreach (ParticleSystem particle in m_bagSoulList[j - 1].effObj.GetComponentsInChildren<ParticleSystem>())
                                {
                                    a++;
                                    if (a <= effectGo.Length)
                                    {
                                        particle.startSize = effectGo[a - 1];
                                    }
                                }
                                if (m_bagSoulList[j - 1].effObj.activeSelf == false)
                                {
                                    m_bagSoulList[j - 1].effObj.SetActive(true);
                                }
                                preeffectNum = j - 1;
                            }
                        }
                        effectActivity = false;

                    }
                    else
                    {
                        preeffectNum = j - 1;
                    }
                }
                effectActivity = false;
            }

        }

        /// <summary>
        /// Scratch list for SortSoulInfo, cleared before it returns.
        /// </summary>
        private List<PSoul> PSoulList = new List<PSoul>();
        /// <summary>
        /// Soul ids that SortSoulInfo leaves out of its same-soul grouping.
        /// </summary>
        private List<uint> PSoulListIsSort = new List<uint>();
        /// <summary>
        /// Particle sizes used both by the bag-slot effect and by the chip-count effect.
        /// </summary>
        float[] effectGo = new float [] {0.8f, 0.8f, 0.5f, 0.75f,0.56f};//粒子效果大小
        float[] BreakeffectGo = new float[] { 0.6f, 0.6f, 0.45f, 0.55f, 0.48f };//粒子效果大小
        /// <summary>
        /// Bag slot whose effect was last lit, or j - 1 of the last redraw; it keeps the same slot
        /// from replaying.
        /// </summary>
        private int preeffectNum;
        //排序
        private int SortSoulInfo(List<PSoul> soullist, int index)
        {
            PSoulList = new System.Collections.Generic.List<PSoul>();
            foreach (PSoul item in soullist)
            {
                if(soullist.Count > 0 && item.soulId == soullist[index].soulId && !PSoulListIsSort.Contains(item.id))
                {
                    PSoulList.Add(item);
                 }
            }
            int maxLv = 0;
            int Num = 0;
            for (int i = 0; i < PSoulList.Count; i++)
            {
                if(PSoulList.Count > 0)
                {
                    if (PSoulList[i].lvl > maxLv)
                    {
                        maxLv = PSoulList[i].lvl;
                        Num = i;
                    }
                }
              
            }
            int _idx = 0;
            if (PSoulList.Count > 0)
            {
                for (int i = 0; i < soullist.Count; i++)
                {
                    if(soullist.Count > 0)
                    {
                        if (PSoulList[Num].id == soullist[i].id)
                        {
                            _idx = i;
                            break;
                        }
                    }
                   
                }
            }
            else
            {
                _idx = index;
            }

            if (soullist[_idx].lvl == soullist[index].lvl)
            {
                _idx = index;
            }
            PSoulList.Clear();
            return _idx;
        }
        //更新当前灵晶数量
        private void updateHunJing()
        {
            lab_CostCount.text = Singleton<SoulMode>.Instance.m_SoulCrystal.ToString();
            if (isAuto)
            {
                vp_Timer.In(0.5f, AutoHuntSoulHuntView);
            }
        }
        /// <summary>
        /// Turning the effect object off and then on restarts it. Its first five particle sizes
        /// come from effectGo, and the new count is stored so the effect plays once per change.
        /// </summary>
        private void updateBreakSoulCount()
        {
 
             if ((int)Singleton<SoulMode>.Instance.m_SoulChip != preBreakSoulCount)
             {
                 int a = 0;
                  Sprite_BreakCount.SetActive(false);
                  Sprite_BreakCount.SetActive(true);
                  foreach (ParticleSystem particle in NGUITools.FindChild(Sprite_BreakCount.gameObject, "30078").GetComponentsInChildren<ParticleSystem>())
                  {
                      a++;
                      if (a <= effectGo.Length)
                      {
                          particle.startSize = effectGo[a - 1];
                      }
                  }
                  preBreakSoulCount = (int)Singleton<SoulMode>.Instance.m_SoulChip;
             }

             lab_BreakCount.text = Singleton<SoulMode>.Instance.m_SoulChip.ToString();
        }
        /// <summary>
        /// Index 5 is the capture item appended last by BuildSoulMonsterListUI.
        /// </summary>
        private void updatebuHuo()
        {
            m_soulMonsterList[5].setLight(true);
            m_soulMonsterList[5].showEffect();
        }
        /// <summary>
        /// The hunt cost comes from the SysSoulColor row keyed by the lit monster. Items with color
        /// 0 never have setLight called, so they keep their state. The cost label then moves under
        /// the sibling named one higher than the lit item, so item "2" puts it under "3" at (-15,
        /// -50), unless the lit monster is 0.
        /// </summary>
        private void UpdateSoulInfo()
        {
            SysSoulColor vo = BaseDataMgr.instance.GetDataById<SysSoulColor>((uint)Singleton<SoulMode>.Instance.m_curLightSoulMonster);
            lab_soulcry.text = vo.cost.ToString();


            foreach (SoulMonsterItem item in m_soulMonsterList)
            {
                bool isSelect = item.data.color == Singleton<SoulMode>.Instance.m_curLightSoulMonster;
                if (item.data.color != 0)
                {
                    item.setLight(isSelect);
                }

                if (isSelect)
                {
                    item.showEffect();
                    curSoulMonster = item;
                    GameObject getGameObject = FindChild("left/monster");
                    if (getGameObject.transform.Find((int.Parse(item.name) + 1).ToString()) != null && Singleton<SoulMode>.Instance.m_curLightSoulMonster != 0)
                    {
                        lab_soulcry.transform.parent = getGameObject.transform.Find((int.Parse(item.name) + 1).ToString()).gameObject.transform;
                        lab_soulcry.transform.localPosition = new Vector3(-15, -50, 0);
                    }

                    
                }
            }
        }
        #region 灵像狩猎


        /// <summary>
        /// Shows the stop notice only if auto mode was running and isMsg is set. It always restores
        /// the button label, re-enables the single hunt and clears isNeedSoul.
        /// </summary>
        public void AutoStopSoulHuntView(bool isMsg = true)
        {
            vp_Timer.CancelAll("AutoHuntSoulHuntView");
            if (isAuto == true && isMsg)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulHuntView_900"));
            }
            isAuto = false;

            btn_autoLabel.text = LanguageManager.GetWord("SoulHuntView_1000");
            btn_hunt.isEnabled = true;
            isNeedSoul = false;
        }

        /// <summary>
        /// True once an auto run has started; on a crystal shortage it selects the stop notice
        /// instead of the get-guide.
        /// </summary>
        private bool isNeedSoul;
        /// <summary>
        /// Timer callback of the auto loop. If crystals are short it ends the run, with a notice
        /// when isNeedSoul is set and with the get-guide otherwise. If enough remain it sends
        /// request6, and the resulting UPDATE_8 reschedules this method.
        /// </summary>
        private void AutoHuntSoulHuntView()
        {
            uint costNum = uint.Parse(lab_soulcry.text);
            uint haveNum = Singleton<SoulMode>.Instance.m_SoulCrystal;
            if (costNum > haveNum)
            {

                if (isNeedSoul)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulHuntView_1100"));
                    vp_Timer.CancelAll("AutoHuntSoulHuntView");
                    isAuto = false;
                    btn_autoLabel.text = LanguageManager.GetWord("SoulHuntView_1200");
                    btn_hunt.isEnabled = true;
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900009, true);
                    vp_Timer.CancelAll("AutoHuntSoulHuntView");
                    isAuto = false;
                    btn_autoLabel.text = LanguageManager.GetWord("SoulHuntView_1300");
                    btn_hunt.isEnabled = true;
                }
            }
            else
            {
                isNeedSoul = true;
                Singleton<SoulControl>.Instance.request6();
            }
        }
        #endregion

        #region 灵像吞噬


        /// <summary>
        /// The lookup throws KeyNotFoundException if the popup value is not one of the four labels
        /// added in Init.
        /// </summary>
        private void OnselectEatType()
        {
            AutoStopSoulHuntView(true);
            this.m_SelectValue = m_PopItemList[pop_Select.value];
        }

        /// <summary>
        /// 获取灵像吞噬清色设置
        /// </summary>
        /// <returns></returns>
        private byte GetAutoeatType()
        {
            return (byte)this.m_SelectValue;
        }

        private void OnEatClick(GameObject go)
        {
            AutoStopSoulHuntView(true);
            Singleton<SoulEatView>.Instance.OpenTheView(null);
        }

        /// <summary>
        /// Picks the main soul by skipping eat-only souls, preferring higher color and, within the
        /// same color, higher exp. It stops if no candidate exists or the next level has no exp
        /// row. It then sums the exp from every other soul below the threshold color or of eat-only
        /// type, and on confirmation sends request5 with the main soul's id and the eat type.
        /// </summary>
        private void onOnekeyEat(GameObject go)
        {
            AutoStopSoulHuntView(true);
            List<PSoul> soulList = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];
            PSoul best = null;
            SysSoul soulD;
            SysSoul soulC;
            soulD = null;

            //猎取最佳主体

            foreach (PSoul s in soulList)
            {
                soulC = BaseDataMgr.instance.GetDataById<SysSoul>(s.soulId);

                bool first = false;
                if (soulC.type == (int)SoulType.st_eatonly)
                {
                    first = false;
                }
                else if (best == null)
                {
                    first = true;
                }
                else if (soulC.color != soulD.color)
                {
                    first = soulC.color > soulD.color;
                }
                else if (s.exp > best.exp)
                {
                    first = true;
                }
                if (first)
                {
                    best = s;
                    soulD = BaseDataMgr.instance.GetDataById<SysSoul>(best.soulId);
                }

            }

            if (best == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_600"));
                return;
            }
            // A missing row for level + 1 is treated as the main soul having no further level to
            // reach.
            SysSoulExp expNext = BaseDataMgr.instance.GetSoulExpVo(soulD.color, best.lvl + 1u);
            if (expNext == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_700"));
                return;

            }

            uint exp = 0;
            // calcExpAdd is handed this DeepCopy result instead of best itself.
            PSoul enough = best.DeepCopy();

            int needColor;
            string needColorName;
            getAutoEatColor(out needColor, out needColorName);

            foreach (PSoul s in soulList)
            {
                if (best == s) { continue; }
                SysSoul soulEatC = BaseDataMgr.instance.GetDataById<SysSoul>(s.soulId);
                // Eat-only souls are counted whatever their color.
                if (soulEatC.color < needColor || soulEatC.type == (int)SoulType.st_eatonly)
                {
                    exp += Singleton<SoulMode>.Instance.calcExpAdd(enough, s);
                }
            }
            if (exp == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_800"));
                return;
            }


            string tip = string.Format(LanguageManager.GetWord("SoulView_900"),
                                           ColorUtils.GetEquipColor((int)soulD.color, soulD.name + "Lv." + best.lvl),
                                           needColorName,
                                           exp);
            ConfirmView2.defultCkbValue = false;
            ConfirmMgr.Instance.ShowOkCancelAlert2(tip, "SoulOneKeyEat", () => { Singleton<SoulControl>.Instance.request5(best.id, GetAutoeatType()); });
        }
        #endregion

        /// <summary>
        /// Refreshes the bag, locked and role lists, then fight points, chips and crystals.
        /// </summary>
        public void UpdateAll()
        {
            updateBagSoulList();
            updateLockedSoulList();
            updateRoleSoulList();
            updateFightpoint();
            updateBreakSoulCount();
            updateHunJing();
        }

        /// <summary>
        /// 创建角色槽
        /// </summary>
        private void BuildRoleHolesUI()
        {
            int angle = 360;
            int i = 0;
            Vector3 dir = Vector3.up * 140.0f;
            Transform t = null;
            while (angle > 0)
            {
                if (i < roleHoleParent.transform.childCount)
                {
                    t = roleHoleParent.transform.GetChild(i);
                }
                else
                {
                    t = (NGUITools.AddChild(roleHoleParent.gameObject, t.gameObject)).transform;
                }
                t.localPosition = Quaternion.AngleAxis(angle, Vector3.forward) * dir;
                t.name = i.ToString();
                angle -= (360 / 8);
                i++;
            }
        }

        private void updateFightpoint()
        {
            txtFightPoint.text = ColorUtils.SetTextColor(LanguageManager.GetWord("SoulView_200"), Singleton<SoulMode>.Instance.fightPoint + string.Empty);
        }

        private void updateRoleSoulList()
        {
            updateSoulList(roleHoleParent, 8, SoulRepos.role);
        }

        private void updateLockedSoulList()
        {
            updateSoulList(lockGrid.transform, 5, SoulRepos.locked);
        }

        private void updateBagSoulList()
        {
            updateSoulList(bagGrid.transform, 10, SoulRepos.bag);
        }

        /// <summary>
        /// Ensures count children, cloning child 0 when some are missing, and names them 1 to
        /// count. Each is bound to the soul in repos whose pos equals its 1-based number, or to
        /// null when List.Find finds none. For example, child "3" shows the soul at pos 3.
        /// </summary>
        private void updateSoulList(Transform parent, int count, SoulRepos repos)
        {
            Transform go = null;
            Transform item = parent.GetChild(0);
            for (int i = 0; i < count; i++)
            {
                if (i < parent.childCount)
                {
                    go = parent.GetChild(i);
                }
                else
                {
                    go = (NGUITools.AddChild(parent.gameObject, item.gameObject)).transform;
                    go.localScale = item.localScale;
                }
                go.name = i + 1 + string.Empty;
                SoulItem soulItem = NGUITools.AddMissingComponent<SoulItem>(go.gameObject);
                soulItem.Init(go.gameObject, Singleton<SoulMode>.Instance.DicAllSoul[repos].Find((p) => p.pos == i + 1), repos);
            }
            UIGrid grid = parent.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.Reposition();
            }
        }

        private void onBtnGetClick(GameObject go)
        {
        }

        /// <summary>
        /// Refuses when the bag already holds 10 or more souls. Otherwise it sends request11 with
        /// the eat type and shows the waiting view tied to the button.
        /// </summary>
        private void onOnekeyGet(GameObject go)
        {
            if (Singleton<SoulMode>.Instance.DicAllSoul[SoulRepos.bag].Count >= 10)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulView_500"));
                return;
            }
            Singleton<SoulControl>.Instance.request11(GetAutoeatType());
            Singleton<WaitingView>.Instance.DelayOpenView(btnOneKeyGet);

        }
        /// <summary>
        /// Maps eat type 0 and 2 to orange, 1 to purple and 3 to red, each with its own label. Any
        /// other value falls back to orange with a default label.
        /// </summary>
        private void getAutoEatColor(out int color, out string colorName)
        {
            int val = GetAutoeatType();
            color = (int)SoulColor.sc_orange;
            colorName = LanguageManager.GetWord("SoulHuntView_1400");
            switch (val)
            {
                case 0:
                    color = (int)SoulColor.sc_orange;
                    colorName = LanguageManager.GetWord("SoulHuntView_1500");
                    break;
                case 1:
                    color = (int)SoulColor.sc_purple;
                    colorName = LanguageManager.GetWord("SoulHuntView_1600");
                    break;
                case 2:
                    color = (int)SoulColor.sc_orange;
                    colorName = LanguageManager.GetWord("SoulHuntView_1700");
                    break;
                case 3:
                    color = (int)SoulColor.sc_red;
                    colorName = LanguageManager.GetWord("SoulHuntView_1800");
                    break;
            }
        }
        /// <summary>
        /// Returns the icon button of the first bag child whose SoulItem holds data, or null when
        /// no such child exists.
        /// </summary>
        public Button GetBagFirstSoul()
        {
            Button btn = null;
            for (int i = 0; i < bagGrid.transform.childCount; i++)
            {
                GameObject go = bagGrid.transform.GetChild(i).gameObject;
                SoulItem itemScript = go.GetComponent<SoulItem>();
                if (itemScript != null && itemScript.data != null)
                {
                    btn = NGUITools.FindInChild<Button>(go, "icon");
                    if (btn != null)
                    {
                        return btn;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the model once. Loading finishes in LoadRoleCallBack, which attaches it to the
        /// view.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, MeVo.instance.WingStar, LoadRoleCallBack, 1, false, false);
            }
        }

        /// <summary>
        /// Returns if the view object has been destroyed. Otherwise the model is parented under the
        /// model container, scaled by 150, turned 180° about Y and put on the Mode layer, and its
        /// cloth collider is disabled.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null) { return; }
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContianer;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localScale = new Vector3(150, 150, 150);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Can be called repeatedly; after the first call RoleModel is null and nothing else
        /// happens.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public override void OpenView()
        {
            base.OpenView();
        }
    }
}
