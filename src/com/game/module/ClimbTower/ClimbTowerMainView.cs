/*
 * Shows the climb-tower screen and keeps it in step with ClimbTowerMode. Init binds the named
 * child widgets, wraps each numbered child of the Grid in a clickable ClimbTowerItem, and then
 * calls UpdateTowerStatus. UpdateTowerStatus walks the current stage's floors by following each
 * tower record's next id, fills list slots 1 to 9, and treats slot 10 as the reward box. It then
 * picks the slot to focus and springs the scroll panel to it. UpdateCurLayer fills the detail area
 * for one floor and reads ClimbTowerMode.isInbox, so callers set that flag first. A dataUpdated
 * subscription reruns UpdateTowerStatus when reset data arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.consts;
using com.game.module.Mall;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Guild;
using com.game.module.ICanDo;
using com.game.module.map;
using com.game.module.main;
using com.game.module.PrimordialSpirit;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMainView : BaseView<ClimbTowerMainView>
    {
        #region UIObject
        private Button btnClose;            //close btn
        private Button btnExchange;         //exchange test
        private Button btnAddPlayer;        //add player test
        private Button btn_Start;           //begin Fight
        private Button btn_GetReWard;           //get reward
        private Button btnReward;           //reward btn
        private UIScrollView mScrollView;   //scroll view
        private UILabel labCurLayer;        //current layer
        private UILabel labLvl;             //character lvl
        private UILabel lab_MonstTxt;        //the text of restricted personal hp

        private GameObject m_unlockGoodsObj;
        private GameObject m_unlockGoodsObj2;
       
        private ItemContainer m_unlockItemContainer;
        private ItemContainer m_unlockItemContainer2;

        private UILabel labCurHp;           //current player hp
        private UISlider hpBar;             //current player's hp bar
        private GameObject grid;            //pool
        private GameObject goStart;         //start pos
        private GameObject goEnd;           //end pos
        #endregion

        private List<ClimbTowerItem> itemList;

        private HeadSpriteIcon headIcon;

        private const float delta = 50.0f;
        private const float gapLX = -1734;
        private const float gapMX = -902.5f;
        private const float gapRX = -32;

        private int moveCount = 0;
        private float targetPosX = 0.0f;

        /// <summary>
        /// False while Init runs and true once it ends; UpdateTowerStatus only takes its isUpdate
        /// branch when this is true, so the first fill during Init always uses the ordinary floor
        /// rules.
        /// </summary>
        public bool isInit = false;
        private char[] layerChar;
        private ConfirmView sdView;

        /// <summary>
        /// Set to true by GetMopupCount once its delay has passed.
        /// </summary>
        public bool isMopup;
        public string addNum;

        /// <summary>
        /// Eleven vertical scroll offsets; LeftOn reads the entry at the focused slot's name minus
        /// one, so slot "3" uses 0 and slot "10" uses -1100.
        /// </summary>
        private List<float> y_pos = new List<float>() { 250, 100, 0, -50, -200, -350, -500, -650, -800, -950, -1100 };

        public ClimbTowerMainView()
        {
            layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// GetFlag is asked for first, and isInit stays false until every widget is bound and the
        /// first UpdateTowerStatus has run.
        /// </summary>
        public void Init()
        {
            Singleton<ClimbTowerControl>.Instance.GetFlag();

            isInit = false;
            itemList = new List<ClimbTowerItem>();
            btnAddPlayer = FindInChild<Button>("btn_add");
            btnClose = FindInChild<Button>("btn_close");
            btnExchange = FindInChild<Button>("btn_dhjl");
            btn_Start = FindInChild<Button>("btn_start");
            btn_GetReWard = FindInChild<Button>("btn_GetReward");
            btn_GetReWard.SetActive(false);
            btnReward = FindInChild<Button>("btn_ljjl");
            mScrollView = FindInChild<UIScrollView>("Items");
            labCurLayer = FindInChild<UILabel>("curLayer/label");
            lab_MonstTxt = FindInChild<UILabel>("monstLayer/lab_txt");

            //unlock goods
            m_unlockGoodsObj = FindChild("unlock/spr_goods/icon");
            // Each icon gets its own ItemContainer; the first shows the job-specific goods and the
            // second a fixed goods entry, both filled by UpdateCurLayer.
            this.m_unlockItemContainer = this.m_unlockGoodsObj.AddComponent<ItemContainer>();
            this.m_unlockItemContainer.initContainer();

            //define unlock goods
            m_unlockGoodsObj2 = FindChild("unlock/spr_goods/icon2");
            this.m_unlockItemContainer2 = this.m_unlockGoodsObj2.AddComponent<ItemContainer>();
            this.m_unlockItemContainer2.initContainer();


            btnAddPlayer.onClick = AddPlayerClick;
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");

            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(19);
            };

            grid = FindChild("Items/Grid");
            goStart = FindChild("Items/start");
            goEnd = FindChild("Items/end");
            // Must run before UpdateTowerStatus, which indexes itemList up to slot 10.
            InitItemList();
            btnClose.onClick = CloseOnClick;
            btn_Start.onClick = StartOnClick;
            btn_GetReWard.onClick = GetReward;
            btnReward.onClick = ShowReward;
            btnExchange.onClick = ExchangeOnClick;
            UpdateTowerStatus();
            isInit = true;
        }

        /// <summary>
        /// Whenever the player has a guild, the member list is requested on each opening, ahead of
        /// any use by the add-player flow.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (MeVo.instance.guildId != 0)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
                
            }
        }

        /// <summary>
        /// Grid children must be named "0", "1", … up to childCount - 1, so list index equals child
        /// name; a missing name makes Find return null and the .gameObject access throws.
        /// AddMissingComponent keeps reopened layouts from gaining duplicate components.
        /// </summary>
        private void InitItemList()
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                var item = NGUITools.AddMissingComponent<ClimbTowerItem>(grid.transform.Find(i.ToString()).gameObject);
                var btn = NGUITools.AddMissingComponent<Button>(item.gameObject);
                btn.onClick = ChallengeOnClick;
                itemList.Add(item);
            }
        }

        /// <summary>
        /// A null floor leaves every label unchanged. Goods rows are parsed as one row per job, and
        /// row job - 1 supplies [goods id, count]; for job 2 the row at index 1 is shown, and a
        /// shorter array leaves the first container as it was.
        /// </summary>
        private void UpdateCurLayer(SysThroughVo tv, ClimbTowerItem go = null)
        {
            if (tv == null)
            {
                return;
            }
            labCurLayer.text = Singleton<ClimbTowerMode>.Instance.GetFullName(tv);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)tv.map_id);
            if (mapVo != null)
            {
                lab_MonstTxt.text = mapVo.desc;
            }

            var dict = BaseDataMgr.instance.GetDicByType<SysMedal>();
            int[][] mGoodsTemp = null;
            // In the box state the rewards of tv.goods are shown and the second container is
            // hidden; otherwise spirit_point is parsed and the second container shows the fixed
            // goods entry with soul_point as its count.
            if (Singleton<ClimbTowerMode>.Instance.isInbox)
            {
                mGoodsTemp = StringUtils.GetArrayStringToInt4(tv.goods); //为奖励
                this.m_unlockItemContainer2.SetActive(false);
            }
            else
            {
                mGoodsTemp = StringUtils.GetArrayStringToInt4(tv.spirit_point);    // 显示的为 进入的详细信息


                this.m_unlockItemContainer2.setGoods(900000, 0, true);
                this.m_unlockItemContainer2.setItemCount(
                    (uint)tv.soul_point);
                this.m_unlockItemContainer2.SetBind(0);
                this.m_unlockItemContainer2.updateGoodsSprite();
                this.m_unlockItemContainer2.SetActive(true);


            }
           

            if (mGoodsTemp.Length > MeVo.instance.job - 1)
            {

                this.m_unlockItemContainer.setGoods((uint)mGoodsTemp[MeVo.instance.job - 1][0], 0, true);
                this.m_unlockItemContainer.setItemCount((uint)mGoodsTemp[MeVo.instance.job - 1][1]);
                this.m_unlockItemContainer.SetBind(0);
                this.m_unlockItemContainer.updateGoodsSprite();
            }


            SysMapVo vo = BaseDataMgr.instance.GetMapVo(uint.Parse(tv.map_id.ToString()));
            // Start and add-player only appear for the floor the player is currently on, and only
            // for layers up to 9.
            btn_Start.SetActive(tv.id == Singleton<ClimbTowerMode>.Instance.MapId && tv.layer <= 9);
            btnAddPlayer.SetActive(tv.id == Singleton<ClimbTowerMode>.Instance.MapId && tv.layer <= 9);
        }

        private int SortItem(ClimbTowerItem a, ClimbTowerItem b)
        {
            return a.transform.localPosition.y.CompareTo(b.transform.localPosition.y);
        }

        private void GetReward(GameObject go)
        {
            Singleton<ClimbTowerControl>.Instance.OpenBox();
        }

        private void CloseOnClick(GameObject go)
        {
            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
        }

        /// <summary>
        /// Waits 0.6 seconds before flagging the sweep and showing the alert, giving the Mopup
        /// request started just before it time to run.
        /// </summary>
        IEnumerator GetMopupCount()
        {
            yield return new WaitForSeconds(0.6f);
            isMopup = true;

            ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("ClimbTowerMainView_1200"), "OK", null, LanguageManager.GetWord("ClimbTowerMainView_1300"));
        }

        private void RestartOnPup(GameObject go)
        {
            Singleton<ClimbTowerMode>.Instance.Mopup();
            CoroutineManager.StartCoroutine(GetMopupCount());
        }

        /// <summary>
        /// Needs a guild; when ClimbTowerMode.num is 0 it refreshes the member list and opens
        /// ICanDoView, and for any other num it only shows a message.
        /// </summary>
        private void AddPlayerClick(GameObject go)
        {
            if (MeVo.instance.guildId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_1000"));
                return;
            }
            if (Singleton<ClimbTowerMode>.Instance.num == 0)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId);
                Singleton<ICanDoView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_1100"));
                return;
            }

        }

        /// <summary>
        /// Fights the first item in list order that reports IsFightMap; with none, nothing happens.
        /// </summary>
        private void StartOnClick(GameObject go)
        {
            foreach (var item in itemList)
            {
                if (item.IsFightMap)
                {
                    StartFight(item);
                    break;
                }
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        public void OnHelpClick()
        {
            foreach (var item in itemList)
            {
                if (item.IsFightMap)
                {
                    StartFight(item);
                    break;
                }
            }
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        /// <param name="isShow"> 0消失，  非0则出现  </param>
        public void SetBtnActive(byte isShow)
        {
        }
        
        /// <summary>
        /// Layer is stored before changeScene so the mode already knows the floor when the scene
        /// changes, and the tower view is closed afterward.
        /// </summary>
        private void StartFight(ClimbTowerItem item)
        {
            Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;
            Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id);
            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
        }

        /// <summary>
        /// Both branches confirm through ResetTower; a positive Price is shown between two
        /// localized texts, while a zero or negative Price uses the free wording.
        /// </summary>
        private void RestartOnClick(GameObject go)
        {
            if (Singleton<ClimbTowerMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_100") + Singleton<ClimbTowerMode>.Instance.Price + LanguageManager.GetWord("ClimbTowerMainView_200"), ConfirmType.OK_CANCEL, Singleton<ClimbTowerMode>.Instance.ResetTower, LanguageManager.GetWord("ClimbTowerMainView_300"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_400"), ConfirmType.OK_CANCEL, Singleton<ClimbTowerMode>.Instance.ResetTower, LanguageManager.GetWord("ClimbTowerMainView_500"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        /// <summary>
        /// A fight floor hides the reward button and shows its details; a box that can open opens;
        /// any other slot just shows its details.
        /// </summary>
        private void ChallengeOnClick(GameObject obj)
        {
            var item = obj.GetComponent<ClimbTowerItem>();
            if (item.IsFightMap)
            {
                btnReward.SetActive(false);
                UpdateCurLayer(item.ThroughVo);
            }
            else if (item.CanOpenBox)
            {
                Singleton<ClimbTowerControl>.Instance.OpenBox();
            }
            else
            {
                UpdateCurLayer(item.ThroughVo, item);
            }
        }

        private void ShowReward(GameObject go)
        {
            Singleton<ClimbTowerRewardView>.Instance.OpenView();
        }

        private void ExchangeOnClick(GameObject go)
        {
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.TOP);
        }
        #region Update UI
        public override void RegisterUpdateHandler()
        {
            // its own opening and the tower screen's opening both ask, and one close lets go
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= UpdateHandle;
            Singleton<ClimbTowerMode>.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// Only UPDATE_RESET_TIMES triggers a refresh; other update types are ignored here.
        /// </summary>
        private void UpdateHandle(object sender, int type)
        {
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_RESET_TIMES == type)
            {
                UpdateTowerStatus();
            }
        }

        /// <summary>
        /// Falls back to stage 1 when no tower record exists for the map id.
        /// </summary>
        private int GetStageFromMapId(uint mapId)
        {
            int stage = 1;
            var tower = BaseDataMgr.instance.GetTower(mapId);
            if (tower != null)
            {
                stage = tower.stage;
            }
            return stage;
        }

        /// <summary>
        /// Returns the id of the first record in list order whose stage matches, or 0 when none
        /// does.
        /// </summary>
        private int GetStageMapId(int stage)
        {
           
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach (SysThroughVo item in towerList)
            {
                if (item.stage == stage)
                {
                    return item.id;
                }
            }
            return 0;

        }

        /// <summary>
        /// 算出爬塔总共消耗的元神和魂魄
        /// </summary>
        /// <param name="stage">塔的层数</param>
        void CountSpirit(int startMapId, ushort stage)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            uint spirit = 0;        //元神
            uint soul = 0;  // 魂魄
            if (stage > 1)
            {
                foreach (SysThroughVo item in towerList)
                {
                    if (item.stage != stage-1)
                    {
                        continue;
                    }

                    if (item.id == startMapId)
                    {
                        break;
                    }
                    else
                    {
                        soul += (uint)item.soul_point;
                    }

                }
            }

            Singleton<ClimbTowerMode>.Instance.SpiritPoint = spirit;
            Singleton<ClimbTowerMode>.Instance.SpiritSoul = soul;
        }




        public override void Destroy()
        {
            base.Destroy();
            // its layout is gone: the copy screen's challenge tab no longer subscribes it
            isInit = false;
        }
        /// <summary>
        /// Nothing is redrawn while MapId is 0. The floor chain starts at the first id of CurStage,
        /// and itemIndex defaults to slot 9 when no slot matches MapId.
        /// </summary>
        private void UpdateTowerStatus()
        {
            if (Singleton<ClimbTowerMode>.Instance.MapId == 0)
            {
                return;
            }


            
            ushort curStage = Singleton<ClimbTowerMode>.Instance.CurStage;
            int startMapId = GetStageMapId(curStage);
            CountSpirit(startMapId, curStage);
            bool noCurrentFloor = true;
            guideButton = null;
            int itemIndex = 9;
            Singleton<ClimbTowerMode>.Instance.isInbox = false;
            // With the eleven grid slots this visits slots 1 to 9. Each pass reads the record for
            // startMapId and moves to tower.next, so the chain must hold nine records or GetTower
            // returns null and tower.id throws.
            for (int i = 1; i < itemList.Count - 1; i++)
            {
                ClimbTowerItem climbTowerItem = itemList[i];
                climbTowerItem.Init();
                if (i > 0 && i < 10)
                {
                    SysThroughVo tower = BaseDataMgr.instance.GetTower((uint)startMapId);
                    startMapId = tower.next;

                    // On refreshes after Init, with isUpdate set, the current floor is always
                    // drawn and focused regardless of stage.
                    if (isInit && tower.id == Singleton<ClimbTowerMode>.Instance.MapId && Singleton<ClimbTowerMode>.Instance.isUpdate)
                    {
                        noCurrentFloor = false;
                        guideButton = climbTowerItem.GetComponent<Button>();
                        itemIndex = i;
                        climbTowerItem.Set(tower);
                        UpdateCurLayer(tower);
                    }
                    else
                    {
                        // Floors at or after the current one are only drawn when they belong to
                        // the current stage; the current floor also becomes the guide target and
                        // the focus, and its details are shown.
                        if (tower.id >= Singleton<ClimbTowerMode>.Instance.MapId)
                        {
                            if (tower.stage == curStage)
                            {
                                climbTowerItem.Set(tower);
                            }
                            if (tower.id == (Singleton<ClimbTowerMode>.Instance.MapId))
                            {
                                noCurrentFloor = false;
                                guideButton = climbTowerItem.GetComponent<Button>();
                                itemIndex = i;
                                UpdateCurLayer(tower);
                            }
                        }
                        else if (tower.id <= Singleton<ClimbTowerMode>.Instance.LastMapId)
                        {

                            climbTowerItem.Set(tower);
                        }

                    }


                }
            }
            // Slot 10 is the box, and its state follows whether slot 9 was passed.
            itemList[10].Init();
            itemList[10].SetBoxItem(itemList[9].isPass);
            if (itemList[9].isPass)
            {
                // isInbox is set before UpdateCurLayer because that method reads it to show the
                // box rewards; the record used is the id one below the link that followed the
                // ninth floor.
                Singleton<ClimbTowerMode>.Instance.isInbox = true;
                itemIndex = 10;
                btn_GetReWard.SetActive(true);
                UpdateCurLayer(BaseDataMgr.instance.GetTower((uint)(startMapId - 1)));
            }
            else {
                Singleton<ClimbTowerMode>.Instance.isInbox = false;
                btn_GetReWard.SetActive(false);
            }

            LeftOn(itemList[itemIndex].transform);
            // With no current floor found, the guide points at the last slot, the box.
            if (noCurrentFloor)
            {
                guideButton = itemList[itemList.Count - 1].gameObject.GetComponent<Button>();
            }

            labCurHp.text = Singleton<ClimbTowerMode>.Instance.Hp + "/" + MeVo.instance.Hp;
            // Ratio of tower HP to full HP; 300 of 1200 gives 0.25.
            hpBar.value = Singleton<ClimbTowerMode>.Instance.Hp / (float)MeVo.instance.Hp;

            // The callback fires only once per setting, since it is cleared right after being
            // invoked, and the practice view is then closed.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;

                Singleton<PracticeMainView>.Instance.CloseView();
            }
        }
        #endregion
        /// <summary>
        /// Does nothing if the target, scroll view or panel is missing. The target's name must
        /// parse to a number from 1 to 11, and the panel springs to (-180, y_pos[number - 1]); for
        /// slot "9" that is (-180, -800), with spring strength 8.
        /// </summary>
        private void LeftOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                
                Vector3 center = (panelL + panelR) * 0.5f;
                Transform trans = mScrollView.panel.cachedTransform;
                Vector3 localPos = trans.InverseTransformPoint(target.position);
                Vector3 panelLPos = trans.InverseTransformPoint(panelL);
                panelLPos.y -= 5;
                Vector3 delta = localPos - panelLPos;
                Vector3 localPos2 = trans.parent.InverseTransformPoint(center);
                Vector3 localPos3 = trans.parent.InverseTransformPoint(center - (goEnd.transform.position - goStart.transform.position) + (panelR - panelL));

                int no = int.Parse(target.gameObject.name);
                Vector3 localoffset = new Vector3(-180, 0, 0);
                localoffset.y = y_pos[no-1];

                SpringPanel.Begin(mScrollView.panel.cachedGameObject, localoffset, 8);
                
            }
        }

        /// <summary>
        /// NGUI orders worldCorners bottom-left, top-left, top-right, bottom-right, so the top-left
        /// and bottom-right corners are passed on.
        /// </summary>
        private void LeftOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] corners = mScrollView.panel.worldCorners;
                Vector3 pos = target.position;
                LeftOn(target, corners[1], corners[3]);
            }
        }
    }
}
