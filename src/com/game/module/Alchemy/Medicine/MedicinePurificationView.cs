/*
 * Shows the medicine purification screen: a left list with one row per medicine the player owns, a
 * right panel with the selected medicine's current and next purification stage, and buttons that
 * send a purify request one or ten times. Rows are rebuilt from MedicineMode data by UpdateLeft,
 * and SetLeftSelectItem fills the right panel for whichever type selectType holds. Purify results
 * arrive through MedicineMode and GoodsMode update events, which redraw both sides and add a
 * floating gain message. The stage tables are looked up by id, with purifyLvl as the current stage
 * and purifyLvl + 1 as the next.
 */
using com.game.consts;
using  com.game.data;
using  com.game.Public.Message;
using com.game.Public.Rules;
using  com.game.manager;
using  com.game.module.test;
using  com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using SysItemVo = com.game.data.SysItemVo;
using SysMedicineVo = com.game.data.SysMedicineVo;
using SysMedicinePurifyVo = com.game.data.SysMedicinePurifyVo;

// <summary>
// 药剂提纯界面
// </summary>
namespace  com.game.module.Alchemy.Medicine
{
    public class MedicinePurificationView : BaseView<MedicinePurificationView>
    {
        /// <summary>
        /// One wrapper is appended per row on every UpdateLeft pass, so the list can hold several
        /// wrappers for the same GameObject, and SetLeftSelectItem walks all of them.
        /// </summary>
        private List<MedicinePurificationItem> medicineList = new List<MedicinePurificationItem>();
        /// <summary>
        /// Medicine type that is selected; DoPurification and the right panel both look up the
        /// player's record by this value.
        /// </summary>
        private byte selectType = 1;
        private UIScrollView ScrollerView;
     
        private GameObject GridGameObject;
        private UIGrid Grid;
       
      
        private UILabel TopName;
        private UILabel TopAttr;

        private UISprite TopIcon;
        private UIScrollView TopScrollView; 

        private GameObject CurGo;
        private UILabel CurStage;
        private UILabel CurResult;
        private UILabel CurDamage;

        private GameObject NeedHideFull;
        private GameObject FullTip;

        private GameObject NextGo;
        private UILabel NextStage;
        private UILabel NextResult;
        private UILabel NextDamage;

        private UISprite itemIcon;
        private UISprite goldIcon;
        private UILabel itemLabel;
        private UILabel goldLabel;
        private UIToggle autoBuy;

        private Button btn_One;
        private Button btn_Ten;

        private UIProgressBar progress;
        private UILabel progressLabel;

        private UIWidgetContainer rules;

        private GameObject MessagePool;
        private FightAwakeMessageView item;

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
            rules = FindInChild<UIWidgetContainer>("rule");
            rules.onClick = (go) =>
            {
                RulesView.instance.ShowWindow(243);
            };
            ScrollerView = FindInChild<UIScrollView>("left/content");
           
            Grid = FindInChild<UIGrid>("left/content/grid");
            // Row template; it sits under the grid itself, so it is reused as the first row, and
            // UpdateLeft clones it when more rows are needed.
            GridGameObject = FindChild("left/content/grid/icon1");

            TopName = FindInChild<UILabel>("right/name");
            TopAttr = FindInChild<UILabel>("right/TopScrollView/attr");
            TopIcon = FindInChild<UISprite>("right/icon");
            TopScrollView= FindInChild<UIScrollView>("right/TopScrollView");


            CurGo = FindChild("right/Cur");
            CurStage = NGUITools.FindInChild<UILabel>(CurGo, "CurStage/Label");
            CurResult = NGUITools.FindInChild<UILabel>(CurGo, "CurResult/Label");
            CurDamage = NGUITools.FindInChild<UILabel>(CurGo, "CurDamage/Label");

            NeedHideFull = FindChild("right/NeedHideFull");
            FullTip = FindChild("right/FullTip");

            NextGo = FindChild("right/NeedHideFull/Next");
            NextStage = NGUITools.FindInChild<UILabel>(NextGo, "NextStage/Label");
            NextResult = NGUITools.FindInChild<UILabel>(NextGo, "NextResult/Label");
            NextDamage = NGUITools.FindInChild<UILabel>(NextGo, "NextDamage/Label");

            itemIcon = NGUITools.FindInChild<UISprite>(NeedHideFull, "consume/item");
            goldIcon = NGUITools.FindInChild<UISprite>(NeedHideFull, "consume/gold");
            itemLabel = NGUITools.FindInChild<UILabel>(NeedHideFull, "consume/item/Label");
            goldLabel = NGUITools.FindInChild<UILabel>(NeedHideFull, "consume/gold/Label");
            autoBuy = NGUITools.FindInChild<UIToggle>(NeedHideFull, "consume/autoBuy");

            progress = NGUITools.FindInChild<UIProgressBar>(NeedHideFull, "progress");
            progressLabel = progress.FindInChild<UILabel>("Label");

            btn_One = NGUITools.FindInChild<Button>(NeedHideFull, "btn_one");
            btn_Ten = NGUITools.FindInChild<Button>(NeedHideFull, "btn_ten");
            // Both buttons share one handler, which tells them apart by the clicked object.
            btn_One.onClick = btn_Ten.onClick = BntEventOnClick;

            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };

            MessagePool = FindChild("right/MessagePool");
            // Message template; ChangeMessage clones it under MessagePool for each purify result.
            item = FindChild("right/MessagePool/0").AddMissingComponent<FightAwakeMessageView>();
        }

        /// <summary>
        /// selectType is set before OpenView so that the open handler's UpdateLeft and
        /// SetLeftSelectItem highlight and show this type.
        /// </summary>
        public void OpenViewBySelectType(byte selectType = 1)
        {
            this.selectType = selectType;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Auto-buy starts unchecked on every open.
            autoBuy.value = false;
            UpdateLeft();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Any sender other than the one-time button counts as the ten-time button.
        /// </summary>
        private void BntEventOnClick(GameObject go)
        {

            int times = 1;

            if (go == btn_One.gameObject)
            {
                times = 1;
            }
            else
            {
                times = 10;
            }

            DoPurification(times);
        }

        /// <summary>
        /// Costs come from the next stage row (id purifyLvl + 1): at purifyLvl 3, row 4 gives the
        /// gold and item needed. Gold is checked first in both modes; with auto-buy the request is
        /// sent without checking the bag, otherwise at least one item is needed or the item guide
        /// opens. With no record for selectType nothing is sent.
        /// </summary>
        private void DoPurification(int num)
        {
            List<PMedicine> mlist = Singleton<MedicineMode>.Instance.medicineInfos;
            if (mlist != null)
            {
                PMedicine goods = mlist.Find(o => o.type == selectType);
                if (goods != null)
                {
                    List<SysMedicinePurifyVo> effectlist = BaseDataMgr.instance.GetDataListByType<SysMedicinePurifyVo>();
                    SysMedicinePurifyVo effectVO = effectlist.Find(o => o.id == goods.purifyLvl + 1);
                    int havenum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(effectVO.goods);
                    if (MeVo.instance.gold < effectVO.gold)
                    {
                        MessageManager.Show(LanguageManager.GetWord("MedicinePurificationView_100"));
                        return;
                    }
                    if (autoBuy.value)
                    {
                        // num is cast to byte, and only 1 or 10 reach it from the buttons.
                        Singleton<MedicineControl>.Instance.medicinePurify(selectType, (byte)num, true);
                    }
                    else
                    {
                        if (havenum < 1)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(effectVO.goods, true);
                            return;
                        }
                        Singleton<MedicineControl>.Instance.medicinePurify(selectType, (byte)num, false);
                    }
                }
            }
        }

        /// <summary>
        /// Loops up to the larger of child count and medicine count: with 3 children and 5
        /// medicines two rows are cloned, with 5 children and 3 medicines rows 3 and 4 are hidden.
        /// isAutoSelect false skips the right-panel refresh so the caller can do it itself.
        /// </summary>
        private void UpdateLeft(bool isAutoSelect = true)
        {
            List<PMedicine> mlist = Singleton<MedicineMode>.Instance.medicineInfos;
            int len = mlist.Count;

            for (int i = 0; i < Grid.transform.childCount || i < len; i++)
            {
                GameObject go = null;

                if (i < Grid.transform.childCount)
                {
                    go = Grid.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = UnityEngine.GameObject.Instantiate(GridGameObject);
                    // Clones start at zero position and unit scale; Grid.Reposition below lays
                    // them out.
                    go.transform.parent = Grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }

                if (i < len)
                {
                    MedicinePurificationItem mItem = new MedicinePurificationItem(go);
                    mItem.SetData(mlist[i]);

                    // Rows are matched by reference, so a freshly built wrapper is not found here
                    // and is added anyway.
                    if (medicineList.Contains(mItem))
                    {
                        medicineList.Remove(mItem);
                    }
                    medicineList.Add(mItem);

                    Button btn = go.GetComponent<Button>();
                    // Handler is replaced, not added, so a reused row keeps only one click
                    // handler.
                    btn.onClick = LeftItemOnClick;
                }
                else
                {
                    go.SetActive(false);
                }
            }

            if (isAutoSelect)
            {
                SetLeftSelectItem();
            }

            // Reposition runs after the activation changes so hidden rows leave no gaps.
            Grid.Reposition();
            ScrollerView.ResetPosition();
        }


        private void LeftItemOnClick(GameObject go)
        {
            // Takes the type from the newest wrapper whose object was clicked. Older wrappers for
            // the same object hold the type from their own time of setup.
            for (int i = medicineList.Count - 1; i >= 0; i--)
            {
                MedicinePurificationItem mItem = medicineList[i];
                if (mItem.Obj == go)
                {
                    selectType = mItem.type;
                    break;
                }
            }
            SetLeftSelectItem();
        }


        /// <summary>
        /// Turns the highlight on for each wrapper of the selected type and off for all others,
        /// then fills the right panel from the current stage row (id == purifyLvl). Reset false
        /// keeps the attribute list's scroll position, which the update handler relies on.
        /// </summary>
        private void SetLeftSelectItem(bool Reset = true)
        {


            foreach (MedicinePurificationItem mItem in medicineList)
            {
                UISprite selectSp = NGUITools.FindInChild<UISprite>(mItem.Obj, "SelectedBackground");
                if (selectType == mItem.type)
                {
                    NGUITools.SetActive(selectSp, true);
                }
                else
                {
                    NGUITools.SetActive(selectSp, false);
                }
            }

            //右上角药剂信息
            List<PMedicine> mlist = Singleton<MedicineMode>.Instance.medicineInfos;
            if (mlist != null)
            {
                PMedicine goods = mlist.Find(o => o.type == selectType);
                if (goods != null)
                {
                    List<SysMedicinePurifyVo> effectlist = BaseDataMgr.instance.GetDataListByType<SysMedicinePurifyVo>();
                    SysMedicinePurifyVo effectVO = effectlist.Find(o => o.id == goods.purifyLvl);
                    SysMedicineVo medicineVo = BaseDataMgr.instance.GetDataById<SysMedicineVo>(goods.type);
                    TopName.text = medicineVo.name + ": " + effectVO.name;
                    TopIcon.spriteName = medicineVo.icon.ToString();

                    var spAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    if (spAtlas != null)
                    {
                        TopIcon.atlas = spAtlas;
                        // Falls back to a fixed sprite name when the atlas has no sprite for the
                        // medicine icon.
                        if (spAtlas == null || spAtlas.GetSprite(TopIcon.spriteName) == null)
                        {
                            TopIcon.spriteName = "100000";
                        }
                        TopIcon.MakePixelPerfect();
                    }

                    TopAttr.text = string.Empty;
                    // Each activation entry holds the stage id that unlocks it, a property id, and
                    // two values passed to GetAttrValue; entries the medicine has not reached use
                    // the lighter color, and the stage name is looked up from the entry's stage
                    // id.
                    for (int i = 0; i < medicineVo.activation.Length; i++)
                    {
                        TopAttr.text += ((goods.purifyLvl < medicineVo.activation[i][0]) ? "[8B7560]" : "[5E4641]") + 
                                        PlayerConst.getPropertyNameById((PropertyConst)medicineVo.activation[i][1],false) + "：" + 
                                        string.Format((goods.purifyLvl >= medicineVo.activation[i][0] ? "[5e4641]{0}[-]" : "[8b7560]{0}[-]"),
                                        VoUtils.GetAttrValue(medicineVo.activation[i][1], medicineVo.activation[i][2], medicineVo.activation[i][3], false) +
                                        "(" + effectlist.Find(o => o.id == medicineVo.activation[i][0]).name + LanguageManager.GetWord("MedicinePurificationView_200") );
                    }

                    if (Reset)
                    {
                        TopScrollView.ResetPosition();
                    }

                    //属性加成效果
                    uint maxId = effectlist[effectlist.Count - 1].id;


                    CurStage.text = effectVO.name;
                    // addition is in hundredths of a percent: 1500 shows as "15%".
                    CurResult.text = effectVO.addition / 100.0f + "%";
                    CurDamage.parent.GetComponent<UILabel>().text = LanguageManager.GetWord("MedicineView.MedicineAttr" + goods.type) + "：";
                    int baseValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(goods.lvl, goods.type);
                    // Bonus is baseValue × addition / 10000, truncated: base 200 with addition
                    // 1500 shows "200(+30)".
                    CurDamage.text = string.Format("[5E4641]{0}[-][2251FF]({1})[-]", baseValue, "+" + (int)(baseValue * effectVO.addition / 10000.0f));




                    // At the top stage the next-stage and cost section is hidden and the current
                    // panel moves to the center; otherwise both panels show side by side.
                    if (goods.purifyLvl >= maxId)
                    {

                        NeedHideFull.SetActive(false);
                        CurGo.transform.localPosition = new Vector3(-140, 9, 0); 
                        FullTip.SetActive(true);
                    }
                    else
                    {
                        SysMedicinePurifyVo nextVO = effectlist.Find(o => (o.id == goods.purifyLvl + 1));

                        NeedHideFull.SetActive(true);
                        CurGo.transform.localPosition = new Vector3(-280, 9, 0);
                        FullTip.SetActive(false);

                        NextStage.text = nextVO.name;
                        NextResult.text = nextVO.addition / 100.0f + "%";
                        NextDamage.parent.GetComponent<UILabel>().text = LanguageManager.GetWord("MedicineView.MedicineAttr" + goods.type) + "：";
                        int nextNum = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(goods.lvl + 1u, goods.type);
                        // The next-stage line uses the current baseValue with the next bonus.
                        // nextNum is computed but not used.
                        NextDamage.text = string.Format("[5E4641]{0}[-][2251FF]({1})[-]", baseValue, "+" + (int)(baseValue * nextVO.addition/ 10000.0f));

                        // Experience toward the next stage: 30 of 120 gives 0.25 and "30/120".
                        progress.value = goods.purifyExp / (float)nextVO.exp;
                        progressLabel.text = goods.purifyExp + "/" + nextVO.exp;

                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(nextVO.goods);
                        itemIcon.spriteName = itemVo.icon.ToString();
                        goldIcon.spriteName = 900003u.ToString();

                        GetAtlas(itemIcon.gameObject);
                        GetAtlas(goldIcon.gameObject);

                        // Each purify step needs one item, matching the havenum < 1 check in
                        // DoPurification.
                        itemLabel.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(nextVO.goods) + "/1";
                        goldLabel.text = nextVO.gold.ToString();

                        
                    }
                }
            }
        }

        /// <summary>
        /// Puts the common icon atlas on the widget's sprite, falls back to a fixed name if the
        /// sprite is missing, and sizes it to 36×36; with no atlas loaded the sprite is left as it
        /// is.
        /// </summary>
        private void GetAtlas(GameObject go)
        {
            var sp = go.GetComponent<UISprite>();
            var spAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (spAtlas != null)
            {
                sp.atlas = spAtlas;
                if (spAtlas == null || spAtlas.GetSprite(sp.spriteName) == null)
                {
                    sp.spriteName = "100000";
                }
                sp.SetDimensions(36, 36);
            }
        }

        /// <summary>
        /// CancelUpdateHandler removes these same three handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
            Singleton<MedicineMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        /// <summary>
        /// param must be a boxed uint, since the unboxing cast throws for any other type.
        /// </summary>
        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_PUR)
            {
                if (gameObject != null && gameObject.activeSelf == true)
                {
                    var add = (uint)param;
                    ChangeMessage(add);
                }
               
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
            Singleton<MedicineMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }
        /// <summary>
        /// Reacts only to the purify code, even for GoodsMode events; rows are redrawn without
        /// reselecting, then the right panel is refreshed without resetting its scroll.
        /// </summary>
        private void UpdateMedicineInfoHander(object sender, int code)
        {
            if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_PUR)
            {
                if (gameObject != null && gameObject.activeSelf == true)
                {
                    UpdateLeft(false);
                    SetLeftSelectItem(false);
                }
            }

        }

        /// <summary>
        /// Each call adds a new clone under MessagePool, with the gain placed between two localized
        /// text parts.
        /// </summary>
        public void ChangeMessage(uint add)
        {
            if (IsOpened)
            {
                GameObject go = NGUITools.AddChild(MessagePool, item.gameObject);
                string left = LanguageManager.GetWord("MedicinePurificationView_300");
                string right = LanguageManager.GetWord("MedicinePurificationView_400");
                string cur = left + add + right;

                go.GetComponent<FightAwakeMessageView>().SetInfo(cur);
                go.SetActive(true);  

            }
        }
    }

    /// <summary>
    /// Wraps one left-list row: finds its child widgets once and fills them from a player medicine
    /// record, keeping the medicine type for click lookup.
    /// </summary>
    class MedicinePurificationItem
    {
        public GameObject Obj;
        private UISprite icon;
        private UILabel name;
        private UILabel attr;
        public byte type;
        private UISprite hhhd;

        public MedicinePurificationItem(GameObject obj)
        {
            Obj = obj;
            icon = NGUITools.FindInChild<UISprite>(Obj, "icon");
            name = NGUITools.FindInChild<UILabel>(Obj, "lable_name");
            attr = NGUITools.FindInChild<UILabel>(Obj, "lable_attr");
            hhhd = NGUITools.FindInChild<UISprite>(Obj, "hhhd");
        }
        /// <summary>
        /// Fills icon, name and current stage label, and shows the hhhd sprite only when a next
        /// stage exists, the player has enough gold for it and the bag holds at least one of its
        /// item.
        /// </summary>
        public void SetData(PMedicine goods)
        {
            SysMedicineVo medicineVo = BaseDataMgr.instance.getMedicineVoList(goods.type);

            icon.spriteName = medicineVo.icon.ToString();

            var spAtlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (spAtlas != null)
            {
                icon.atlas = spAtlas;
                if (spAtlas == null || spAtlas.GetSprite(icon.spriteName) == null)
                {
                    icon.spriteName = "100000";
                }
                icon.MakePixelPerfect();
            }


            SysMedicinePurifyVo effectVO = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(goods.purifyLvl);
            name.text = medicineVo.name;
            attr.text = LanguageManager.GetWord("MedicinePurificationView_500") + effectVO.name + "[-][-]";
            type = goods.type;

            // Null past the top stage, which hides the hhhd sprite.
            SysMedicinePurifyVo nextVO = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(goods.purifyLvl + 1u);
            //量足才能强化

            if (nextVO != null)
            {
                if (MeVo.instance.gold >= nextVO.gold &&
                Singleton<GoodsMode>.Instance.getGoodsCountInBag(nextVO.goods) >= 1)
                {
                    NGUITools.SetActive(hhhd, true);
                }
                else
                {
                    NGUITools.SetActive(hhhd, false);
                }
            }
            else
            {
                NGUITools.SetActive(hhhd, false);

            }

            

        }
    }



 
}
