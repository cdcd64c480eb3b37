/*
 * Shows one guild boss as a UI cell and keeps the shared guild boss state that drives it.
 * GuildBossItem.Set reads GuildBossMode's MapId, IsOpen, bossSeq and bossInfos, and compares the
 * mode's MapId with the boss row's map to pick one of three panels: an "enter" panel with live HP
 * and counts, the "jisha" panel for bosses whose map is below the current one, or an "open" panel
 * with an unlock condition. The first Set also starts an async monster model load, which
 * LoadMonsterCallback then parents, scales and tints. Update hides the model outside a horizontal
 * viewport band and keeps passed bosses on their "die" animation. GuildBossMode stores server
 * messages, derives MapId from the boss sequence and player level, merges paged ranking data, and
 * raises DataUpdate with one of four codes.
 */
using Assets.Scripts.com.game.module.Tips;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using Proto;
using System;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GuildBossItem : MonoBehaviour
{
    /// <summary>
    /// Handler shape that takes a GuildBossItem; no member in this class uses it.
    /// </summary>
    public delegate void VoidDelegate(GuildBossItem cti);


    public BaseDisplay display;
    private Camera uiCamera;
    private GameObject jisha;
    private GameObject enter;
    private GameObject open;
    private GameObject modelBg;
    private GameObject shade;
    private UILabel labName;
    private UISlider sldHp;
    private UILabel labHp;
    private UILabel fightNum;
    private UILabel fightTime;
    private Button btnEnter;
    private UILabel labCond;
    private Button btnOpen;
    private GameObject lockObj;
    private UIWidgetContainer btnShowTips;
    /// <summary>
    /// Guards the child lookups so Start and an explicit Init call do not repeat them.
    /// </summary>
    private bool isInit;

    public SysGuildBossVo GuildBossVo { get; set; }

    public bool IsFightMap { get; set; }

    /// <summary>
    /// Static, so one value is shared by every GuildBossItem.
    /// </summary>
    public static int OnCenterIndex { get; set; }

    public bool IsOpen { get; set; }

    private void Start()
    {
        if (!this.isInit)
        {
            this.Init();
        }
    }

    /// <summary>
    /// Must run before Set, because Set and the click handlers use the objects found here. Calling
    /// it again skips the lookups, but it still resets IsOpen to false and reassigns all three
    /// handlers. The handlers are assigned, not added, so repeated calls do not stack them.
    /// </summary>
    public void Init()
    {
        if (!this.isInit)
        {
            this.uiCamera = Singleton<com.game.module.map.MapControl>.Instance.MyCamera.UiCamera;
            this.jisha = NGUITools.FindChild(base.gameObject, "jisha");
            this.enter = NGUITools.FindChild(base.gameObject, "enter");
            this.open = NGUITools.FindChild(base.gameObject, "open");
            this.modelBg = NGUITools.FindChild(base.gameObject, "juesebg");
            this.shade = NGUITools.FindChild(base.gameObject, "shade");
            this.labName = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
            this.labHp = NGUITools.FindInChild<UILabel>(base.gameObject, "enter/sldHp/value");
            this.sldHp = NGUITools.FindInChild<UISlider>(base.gameObject, "enter/sldHp");
            this.fightNum = NGUITools.FindInChild<UILabel>(base.gameObject, "enter/num");
            this.fightTime = NGUITools.FindInChild<UILabel>(base.gameObject, "enter/time");
            this.btnEnter = NGUITools.FindInChild<Button>(base.gameObject, "enter/btn_enter");
            this.btnOpen = NGUITools.FindInChild<Button>(base.gameObject, "open/btn_open");
            this.lockObj = NGUITools.FindChild(base.gameObject, "open/bg");
            this.labCond = NGUITools.FindInChild<UILabel>(base.gameObject, "open/condition");
            this.btnShowTips = NGUITools.AddMissingComponent<UIWidgetContainer>(base.gameObject);
        }
        this.IsOpen = false;
        this.isInit = true;
        this.btnOpen.onClick = new UIWidgetContainer.VoidDelegate(this.OpenOnClick);
        this.btnEnter.onClick = new UIWidgetContainer.VoidDelegate(this.EnterOnClick);
        this.btnShowTips.onPress = new UIWidgetContainer.BoolDelegate(this.OnShowTips);
    }

    /// <summary>
    /// A press on the cell opens the monster tips for GuildBossVo.boss at the item's world x and y,
    /// and releasing closes them, so Set must have run first.
    /// </summary>
    private void OnShowTips(GameObject go, bool state)
    {
        if (state)
        {
            MonsterTipsView tipsView = Singleton<MonsterTipsView>.Instance;
            tipsView.openViewByMonsterVo((uint) this.GuildBossVo.boss, default(PopupRule), base.transform.position.x, base.transform.position.y, ViewLayer.TopUILabyer);
        }
        else
        {
            Singleton<MonsterTipsView>.Instance.CloseView();
        }
    }

    private void OpenOnClick(GameObject obj)
    {
        // The id is narrowed to a byte, so only its low eight bits reach GuildBossOpen.
        Singleton<GuildBossControl>.Instance.GuildBossOpen((byte) this.GuildBossVo.id);
    }

    private void EnterOnClick(GameObject obj)
    {
        // The scene change runs only inside the callback, so the player picks pets in the Temp
        // group before moving to the boss map.
        Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.Temp, () =>
        {
            Singleton<com.game.module.map.MapMode>.Instance.changeScene((uint) this.GuildBossVo.map, false, 5f, 1.8f, 0, null);
        });
    }

    public void Set(SysGuildBossVo vo)
    {
        this.GuildBossVo = vo;
        // Branch one applies only to the boss whose map is current and open. The second applies to
        // maps numbered below the current one. Everything else, including the current map while
        // closed, falls to the third.
        if (Singleton<GuildBossMode>.Instance.MapId == vo.map && Singleton<GuildBossMode>.Instance.IsOpen)
        {
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
            {
                // Returning here also skips the name label and model setup below, so the cell
                // stays blank until a later Set finds info for bossSeq.
                return;
            }
            GuildBossInfoMsg_31_27 msg = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];
            // Set only ever sets IsFightMap to true. It is never reset here, so it stays true
            // across later Sets on the same item.
            this.IsFightMap = true;
            this.IsOpen = true;
            this.jisha.SetActive(false);
            this.enter.SetActive(true);
            this.open.SetActive(false);
            this.shade.SetActive(false);
            // Float division, so for example bossHp 2500 of 10000 gives a slider value of 0.25.
            this.sldHp.value = (msg.bossHp * 1f) / (msg.bossHpFull);
            // The cast truncates, so 99.9 percent shows as "99%".
            this.labHp.text = ((int) ((msg.bossHp * 100f) / (msg.bossHpFull))) + "%";
            this.fightNum.text = string.Concat(new object[] { "[8b7560]", LanguageManager.GetWord("GuildBossItem_100", new object[0]), "[-][5e4641]", msg.peopleNum, "/", msg.roomFull, "[-]" });
            // Shows remaining entries over the total. For example, totalEnterTimes 3 with
            // enterTimes 1 shows "2/3".
            this.fightTime.text = LanguageManager.GetWord("GuildBossItem_200", new object[0]) + (msg.totalEnterTimes - msg.enterTimes) + "/" + msg.totalEnterTimes;
        }
        else if (Singleton<GuildBossMode>.Instance.MapId > vo.map)
        {
            this.IsOpen = true;
            this.jisha.SetActive(true);
            this.enter.SetActive(false);
            this.open.SetActive(false);
            this.shade.SetActive(false);
        }
        else
        {
            this.jisha.SetActive(false);
            this.enter.SetActive(false);
            this.open.SetActive(true);
            this.shade.SetActive(true);
            this.labCond.text = "[000000]" + LanguageManager.GetWord("GuildBossItem_300", new object[0]) + "[-][ff0000]" + this.GuildBossVo.active_value + "[-][000000]" + LanguageManager.GetWord("GuildBossItem_400", new object[0]) + "[-]";
            // Without guild permission the lock object shows and the open button is hidden.
            bool hasPermission = Singleton<GuildMode>.Instance.CheckPermission();
            this.lockObj.SetActive(!hasPermission);
            this.btnOpen.SetActive(hasPermission);
            // In this branch the maps can match only while the boss is closed. So the current boss
            // gets a white, enabled open button, and later bosses get a grey, disabled one.
            bool onBossMap = Singleton<GuildBossMode>.Instance.MapId == vo.map;
            this.btnOpen.label.color = !onBossMap ? Color.gray : Color.white;
            NGUITools.SetButtonEnabled(this.btnOpen, onBossMap);
        }
        SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>((uint) vo.map);
        this.labName.text = dataById.name.ToString();
        // The model is created once per item, and later Sets only recolor it. Tinting for a new
        // model happens in LoadMonsterCallback, because GoCloth is not ready until the load
        // finishes.
        if (this.display == null)
        {
            MonsterVo enemyVo = new MonsterVo {
                Type = 400,
                monsterId = Convert.ToUInt32(vo.boss),
                Name = "monster",
                CurHp = 0x186a0L
            };
            // The lambda captures enemyVo, so model_radio is read from it when the load completes.
            enemyVo.ModelLoadCallBack = dp => this.LoadMonsterCallback(dp, enemyVo.MonsterVO.model_radio);
            this.display = MonsterDisplay.CreateMonster(enemyVo);
            this.display.GoBase.transform.parent = this.modelBg.transform;
        }
        else if (this.IsFightMap && this.IsOpen)
        {
            ModelEffectManager.ShowSpriteColorEffect(this.display.GoCloth, Color.white);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(this.display.GoCloth, Color.gray);
        }
    }

    /// <summary>
    /// Clearing the field lets the next Set create a fresh model.
    /// </summary>
    public void Destroy()
    {
        if (this.display != null)
        {
            this.display.Dispose();
            this.display = null;
        }
    }

    private void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        // If GuildBossView has closed before the load finishes, the loaded model is disposed and
        // not attached.
        if (!Singleton<GuildBossView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }
        display.GoBase.transform.parent = this.modelBg.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = new Vector3(12f, 28f, 0f);
        if (this.GuildBossVo.id == 1)
        {
            // For example, a model_radio of 100 gives a scale of 60. Boss id 1 gets an extra
            // factor of 1.33, giving 79.8.
            display.GoBase.transform.localScale = new Vector3(60f, 60f, 60f) * model_radio * 0.01f * 1.33f;
        }
        else
        {
            display.GoBase.transform.localScale = new Vector3(60f, 60f, 60f) * model_radio * 0.01f;
        }
        display.ChangeDire(3);
        // The cloth collider is turned off and the AI controller is removed, so the preview model
        // is not driven as a live monster.
        display.GoCloth.GetComponent<BoxCollider>().enabled = false;
        MonsterAiController aiController = display.Controller.gameObject.GetComponent<MonsterAiController>();
        if (aiController != null)
        {
            UnityEngine.Object.Destroy(aiController);
        }
        // Same tint rule as in Set: white only for the open boss on the fight map, grey otherwise.
        if (this.IsFightMap && this.IsOpen)
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
        }
    }

    private void Update()
    {
        if (this.uiCamera != null)
        {
            Vector3 position = this.uiCamera.WorldToViewportPoint(base.transform.position);
            float offsetX = position.x - 0.5f;
            // Activity is captured before the visibility toggle below, so a change in visibility
            // can be detected afterwards.
            bool wasActive = (this.display != null) && ((this.display.GoBase != null) && this.display.GoBase.activeInHierarchy);
            if ((this.display != null) && ((this.display.GoBase != null) && !Singleton<GuildBossEnterView>.Instance.IsOpened))
            {
                // The model shows only while the item's viewport x is between 0 and 0.9. For
                // example, x = 0.95 gives an offsetX of 0.45, so the model is hidden. The toggle
                // is skipped while GuildBossEnterView is open.
                this.display.GoBase.SetActive((offsetX >= -0.5f) && (offsetX <= 0.4f));
            }
            // Applies only to bosses whose map is below the current MapId, the same case as the
            // "jisha" panel in Set.
            if ((this.GuildBossVo != null) && (Singleton<GuildBossMode>.Instance.MapId > this.GuildBossVo.map))
            {
                if (this.display == null)
                {
                    return;
                }
                if (((this.display.Controller != null) && (this.display.Controller.ACTControler != null)) && this.display.Controller.ACTControler.gameObject.activeSelf)
                {
                    int state = this.display.Controller.ACTControler.State;
                    bool activeSelf = this.display.GoBase.activeSelf;
                    // Reapplies "die" when the action state is not 11, or when visibility just
                    // changed. Re-showing the model therefore restarts the pose at once.
                    if ((state != 11) || (wasActive != activeSelf))
                    {
                        this.display.Controller.ACTControler.SetImmediately("die");
                    }
                }
            }
        }
    }


}

namespace Com.Game.Module.Guild.GuildBoss
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Trump;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    public class GuildBossMode : BaseMode<GuildBossMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate to tell listeners which part changed.
        /// </summary>
        public readonly byte UPDATE_BOSS_INFO = 1;
        public readonly byte UPDATE_BOSS_RANK = 2;
        public readonly byte UPDATE_BOSS_REST_TIME = 3;
        public readonly byte UPDATE_BOSS_REWARD = 4;
        /// <summary>
        /// The defaults hold until the first UpdateBossInfo overwrites bossSeq, MapId and IsOpen.
        /// </summary>
        public byte bossSeq = 1;
        public uint MapId = 92001;
        public bool IsOpen;
        public uint CenterMapId = 92002;
        public uint CurLoop = 1;
        /// <summary>
        /// Keyed by the message's seqId, and each key keeps only its latest message.
        /// </summary>
        public Dictionary<byte, GuildBossInfoMsg_31_27> bossInfos = new Dictionary<byte, GuildBossInfoMsg_31_27>();
        public GuildBossRankInfoMsg_31_28 bossRank;
        public List<PGuildBossRank> RankList = new List<PGuildBossRank>();
        public List<int> GuildBossLevels;
        public bool isShowReward;
        public bool isCanShow;
        public uint LastPos;
        public int MaxTime;
        public int NowTime;
        public bool isMaxPage;
        public bool isShowNone;
        public byte NowShowPage;
        public PGuildBossRank Mine;
        public List<ulong> MenberIDList = new List<ulong>();

        /// <summary>
        /// Builds the distinct level values of the boss table once, in table order. Later calls do
        /// nothing while the list exists.
        /// </summary>
        public void InitGuildBossVoData()
        {
            if (this.GuildBossLevels == null)
            {
                List<SysGuildBossVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysGuildBossVo>();
                this.GuildBossLevels = new List<int>();
                for (int i = 0; i < dataListByType.Count; i++)
                {
                    if (this.GuildBossLevels.IndexOf(dataListByType[i].level) == -1)
                    {
                        this.GuildBossLevels.Add(dataListByType[i].level);
                    }
                }
            }
        }

        public SysGuildBossVo GetSysGuildBossVo(int bossSeq)
        {
            if (this.GuildBossLevels == null)
            {
                this.InitGuildBossVoData();
            }
            // The row id is bossSeq times 100 plus the value GetLevelFromList picks for the
            // player's level from GuildBossLevels. For example, bossSeq 2 with a picked value of
            // 40 looks up 240.
            return BaseDataMgr.instance.GetDataById<SysGuildBossVo>((uint) (bossSeq * 100 + GameConst.GetLevelFromList(MeVo.instance.Level, this.GuildBossLevels)));
        }

        public void UpdateRewardState(GuildLastBossRankRewardMsg_31_73 msg)
        {
            this.LastPos = msg.pos;
            // A pos of 0 hides the reward entirely. Any other pos allows showing it, and the
            // reward counts as unclaimed only when state is 0.
            if (msg.pos == 0)
            {
                this.isCanShow = false;
                this.isShowReward = false;
            }
            else
            {
                this.isCanShow = true;
                if (msg.state == 0)
                {
                    this.isShowReward = true;
                }
                else
                {
                    this.isShowReward = false;
                }
            }
        }

        public void UpdateRewardStsteAfterClick(GuildGetBossRankRewardMsg_31_74 msg)
        {
            // Only state 1 hides the reward, but listeners are notified either way.
            if (msg.state == 1)
            {
                this.isShowReward = false;
            }
            base.DataUpdate(this.UPDATE_BOSS_REWARD);
        }

        public void UpdateTimes(GuildBossDungeonCountMsg_31_75 msg)
        {
            this.MaxTime = msg.maxCount;
            this.NowTime = msg.count;
        }

        public void UpdateBossInfo(GuildBossInfoMsg_31_27 message)
        {
            if (this.bossInfos.ContainsKey(message.seqId))
            {
                this.bossInfos[message.seqId] = message;
            }
            else
            {
                this.bossInfos.Add(message.seqId, message);
            }
            // The latest message decides the current boss. MapId is then taken from that boss's
            // table row for the player's level, which GuildBossItem.Set compares against.
            this.bossSeq = message.seqId;
            this.InitGuildBossVoData();
            this.MapId = (uint) this.GetSysGuildBossVo(this.bossSeq).map;
            this.IsOpen = message.isOpen == 1;
            base.DataUpdate(this.UPDATE_BOSS_INFO);
        }

        public void UpdateBossRank(GuildBossRankInfoMsg_31_28 rank)
        {
            this.NowShowPage = rank.page;
            // Page 1 clears RankList and MenberIDList and then fills them from this page.
            if (rank.page == 1)
            {
                if (rank.rankList.Count != 0)
                {
                    this.isShowNone = false;
                    // An empty first page is treated as both "none" and the last page.
                    if (rank.page == rank.sum)
                    {
                        this.isMaxPage = true;
                    }
                    else
                    {
                        this.isMaxPage = false;
                    }
                }
                else
                {
                    this.isShowNone = true;
                    this.isMaxPage = true;
                }
                this.bossRank = rank;
                this.RankList.Clear();
                this.MenberIDList.Clear();
                // MenberIDList is deduplicated, but AddRange below adds every entry of page 1,
                // including repeats within that page.
                for (int i = 0; i < rank.rankList.Count; i++)
                {
                    // Mine keeps its previous value when the player is not on this page.
                    if (rank.rankList[i].roleId == MeVo.instance.Id)
                    {
                        this.Mine = rank.rankList[i];
                    }
                    if (!this.MenberIDList.Contains(rank.rankList[i].roleId))
                    {
                        this.MenberIDList.Add(rank.rankList[i].roleId);
                    }
                }
                this.RankList.AddRange(rank.rankList);
            }
            else
            {
                // Later pages merge by roleId: new players are appended, and known ones have their
                // damage and rank updated in place.
                for (int j = 0; j < rank.rankList.Count; j++)
                {
                    if (rank.rankList[j].roleId == MeVo.instance.Id)
                    {
                        this.Mine = rank.rankList[j];
                    }
                    if (!this.MenberIDList.Contains(rank.rankList[j].roleId))
                    {
                        this.MenberIDList.Add(rank.rankList[j].roleId);
                        this.RankList.Add(rank.rankList[j]);
                    }
                    else
                    {
                        this.SetNewRank(rank.rankList[j].roleId, rank.rankList[j]);
                    }
                }
            }
            if (this.RankList.Count >= 2)
            {
                // Re-sorts after each page so RankList stays ordered by ascending rank. List.Sort
                // is not stable, so entries with equal rank may swap.
                this.RankList.Sort(new Comparison<PGuildBossRank>(this.SortList));
            }
            base.DataUpdate(this.UPDATE_BOSS_RANK);
        }

        /// <summary>
        /// Orders by rank ascending, with equal ranks comparing as 0.
        /// </summary>
        public int SortList(PGuildBossRank a, PGuildBossRank b)
        {
            if (a.rank < b.rank)
            {
                return -1;
            }
            if (a.rank == b.rank)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Updates every entry with the matching roleId by writing into the existing objects, not
        /// by replacing them.
        /// </summary>
        public void SetNewRank(ulong id, PGuildBossRank one)
        {
            for (int i = 0; i < this.RankList.Count; i++)
            {
                if (this.RankList[i].roleId == id)
                {
                    this.RankList[i].damage = one.damage;
                    this.RankList[i].rank = one.rank;
                }
            }
        }

        /// <summary>
        /// Stores only the loop. CurLoop then drives the attribute scaling in MonsterAttrAdapt.
        /// </summary>
        public void UpdateRestTime(uint time, uint loop)
        {
            this.CurLoop = loop;
            base.DataUpdate(this.UPDATE_BOSS_REST_TIME);
        }

        public bool IsGuildBossMap(uint mapId)
        {
            return mapId == 92001 || mapId == 92002 || mapId == 92003 || mapId == 92004 || mapId == 92005;
        }

        /// <summary>
        /// Any id that matches none of the first four, including a non-boss map, yields
        /// OnGuildBoss5.
        /// </summary>
        public TrumpChoiceType GetTrumpChoiceType(uint mapId)
        {
            return (mapId == 92001) ? TrumpChoiceType.OnGuildBoss1 : ((mapId == 92002) ? TrumpChoiceType.OnGuildBoss2 : ((mapId == 92003) ? TrumpChoiceType.OnGuildBoss3 : ((mapId == 92004) ? TrumpChoiceType.OnGuildBoss4 : TrumpChoiceType.OnGuildBoss5)));
        }

        /// <summary>
        /// The first loop leaves the monster unchanged. For later loops the divisor is 10000 plus
        /// 500 per loop beyond the first, capped at 30000. For example, CurLoop 3 gives 11000, so
        /// setAttrWithDiv receives about 0.909. The cap is reached from CurLoop 41, giving a floor
        /// ratio of one third.
        /// </summary>
        public MonsterVo MonsterAttrAdapt(MonsterVo enemyVo)
        {
            if (this.CurLoop > 1)
            {
                float numerator = 10000f;
                uint divisor = 0x2710 + ((this.CurLoop - 1) * 500);
                divisor = Math.Min(divisor, 0x7530);
                enemyVo.setAttrWithDiv(numerator / (divisor), true);
            }
            return enemyVo;
        }

        public int GetRankReward(int bossType, uint rank)
        {
            // The reward row is looked up by rank alone, and a missing row yields 0.
            SysGuildBossRewardVo rewardVo = BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>(rank);
            if (rewardVo == null)
            {
                return 0;
            }
            string reward = string.Empty;
            // Only bossType 1 reads gold_reward. Any other type parses the empty string.
            if (bossType == 1)
            {
                reward = rewardVo.gold_reward;
            }
            int[] values = StringUtils.GetArrayStringToInt(reward);
            // Returns the second parsed value, or 0 when fewer than two values are parsed.
            if (values.Length > 1)
            {
                return values[1];
            }
            return 0;
        }
    }
}
