/*
 * Runs a team setup window: the player fills four slots on the right with creatures picked from a
 * scrolling list above, compares the team's total fight point with the saved total, and then
 * saves, starts a refine or attacks. OpenView records the team type and which action button to
 * show, then opens the view; Init reads those flags when it builds the widgets.
 * HandleAfterOpenView asks TrumpControl for the team. The reply comes back through ZiFuMode's
 * dataUpdated, which fills the slots and the list. Picks come in through dataUpdatedWithParam,
 * change ShowMenberList and clear isSave until OnOkClick sends the slot ids to the server.
 */
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.UICommon;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.ZiFu
{
    public class ZiFuTeamSetView :BaseView<ZiFuTeamSetView>
    {
        #region Component
        /// <summary>
        /// Template row found as the grid child "0". It stays in ItemList as the first row, and
        /// InitItemList clones it when more rows are needed.
        /// </summary>
        ZiFuSetTrumpItem TrumpItem;                  //上方神兽列表中的单个神兽item
        GameObject TrumpList;                        //上方神兽列表
        Button btn_ok;
        Button btn_close;
        Button btn_start;
        Button btn_fight;
        UIToggle ckb_God;
        UIToggle ckb_normal;
        UIScrollView Sc;
        UIGrid Grid;
        GameObject NoneShenShou;
        GameObject NoneNormal;
        /// <summary>
        /// Attack or defense, set by OpenView. Every list row receives it in SetInfo.
        /// </summary>
        ZiFuLogType OpenType;
        List<ZiFuSetTrumpItem> ItemList = new List<ZiFuSetTrumpItem>();
        #endregion

        #region Show
        /// <summary>
        /// Picks which of TrumpMode's two lists fills the upper list: ckb_God selects ShenShou and
        /// ckb_normal selects Normal.
        /// </summary>
        public enum ZiFuShow
        {
            ShenShou = 0,
            Normal = 1,
        }
        /// <summary>
        /// Highlight marker that SetSelectShow moves onto whichever object is selected.
        /// </summary>
        UISprite selectSprite;
        public UILabel AttackPoint;
        UILabel TrumpSetName;
        GameObject TrumpSet;
        /// <summary>
        /// The four right-hand slots, in the order of their children "1" to "4". ZiFuTeamSetIndex
        /// in ZiFuMode indexes them from 1, and 0 means no slot.
        /// </summary>
        List<ZiFuRightTeamSetInfoItem> SetTrumpObjList = new List<ZiFuRightTeamSetInfoItem>();
        UISprite AttackTag;
        UILabel AttackResult;
        bool isShowStart = false;
        bool isShowFight = false;
        bool IsDefense = false;

        bool isSave = true;       //防止换神兽后 直接点上方列表神兽 刷新队列会跳掉问题,换成后发这个为false 服务器发回同意队列变true 初始化
        /// <summary>
        /// Assigned the ZiFuMode list itself rather than a copy, so the Add and Remove calls in
        /// this view edit that list directly.
        /// </summary>
        List<uint> ShowMenberList = new List<uint>();
        /// <summary>
        /// Normal is the default, so on open the normal toggle is ticked unless NowShow was
        /// changed.
        /// </summary>
        ZiFuShow NowShow = ZiFuShow.Normal;


        public override string url
        {
            get
            {
                return "UI/ZiFu/ZiFuTeamSetView.assetbundle";
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        #endregion

        protected override void Init()
        {
            TrumpList = this.FindChild("window/TrumpList");
            TrumpSet = this.FindChild("window/TrumpSet");
            //< 开始排序
            this.btn_start = FindInChild<Button>("window/btn_Start");
            btn_start.onClick = OnStartClick;

            this.btn_ok = FindInChild<Button>("window/btn_OK");
            btn_ok.onClick = OnOkClick;
            // Save shows only when neither start nor fight shows. isShowBtnType 0 gives save, 1
            // gives start, and any other value gives fight.
            btn_ok.SetActive(!isShowFight && !isShowStart);
            this.btn_fight = FindInChild<Button>("window/btn_Fight");
            btn_fight.onClick = OnfightClick;

            this.AttackPoint = FindInChild<UILabel>("window/TrumpSet/AttackPoint");
            this.AttackTag = FindInChild<UISprite>("window/TrumpSet/tag");
            this.AttackResult = NGUITools.FindInChild<UILabel>(AttackTag.gameObject, "result");
            btn_start.SetActive(isShowStart);
            btn_fight.SetActive(isShowFight);
            this.btn_close = this.FindInChild<Button>("window/btn_close");
            btn_close.onClick = (GameObject e) =>
            {
                this.CloseView();
            };
            //>

            //切换性格
            this.ckb_God = this.FindInChild<UIToggle>("window/function/ckb_God");
            this.ckb_normal = this.FindInChild<UIToggle>("window/function/ckb_Normal");
            selectSprite = this.FindInChild<UISprite>("window/hg");
            NGUITools.SetActive(selectSprite, false);
            // One handler serves both toggles and tells them apart by UIToggle.current.
            this.ckb_normal.onStateChange = this.ckb_God.onStateChange = this.OnStateChange;


            //上方神兽list赋值
            Sc = NGUITools.FindInChild<UIScrollView>(TrumpList, "ScrollView");
            Grid = NGUITools.FindInChild<UIGrid>(Sc.gameObject, "Grid");
            // The template gets a ZiFuSetTrumpItem component if it lacks one. It stays hidden
            // until InitItemList fills it with data.
            TrumpItem = NGUITools.AddMissingComponent<ZiFuSetTrumpItem>(NGUITools.FindChild(Grid.gameObject, "0"));
            TrumpItem.gameObject.SetActive(false);
            // A view opened again is a new layout: the rows and slots of the one destroyed go.
            ItemList.Clear();
            SetTrumpObjList.Clear();
            ItemList.Add(TrumpItem);

            this.NoneShenShou = this.FindChild("window/NoneShenShou");
            NoneShenShou.SetActive(false);

            this.NoneNormal = this.FindChild("window/NoneNormal");
            NoneNormal.SetActive(false);

            //右边出战队伍设置
            TrumpSetName = NGUITools.FindInChild<UILabel>(TrumpSet, "name");
            // IsDefense picks the title, so OpenView must set it before Init runs.
            TrumpSetName.text = IsDefense ? LanguageManager.GetWord("ZiFuTeamSetView_200") : LanguageManager.GetWord("ZiFuTeamSetView_100");
            // Binds slots to the children named "1" to "4" and adds them to SetTrumpObjList in
            // that order, so list index i is slot i+1.
            for (int i = 0; i < 4; i++)
            {
                ZiFuRightTeamSetInfoItem tmpItem = NGUITools.AddMissingComponent<ZiFuRightTeamSetInfoItem>(NGUITools.FindChild(TrumpSet, (i + 1).ToString()));
                tmpItem.Init();
                SetTrumpObjList.Add(tmpItem);
            }
        }

        /// <summary>
        /// Any isShowBtnType other than 0 or 1 selects the fight button; for example, 2 and 5
        /// behave the same.
        /// </summary>
        public void OpenView(ZiFuLogType Type, byte isShowBtnType = 0)
        {
            OpenType = Type;
            IsDefense = OpenType == ZiFuLogType.defense;
            //isShowBtnType 0 是都不显示 1 显示开始 2显示战斗
            if (isShowBtnType == 0)
            {
                isShowStart = false;
                isShowFight = false;
            }
            else if (isShowBtnType == 1)
            {
                isShowStart = true;
                isShowFight = false;
            }
            else
            {
                isShowFight = true;
                isShowStart = false;
            }
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            if (NowShow == ZiFuShow.Normal)
            {
                ckb_normal.value = true;
            }
            else
            {
                ckb_God.value = true;
            }
            // Team type codes are 1 for attack and 2 for defense. OnOkClick uses the same codes
            // when it sends the team.
            if (OpenType == ZiFuLogType.attack)
            {
                //如果此时是出战队伍 请求出战队伍
                Singleton<ZiFuMode>.Instance.NowOpenType = 1;
                Singleton<TrumpControl>.Instance.GetTrumpTeamInfo(1);
            }
            else
            {
                Singleton<ZiFuMode>.Instance.NowOpenType = 2;
                Singleton<TrumpControl>.Instance.GetTrumpTeamInfo(2);
            }
            //是否显示星宿防守队伍
            ShowMenberList = IsDefense ? Singleton<ZiFuMode>.Instance.PrefabDefenseList : Singleton<ZiFuMode>.Instance.PrefabAttackList;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clears the chosen enemy when the window closes. OnfightClick does nothing while this
            // id is 0.
            if (Singleton<ZiFuMode>.Instance.NowSelectEnemyId != 0)
            {
                Singleton<ZiFuMode>.Instance.NowSelectEnemyId = 0;
            }
        }

        /// <summary>
        /// Subscribes both handlers. CancelUpdateHandler removes the same two, so the pair must
        /// stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ZiFuMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ZiFuMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        /// <summary>
        /// 更新当前选中神兽队伍的信息
        /// </summary>
        /// <param name="Vo"></param>
        public void SetNewTeamInfo(TrumpVo Vo)
        {
            // With no slot selected, the picked creature is ignored.
            if (Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex == 0) return;
            if (SetTrumpObjList[Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex - 1].Vo != null)
            {
                // The old occupant's id is removed before the new one is shown, so the list no
                // longer marks it as in the team. ShowMenberList is the mode's PrefabDefenseList or
                // PrefabAttackList, the copy being edited; the saved list is left as it is.
                ShowMenberList.Remove(SetTrumpObjList[Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex - 1].Vo.pTrump.id);
            }
            // Fills the selected slot. SetTrumpMenberItemByVo adds the new id and refreshes the
            // totals.
            SetTrumpMenberItemByVo(SetTrumpObjList[Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex - 1], Vo);
            // Moves selection to the first empty slot. If all four are full, the current slot is
            // selected again, so the next pick replaces it. Example: slots 1, 2 and 4 are filled
            // and slot 3 is chosen; after the pick no slot is empty, so slot 3 stays selected.
            if (!AutoSelectTrumpSetFreeItem())
            {
                if (Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex == 0)
                {
                    SetTrumpObjList[0].OnSet(SetTrumpObjList[0].gameObject);
                }
                else
                {
                    SetTrumpObjList[Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex - 1].OnSet(SetTrumpObjList[Singleton<ZiFuMode>.Instance.ZiFuTeamSetIndex - 1].gameObject);
                }
            }
            SetAttackPoint();
        }
        public void ShowAttackChange()
        {

        }
        /// <summary>
        /// 当前释放队伍item界面显示
        /// </summary>
        /// <param name="Vo"></param>
        public void SetTrumpMenberItemByVo(ZiFuRightTeamSetInfoItem item, TrumpVo Vo = null)
        {
            // Init resets the slot before Show. A null Vo leaves the slot empty and adds nothing.
            // The Contains check keeps an id from being listed twice.
            item.Init();
            item.Show(Vo);
            if (Vo != null && !ShowMenberList.Contains(Vo.pTrump.id))
            {
                ShowMenberList.Add(Vo.pTrump.id);
            }
            SetAttackPoint();
        }


        public List<int> LastList = new List<int>();
        public int NowSelect = 0;
        /// <summary>
        /// New and change codes take the same path: they mark the team unsaved and place the
        /// creature in the selected slot. A param that is not a TrumpVo becomes null through the as
        /// cast, which empties that slot.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_NEW_TEAM_INFO)
                {
                    TrumpVo Vo = param as TrumpVo;
                    isSave = false;
                    SetNewTeamInfo(Vo);
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_CHANGE_TEAM_INFO)
                {
                    TrumpVo Vo = param as TrumpVo;
                    isSave = false;
                    SetNewTeamInfo(Vo);
                }
                else if (code == Singleton<ZiFuMode>.Instance.UPDATE_ITEM_ON_SELECT)
                {
                    // Moves the highlight onto the object passed by the selected item, then
                    // recomputes the totals.
                    GameObject go = param as GameObject;
                    SetSelectShow(go);
                    SetAttackPoint();
                }
            }
        }

        /// <summary>
        /// NowAttackSum is the sum over the filled slots. SetAttackSum is the saved team's point
        /// read from ZiFuMode.
        /// </summary>
        ulong NowAttackSum = 0;
        ulong SetAttackSum = 0;
        /// <summary>
        /// 设置攻击力
        /// </summary>
        void SetAttackPoint()
        {
            // Example: saved 1200 and slots 500 + 400 = 900 gives sprite "updown1" and result 300.
            // Slots totalling 1500 give "updown" and 300. Equal totals hide the tag. The larger
            // value is always the minuend, so the unsigned subtraction cannot wrap.
            SetAttackSum = 0;
            NowAttackSum = 0;
            if (IsDefense)
            {
                SetAttackSum = Singleton<ZiFuMode>.Instance.DefensePoint;
            }
            else
            {
                SetAttackSum = Singleton<ZiFuMode>.Instance.AttackPoint;
            }
            for (int i = 0; i < SetTrumpObjList.Count; i++)
            {
                if (SetTrumpObjList[i].Vo != null)
                {
                    NowAttackSum += SetTrumpObjList[i].Vo.pTrump.fightPoint;
                }
            }
            AttackPoint.text = NowAttackSum.ToString();
            ulong NowSum = 0;
            if (SetAttackSum > NowAttackSum)
            {
                NowSum = SetAttackSum - NowAttackSum;
                AttackTag.spriteName = "updown1";
                NGUITools.SetActive(AttackTag, true);
                NGUITools.SetActive(AttackResult, true);
            }
            else if (SetAttackSum == NowAttackSum)
            {
                NowSum = 0;
                NGUITools.SetActive(AttackTag, false);
                NGUITools.SetActive(AttackResult, false);
            }
            else
            {
                NowSum = NowAttackSum - SetAttackSum;
                AttackTag.spriteName = "updown";
                NGUITools.SetActive(AttackTag, true);
                NGUITools.SetActive(AttackResult, true);
            }
            // The tag goes at the label's x plus its width plus 8, at a fixed y of 96.1. It is
            // placed after the text is set so it follows the shown number.
            AttackTag.transform.localPosition = new Vector3(AttackPoint.transform.localPosition.x + AttackPoint.width + 8, 96.1f, 0);
            AttackResult.text = NowSum.ToString();

        }
        public void SetSelectShow(GameObject parents)
        {
            // Reparenting and then resetting the local position and scale centres the marker on
            // the new parent at unit size.
            selectSprite.transform.parent = parents.transform;
            selectSprite.transform.localPosition = Vector3.zero;
            selectSprite.transform.localScale = Vector3.one;
            NGUITools.SetActive(selectSprite, true);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                // Order matters. UpdateTrumpSetList binds ShowMenberList first, and InitItemList's
                // sort and in-team flags read that list.
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_MY_TEAM_LIST)
                {
                    UpdateTrumpSetList();
                    InitItemList(NowShow);
                    SetAttackPoint();
                }
            }
        }

        /// <summary>
        /// 更新队伍信息
        /// </summary>
        void UpdateTrumpSetList()
        {
            // The team is reloaded from the mode's list after the server sends the team. Slots are
            // filled in list order, so the first id goes to slot 1, and the slots after the team
            // are emptied.
            ShowMenberList = IsDefense ? Singleton<ZiFuMode>.Instance.PrefabDefenseList : Singleton<ZiFuMode>.Instance.PrefabAttackList;
            if (ShowMenberList.Count > 0)
            {
                for (int i = 0; i < SetTrumpObjList.Count; i++)
                {
                    if (i < ShowMenberList.Count)
                    {
                        SetTrumpMenberItemByVo(SetTrumpObjList[i], Singleton<TrumpMode>.Instance.GetTrumpById(ShowMenberList[i]));
                    }
                    else
                    {
                        SetTrumpMenberItemByVo(SetTrumpObjList[i], null);
                    }
                }
            }
            else
            {
                for (int i = 0; i < SetTrumpObjList.Count; i++)
                {
                    SetTrumpMenberItemByVo(SetTrumpObjList[i], null);
                }
            }
            // Only when all four slots are filled is slot 1 selected.
            if (!AutoSelectTrumpSetFreeItem())
            {
                SetTrumpObjList[0].OnSet(SetTrumpObjList[0].gameObject);
            }
            SetAttackPoint();
        }
        /// <summary>
        /// 自动选中神兽队列第一个空的选项
        /// </summary>
        /// <returns></returns>
        public bool AutoSelectTrumpSetFreeItem()
        {
            // Scans in slot order. Example: slots 1 and 3 filled selects slot 2. Returns false
            // only when every slot holds a creature.
            for (int i = 0; i < SetTrumpObjList.Count; i++)
            {
                if (SetTrumpObjList[i].Vo == null)
                {
                    SetTrumpObjList[i].OnSet(SetTrumpObjList[i].gameObject);
                    return true;
                }
            }
            return false;
        }

        void SetTrumpMenberItem(GameObject go, int index, TrumpVo trumpVo = null)
        {
            UISprite effectSprite = NGUITools.FindInChild<UISprite>(go, "effect_background");
            UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
            UISprite background = NGUITools.FindInChild<UISprite>(go, "pzk");
            UILabel lv = NGUITools.FindInChild<UILabel>(go, "lv");
            if (trumpVo != null)
            {
                SysTrumpVo vo = trumpVo.SysTrump;
                go.name = trumpVo.pTrump.id.ToString();
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)vo.icon);
                effectSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                effectSprite.spriteName = UIUtils.getItemFrameNameByColor(vo.title) + "1";
                icon.spriteName = vo.icon.ToString();
                background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                background.spriteName = TrumpLogic.GetTrumpColorBorder(vo.title);
                lv.text = "Lv." + trumpVo.Level;
                NGUITools.SetActive(lv, true);
            }
            else
            {
                LastList.Add(index);
                icon.atlas = null;
                effectSprite.atlas = null;
                background.atlas = null;
                NGUITools.SetActive(lv, false);
            }
        }

        void InitItemList(ZiFuShow ShowType)
        {
            // Both placeholders are hidden first, so only the one for an empty list shows.
            NoneNormal.SetActive(false);
            NoneShenShou.SetActive(false);
            List<TrumpVo> List;
            if (ShowType == ZiFuShow.Normal)
            {
                List = Singleton<TrumpMode>.Instance.NorMalList;
            }
            else
            {
                List = Singleton<TrumpMode>.Instance.ShenShouList;
            }
            // Sorts TrumpMode's own list in place, using the team membership that ShowMenberList
            // holds at this moment.
            List.Sort(SortTrumpVoList);
            // Hides every row first, so rows beyond the new list's length stay hidden.
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }
            if (List.Count == 0)
            {
                if (ShowType == ZiFuShow.Normal)
                {
                    NoneNormal.SetActive(true);
                }
                else
                {
                    NoneShenShou.SetActive(true);
                }
                return;
            }
            for (int i = 0; i < List.Count; i++)
            {
                if (i < ItemList.Count)
                {
                    ItemList[i].Init();
                    // The third argument tells the row whether its creature is already in the
                    // team.
                    ItemList[i].SetInfo(List[i], OpenType, ShowMenberList.Contains(List[i].pTrump.id));
                    ItemList[i].gameObject.SetActive(true);
                }
                else
                {
                    // Grows the row pool by cloning the template under Grid. Rows are never
                    // destroyed and are reused by index on later fills.
                    ZiFuSetTrumpItem item = NGUITools.AddMissingComponent<ZiFuSetTrumpItem>(NGUITools.AddChild(Grid.gameObject, TrumpItem.gameObject));
                    ItemList.Add(item);
                    item.Init();
                    item.SetInfo(List[i], OpenType, ShowMenberList.Contains(List[i].pTrump.id));
                    item.gameObject.SetActive(true);
                }
            }
            // Lays out the grid again once the set of visible rows has changed.
            Grid.Reposition();
        }

        /// <summary>
        /// Puts team members first, then orders each group by fightPoint, highest first. Example: a
        /// in the team with 100 and b not in it with 900 gives -1, so a comes first. Equal points
        /// return 0, and List.Sort may then swap those rows.
        /// </summary>
        int SortTrumpVoList(TrumpVo a, TrumpVo b)
        {
            //先把星宿防守队伍的排到前面
            if (ShowMenberList.Contains(a.pTrump.id) && !ShowMenberList.Contains(b.pTrump.id))
            {
                return -1;
            }
            else if (!ShowMenberList.Contains(a.pTrump.id) && ShowMenberList.Contains(b.pTrump.id))
            {
                return 1;
            }
            else if (ShowMenberList.Contains(a.pTrump.id) && ShowMenberList.Contains(b.pTrump.id))
            {
                if (a.pTrump.fightPoint > b.pTrump.fightPoint)
                {
                    return -1;
                }
                else if (a.pTrump.fightPoint < b.pTrump.fightPoint)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (a.pTrump.fightPoint > b.pTrump.fightPoint)
                {
                    return -1;
                }
                else if (a.pTrump.fightPoint < b.pTrump.fightPoint)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// If the team has unsaved edits, it is saved through OkCallBack with ZiFuMode's flags set.
        /// Otherwise the saved DefenseList is used: an empty list shows a message, and a non-empty
        /// one sends the refine start and closes the window. DefenseList is used whichever OpenType
        /// is open.
        /// </summary>
        void OnStartClick(GameObject go)
        {
            if (!isSave)
            {
                OkCallBack();
            }
            else
            {
                if (Singleton<ZiFuMode>.Instance.DefenseList.Count == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ZiFuTeamSetView_700"));
                }
                else
                {
                    Singleton<ZiFuControl>.Instance.SendStartRefine(Singleton<ZiFuMode>.Instance.DefenseList);
                    CloseView();
                }
            }
        }


        void OkCallBack()
        {
            Singleton<ZiFuMode>.Instance.isSendLiBao = true;       //表示在设置出战队伍时候点开始排序 开始排序后发送礼包
            Singleton<ZiFuMode>.Instance.StartAfterSave = true;    //排序后调整出战队伍
            OnOkClick(null);
        }

        void CancalCallBack()
        {
            // Unsaved changes are dropped by copying the saved team again and rebuilding the slots
            // from it.
            isSave = true;
            if (IsDefense)
            {
                // UpdateTrumpSetList then binds ShowMenberList to this new list, so later edits
                // leave DefenseList or AttackList untouched.
                Singleton<ZiFuMode>.Instance.PrefabDefenseList = new List<uint>(Singleton<ZiFuMode>.Instance.DefenseList);
            }
            else
            {
                Singleton<ZiFuMode>.Instance.PrefabAttackList = new List<uint>(Singleton<ZiFuMode>.Instance.AttackList);
            }
            UpdateTrumpSetList();
        }


        /// <summary>
        /// Needs a chosen enemy and a non-empty saved AttackList. It sends the saved list, not the
        /// current slots.
        /// </summary>
        void OnfightClick(GameObject go)
        {
            if (Singleton<ZiFuMode>.Instance.NowSelectEnemyId == 0)
            {
                return;
            }
            if (Singleton<ZiFuMode>.Instance.AttackList.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ZiFuTeamSetView_800"));
            }
            else
            {
                Singleton<ZiFuControl>.Instance.RequestAttack(Singleton<ZiFuMode>.Instance.NowSelectEnemyId, Singleton<ZiFuMode>.Instance.AttackList);
                CloseView();
            }
        }

        /// <summary>
        /// 点保存
        /// </summary>
        /// <param name="go"></param>
        void OnOkClick(GameObject go)
        {
            // Collects ids in slot order and skips empty slots. Example: slots 1 and 3 filled
            // gives two ids. An empty team sends an empty list.
            List<uint> ListTrumpId = new List<uint>();
            for (int i = 0; i < SetTrumpObjList.Count; i++)
            {
                if (SetTrumpObjList[i].Vo != null)
                {
                    ListTrumpId.Add(SetTrumpObjList[i].Vo.pTrump.id);
                }
            }
            byte teamType = IsDefense ? (byte)2 : (byte)1;
            // isSave becomes true as soon as the team is sent. The window closes without waiting
            // for a reply.
            isSave = true;
            Singleton<TrumpControl>.Instance.SendNewTrumpTeamInfo(teamType, ListTrumpId);
            CloseView();

        }

        /// <summary>
        /// 性格切换
        /// </summary>
        /// <param name="state"></param>
        void OnStateChange(bool state)
        {
            // The toggle being switched off is ignored, so a switch refills the list once, from
            // the toggle turned on.
            if (!state)
            {
                return;
            }
            if (UIToggle.current == ckb_normal)
            {
                NowShow = ZiFuShow.Normal;
            }
            else if (UIToggle.current == ckb_God)
            {
                NowShow = ZiFuShow.ShenShou;
            }
            // Hides the marker, because the rows it may sit on are about to be refilled.
            NGUITools.SetActive(selectSprite, false);
            InitItemList(NowShow);
        }
    }
}
