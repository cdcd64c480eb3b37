/*
 * Drives the entry panel for one daily dungeon activity, chosen by the id given to Open, with
 * three difficulty tiers that each have a fight button, a sweep button, a level-limit label, an
 * icon and three stars. Init finds the widgets and builds parallel lists indexed by difficulty.
 * HandleAfterOpenView reads static config and the DailyDungeonMode record into MainInfo and gates
 * tiers by player level. updateInfo redraws the run counter and stars, and runs again whenever the
 * DailyDungeonMode, CopyPointMode or GoodsMode events wired in RegisterUpdateHandler fire.
 * Sweeping costs items of goods id 100238, which are bought through the mall when the bag holds
 * too few.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using UnityEngine;
using Com.Game.Module.Role;
using Proto;
using com.game.module.map;
using com.game.module.Mall;
using com.game.module.RoleReborn;
using com.game.Public.Rules;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonEnterView : BaseView<DailyDungeonEnterView>
    {
        /// <summary>
        /// X offsets of the fight buttons, indexed by difficulty; every fight button sits at y
        /// -135.7.
        /// </summary>
        private int[] pos = { -162, 52, 270 };
        private int[] pos2 = { -225, 0, 225 };
        private UILabel labelTimes;
        private UILabel labelTitle;
        private UILabel lvlNormal;
        private UILabel lvlElite;
        private UILabel lvlHard;

        private Button btnFightElite;
        private Button btnFightHard;
        private Button btnEntrustNormal;
        private Button btnEntrustElite;
        private Button btnEntrustHard;
        public Button btnFightNormal;

        /// <summary>
        /// Set by Open before the base view opens; it keys every config lookup, the panel id and
        /// the rules window.
        /// </summary>
        private uint id; // 副本id

        /// <summary>
        /// Server record for this activity's map subtype, fetched on open and again in updateInfo;
        /// a null record makes HandleAfterOpenView close the panel.
        /// </summary>
        private PCustomDataType.PTypeDungeonDaily MainInfo;

        private DailyDungeonMode.Difficulty curFightType;
        /// <summary>
        /// Set by onEntrust before entrust runs, either directly or from the mall purchase
        /// callback; entrust reads this field rather than a parameter, so it must be set first.
        /// </summary>
        private DailyDungeonMode.Difficulty curEntrustType;
        private List<GameObject> listBtnFight;
        private List<GameObject> listBtnEntrust;
        private UISprite spNormal;
        private UISprite spElite;
        private UISprite spHard;
        private List<UISprite> listIcon;
        /// <summary>
        /// Base sprite names per difficulty; HandleAfterOpenView appends 1 for an unlocked tier and
        /// 2 for a locked one.
        /// </summary>
        private string[] iconUrl = { "fb_putong", "fb_jingying", "fb_kunnan" };
        private List<UILabel> listLabelLv;
        /// <summary>
        /// Nine stars, three per difficulty in Normal, Elite, Hard order, so star j of difficulty d
        /// is at index d*3+j.
        /// </summary>
        private List<UISprite> listStars;
        private UILabel remainSD;
        /// <summary>
        /// False once the used-run count reaches the total; onFight and onEntrust both refuse while
        /// it is false.
        /// </summary>
        private bool isCanSweep = true;
        private const int SD_USE_NUM = 3;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDungeonEnterView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                // Only meaningful after Open has set id.
                return (int)id;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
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

        /// <summary>
        /// Runs once to bind widgets. Each button lambda captures a fixed difficulty, and every
        /// list is filled in Normal, Elite, Hard order so one difficulty byte indexes them all the
        /// same way.
        /// </summary>
        protected override void Init()
        {
            this.labelTitle = base.FindInChild<UILabel>("title");
            this.labelTimes = base.FindInChild<UILabel>("times");
            this.lvlNormal = base.FindInChild<UILabel>("lvlNormal");
            this.lvlElite = base.FindInChild<UILabel>("lvlElite");
            this.lvlHard = base.FindInChild<UILabel>("lvlHard");
            this.listLabelLv = new List<UILabel>();
            this.listLabelLv.Add(this.lvlNormal);
            this.listLabelLv.Add(this.lvlElite);
            this.listLabelLv.Add(this.lvlHard);
            this.spNormal = base.FindInChild<UISprite>("spNormal");
            this.spElite = base.FindInChild<UISprite>("spElite");
            this.spHard = base.FindInChild<UISprite>("spHard");
            this.listIcon = new List<UISprite>();
            this.listIcon.Add(this.spNormal);
            this.listIcon.Add(this.spElite);
            this.listIcon.Add(this.spHard);

            this.btnFightNormal = base.FindInChild<Button>("btnFightNormal");
            this.btnFightNormal.onClick = delegate (GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Normal);
            };
            this.btnFightNormal.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            this.btnEntrustNormal = base.FindInChild<Button>("btnEntrustNormal");
            this.btnEntrustNormal.onClick = delegate (GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Normal);
            };
            // 扫荡
            this.btnEntrustNormal.FindInChild<UILabel>("label").text = LanguageManager.GetWord("DailyDungeonEnterView_500");
            this.btnEntrustNormal.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // The sweep buttons show the same item icon that onEntrust charges.
            this.SetBtnGoodsIcon(btnEntrustNormal);

            this.btnFightElite = base.FindInChild<Button>("btnFightElite");
            this.btnFightElite.onClick = delegate (GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Elite);
            };
            this.btnFightElite.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            this.btnEntrustElite = base.FindInChild<Button>("btnEntrustElite");
            this.btnEntrustElite.onClick = delegate (GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Elite);
            };
            // 扫荡
            this.btnEntrustElite.FindInChild<UILabel>("label").text = LanguageManager.GetWord("DailyDungeonEnterView_600");
            this.btnEntrustElite.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            this.SetBtnGoodsIcon(btnEntrustElite);

            this.btnFightHard = base.FindInChild<Button>("btnFightHard");
            this.btnFightHard.onClick = delegate (GameObject o)
            {
                this.onFight(DailyDungeonMode.Difficulty.Hard);
            };
            this.btnFightHard.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            this.btnEntrustHard = base.FindInChild<Button>("btnEntrustHard");
            this.btnEntrustHard.onClick = delegate (GameObject o)
            {
                this.onEntrust(DailyDungeonMode.Difficulty.Hard);
            };
            // 扫荡
            this.btnEntrustHard.FindInChild<UILabel>("label").text = LanguageManager.GetWord("DailyDungeonEnterView_700");
            this.btnEntrustHard.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            this.SetBtnGoodsIcon(btnEntrustHard);

            Button component = base.FindInChild<Button>("btnClose");
            component.onClick = delegate (GameObject o)
            {
                this.CloseView();
            };

            this.listBtnFight = new List<GameObject>();
            this.listBtnFight.Add(btnFightNormal.gameObject);
            this.listBtnFight.Add(btnFightElite.gameObject);
            this.listBtnFight.Add(btnFightHard.gameObject);
            this.listBtnEntrust = new List<GameObject>();
            this.listBtnEntrust.Add(btnEntrustNormal.gameObject);
            this.listBtnEntrust.Add(btnEntrustElite.gameObject);
            this.listBtnEntrust.Add(btnEntrustHard.gameObject);
            // Starts with all sweep buttons visible and all fight buttons at their slots;
            // HandleAfterOpenView later hides the tiers the player's level does not reach.
            for (int i = 0; i < this.listBtnEntrust.Count; i++)
            {
                this.listBtnEntrust[i].SetActive(true);
                this.listBtnFight[i].transform.localPosition = new Vector3(this.pos[i], -135.7f);
            }

            this.listStars = new List<UISprite>();
            string[] spName = { "starNormal", "starElite", "starHard" };
            for (int i = 0; i < spName.Length; i++)
            {
                // Each star group holds child sprites named 0, 1 and 2.
                for (int j = 0; j < 3; j++)
                {
                    this.listStars.Add(base.FindInChild<UISprite>(spName[i] + "/" + j));
                }
            }
            //规则说明按钮点击事件
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject go)
            {
                RulesView.instance.ShowWindow((int)id, null);
            };
            //扫荡S币剩余数量
            this.remainSD = FindInChild<UILabel>("bgs/remainSD");
        }

        /// <summary>
        /// id is already set at this point. The first map of the dungeon config gives the subtype
        /// used to pick the server record.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SysDailyActivityVo activity = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
            OpenLevelLimitManager.CheckOpenState((int)id, true);
            labelTitle.text = activity.name;
            SysDailyActivityDungeonVo copyInfo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            SysMapVo mapInfo = BaseDataMgr.instance.GetMapVo(copyInfo.map_id[0]);
            MainInfo = Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)mapInfo.subtype);

            // With no server record for this subtype, the panel closes here instead of reaching
            // updateInfo, which dereferences MainInfo.
            if (MainInfo == null)
            {
                this.CloseView();
                return;
            }

            // 检查等级限制
            for (int i = 0; i < copyInfo.need_lvl.Length && i < this.listLabelLv.Count; i++)
            {
                if (MeVo.instance.Level < copyInfo.need_lvl[i])
                {
                    // 未开启
                    NGUITools.SetActive(this.listLabelLv[i], true);
                    listLabelLv[i].text = string.Format(LanguageManager.GetWord("DailyDungeonEnterView_100"),Singleton<RoleRebornMode>.Instance.GetRebornAndLv(copyInfo.need_lvl[i]));
                    this.listIcon[i].spriteName = iconUrl[i] + "2";
                    // The first star's parent is the group that holds all three stars of the tier.
                    this.listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(false);
                    this.listBtnEntrust[i].gameObject.SetActive(false);
                    this.listBtnFight[i].gameObject.SetActive(false);
                }
                else
                {
                    NGUITools.SetActive(this.listLabelLv[i], false);
                    this.listIcon[i].spriteName = iconUrl[i] + "1";
                    this.listStars[i * 3].gameObject.transform.parent.gameObject.SetActive(true);
                    this.listBtnEntrust[i].gameObject.SetActive(true);
                    this.listBtnFight[i].gameObject.SetActive(true);
                }
            }
            // Both refreshes depend on MainInfo, which was checked for null above.
            this.updateInfo();
            this.updaSweepNum();

        }

        /// <summary>
        /// CancelUpdateHandler has to remove exactly these three handlers, or a closed view keeps
        /// receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<CopyPointMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DateUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<CopyPointMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DateUpdate;
        }

        private void DateUpdate(object sender, int code)
        {
            // Acts only on the GoodsMode goods-update code while the view's object still exists,
            // then redraws the sweep item count and the tiers.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS
                && this.gameObject != null)
            {
                updaSweepNum();
                updateInfo();
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 2 from DailyDungeonMode redraws the tiers only; the item count is left as it
            // is.
            if (sender == Singleton<DailyDungeonMode>.Instance && code == 2)
            {
                updateInfo();
            }

            // A fast-fight award update redraws both the sweep item count and the tiers.
            if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT_AWARDS
                && this.gameObject != null)
            {
                this.updaSweepNum();
                this.updateInfo();
            }
        }
        //将扫荡S币剩余数量更新
        private void updaSweepNum()
        {
            // Bag count of goods 100238, the same item that onEntrust checks and SetBtnGoodsIcon
            // shows.
            remainSD.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1).ToString();
        }


        /// <summary>
        /// Redraws the title, the run counter and the stars from the config rows and the server
        /// record, and sets isCanSweep.
        /// </summary>
        private void updateInfo()
        {
            // 副本的信息
            PCustomDataType.PTypeDungeonDaily dungeonInfo = MainInfo;

            // 静态数据
            SysDailyActivityVo activity = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
            OpenLevelLimitManager.CheckOpenState((int)id, true);
            labelTitle.text = activity.name;

            SysDailyActivityDungeonVo copyInfo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            SysMapVo mapInfo = BaseDataMgr.instance.GetMapVo(copyInfo.map_id[0]);
            MainInfo = Singleton<DailyDungeonMode>.Instance.GetCopyInfoByType((byte)mapInfo.subtype);
            //刷新界面显示的剩余次数
            int timesTotal = Singleton<DailyDungeonMode>.Instance.GetTimesTotal(id);
            // Shows used over total: with 5 in total and 2 remaining, the label reads 3/5.
            labelTimes.text = timesTotal - MainInfo.remain   + "/" + timesTotal;
            // This test reduces to remain <= 0. With 5 in total and 0 remaining the label reads
            // 5/5, and fighting and sweeping are both blocked.
            if (timesTotal - MainInfo.remain >= timesTotal)
            {
                isCanSweep = false;
            }
            else
            {
                isCanSweep = true;
            }
            // Each server map entry is turned into its difficulty, which indexes the button,
            // position and star lists.
            for (int i = 0; i < dungeonInfo.mapList.Count; i++)
            {
                PCustomDataType.PDungeonDailyInfo temp = dungeonInfo.mapList[i];
                byte diff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(id, temp.mapid);
                if (temp.grade >= 3)
                {
                    this.listBtnEntrust[diff].SetActive(true);
                    this.listBtnFight[diff].transform.localPosition = new Vector3(this.pos[diff], -135.7f);
                }
                else
                {
                    this.listBtnEntrust[diff].SetActive(true);
                    this.listBtnFight[diff].transform.localPosition = new Vector3(this.pos[diff], -135.7f);
                }

                // Lights the first grade stars: grade 2 gives two star02 sprites and one star01.
                for (int j = 0; j < 3; j++)
                {
                    int starIndex = diff * 3 + j;
                    if (j < temp.grade)
                    {
                        this.listStars[starIndex].spriteName = "star02";
                    }
                    else
                    {
                        this.listStars[starIndex].spriteName = "star01";
                    }
                }
            }
        }

        /// <summary>
        /// Checks in order that runs are left and that the level meets the tier's need_lvl entry,
        /// then changes scene to that difficulty's map.
        /// </summary>
        private void onFight(DailyDungeonMode.Difficulty type)
        {
            if (!isCanSweep)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_800"));
                return;
            }
            // Stored before the level check, so a click refused for level still changes
            // curFightType.
            curFightType = type;
            SysDailyActivityDungeonVo info = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // 检查等级限制
            if (info.need_lvl[(byte)type] > MeVo.instance.Level)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_200"));
                return;
            }

            Singleton<MapMode>.Instance.changeScene(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curFightType));
        }

        /// <summary>
        /// Refuses when no runs are left, when the level is too low, when no server entry has this
        /// difficulty, or when that entry is below three stars. Otherwise it makes sure the bag
        /// holds enough sweep items before entrust sends the request.
        /// </summary>
        private void onEntrust(DailyDungeonMode.Difficulty type)
        {
            if (!isCanSweep)
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_900"));
                return;
            }

            SysDailyActivityDungeonVo info = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // 检查等级限制
            if (info != null && (int)type < info.need_lvl.Length && MeVo.instance.Level < info.need_lvl[(int)type])
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_1000"));
                return;
            }

            PCustomDataType.PTypeDungeonDaily copyInfo = MainInfo;
            // 100 matches no difficulty, so an empty mapList ends in the not-found message.
            byte diff = 100;
            PCustomDataType.PDungeonDailyInfo temp = new PCustomDataType.PDungeonDailyInfo();
            // Stops at the first entry whose map has this difficulty; when none has it, diff keeps
            // the last entry's difficulty and the check below fails.
            for (int i = 0; i < copyInfo.mapList.Count; i++)
            {
                temp = copyInfo.mapList[i];
                diff = (byte)Singleton<DailyDungeonMode>.Instance.GetDifficulty(id, temp.mapid);
                if (diff == (byte)type)
                {
                    break;
                }
            }

            // A sweep needs a full three-star grade on this difficulty's map.
            if (diff == (byte)type)
            {
                if (temp.grade >= 3) //在任何时候都打过一次满星
                {
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_1100"));
                    return;
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("DailyDungeonEnterView_1200"));
                return;
            }
            curEntrustType = type;

            // Cost rises with difficulty: the difficulty byte plus one, so value 0 costs 1 item
            // and value 2 costs 3.
            int needNumSD = (byte)type + 1;
            int haveNumSD = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1);
            if (haveNumSD < needNumSD)
            {
                // When the bag is short, opens the mall auto-buy for the shortfall with entrust as
                // the callback; holding 1 of the 3 needed asks for 2. The sweep is not sent here.
                Singleton<MallMode>.Instance.ShowAutoBuyViewSangDang(100238u, "sangdang" + 100238u, true,
                    () => {
                    entrust();
                },null, (uint)(needNumSD - haveNumSD));
                return;
            }

            entrust();
        }

        private void entrust()
        {
            // Asks CopyPointMode for a fast fight on the map of curEntrustType.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(Singleton<DailyDungeonMode>.Instance.GetMapId(id, curEntrustType), 1); ;
        }

        /// <summary>
        /// Stores the activity id, then calls the base OpenView, because this class's own OpenView
        /// override is empty.
        /// </summary>
        public void Open(uint panelId)
        {
            id = panelId;
            base.OpenView();
        }

        /// <summary>
        /// Points the button's child icon at the CommonIcon atlas sprite named after goods id
        /// 100238.
        /// </summary>
        private void SetBtnGoodsIcon(Button btn)
        {
            UISprite iconGoods = btn.FindInChild<UISprite>("icon");
            iconGoods.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconGoods.spriteName = 100238u.ToString();
        }

        /// <summary>
        /// Empty, so a plain OpenView call on this view opens nothing; Open is the entry point.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
