/*
 * Shows a scrollable list of slot-13 rings for the player's job, marks each one as activated or
 * not, and lets the player equip an activated ring by clicking its row. open(goodsId) stores a
 * ring id that sorts to the top, then opens the view. HandleAfterOpenView, and every code-1 update
 * from MarryRingMode, call showWindow. showWindow rebuilds list_marryRing, sorts the table rows
 * and fills reused or cloned row objects through initItem. initItem sets the shared fields
 * _equipVo, _pGoodsInfo and baseAttrGo, which InitBaseAttr and SetAttrValue read, so these must be
 * set before InitBaseAttr runs.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Equip;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingView : BaseView<MarryRingView>
    {
        /// <summary>
        /// Points at the row being filled; showWindow sets it before each initItem call, because
        /// InitBaseAttr writes the attribute text into this object.
        /// </summary>
        public GameObject baseAttrGo;
        /// <summary>
        /// Rows created so far, index-aligned with the sorted ring list; they are kept between
        /// refreshes and reused instead of being recreated.
        /// </summary>
        private List<GameObject> listItemObjs = new List<GameObject>();
        /// <summary>
        /// Template row "1", hidden in Init and cloned with NGUITools.AddChild whenever more rows
        /// are needed.
        /// </summary>
        private GameObject itemObj;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UISprite bg;

        private Button btn_stren;

        public override string url
        {
            get { return "UI/Equip/MarryRingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // The mask and the close button both just close the view.
            FindInChild<UIWidgetContainer>("mask").onClick = (GameObject click) => { CloseView(); };
            FindInChild<Button>("btn_close").onClick = (GameObject click) => { CloseView(); };
            scrollView = FindInChild<UIScrollView>("window/ScrollView");
            grid = FindInChild<UIGrid>("window/ScrollView/Grid");
            bg = FindInChild<UISprite>("window/bg");
            itemObj = FindChild("window/ScrollView/Grid/1");
            itemObj.SetActive(false);
            // A window opened again is a new layout: the rows of the one destroyed go.
            listItemObjs.Clear();
            btn_stren = FindInChild<Button>("btn_streng");
            // The strengthen button closes every view before opening guide 227.
            btn_stren.onClick = (GameObject click) =>
            {
                ViewManager.CloseAllView();
                UIGuideConst.openByUIGuideID(227);
            };


            //功能是否开启
            var pos = bg.transform.localPosition;
            // The open feature shows the strengthen button below the list while a ring is worn (it
            // strengthens the ring in slot 13), on a background 473 high at -16 (against 415 at 4).
            if (true == GameConfig.isFuncOpen(229))
            {
                bg.SetDimensions(317, 473);
                var newPosition = new Vector3(pos.x, -16, pos.z);
                bg.transform.localPosition = newPosition;
                btn_stren.SetActive(Singleton<RoleMode>.Instance.getEquipByPos(13, MeVo.instance.EquipSet) != null);
            }
            else
            {
                bg.SetDimensions(317, 415);
                var newPosition = new Vector3(pos.x, 4, pos.z);
                bg.transform.localPosition = newPosition;
                btn_stren.SetActive(false);
            }

           
        }

        protected override void HandleAfterOpenView()
        {
            // An open equipment tip view is closed before the list is drawn.
            if (EquiptTipsView.Instance.IsOpened)
            {
                EquiptTipsView.Instance.CloseView();
            }
            showWindow();
        }

        public override void RegisterUpdateHandler()
        {
            MarryRingMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            MarryRingMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only code 1 redraws the list; any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    showWindow();
                    break;
            }
        }

        /// <summary>
        /// Rings that count as activated: the worn slot-13 ring (in the case described at 148) plus
        /// both MarryRingMode lists.
        /// </summary>
        List<PGoods> list_marryRing = new List<PGoods>();

        /// <summary>
        /// True when any activated entry has a goodsId equal to the table id.
        /// </summary>
        private bool findEquip(SysEquipVo x)
        {
            return list_marryRing.FindAll((PGoods o) => { return o.goodsId == x.id; }).Count > 0;
        }
        /// <summary>
        /// Set by open; the row with this id sorts first.
        /// </summary>
        private uint RIngID;


        /// <summary>
        /// Orders rows by three keys: the RIngID row first, then activated before not activated,
        /// then ascending id. Swapping y and x in the first two keys puts true before false.
        /// Example: RIngID 5, id 3 not owned, id 7 owned gives the order 5, 7, 3.
        /// </summary>
        private int Comparison1(SysEquipVo x, SysEquipVo y)
        {
            int compResult = (RIngID == y.id).CompareTo(RIngID == x.id);
            if (compResult == 0)
            {
                if (compResult == 0)
                {
                    compResult = findEquip(y).CompareTo(findEquip(x));
                    if (compResult == 0)
                    {
                        compResult = x.id.CompareTo(y.id);
                    }
                }
            }
            return compResult;
        }

        List<PGoods> equipInfoList = new List<PGoods>();
        private void showWindow()
        {
            list_marryRing.Clear();
            // Slot 13 in this equipment set holds the ring that is currently worn.
            equipInfoList = Singleton<RoleMode>.Instance.GetCurEquipSetList(0); 
            if (equipInfoList.Find(o=>o.pos == 13) != null)
            {
                // The worn ring is added when its goodsId is missing from MarryRingList or from
                // MarryRingListNew, so a worn ring shows as activated even if neither list holds
                // it.
                if (Singleton<MarryRingMode>.Instance.MarryRingList.FindAll((PGoods o) => o.goodsId == equipInfoList.Find(e => e.pos == 13).goodsId).Count == 0
                     || Singleton<MarryRingMode>.Instance.MarryRingListNew.FindAll((PGoods o) => o.goodsId == equipInfoList.Find(e => e.pos == 13).goodsId).Count == 0)
                {
                    list_marryRing.Add(equipInfoList.Find(o=>o.pos == 13));
                }
            }

            // list_marryRing is cleared at the start of each showWindow call and rebuilt from the
            // current ring lists; lookups use Find/FindAll, so duplicates change no result here.
            list_marryRing.AddRange(Singleton<MarryRingMode>.Instance.MarryRingList);
            list_marryRing.AddRange(Singleton<MarryRingMode>.Instance.MarryRingListNew);

            // Table rows with slot 13, the player's job and a subtype other than 3 make up the
            // list.
            var listEquipDic = BaseDataMgr.instance.GetDataListByType<SysEquipVo>().FindAll(o => 
            o.pos == 13 && o.job == MeVo.instance.job && o.subtype != 3);
            listEquipDic.Sort((SysEquipVo x, SysEquipVo y) => Comparison1(x, y));
            var listLen = listEquipDic.Count;
            var objListLen = listItemObjs.Count;

            // With no rows and no ring entries there is nothing to do, and Reposition is skipped.
            if (objListLen > 0 || listLen > 0)
            {
                for (int index = 0; index < listLen; ++index)
                {
                    // Example: with 3 rows and 5 entries, indices 3 and 4 are cloned from the
                    // template and appended, so listItemObjs stays index-aligned.
                    if (index >= objListLen)
                    {
                        // 没有创建足够的item，创建item
                        var childGo = NGUITools.AddChild(grid.gameObject, itemObj);
                        listItemObjs.Add(childGo);
                        baseAttrGo = childGo;
                        initItem(childGo, listEquipDic[index]);
                    }
                    else
                    {
                        baseAttrGo = listItemObjs[index];
                        initItem(listItemObjs[index], listEquipDic[index]);
                    }
                }
                // Example: with 5 rows and 3 entries, rows 3 and 4 are hidden rather than
                // destroyed, so a later refresh can reuse them.
                if (objListLen > listLen)
                {
                    for (int index = listLen; index < objListLen; ++index)
                    {
                        listItemObjs[index].SetActive(false);
                    }
                }
                // Lays the grid out again after rows are shown or hidden.
                grid.Reposition();
            }
        }

        SysEquipVo _equipVo = null;
        PGoods _pGoodsInfo = null;
        Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
        private readonly string AttrGap = "：";

        /// <summary>
        /// Fills one row: icon, coloured name, activation label, attribute text and a click
        /// handler. It overwrites the shared _equipVo and _pGoodsInfo that InitBaseAttr reads.
        /// </summary>
        private void initItem(GameObject obj, SysEquipVo goods)
        {
            _equipVo = goods;
            obj.SetActive(true);
            // 记录物品的unikey，作为唯一标示
            obj.name = goods.unikey.ToString();
            // 设置物品图标
            var ic = NGUITools.FindChild(obj, "ic");
            var uiContainer = NGUITools.AddMissingComponent<ItemContainer>(ic);
            uiContainer.initContainer();
            uiContainer.equiptTipsState = EquiptTipsState.EquipListShow;
            // The container is filled from the table id; its GoodsInfo, read at 216, is the goods
            // data that InitBaseAttr uses for attributes.
            uiContainer.setGoods((uint)goods.id, 0, true);
            uiContainer.updateGoodsSprite(true);

            // 设置物品的名称
            var goodsNameLable = NGUITools.FindInChild<UILabel>(obj, "name");
            _pGoodsInfo = uiContainer.GoodsInfo;
            string name;Color nameColor;
            GoodsConst.GetNameColor((uint)goods.id, out name, out nameColor);
            goodsNameLable.text = name;
            goodsNameLable.color = nameColor;

            var isJihuoed = false;
            var jihuoLable = NGUITools.FindInChild<UILabel>(obj, "jihuo");
            // A row is activated when list_marryRing holds an entry with the same goodsId.
            if (list_marryRing.Find((PGoods o) => { return o.goodsId == goods.id; }) != null)
            {
                isJihuoed = true;
            }
            jihuoLable.text = isJihuoed
                ? LanguageManager.GetWord("MarryRingView_100")
                : LanguageManager.GetWord("MarryRingView_200");
            jihuoLable.color = isJihuoed ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

            InitBaseAttr();
            // The handler captures this row and its table id for clickItem.
            obj.GetComponent<Button>().onClick = (go) => { clickItem(obj, (uint)goods.id); };
        }

        private void clickItem(GameObject go, uint goodsId)
        {
            var unikey = uint.Parse(go.name);
            var isJihuoed = false;
            // pgoods is the activated entry; its instance id, not its goodsId, is sent in the
            // take-on request.
            var pgoods = list_marryRing.Find((PGoods o) => { return o.goodsId == goodsId; });
            if (list_marryRing.Find((PGoods o) => { return o.goodsId == goodsId; }) != null)
            {
                isJihuoed = true;
            }
            if (isJihuoed)
            {
                // The position byte is 10 when the ring is in MarryRingList and 12 otherwise, that
                // is, when it comes from MarryRingListNew or is only the worn ring.
                int pos = 10;
                if (Singleton<MarryRingMode>.Instance.MarryRingList.Find((PGoods o) => { return o.goodsId == goodsId; }) != null)
                {
                    pos = 10;
                }
                else
                {
                    pos = 12;
                }

                var equipedRing = equipInfoList.Find(o=>o.pos == 13);
                // Clicking the ring that is already worn shows message 300 and sends no request.
                if (equipedRing != null && equipedRing.goodsId == goodsId)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryRingView_300"));
                }
                else
                {
                    Singleton<Equip1Control>.Instance.requestTakeOnEquip(pgoods.id, (byte)pos, 1);
                    Singleton<MarryRingView>.Instance.CloseView();
                }
            }
            else
            {
                // A ring that is not activated cannot be equipped, so message 400 is shown.
                MessageManager.Show(LanguageManager.GetWord("MarryRingView_400"));
            }
        }

        /// <summary>
        /// Builds the attribute text for the current _equipVo. Type 4 takes its values from
        /// wingAttr, type 6 from an amulet description string, and every other type from
        /// GetEquipProperty. Zero values and the six attack min/max keys are left out of the list,
        /// and a damage line is put at the top instead.
        /// </summary>
        private void InitBaseAttr()
        {
            string String = string.Empty;
            // With no current row data the row's text is left untouched.
            if (null == _equipVo)
                return;
            bool isWing = _equipVo.type == 4;
            bool isSpecial = false;

            // Cleared so the wing branch starts from an empty dictionary; the default branch
            // replaces attrDic with the returned dictionary.
            attrDic.Clear();
            // 翅膀和暗器特殊处理
            if (isWing)
            {
                isSpecial = true;
                foreach (var pair in _pGoodsInfo.equip[0].wingAttr)
                {
                    // Dictionary.Add throws ArgumentException if wingAttr holds the same key
                    // twice.
                    attrDic.Add((PropertyConst)(int)pair.key, (int)pair.val);
                }
            }
            else if (_equipVo.type == 6)
            {
                isSpecial = true;
                // Type 6 text comes ready-formatted, and attrDic stays empty, so the loop below
                // adds nothing.
                String = GoodsConst.GetAmuletPropertyDesc(_equipVo, "[5e4641]{0}[-]" + AttrGap + "[1aba00]{1}[-]\n");
            }
            else
            {
                attrDic = GoodsConst.GetEquipProperty(_pGoodsInfo);
            }
            foreach (PropertyConst prop in attrDic.Keys)
            {
                if (attrDic[prop] == 0 ||
                    prop == PropertyConst.att_p_max || prop == PropertyConst.att_p_min
                    || prop == PropertyConst.att_m_max || prop == PropertyConst.att_m_min
                    || prop == PropertyConst.att_max || prop == PropertyConst.att_min
                    ) continue;
                String +=
                    string.Format("[5e4641]{0}[-]", 
                    PlayerConst.getPropertyNameById(prop) + AttrGap) + ColorConst.GreenText(attrDic[prop].ToString()) + "\n";
            }
            string damageInfo = string.Empty;
            if (!isSpecial)
            {
                // Physical attack is preferred; magic attack is shown only when both physical
                // values are 0. Example: att_p_min 10 and att_p_max 20 give the line "name：10-20".
                if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
                {
                    damageInfo =
                        string.Format("[5e4641]{0}[-]",PlayerConst.getPropertyNameById(PropertyConst.att_p_max,true) + AttrGap) +
                        ColorConst.GreenText(attrDic[PropertyConst.att_p_min] + "-" + attrDic[PropertyConst.att_p_max]);
                }
                else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
                {
                    damageInfo =
                        string.Format("[5e4641]{0}[-]", 
                        PlayerConst.getPropertyNameById(PropertyConst.att_m_max,true) + AttrGap) +
                        ColorConst.GreenText(attrDic[PropertyConst.att_m_min] + "-" + attrDic[PropertyConst.att_m_max]);
                }
            }
            else if (isWing)
            {
                // Wings show att_max as a single value, and the wing level line is appended with
                // no trailing newline.
                damageInfo = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(PropertyConst.att_max,true) + AttrGap) +
                    ColorConst.GreenText((attrDic[PropertyConst.att_max]).ToString());

                // 额外增加翅膀等级
                String +=(string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("EquiptTipsView_4000") + AttrGap + (int)Singleton<WingMode>.Instance.wingInfo.level));
            }
            
            // The damage line is placed first, on its own line, ahead of the other attributes.
            if (!string.IsNullOrEmpty(damageInfo))
            {
                // 如果只显示一种伤害属性，则专门一行，不与其他属性一起
                String = damageInfo + "\n" + String;
            }

            // Only one trailing newline is stripped before the text is written into baseAttrGo.
            SetAttrValue(baseAttrGo, SubStringEndBr(String));
        }

        private void SetAttrValue(GameObject go, string value, string title = "")
        {
            var atrLabel = NGUITools.FindInChild<UILabel>(go, "atrLabel");
            atrLabel.text = value;
            if (!string.IsNullOrEmpty(title))
            {
                var atr = NGUITools.FindInChild<UILabel>(go, "atr");
                if (null != atr)
                {
                    atr.text = title;
                }
            }
            // go is the row itself. Rows of type 4 and type 6 stay visible even with empty text,
            // while other rows are hidden when they have nothing to show.
            if (_equipVo.type == 4 || _equipVo.type == 6)
            {
                // 翅膀或暗器都显示
            }
            else
            {
                go.SetActive(!string.IsNullOrEmpty(value));
            }
        }

        /// <summary>
        /// Drops one trailing '\n'. For example, "a\nb\n" becomes "a\nb". Strings of length 0 or 1
        /// come back unchanged, so "\n" on its own is kept.
        /// </summary>
        private string SubStringEndBr(string str)
        {
            if (!string.IsNullOrEmpty(str) && str.Length > 1)
            {
                var endChar = str[str.Length - 1];
                if (endChar.Equals('\n'))
                {
                    return str.Substring(0, str.Length - 1);
                }
            }

            return str;
        }

        public void open(uint goodsId)
        {
            // Set before OpenView so that the first showWindow already sorts this ring to the top.
            RIngID = goodsId;
            OpenView();
        }
    }
}
