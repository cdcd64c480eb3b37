/*
 * Tracks the goods the player has equipped as constellations and decides whether the constellation
 * red tip, bubble and arrow should show. Equipment changes arrive through UpdateEquipsInfo,
 * RemoveEquips and UpdateExtraCount. These edit equipList or ExtraCount and then notify listeners
 * through DataUpdate with one of the codes declared below. The red tip is cached: ShowTips
 * recomputes only while isUpdateShowTips is set, comparing the open slot count from
 * getConstellationOpenCount with equipList and with the stronger bag candidates counted by
 * GetConstellationCountInBag. GetPropertys folds the properties of every equipped item into
 * per-property totals.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.Public.core;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;

// ConstellationMode
namespace com.game.module.Constellation {
    class ConstellationMode : BaseMode<ConstellationMode> {
        
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which change happened;
        /// CHECK_RED_TIPS_CONSTE is the one sent by SetRedTips.
        /// </summary>
        public const byte UPDATE_LIST = 1;
        public const byte UPDATE_EXTRA_COUNT = 2;
        public const byte UPDATE_RELOAD_SIMPLEBAG = 3;
        public static int CHECK_RED_TIPS_CONSTE = 5;
        byte cor;

        public bool IsShowView;
        /// <summary>
        /// Extra slots added on top of the level-unlocked ones in getConstellationOpenCount; within
        /// this class it is set only through UpdateExtraCount.
        /// </summary>
        public byte ExtraCount { get { return cor; } private set { cor = value; } }
        /// <summary>
        /// When true, the next ShowTips read recomputes the tip instead of returning the cached
        /// _showTips; equipment updates set it back to true.
        /// </summary>
        public bool isUpdateShowTips = true;
        bool isShowArrow = true;
        bool _showTips;

        public ConstellationMode() {
        
        }

        /// <summary>
        /// Out
        /// </summary>
        public bool isShowConstellation;
        public bool isShowCanChange;

        public void SetRedTips() {
            
            // With the feature locked (open id 142) the tip is forced off and no DataUpdate is
            // sent.
            if (!OpenLevelLimitManager.CheckOpenState(142)) {
                isShowConstellation = false;
                return;
            }
            
            // 只有星纹背包里有更高战力的替换装备原亮起期间关掉星纹（或什么舍弃、取下），以解决情况“很多人都没能一次性都强化穿戴好的情况下，基本都会触发一次星纹升级提示，不希望看到每次操作强化穿戴下游戏右上角都亮星纹图标的情况”
            var v = ShowTips;
            // The bubble effect is requested only on a false-to-true change, so repeated calls
            // while the tip stays on do not retrigger it.
            if (!isShowConstellation && v)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;//出现星纹泡泡效果
            }
   
            isShowConstellation = v;   
            DataUpdate(CHECK_RED_TIPS_CONSTE);
        }

        /// <summary>
        /// 界面红点的显示
        /// </summary>
        public override bool ShowTips {
            get {
                if (!OpenLevelLimitManager.CheckOpenState(142)) {
                    return false;
                }

                if (!isUpdateShowTips) {
                    return _showTips;
                }
                // Cleared before computing, so later reads reuse _showTips until an equipment
                // update sets the flag again.
                isUpdateShowTips = false;
                int openCount = getConstellationOpenCount();
                // Example: 6 open slots, 6 equipped and one qualifying bag item gives true; 7
                // equipped with 6 open gives false whatever the bag holds.
                _showTips = equipList.Count <= openCount && GetConstellationCountInBag() > 0;
                return _showTips;
            }
        }

        /// <summary>
        /// 当前背包中是否需要弹出箭头， 
        /// </summary>
        public bool IsShowArrow {
            get {
                return isShowArrow;
            }
            set {
                isShowArrow = value;
            }
        }

        private string names;

        /// <summary>
        /// 星宿名称
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetConstellationName(int index)
        {
            // Table ids start at 1 while index is zero-based, so index 0 reads id 1; the name is
            // also kept in the names field.
            SysStarLvlVo s = BaseDataMgr.instance.GetDataById<SysStarLvlVo>((uint)(index+1));

            names = s.name;

            return names;
        }

        /// <summary>
        /// Fight points of the goods passed to the latest UpdateEquipsInfo call, in the same order;
        /// the list is cleared on each call.
        /// </summary>
        public List<uint> PowerList = new List<uint>();

        public List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();

        public void UpdateEquipsInfo(List<PCustomDataType.PGoods> equipsInfo) {
           
            // Cleared even when equipsInfo is null, and in that case the tip state is left
            // untouched.
            PowerList.Clear();
                       
            if (equipsInfo == null) {
                return;
            }
          
            foreach (var goods in equipsInfo)
            {
                
                // Replaces any entry with the same id, so a repeated update does not duplicate
                // goods.
                equipList.RemoveAll(pg => pg.id == goods.id);
                equipList.Add(goods);

                // The power is computed against the role's current equip slot for the item's first
                // equip position.
                var oldEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(goods.equip[0].pos);

                var power = GoodsConst.CalcEquipFightPoint(goods, oldEquipPos);

                PowerList.Add(power);
                
            }

            // Forces ShowTips to recompute inside SetRedTips, since equipList has changed.
            isUpdateShowTips = true;
            IsShowArrow = true;
            SetRedTips();
        
        }
        /// <summary>
        /// 移除装备纹
        /// </summary>
        /// <param name="ids"></param>
        public void RemoveEquips(List<uint> ids) {
          
            foreach (var id in ids) {

                equipList.RemoveAll(pg => pg.id == id);
            
            }

            isUpdateShowTips = true;
            IsShowArrow = true;
            SetRedTips();
        }

        /// <summary>
        /// 获取所有已装备星纹属性总加成
        /// </summary>
        /// <returns></returns>
        public Dictionary<PropertyConst, Tuple<int,uint>> GetPropertys() {

            // Example: two equipped items giving Attack 100 and Attack 50 produce one Attack entry
            // of (150, 0).
            Dictionary<PropertyConst, Tuple<int,uint>> all = new Dictionary<PropertyConst, Tuple<int,uint>>();
            foreach (var item in equipList)
            {

               AddProperty(all, GoodsConst.GetEquipProperty(item));
               
            }

            return all;

        }
        /// <summary>
        /// Adds flat values into item1 per property and skips zeros; new entries start with item2
        /// at 0, and this overload never changes item2.
        /// </summary>
        private  void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, Dictionary<PropertyConst, int> gp)
        {

            Tuple<int, uint> tempTuple;

            foreach (var key in gp.Keys)
            {

                if (gp[key] == 0)
                {
                    continue;
                }

                if (all.ContainsKey(key))
                {
                    tempTuple = all[key];
                    tempTuple.item1 += gp[key];
                    all[key] = tempTuple;
                }
                else
                {
                    all.Add(key, new Tuple<int, uint>(gp[key],0));
                }

            }
        }

        /// <summary>
        /// 作用: 获得已经装备总的战力
        /// </summary>
        /// <returns></returns>
        public uint GetAllFightPoint()
        {
            return Singleton<ConstellationView>.Instance.GetAllFightPoint();
        }

        /// <summary>
        /// Percentage appraisals (isPerc) accumulate in item2, the others are cast to int and added
        /// to item1, and zero values are skipped. Example: flat 20 then percent 5 on the same type
        /// gives (20, 5).
        /// </summary>
        private void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, List<PCustomDataType.PEquipAppraise> attrs)
        {

            Tuple<int, uint> tempTuple;

            foreach (var attr in attrs)
            {

                if (attr.val == 0)
                {
                    continue;
                }

                // The appraisal type is cast directly to a PropertyConst value.
                var key = (PropertyConst)(int)attr.type;

                if (all.ContainsKey(key))
                {
                    tempTuple = all[key];
                    if (attr.isPerc)
                    {
                        tempTuple.item2 += attr.val;
                    }
                    else
                    {
                        tempTuple.item1 += (int)attr.val;
                    }
                    all[key] = tempTuple;
                }
                else
                {
                    tempTuple = new Tuple<int, uint>();
                    if (attr.isPerc)
                    {
                        tempTuple.item2 = attr.val;
                    }
                    else
                    {
                        tempTuple.item1 = (int)attr.val;
                    }
                    all.Add(key, tempTuple);
                }

            }
        }

        /// <summary>
        /// 获取当前背包可以装备数
        /// </summary>
        /// <returns></returns>
        public int getConstellationOpenCount() {
            int temp = 0;
            // Checks the twelve guide-limit rows with ids 143 to 154, and a missing row counts as
            // locked. Example: at level 30, with five rows at lvl 30 or below and ExtraCount 1,
            // the result is 6.
            for (int i = 0; i < 12; i++) {
                SysGuideLimitVo areaLimit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(142 + i + 1));
                bool locked = areaLimit == null || (MeVo.instance.Level < areaLimit.lvl);
                if (!locked) temp++;
            }
            
            temp += ExtraCount;
            return temp;
        }
       
        public int GetConstellationCountInBag() {
           
            var equipListInBag = Singleton<GoodsMode>.Instance.GetEquipListInBag().FindAll(o => Singleton<ConstellationView>.Instance.ShowRule(o));


            bool isNew = true;
            // Rebuilt on every call, so it only holds the items found by this pass.
            listEquipBag = new List<PCustomDataType.PGoods>();
            int openCoundt = getConstellationOpenCount();
            //如果身上没有装备 并且开放了位置，那就表示有。
            if (equipList.Count == 0 && openCoundt > 0) {
                // In that case every bag item passing ShowRule counts, with no fight point
                // comparison.
                return equipListInBag != null ? equipListInBag.Count : 0;
            }

            foreach (var item in equipListInBag) {
                isNew = true;
                var vo = BaseDataMgr.instance.getEquipVo(item.goodsId);
                if (Singleton<ConstellationView>.Instance.ShowRule(item)) {
                    foreach (var curr in Singleton<ConstellationMode>.Instance.equipList) {
                        // With a free slot, an item with no equipped match on the same pos and
                        // color qualifies outright; if a match exists, the item must beat it on
                        // fight point.
                        if (openCoundt > equipList.Count) {
                            var a = equipList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(item).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(item).color);

                            if (a != null) {
                                if (getCanEquipt(item, a)) {
                                    isNew = false;
                                    break;
                                }
                            } else {
                                isNew = false;
                                break;
                            }
                        } else {
                            // With all slots taken, a same pos-and-color match must be beaten;
                            // without one, the item must beat curr, the equipped item of the
                            // current pass.
                            var b = equipList.Find(o => VoUtils.GetEquiptVo(o).pos == VoUtils.GetEquiptVo(item).pos && VoUtils.GetEquiptVo(o).color == VoUtils.GetEquiptVo(item).color);
                            if (b != null) {
                                if (getCanEquipt(item, b)) {
                                    isNew = false;
                                    break;
                                }

                            } else {
                                if (getCanEquipt(item, curr)) {
                                    isNew = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (!isNew) {
                        listEquipBag.Add(item);
                        // This break leaves the outer loop, so no item after the first qualifying
                        // one is checked and this path returns 0 or 1.
                        break;
                    }
                }
            }

            return listEquipBag.Count;

        }
      
        private int pow1;
        private int pow2;

        /// <summary>
        /// True only when item's fight point, computed from its properties, is strictly greater
        /// than equip's, so ties give false; the two values stay in pow1 and pow2.
        /// </summary>
        public bool getCanEquipt(PCustomDataType.PGoods item, PCustomDataType.PGoods equip) {
            Dictionary<PropertyConst, int> prop1 = new Dictionary<PropertyConst, int>();
            Dictionary<PropertyConst, int> prop2 = new Dictionary<PropertyConst, int>();
            SysEquipVo v1 = VoUtils.GetEquiptVo(item);
            SysEquipVo v2 = VoUtils.GetEquiptVo(equip);
            prop1 = GoodsConst.GetEquipProperty(item);
            prop2 = GoodsConst.GetEquipProperty(equip);

            pow1 = (int)GoodsConst.CalcEquipFightPoint(prop1, v1);
            pow2 = (int)GoodsConst.CalcEquipFightPoint(prop2, v2);


            if (pow1 > pow2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取升星等级列表
        /// </summary>
        /// <param name="equipList"></param>
        /// <returns></returns>
        public List<uint> getRebornAllLIst(List<PCustomDataType.PGoods> equipList = null) {
            // The argument is used only when the stored list is null.
            if (this.equipList == null) {
                this.equipList = equipList;
            }

            List<uint> rebornList = new List<uint>();
            uint a = 0;
            foreach (var item in this.equipList) {
                // Only the first equip entry's transLvl is read, and zeros are skipped. Example:
                // levels 0, 2, 3 give [2, 3].
                a = item.equip[0].transLvl;
                if (a > 0) {
                    rebornList.Add(a);
                }

            }

            return rebornList;
        }
        private List<PCustomDataType.PGoods> listEquipBag = new List<PCustomDataType.PGoods>();
        internal void UpdateExtraCount(byte count)
        {
            // Listeners are notified, but the cached red tip is not marked for recompute here.
            ExtraCount = count;
            DataUpdate(UPDATE_EXTRA_COUNT);
        }
        private PCustomDataType.PEquipPos equipPos1 = new PCustomDataType.PEquipPos();
        private PCustomDataType.PEquipPos equipPos2 = new PCustomDataType.PEquipPos();

        public void ReloadSimpleBag() {
            DataUpdate(UPDATE_RELOAD_SIMPLEBAG);
        }

        /// <summary>
        /// 获取portUp控件的显示
        /// </summary>
        public bool GetPartsUpTipShow(PCustomDataType.PGoods parts, PCustomDataType.PEquipPos equipPos) {
            if (parts == null)
                return false;

            // Only the soul tab asks SoulView; every other tab gives false, as do null parts.
            if( ConstellationMainView.ToggleType.NAV_SOUL ==  Singleton<ConstellationMainView>.Instance.currentClickNavID)
                return Singleton<SoulView>.Instance.IsSousUpTips(equipPos);

            return false;
        }
    }
}
