/*
 * Shows the ladder of achievement titles, the player's achievement points and the button that
 * requests the next title level. On open it reads the title table into dictFameVo, and it builds
 * one row per entry from a hidden template only while itemList is empty. Rows keyed up to the
 * current level plus 7 go into itemAdd, and only those are shown and handed to the row creator.
 * updateFameData drives the progress bar and the button from AchievementMode's points, and
 * updateFameLvlInfo restyles the rows and the header for the current level. AchievementMode's
 * dataUpdated event re-runs both after an upgrade, and the upgrade click appends one more row to
 * itemAdd before it sends the request.
 */
using Assets.Scripts.com.game.consts;
using com.game.module.Achievement;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.Public;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using com.game.consts;

/// <summary>
/// 成就称号
/// </summary>
namespace com.game.module.Achievement
{
    class AchievementTitleView : BaseView<AchievementTitleView>
    {
        private UILabel curFameTxt;
        private UILabel nextFameTxt;
        private UILabel exp_planTxt;
        private UILabel curTitleTxt;
        private UILabel curTitleText;
        private Button btn_up;
        private Button btn_left;
        private Button btn_right;
        private UISlider exp_slider;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject fameItem;
        private UIArrowScrollMove ScrollArrow;
        
        private ItemAsynCreater itemCreat;
        /// <summary>
        /// One row per table entry, kept in the order the dictionary was enumerated; btn_upClick
        /// indexes it by position, not by key.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();
        private Dictionary<uint, object> dictFameVo;
        private bool isCloneItem = false;
        /// <summary>
        /// Rows that are shown and passed to itemCreat. It starts with every key up to level+7 and
        /// grows by at most one row per upgrade click.
        /// </summary>
        private List<GameObject> itemAdd = new List<GameObject>();

        private Color gray = new Color(0.2745098f, 0.2745098f, 0.2745098f, 1f);
        private Color white = new Color(1f, 1f, 1f, 1f);

        public AchievementTitleView()
        {
            
        }

        /// <summary>
        /// This view sits inside AchievementView's "title" child, so it takes no layer of its own.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Must run before HandleAfterOpenView, which uses the grid, the template row and itemCreat
        /// found here.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = delegate
            {
                // 283 is the same id AchievementView returns as its panelID.
                com.game.Public.Rules.RulesView.instance.ShowWindow(283);
            };

            curFameTxt = FindInChild<UILabel>("top/fameValue");
            nextFameTxt = FindInChild<UILabel>("top/nextTxt");
            curTitleTxt = FindInChild<UILabel>("top/tetleTxt");
            curTitleText = FindInChild<UILabel>("top/titleIcon");
            btn_up = FindInChild<Button>("top/btn_up");
            btn_up.onClick = btn_upClick;
            exp_slider = FindInChild<UISlider>("top/exp_progress");
            exp_planTxt = FindInChild<UILabel>("top/exp_progress/value");
            scrollView = FindInChild<UIScrollView>("list");
            itemCreat = FindChild("list/grid").AddMissingComponent<ItemAsynCreater>();

            // itemCreat has to exist first because the arrow helper is initialised with it.
            ScrollArrow = FindChild("arrow").AddMissingComponent<UIArrowScrollMove>().Init(this.scrollView.gameObject,itemCreat);
            grid = FindInChild<UIGrid>("list/grid");
            fameItem = FindChild("list/grid/item");
            // The template is only a source for clones, so it is hidden to keep it out of the
            // list.
            fameItem.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The table is re-read on every open, and the two update calls below depend on it
            // being set.
            dictFameVo = BaseDataMgr.instance.GetDicByType<SysAchievementTitleVo>();
            // Rows are built only on the first open or after Clear has emptied the lists, so
            // reopening does not duplicate them.
            if (itemList.Count == 0)
            {
                updateFameInfo();
            }
            updateFameData();
            updateFameLvlInfo();
        }
        
        /// <summary>
        /// Example: at level 3, keys 1 to 10 are activated and added to itemAdd, and keys 11 and up
        /// are created but left inactive.
        /// </summary>
        private void updateFameInfo()
        {
            byte lvl = MeVo.instance.AchieveLvl;
            foreach (var item in dictFameVo)
            {
                GameObject info = NGUITools.AddChild(grid.gameObject, fameItem);
                itemList.Add(info);
                info.SetActive(true);
                // The row name stores the table key, and updateFameLvlInfo parses it back to find
                // the row's entry.
                info.name = item.Key + "";
                setItemData(info, item.Value as SysAchievementTitleVo);
                if (item.Key <= lvl + 7)
                {
                    itemAdd.Add(info);
                }
                else
                {
                    info.SetActive(false);
                }
            }
            itemCreat.itemList = itemAdd;
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Styling goes by position in itemAdd: with level 3, indexes 0 to 2 get the unlocked look
        /// (no lock or mask, coloured name), and index 3 and later stay locked. This holds only
        /// while itemAdd is in ascending key order.
        /// </summary>
        private void updateFameLvlInfo(bool isDataUpdate = false)
        {
            itemCreat.itemList = itemAdd;
            foreach (GameObject item in itemAdd)
            {
                // Re-activates a row that btn_upClick appended and that was hidden when the rows
                // were built.
                item.SetActive(true);
                itemCreat.Reposition();
            }
            if (dictFameVo != null)
            {
                byte lvl = MeVo.instance.AchieveLvl;
                for (int i = 0; i < itemAdd.Count; i++)
                {
                    GameObject item = itemAdd[i];
                    SysAchievementTitleVo vo = dictFameVo[uint.Parse(item.name)] as SysAchievementTitleVo;
                    if (i >= lvl)
                    {
                        UISprite[] sprites = item.GetComponentsInChildren<UISprite>();
                        for (int j = 0; j < sprites.Length; j++)
                        {
                        }
                        UILabel txt = item.FindInChild<UILabel>("txt");
                        txt.text = vo.title_name;
                        item.FindInChild<UILabel>("desc").color = white;
                        item.FindInChild<UISprite>("suo").SetActive(true);
                        item.FindInChild<UISprite>("mask").SetActive(true);
                    }
                    else
                    {
                        UISprite[] sprites = item.GetComponentsInChildren<UISprite>();
                        for (int j = 0; j < sprites.Length; j++)
                        {
                            sprites[j].IsGray = false;
                        }
                        UILabel txt = item.FindInChild<UILabel>("txt");
                        txt.color = ColorConst.WHITE_COLOR;
                        txt.text = "[2251ff]" + vo.title_name + "[-]";
                        item.FindInChild<UILabel>("desc").color = white;
                        item.FindInChild<UISprite>("suo").SetActive(false);
                        item.FindInChild<UISprite>("mask").SetActive(false);
                    }
                }
                uint nextLv = (uint)lvl + 1;
                ScrollArrow.AutoMoveAppointedPosion(lvl);
                // Level 0 has no current title, so the placeholder label is shown instead of a
                // title name.
                if (lvl != 0)
                {
                    SysAchievementTitleVo curVo = dictFameVo[lvl] as SysAchievementTitleVo;
                    curTitleText.SetActive(true);
                    curFameTxt.color = ColorConst.WHITE_COLOR;
                    curTitleText.text = "[2251ff]" + curVo.title_name + "[-]";
                    curTitleTxt.SetActive(false);
                }
                else
                {
                    curTitleText.SetActive(false);
                    curTitleTxt.SetActive(true);
                }

                // At the last table level there is no next title, so the next-title label and the
                // upgrade button are hidden.
                if (lvl == dictFameVo.Count)
                {
                    nextFameTxt.SetActive(false);
                    btn_up.SetActive(false);
                }
                else
                {
                    SysAchievementTitleVo nextSysFame = dictFameVo[nextLv] as SysAchievementTitleVo;
                    nextFameTxt.color = ColorConst.WHITE_COLOR;
                    nextFameTxt.text = "[2251ff]" + nextSysFame.title_name + "[-]";
                }
            }
        }

        /// <summary>
        /// Points are always written; the bar and the button depend on the next level's threshold.
        /// </summary>
        private void updateFameData()
        {
            curFameTxt.text = Singleton<AchievementMode>.Instance.MyPoint.ToString();
            if (dictFameVo != null)
            {
                if (MeVo.instance.AchieveLvl == dictFameVo.Count)
                {
                    exp_slider.value = 1;
                    exp_planTxt.text = LanguageManager.GetWord("FameView_100");
                }
                else
                {
                    SysAchievementTitleVo nextVo = dictFameVo[(byte)(MeVo.instance.AchieveLvl + 1)] as SysAchievementTitleVo;
                    // Example: 150 points against a threshold of 300 gives 0.5 and a disabled
                    // button. NGUI's slider clamps its value to 0–1, so 300 or more points reads
                    // back as 1 and enables the button.
                    exp_slider.value = Singleton<AchievementMode>.Instance.MyPoint == 0 ? 0 : (float)Singleton<AchievementMode>.Instance.MyPoint / nextVo.achievement;
                    btn_up.isEnabled = exp_slider.value == 1 ? true : false;
                    UILabel up = btn_up.FindChild("label").GetComponent<UILabel>();
                    if (exp_slider.value < 1)
                    {
                        up.text = LanguageManager.GetWord("AchievementTitleView_100");
                        up.effectStyle = UILabel.Effect.Outline;
                        up.effectColor = ColorConst.BLACK_COLOR;
                    }
                    else
                    {
                        up.text = LanguageManager.GetWord("AchievementTitleView_200");
                    }
                    exp_planTxt.text = Singleton<AchievementMode>.Instance.MyPoint.ToString() + "/" + nextVo.achievement.ToString();
                }
            }
        }
        /// <summary>
        /// Each att entry is a [property id, value] pair, written as "name: value" followed by a
        /// blank line.
        /// </summary>
        private void setItemData(GameObject item, SysAchievementTitleVo vo)
        {
            string tiltl = string.Empty;
            string value = string.Empty;
            string toStr = string.Empty;
            for (int i = 0; i < vo.att.Length; i++)
            {
                tiltl = PlayerConst.getPropertyNameById((PropertyConst)vo.att[i][0], false);
                value = vo.att[i][1].ToString();
                toStr += ColorConst.Color4Text(tiltl + ": ") + ColorConst.Color1Text(value) + "\n\n";
            }
            item.FindInChild<UILabel>("desc").text = toStr;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<AchievementMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AchievementMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 2 only refreshes the points and the progress bar; code 3 also restyles the rows and
        /// the header. Other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 2) // 成就值发生变化
            {
                updateFameData();
            }
            else if (code == 3) // 称号等级升级
            {
                updateFameData();
                updateFameLvlInfo(true);
            }
        }

        /// <summary>
        /// Emptying both lists makes the next HandleAfterOpenView rebuild every row.
        /// </summary>
        public override void Clear()
        {
            itemList.Clear();
            itemAdd.Clear();
            base.Clear();
        }

        /// <summary>
        /// Appends the next not-yet-shown row before sending the level-up request, so the code-3
        /// update can show it. Example: at level 3 it adds itemList[10]. The Contains check stops
        /// repeated clicks from adding the same row twice.
        /// </summary>
        void btn_upClick(GameObject go) {
            byte lv = MeVo.instance.AchieveLvl;
            if (lv + 7 <= 44 && !itemAdd.Contains(itemList[lv + 7]))
            {
                itemAdd.Add(itemList[lv + 7]);
            }
            Singleton<AchievementControl>.Instance.CallLvlUp();
        }
    }
}
