/*
 * Shows the fame panel. It has current points, a progress bar toward the next level's threshold,
 * current and next title icons, an upgrade button and a scrolling list of every level's title and
 * attribute bonuses. On opening it reads all SysfameVo rows, builds the list items once and fills
 * both sections. Later, FameModel codes 1 and 2 redraw only the progress part or the level part.
 * Only items up to seven levels past the current one are shown, and each upgrade click reveals one
 * more before the request is sent. The view is kept rather than destroyed, so its item lists
 * persist between openings until Clear.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.sound;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using speed;
namespace Assets.Scripts.com.game.module.Role.Fame
{
    public class FameView : BaseView<FameView>
    {
        private UILabel curFameTxt;
        private UILabel nextFameTxt;
        private UILabel exp_planTxt;
        private UILabel curTitleTxt;
        private UISprite curTitleIcon;
        private UISprite NextTitleIcon;
        private Button btn_up;
        private Button btn_left;
        private Button btn_right;
        private UISlider exp_slider;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject fameItem;
        private global::com.game.Public.UIArrowScrollMove ScrollArrow;
        private ItemAsynCreater itemCreat;
        /// <summary>
        /// Every cloned item, in the order the rows were enumerated.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();
        private Dictionary<uint, object> dictFameVo;
        private bool isCloneItem;
        /// <summary>
        /// The items currently shown, shared by reference with itemCreat. While keys ascend from 1
        /// it is a prefix of itemList, so an index names the same level in both.
        /// </summary>
        private List<GameObject> itemAdd = new List<GameObject>();
        private Color gray = new Color(0.27450982f, 0.27450982f, 0.27450982f, 1f);
        private Color white = new Color(1f, 1f, 1f, 1f);

        public override int  panelID
        {
 	         get { return (int)PANEL.FAME; }
        }

        public override ViewLayer layerType
        {
 	         get { return ViewLayer.MiddleLayer; }
        }
        public override bool IsShowMoney
	     {
             get
             {
                 return true;
             }
	     }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o) {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow((int)PANEL.FAME, null);
            };
            curFameTxt = this.FindInChild<UILabel>("top/fameValue");
            nextFameTxt = this.FindInChild<UILabel>("top/nextTxt");
            curTitleTxt = this.FindInChild<UILabel>("top/tetleTxt");
            
            curTitleIcon = this.FindInChild<UISprite>("top/titleIcon");
            NextTitleIcon = this.FindInChild<UISprite>("top/NexttitleIcon");
            this.FindInChild<UISprite>("top/Sprite").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.FindInChild<UISprite>("top/Sprite").transform.localScale = new Vector3(0.75f,0.75f,0.75f);
            curTitleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            NextTitleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            btn_up = this.FindInChild<Button>("top/btn_up");
            btn_up.onClick = btn_upClick;
            exp_slider = this.FindInChild<UISlider>("top/exp_progress");
            exp_planTxt = this.FindInChild<UILabel>("top/exp_progress/value");
            scrollView = this.FindInChild<UIScrollView>("list");
            itemCreat = FindChild("list/grid").AddMissingComponent<ItemAsynCreater>();
            // The arrow scroller is bound to the scroll view and the item creator; it later
            // scrolls to the current level.
            ScrollArrow = FindChild("arrow").AddMissingComponent<global::com.game.Public.UIArrowScrollMove>().Init(scrollView.gameObject, itemCreat);
            grid = this.FindInChild<UIGrid>("list/grid");
            fameItem = FindChild("list/grid/item");
            // The template stays hidden; each clone is activated or hidden on its own.
            fameItem.SetActive(false);
        }

        /// <summary>
        /// When the ArenaView host is not open, opening goes through ArenaView.OpenView(4) instead
        /// of this panel's own OpenView.
        /// </summary>
        public override void OpenView()
        {
            if (!Singleton<Com.Game.Module.Arena.ArenaView>.Instance.IsOpened)
            {
                Singleton<Com.Game.Module.Arena.ArenaView>.Instance.OpenView(4);
            }
            else {
                base.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            dictFameVo = BaseDataMgr.instance.GetDicByType<SysfameVo>();
            // Items are built only while itemList is empty, which means on the first open or after
            // Clear. Later opens only refresh the text and states.
            if (itemList.Count == 0)
            {
                updateFameInfo();
            }
            updateFameData();
            updateFameLvlInfo();
        }
        protected override void HandleBeforeCloseView()
        {
            // Code 4 lets other listeners recheck the fame red point as the panel closes.
            Singleton<FameModel>.Instance.DataUpdate(FameModel.CHECK_FAME_RED_POINT);
            base.HandleBeforeCloseView();
        }
        private void updateFameInfo()
        {
            byte lvl = MeVo.instance.FameTitleId;
            int count = 0;
            foreach (KeyValuePair<uint, object> vo in dictFameVo)
            {                
                
                 GameObject tempItem = NGUITools.AddChild(grid.gameObject, fameItem);
                 itemList.Add(tempItem);
                 tempItem.SetActive(true);
                 tempItem.name = vo.Key.ToString();
                 setItemData(tempItem, vo.Value as SysfameVo);
                 // The window reaches seven levels past the current one. Example: at level 2, rows
                 // with keys up to 9 are shown, and later rows are cloned but hidden.
                 if (vo.Key <= lvl + 7)
                 {
                     itemAdd.Add(tempItem);
                 }
                 else
                 {
                     tempItem.SetActive(false);
                 } 
            }
            // itemAdd is assigned as the same list object, so items that btn_upClick adds later
            // are seen by the creator too.
            itemCreat.itemList = itemAdd;
            scrollView.ResetPosition();
        }
        /// <summary>
        /// 更新等级信息
        /// </summary>
        private void updateFameLvlInfo(bool isDataUpdate = false)
        {
            itemCreat.itemList = itemAdd;
            // Every shown item is reactivated here, which is how items appended by btn_upClick
            // become visible. Reposition runs once per item.
            foreach (GameObject g_item in itemAdd)
            {
                g_item.SetActive(true);
                itemCreat.Reposition();
            }
            if (dictFameVo != null)
            {
                byte showLvl = MeVo.instance.FameTitleId;
                for (int i = 0; i < itemAdd.Count; i++)
                {
                    UISprite suo  = NGUITools.FindInChild<UISprite>(itemAdd[i], "suo");
                    UISprite mask = NGUITools.FindInChild<UISprite>(itemAdd[i], "mask");
                    // Lock and mask go on indices above the current level. Example: with showLvl
                    // 2, indices 3 and up are locked and 0 to 2 stay open.
                    suo.gameObject.SetActive(i > showLvl);
                    mask.gameObject.SetActive(i > showLvl);
                     if (i >= showLvl)
                     {
                         if (itemAdd[i].GetComponentInChildren<UILabel>())
                         {
                             itemAdd[i].GetComponentInChildren<UILabel>().color = white;
                         }
                     }
                     else
                     {
                         if (itemAdd[i].GetComponentInChildren<UILabel>())
                         {
                             itemAdd[i].GetComponentInChildren<UILabel>().color = white;
                         }
                     }
                }
                uint NextLvl = showLvl + 1u;
                 ScrollArrow.AutoMoveAppointedPosion(showLvl);
                // Level 0 has no current title, so a text label replaces the icon.
                if (showLvl != 0)
                {
                    SysfameVo vo = dictFameVo[showLvl] as SysfameVo;
                    NGUITools.SetActive(curTitleIcon,true);
                    curTitleIcon.spriteName = vo.res_id.ToString();
                    curTitleIcon.MakePixelPerfect();
                    NGUITools.SetActive(curTitleTxt, false);
                }
                else
                {
                    NGUITools.SetActive(curTitleIcon, false);
                    NGUITools.SetActive(curTitleTxt, true);
                }
                // At the top level there is no next row, so the next icon, its text and the
                // upgrade button are hidden. Below it, dictFameVo must hold a row for NextLvl.
                if (dictFameVo.Count != 0 && showLvl == dictFameVo.Count)
                {
                    NGUITools.SetActive(NextTitleIcon, false);
                    NGUITools.SetActive(nextFameTxt, false);
                    btn_up.SetActive(false);

                }
                else
                {
                    SysfameVo vo = dictFameVo[NextLvl] as SysfameVo;
                    NextTitleIcon.spriteName = vo.res_id.ToString();
                    NextTitleIcon.MakePixelPerfect();
                } 
            }          
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        private void updateFameData()
        {
            curFameTxt.text = Singleton<FameModel>.Instance.MyPoint.ToString();
            if (dictFameVo != null)
            {
                // At the top level the bar is full and shows a fixed label instead of a ratio.
                if (MeVo.instance.FameTitleId == dictFameVo.Count)
                {
                    exp_slider.value = 1;
                    exp_planTxt.text = LanguageManager.GetWord("FameView_100");
                }
                else
                {
                    SysfameVo vo = dictFameVo[(byte)(MeVo.instance.FameTitleId + 1)] as SysfameVo;
                    // Zero points give 0 directly. Example: 250 points against fame 500 gives 0.5,
                    // so the button stays disabled and shows FameView_200. 500 of 500 gives 1,
                    // which enables it with FameView_300.
                    exp_slider.value = Singleton<FameModel>.Instance.MyPoint == 0 ? 0 : (float)Singleton<FameModel>.Instance.MyPoint / vo.fame;
                    btn_up.isEnabled = (exp_slider.value == 1);
                    if (exp_slider.value < 1f)
                    {
                        btn_up.label.text = LanguageManager.GetWord("FameView_200");
                    }
                    else
                    {
                        btn_up.label.text = LanguageManager.GetWord("FameView_300");
                    }
                    // The label shows points over the next threshold, such as "250/500".
                    exp_planTxt.text = Singleton<FameModel>.Instance.MyPoint + "/" + vo.fame;
                }

            }

        }

        private void setItemData(GameObject item, SysfameVo vo)
        {
            UISprite titleIcon = NGUITools.FindInChild<UISprite>(item, "txt");
            titleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            titleIcon.spriteName = vo.res_id.ToString();
            titleIcon.MakePixelPerfect();
            string txt = string.Empty;
            string att = string.Empty;
            string desc = string.Empty;
            // Each attribute pair becomes "name: value" with separate colours, followed by a blank
            // line. Index 0 is the property id and index 1 is the value.
            for (int i = 0; i < vo.att.Length; i++)
            {
                txt = PlayerConst.getPropertyNameById((PropertyConst)vo.att[i][0], false);
                att = vo.att[i][1].ToString();
                desc += ColorConst.Color4Text(txt + ": ") + ColorConst.Color1Text(att) + "\n\n";
            }
            NGUITools.FindInChild<UILabel>(item, "desc").text = desc;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FameModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FameModel>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Codes 1 and 2 match FameModel.UPDATE_fameValue and UPDATE_lvl. Codes 4 and 5 fall
            // through untouched.
            if (code == 1)
            {
                updateFameData();
            }
            else if (code == 2)
            {
                updateFameLvlInfo(true);
            }
         
        }

        public override void Clear()
        {
            // Emptying itemList makes the next HandleAfterOpenView build the list items again.
            itemList.Clear();
            itemAdd.Clear();
            base.Clear();
        }
        private void btn_upClick(GameObject go)
        {
            byte showLvl = MeVo.instance.FameTitleId;
            // Index showLvl + 7 is the first hidden item when keys run from 1. The bound check
            // keeps it inside itemList, and Contains stops repeated clicks from adding it twice.
            // It is added before the server answers and appears on the next level redraw.
            if (showLvl + 7 <= dictFameVo.Count - 1 && !itemAdd.Contains(itemList[showLvl + 7]))
            {
                itemAdd.Add(itemList[showLvl + 7]);
            }
            Singleton<FameModel>.Instance.request84_2LvlUp();
        }
    }
}
