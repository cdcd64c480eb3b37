/*
 * Contract panel with four toggle tabs, one per contract type, and a pooled list of the selected
 * type's levels. Each tab is labelled with the total attribute its completed contracts give.
 * Opening the view requests contract info, and the mode's UPDATE_CONTRACT_INFO event then
 * refreshes every tab label and the current list. Tab red dots are polled from
 * ContractMode.redPointDic about once a second rather than pushed.
 */
namespace com.game.module.Contract
{
    using com.game.data;
    using com.game.manager;
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.module.test;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    public class ContractView : BaseView<ContractView>
    {
        private UIToggle ckb_atk;
        private UIToggle ckb_hp;
        private UIToggle ckb_defM;
        private UIToggle ckb_defP;
        /// <summary>
        /// Starts on HP; InitListView builds this tab's list and switches its toggle on.
        /// </summary>
        private ContractType selectType = ContractType.TYPE_HP;
        private ItemAsynCreater contLineList;
        private Dictionary<ContractType, UIToggle> tabDic = new Dictionary<ContractType, UIToggle>();
        /// <summary>
        /// Time.time of the last red-dot refresh, used to throttle Update.
        /// </summary>
        private float lastUpTime;

        /// <summary>
        /// The name comes from the first attribute of the type's level 1 row, with one attribute id
        /// replaced by a language word. The value sums each cached level's per-count attribute
        /// times n; for example, 5 per count with n 3 plus 8 per count with n 2 gives 31.
        /// </summary>
        private void CalcAttrByType(ContractType type, out string name, out int val)
        {
            SysContractVo contractVO = BaseDataMgr.instance.GetContractVO((int) type, 1);
            name = PlayerConst.getPropertyNameById((PropertyConst) ((int) contractVO.att[0]), true);
            if (contractVO.att[0] == 0x21)
            {
                name = LanguageManager.GetWord("ContractView_100");
            }
            val = 0;
            Dictionary<int, PContract> contracts = null;
            Singleton<ContractMode>.Instance.dic.TryGetValue(type, out contracts);
            if ((contracts != null) && (contracts.Count > 0))
            {
                foreach (PContract pc in contracts.Values)
                {
                    SysContractVo vo2 = BaseDataMgr.instance.GetContractVO(pc.type, pc.lvl);
                    val += ((int) vo2.att[1]) * pc.n;
                }
            }
        }

        public override void CancelUpdateHandler()
        {
            // Mirrors RegisterUpdateHandler so the same handler is detached.
            Singleton<ContractMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.Instance_dataUpdatedWithParam);
        }

        protected override void HandleAfterOpenView()
        {
            // The reply refreshes the labels and the list through the update event.
            Singleton<ContractControl>.Instance.ReqContractInfo();
        }

        protected override void Init()
        {
            this.ckb_atk = base.FindInChild<UIToggle>("AttrGrid/ckb_atk");
            this.ckb_hp = base.FindInChild<UIToggle>("AttrGrid/ckb_hp");
            this.ckb_defM = base.FindInChild<UIToggle>("AttrGrid/ckb_defM");
            this.ckb_defP = base.FindInChild<UIToggle>("AttrGrid/ckb_defP");
            this.tabDic[ContractType.TYPE_HP] = this.ckb_hp;
            this.tabDic[ContractType.TYPE_ATK] = this.ckb_atk;
            this.tabDic[ContractType.TYPE_DEF_M] = this.ckb_defM;
            this.tabDic[ContractType.TYPE_DEF_P] = this.ckb_defP;
            // ItemAsynCreater is added if missing and given the item template used to fill the
            // pooled rows.
            this.contLineList = NGUITools.AddMissingComponent<ItemAsynCreater>(base.FindChild("panel/list"));
            this.contLineList.itemTemplete = NGUITools.FindChild(this.contLineList.gameObject, "item");
            this.InitListView();
        }

        private void InitListView()
        {
            foreach (ContractType type in this.tabDic.Keys)
            {
                UIToggle t = this.tabDic[type];
                // Storing the type on each toggle lets the shared OnStateChange tell which tab
                // fired.
                t.parameter = type;
                t.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
            }
            this.UpdateContractListByType(this.selectType);
            // The list is already built for selectType, so if switching this toggle on raises
            // OnStateChange, the type matches and no rebuild follows.
            this.tabDic[this.selectType].value = true;
        }

        private void Instance_dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == ContractMode.UPDATE_CONTRACT_INFO)
            {
                this.UpdateInfo();
            }
        }

        private void OnStateChange(bool state)
        {
            // A state of false is ignored, so only the tab being selected rebuilds the list.
            if (state)
            {
                UIToggle toggle = UIToggle.current;
                ContractType type = (ContractType) toggle.parameter;
                if (this.selectType != type)
                {
                    this.UpdateContractListByType(type);
                    this.selectType = type;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ContractMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.Instance_dataUpdatedWithParam);
        }

        private void UpdateAttrByType(ContractType type)
        {
            UILabel label = this.tabDic[type].FindInChild<UILabel>("label");
            string name = string.Empty;
            int val = 0;
            this.CalcAttrByType(type, out name, out val);
            // Shows the name and value through ColorConst.Attr_Format, with a full-width colon
            // after the name.
            label.text = string.Format(ColorConst.Attr_Format, name + "：", val);
        }

        private void UpdateContractListByType(ContractType type)
        {
            Dictionary<int, PContract> contracts = null;
            // A type with no server data leaves contracts null, so every row is shown without
            // progress.
            if (Singleton<ContractMode>.Instance.dic.ContainsKey(type))
            {
                contracts = Singleton<ContractMode>.Instance.dic[type];
            }
            List<SysContractVo> list = BaseDataMgr.instance.GetContractDic()[type];
            this.contLineList.SetItemListActive(false);
            for (int i = 0; i < list.Count; i++)
            {
                SysContractVo vo = list[i];
                // Pool items are reused by index, so each row is refilled with its level's table
                // row and cached progress, or null if none; rows past this type's levels stay hidden.
                ContractLineView poolItem = this.contLineList.GetPoolItem<ContractLineView>(i);
                PContract contract = null;
                if (contracts != null)
                {
                    contracts.TryGetValue((int) vo.lvl, out contract);
                }
                poolItem.SetInfo(vo, contract);
            }
            this.contLineList.Reposition();
        }

        public override void Update()
        {
            // Runs about once per second, since redPointDic only changes when ShowTips recomputes.
            if ((Time.time - this.lastUpTime) > 1f)
            {
                this.UpdateRedPoint();
                this.lastUpTime = Time.time;
            }
        }

        private void UpdateRedPoint()
        {
            foreach (ContractType type in this.tabDic.Keys)
            {
                UIToggle toggle = this.tabDic[type];
                uint redPointLvl = 0;
                Singleton<ContractMode>.Instance.redPointDic.TryGetValue(type, out redPointLvl);
                // The dot child "hhhd" is shown when a level was flagged; a type missing from the
                // dictionary reads as 0 and hides it.
                toggle.FindChild("hhhd").SetActive(redPointLvl != 0);
            }
        }

        private void UpdateInfo()
        {
            foreach (ContractType type in this.tabDic.Keys)
            {
                this.UpdateAttrByType(type);
            }
            // All four labels are refreshed because a reply may change any type, but only the
            // visible list is rebuilt.
            this.UpdateContractListByType(this.selectType);
        }

        public override bool isDestroy
        {
            get
            {
                return false;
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
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 0xba;
            }
        }
    }
}
