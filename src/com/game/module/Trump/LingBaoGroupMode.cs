/*
 * Keeps client state for lingbao (trump) battle groups and runs a full-screen panel for editing
 * one group. LingBaoGroupMode stores the server's set for each group type, the active trump list
 * and an open/closed slot layout. It raises DataUpdate codes when server messages arrive.
 * LingBaoGroupPanel is opened through ShowPanel, which builds a LingBaoGroupView for one group
 * type; for DOU_ZHAN_FA_CHANG it first waits for a mode update whose code equals that type's
 * numeric value. On confirm, the panel raises that same code and passes the view's LingBaoGroupVO
 * to the caller's callback.
 */
using System;
using com.game.module.test;
using com.game.vo;
using Proto;
using com.game;
using Com.Game.Module.Trump;
using PCustomDataType;
using Com.Game.Utils;
using com.game.Public.Message;
using com.elrinia.bases.display.character;
using System.Collections.Generic;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class LingBaoGroupMode : BaseMode<LingBaoGroupMode>
{
    /// <summary>
    /// These codes go out on the same dataUpdated event that LingBaoGroupPanel compares against
    /// group-type numeric values.
    /// </summary>
    public const int UPDATE_PET_GROUP = 9001;
    public const int UPDATE_PET_ACTIVE = 1;

    /// <summary>
    /// Keyed by the set byte of each received PTrumpSet cast to the enum; a later message replaces
    /// the entry for the same type.
    /// </summary>
    public Dictionary<TRUMP_GROUP_TYPE, PTrumpSet> groupDic;
    public List<List<TrumpVo>> PetGroup;
    public List<TrumpVo> lingbaoVoList;
    public List<TrumpVo> trumpVoList;
    /// <summary>
    /// Filled by initConfig with two rows of two entries; SetGroupOpenState toggles their isOpen
    /// flags.
    /// </summary>
    public List<List<LingBaoGroupConfigVO>> groupConfig; 
    public const int groupNum = 2;
    /// <summary>
    /// Row width used by GetGroupIndex to turn a 1-based group/set pair into a flat index.
    /// </summary>
    public const int groupItemNum = 2;

    /// <summary>
    /// Not created by the constructor, so it stays null until UpdateActiveTrump runs; the getters
    /// only read its first entry.
    /// </summary>
    public List<PTrumpSetInfo> activeTrumpList;


	public LingBaoGroupMode()
	{
        groupDic = new Dictionary<TRUMP_GROUP_TYPE, PTrumpSet>();
        PetGroup = new List<List<TrumpVo>>();
        lingbaoVoList = new List<TrumpVo>();
        trumpVoList = new List<TrumpVo>();
        groupConfig = new List<List<LingBaoGroupConfigVO>>();
	}


    /// <summary>
    /// The message content is not read; subscribers are only told to refresh their group data.
    /// </summary>
    public void AdjustGroupData(TrumpAdjustAssistMsg_38_7 msg)
    {
        DataUpdate(UPDATE_PET_GROUP);
    }

    /// <summary>
    /// Matches the first active entry's trumpId against the player's pet list and returns the first
    /// pet whose TrumpVo has it. Returns null when there are no pets, no active entries or no
    /// match. UpdateActiveTrump must have run first, because activeTrumpList.Count is read without
    /// a null check.
    /// </summary>
    public TrumpVo GetActiveTrumpVo()
    {
        var list = AppMap.Instance.me.PetList;

        if (list.Count > 0 && activeTrumpList.Count > 0)
        {
            foreach (var item in list)
            {
                var vo = item.GetMeVoByType<TrumpVo>();
                if (vo.trumpId == activeTrumpList[0].trumpId)
                {
                    return vo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first assist whose val equals id; the break ends the loop there, so later
    /// duplicates stay in the list.
    /// </summary>
    public void RemoveTrumpFromSetById(uint id,PTrumpSet set)
    {
        for (int i = 0; i < set.assistList.Count; i++)
        {
            if (set.assistList[i].val == id)
            {
                set.assistList.RemoveAt(i);
                break;
            }
        }
    }

    public void UpdateActiveTrump(List<PTrumpSetInfo> trumpList)
    {
        // Stores the caller's list reference, so later changes the caller makes to that list show
        // up here.
        activeTrumpList = trumpList;
        DataUpdate(UPDATE_PET_ACTIVE);
    }

    /// <summary>
    /// Returns the set byte of the first active entry, or 0 when there is none.
    /// </summary>
    public int GetActiveTrumpSet()
    {
        if (activeTrumpList != null && activeTrumpList.Count > 0)
            return activeTrumpList[0].set;

        return 0;
    }

    /// <summary>
    /// Each set is stored under its own type, and subscribers get one UPDATE_PET_GROUP after the
    /// whole list is applied.
    /// </summary>
    public void setGroupData(TrumpSetInfoMsg_38_8 msg)
    {
        foreach (var item in msg.list)
        {
            TRUMP_GROUP_TYPE group = (TRUMP_GROUP_TYPE)item.set;
            groupDic[group] = item;
        }
        DataUpdate(UPDATE_PET_GROUP);
    }

    public PTrumpSet GetGroupData(TRUMP_GROUP_TYPE type)
    {
        if (groupDic.ContainsKey(type))
        {
            return groupDic[type];
        }
        return null;
    }

    /// <summary>
    /// The new set is not put into groupDic; the caller decides where to keep it. mainId keeps its
    /// default value.
    /// </summary>
    public PTrumpSet CreateGorup(TRUMP_GROUP_TYPE type)
    {
        PTrumpSet ptrumpSet = new PTrumpSet() { set = (byte)type, assistList = new List<PKeyValue>() };

        return ptrumpSet;
    }

    //检查该法宝是否已经在战斗队里
    public bool CheckIsInBattle(uint id, TRUMP_GROUP_TYPE group)
    {
        // True when id is the set's main trump or any assist; false when this group type has no
        // stored set.
        var set = GetGroupData(group);
        if (set !=null)
        {
            if (set.mainId == id)
            {
                return true;
            }

            foreach (var item in set.assistList)
            {
                if (item.val == id)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both arguments are 1-based. For example, group 2 and set 1 give (2-1)*2+(1-1) = 2, and group
    /// 1 and set 2 give 1.
    /// </summary>
    public static int GetGroupIndex(byte group,byte set)
    {
        return (group - 1) * groupItemNum + (set - 1);
    }

    /// <summary>
    /// Every call appends two more rows, so it is meant to run once; the first entry has an empty
    /// label and the others take localized words.
    /// </summary>
    public void initConfig()
    {
        groupConfig.Add(new List<LingBaoGroupConfigVO>());
        groupConfig.Add(new List<LingBaoGroupConfigVO>());

        groupConfig[0].Add(new LingBaoGroupConfigVO(9, string.Empty));
        groupConfig[0].Add(new LingBaoGroupConfigVO(40, LanguageManager.GetWord("LingBaoGroupMode_100")));
        groupConfig[1].Add(new LingBaoGroupConfigVO(50, LanguageManager.GetWord("LingBaoGroupMode_200")));
        groupConfig[1].Add(new LingBaoGroupConfigVO(55, LanguageManager.GetWord("LingBaoGroupMode_300")));
    }


    //初始化法宝列表
    public void initAllVO()
    {
        // Replaces both lists with the ones TrumpMode returns instead of merging them.
        lingbaoVoList = Singleton<TrumpMode>.Instance.GetAllLingBao();
        trumpVoList = Singleton<TrumpMode>.Instance.GetAllTrump();
    }

    public List<PTrumpSet> GetGroupPTrumpSetList(TRUMP_GROUP_TYPE type)
    {
        LingBaoGroupVO vo = null;
        return GetGroupPTrumpSetList(vo);
    }

    /// <summary>
    /// Adds one empty PTrumpSet for each slot whose lingbaoID is nonzero, and returns an empty list
    /// for a null vo. For example, rows [5,0] and [7,8] give three sets.
    /// </summary>
    public List<PTrumpSet> GetGroupPTrumpSetList(LingBaoGroupVO vo)
    {
        List<PTrumpSet> list = new List<PTrumpSet>();
        if (vo == null)
            return list;

        //生成3-1法宝战斗阵列
        for (int i = 0; i < vo.group.Count; i++)
        {
            var item = vo.group[i];
            for (int j = 0; j < item.Count; j++)
            {
                var item2 = item[j];
                if (item2.lingbaoID == 0)
                    continue;
                PTrumpSet p = new PTrumpSet();

                list.Add(p);
            }
        }

        return list;
    }

    /// <summary>
    /// Rows before row group-1 are fully opened; in row group-1 only indexes below set stay open;
    /// rows from index group on are left untouched. For example, group=2 and set=1 opens both
    /// entries of row 0 and entry 0 of row 1, and closes entry 1 of row 1. A group above the row
    /// count throws.
    /// </summary>
    public void SetGroupOpenState(int group,int set)
    {
        for (int i = 0; i < group; i++)
        {
            var list = groupConfig[i];
            for (int j = 0; j < list.Count; j++)
            {
                var item = list[j];
                item.isOpen = true;
                //特殊判断处理　
                if (i == group - 1 && j >= set)
                {
                    item.isOpen = false;
                }
            }
        }
    }


    public uint getPetHp(TRUMP_GROUP_TYPE type,uint id)
    {
        if (groupDic.ContainsKey(type))
        {
            var vo = default(LingBaoGroupVO);
            if (vo != null && vo.hpData.ContainsKey(id))
            {
                return vo.hpData[id];
            }
        }
        return 10000;
    }

    public PTrump getTheirTrump(TRUMP_GROUP_TYPE type, uint id)
    {
        if (groupDic.ContainsKey(type))
        {
            var vo = default(LingBaoGroupVO);
            if (vo != null && vo.theirTrumpDic.ContainsKey(id))
            {
                return vo.theirTrumpDic[id];
            }
        }
        return null;
    }

    public void FirstGetLingBao(uint id)
    {

    }

    public void clearTempVO()
    {

    }
}


namespace Com.Game.Module.Trump
{
    /// <summary>
    /// ShowPanel must run before Init, because Init reads lingBaoView.groupType and builds the
    /// view.
    /// </summary>
    public class LingBaoGroupPanel : BaseView<LingBaoGroupPanel>
    {
        private UIGrid funcGrid;
        private UIToggle allBtn;
        private UIToggle rentBtn;
        private LingBaoGroupView lingBaoView;

        public Action<LingBaoGroupVO> OKHandler;

        /// <summary>
        /// btnOkLabel holds a label set before the UI exists; Init applies it and
        /// HandleBeforeCloseView clears it.
        /// </summary>
        Button btn_ok;

        string btnOkLabel = string.Empty;

        public override string url
        {
            get { return "UI/Trump/LingBaoGroupPanel.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Controls are wired before buildView runs. For the four arena-like types the rent toggle
        /// is hidden and the grid is repositioned to close the gap. The confirm label comes from a
        /// preset btnOkLabel if one exists, otherwise from one of two localized words chosen by
        /// group type.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            funcGrid = FindInChild<UIGrid>("function");
            allBtn = FindInChild<UIToggle>("function/all");
            rentBtn = FindInChild<UIToggle>("function/rent");
            allBtn.onStateChange = OnToggleChange;
            rentBtn.onStateChange = OnToggleChange;
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OkBtnClick;

            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.DianFengDuiJue || lingBaoView.groupType == TRUMP_GROUP_TYPE.FENG_YUN_BANG || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuDefense)
            {
                rentBtn.SetActive(false);
                funcGrid.Reposition();
            }

            allBtn.value = true;

            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.Temp || lingBaoView.groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG || lingBaoView.groupType == TRUMP_GROUP_TYPE.NORMAL || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack)
            {
                if (string.IsNullOrEmpty(btnOkLabel))
                {
                    SetOkBtnLabel(LanguageManager.GetWord("LingBaoGroupPanel_100"));
                }
                else
                {
                    SetOkBtnLabel(btnOkLabel);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(btnOkLabel))
                {
                    SetOkBtnLabel(LanguageManager.GetWord("LingBaoGroupPanel_200"));
                }
                else
                {
                    SetOkBtnLabel(btnOkLabel);
                }
            }
            
            lingBaoView.buildView(FindChild("LingBaoGroup"));
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing the label here means a label preset for one opening does not carry over to
            // the next.
            btnOkLabel = string.Empty;
        }

        public override void RegisterUpdateHandler()
        {
            // In this code only ShowPanel calls this, and only for DOU_ZHAN_FA_CHANG.
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Any mode update whose code equals this panel's group type counts as "data ready": the
        /// waiting view is closed and the panel opens.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == (int)lingBaoView.groupType)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                OpenView();
            }
        }

        /// <summary>
        /// A new LingBaoGroupView is made on every call. Temp clears the mode's temporary data and
        /// opens at once, while DOU_ZHAN_FA_CHANG shows the waiting view and opens later through
        /// DataUpdated.
        /// </summary>
        public void ShowPanel(TRUMP_GROUP_TYPE groupType = TRUMP_GROUP_TYPE.Temp, Action<LingBaoGroupVO> callback = null)
        {
            OKHandler = callback;

            lingBaoView = new LingBaoGroupView();
            lingBaoView.groupType = groupType;

            if (groupType == TRUMP_GROUP_TYPE.Temp)
            {
                Singleton<LingBaoGroupMode>.Instance.clearTempVO();
            }
            else if (groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                RegisterUpdateHandler();
                return;
            }
            OpenView();
        }

        /// <summary>
        /// Before Init, btn_ok is still null, so only the stored label changes and Init applies it
        /// later.
        /// </summary>
        public void SetOkBtnLabel(string str)
        {
            btnOkLabel = str;
            if (btn_ok != null)
            {
                btn_ok.label.text = btnOkLabel;
            }
        }

        /// <summary>
        /// The checks run in order and either one stops the confirm with a message: for
        /// DOU_ZHAN_FA_CHANG, any slot with hp 0; for ZiFu types, no filled slot. Then non-Temp
        /// types raise their code, the callback gets groupVO, and the panel closes unless the type
        /// is ZiFuAttack.
        /// </summary>
        void OkBtnClick(GameObject go)
        {
            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG)
            {
                if (lingBaoView.groupVO.isHaveNullHpLingBao())
                {
                    MessageManager.Show(LanguageManager.GetWord("LingBaoGroupPanel_300"));
                    return;
                }
            }

            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuDefense)
            {
                if (!lingBaoView.groupVO.CheckContainOnePet())
                {
                    MessageManager.Show(LanguageManager.GetWord("LingBaoGroupPanel_400"));
                    return;
                }
            }


            if (lingBaoView.groupType != TRUMP_GROUP_TYPE.Temp)
            {
                Singleton<LingBaoGroupMode>.Instance.DataUpdate((int)lingBaoView.groupType);
            }
            if (OKHandler != null)
            {
                OKHandler(lingBaoView.groupVO);
            }

            if (lingBaoView.groupType != TRUMP_GROUP_TYPE.ZiFuAttack)
                CloseView();
        }

        /// <summary>
        /// Only the toggle that turns on acts, so each switch sets the view type once.
        /// </summary>
        void OnToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == allBtn)
                    lingBaoView.lingBaoViewType = LingBaoViewType.ALL;
                else
                    lingBaoView.lingBaoViewType = LingBaoViewType.RENT;
            }
        }

        public override void Clear()
        {
            // The view is cleared before the base teardown.
            lingBaoView.Clear();
            base.Clear();
        }
    }

    /// <summary>
    /// group is a list of rows of slots. hpData and theirTrumpDic are dictionaries that clone and
    /// covent pass on to the new object as the same references.
    /// </summary>
    public class LingBaoGroupVO
    {

        public List<List<LingBaoGroupItemVO>> group;

        public Dictionary<uint, uint> hpData;

        public Dictionary<uint, PTrump> theirTrumpDic;

        public TRUMP_GROUP_TYPE groupType;

        /// <summary>
        /// True when any slot's trumpIDList contains id.
        /// </summary>
        public bool CheckTrumpByID(uint id)
        {
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    if (item2.trumpIDList.IndexOf(id) != -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when at least one slot has a lingbaoID above zero.
        /// </summary>
        public bool CheckContainOnePet()
        {
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    if (item2.lingbaoID > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool CheckContainPetById(uint id)
        {
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    if (item2.lingbaoID == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void RemoveTrumpID(uint id)
        {
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    // List.Remove drops only the first copy of id in each slot.
                    item2.trumpIDList.Remove(id);
                }
            }
        }

        /// <summary>
        /// Zero ids of empty slots are kept, so the result has one entry per slot in row order.
        /// </summary>
        public List<uint> GetLingBaoIDList()
        {
            List<uint> list= new List<uint>();
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    list.Add(item2.lingbaoID);
                }
            }
            return list;
        }

        public List<LingBaoGroupItemVO> GetLingBaoVOList()
        {
            List<LingBaoGroupItemVO> list = new List<LingBaoGroupItemVO>();
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    list.Add(item2);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取3-1自符战斗队列
        /// </summary>
        public List<TrumpVo> GetZiFuLingBaoList()
        {
            // Each filled slot gives one TrumpVo built from that slot's lingbao followed by its
            // trumps, all looked up in the NORMAL group.
            List<TrumpVo> list = new List<TrumpVo>();

            List<PTrump> temp = new List<PTrump>();

            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    if (item2.lingbaoID <= 0)
                        continue;

                    // temp is reused, so it is cleared for each slot to keep earlier slots'
                    // entries out of the next call.
                    temp.Clear();

                    //找到法宝
                    temp.Add(Singleton<TrumpChoiceMode>.Instance.getPTrumpById(item2.lingbaoID, TRUMP_GROUP_TYPE.NORMAL));
                    foreach (var item3 in item2.trumpIDList)
                    {
                        temp.Add(Singleton<TrumpChoiceMode>.Instance.getPTrumpById(item3, TRUMP_GROUP_TYPE.NORMAL));
                    }

                    //生成VO
                    list.Add(TrumpLogic.GeneralActiveTrumpVo(temp, 0, true));

                }
            }

            return list;
        }

        /// <summary>
        /// 无光状态的法宝对局中不能选
        /// </summary>
        public bool isHaveNullHpLingBao()
        {
            // Slots with no hp entry count as usable; a null hpData makes the result false.
            foreach (var item in group)
            {
                foreach (var item2 in item)
                {
                    if (hpData != null && hpData.ContainsKey(item2.lingbaoID))
                    {
                        if (hpData[item2.lingbaoID] == 0)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Flattens all rows into one row without cloning the items, so both objects edit the same
        /// slot objects. For example, two rows of two become one row of four.
        /// </summary>
        public LingBaoGroupVO covent()
        {
            LingBaoGroupVO vo = new LingBaoGroupVO();
            vo.hpData = this.hpData;
            vo.theirTrumpDic = theirTrumpDic;
            vo.groupType = groupType;
            vo.group = new List<List<LingBaoGroupItemVO>>();

            var newlist = new List<LingBaoGroupItemVO>();

            foreach (var item in this.group)
            {
                foreach (var item2 in item)
                {
                    newlist.Add(item2);
                }
            }

            vo.group.Add(newlist);

            return vo;
        }

        /// <summary>
        /// The row lists are new and each item is cloned, but hpData and theirTrumpDic are the same
        /// dictionaries as in the source.
        /// </summary>
        public LingBaoGroupVO clone()
        {
            LingBaoGroupVO vo = new LingBaoGroupVO();
            vo.hpData = this.hpData;
            vo.theirTrumpDic = theirTrumpDic;
            vo.groupType = groupType;
            vo.group = new List<List<LingBaoGroupItemVO>>();

            foreach (var item in this.group)
            {
                var newlist = new List<LingBaoGroupItemVO>();
                foreach (var item2 in item)
                {
                    newlist.Add(item2.clone());
                }

                vo.group.Add(newlist);
            }

            return vo;
        }
    }
}
