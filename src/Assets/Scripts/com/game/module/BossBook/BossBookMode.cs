/*
 * Tracks the player's boss card collection as sent by the server. From it the code works out which
 * cards can be upgraded, progress per card group, summed attribute text and a client-side power
 * estimate. Assigning ListBossBooks builds the group dictionary once from config and then
 * recomputes group progress. Upgrade messages then change that list, queue notices in ShowAddList,
 * raise UPDATE_* events through DataUpdate and refresh the red-point flags, the main-screen one
 * after a 0.2 s delay. BossBookUpInfoItem shows one queued notice on three child labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.Public.Message;
using PCustomDataType;
using UnityEngine;
using System.Linq;
using com.game.data;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookMode : BaseMode<BossBookMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate so that listeners can tell which part of the book
        /// changed.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_UPLVL = 2;
        public const int UPDATE_SLI = 3;
        public const int UPDATE_SHOWINFO = 4;
        public static int CHECK_RED_POINT = 5;
        public static int CHECK_RED_TIPS_BOOK = 6;
        /// <summary>
        /// Maps a card-group id to its progress object; it stays null until ListBossBooks is first
        /// assigned, and the methods that read it depend on that.
        /// </summary>
        Dictionary<uint, BossBookVO> dic = null;
        /// <summary>
        /// Group config read by ShowBossBookItem by index; it is loaded from the same table as
        /// Newlist, and ShowRedPointNew indexes both with the same counter.
        /// </summary>
        List<SysBossCardTypeVo> list = null;


        public bool isShowBossBook = false;
        /// <summary>
        /// Set only by getIsShowMainHhhd, which runs through UpdateHhhd, so it can lag the bag
        /// contents until that is called.
        /// </summary>
        public bool ShowMainTips = false;           //是否显示主界面小红点(有卡片能合成)
        public BossBookMode()
        {
            list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            Newlist = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            ShowAddList = new List<CardUpInfo>();
            // Quality names indexed from 0, while GetStringByColor takes a quality starting at 1.
            colorString = new string[] {
                    LanguageManager.GetWord("BossBookMode_100"),
                    LanguageManager.GetWord("BossBookMode_200"),
                    LanguageManager.GetWord("BossBookMode_300"),
                    LanguageManager.GetWord("BossBookMode_400"),
                    LanguageManager.GetWord("BossBookMode_500"),
                    LanguageManager.GetWord("BossBookMode_600") };
        }

        /// <summary>
        /// 检测当前是否可以兑换
        /// </summary>
        public bool ShowBossBookItem(int num)
        {
            // The num-th group's card ids; the group counts as upgradable as soon as any one card
            // in it passes IsFullToUp.
            uint[] ZuBook = list[num].boss_card;
            for (int i = 0; i < ZuBook.Length; i++)
            {
                if (IsFullToUp(ZuBook[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取当前升级所需要的个数
        /// </summary>
        public int GetCountToUpBylvlAndId(uint lvl, uint id)
        {
            SysBossCard tempVo = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
            // number holds the fragment cost per level, indexed by current level; lvl must be
            // below number.Length, which IsFullToUp checks before calling.
            int upNum = (int)tempVo.number[lvl];
            return upNum;
        }

        /// <summary>
        /// 检测是否满足升级条件
        /// </summary>
        public bool IsFullToUp(uint id)
        {
            SysBossCard tempVo = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
            // The maximum level equals the length of the cost array, so a card with costs
            // {5,10,20} is maxed at level 3.
            bool MaxLvl = Singleton<BossBookMode>.Instance.GetBookLvlById(id) >= Singleton<BossBookMode>.Instance.GetMaxLevel(tempVo);
            uint tempId = tempVo.fragment;
            if (!MaxLvl)
            {
                // For example, at level 1 with costs {5,10,20} the card needs 10 fragments of
                // tempVo.fragment in the bag; with 10 or more this returns true.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(tempId) >= GetCountToUpBylvlAndId(Singleton<BossBookMode>.Instance.GetBookLvlById(id), id))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetRedTips()
        {
            // When feature 185 is not open, the flag is cleared without raising any event.
            if (!OpenLevelLimitManager.CheckOpenState(185))
            {

                isShowBossBook = false;
                return;
            }

            bool temp = ShowTips;
            // The bubble effect is turned on only when the red point goes from off to on, not on
            // each refresh while it stays on.
            if (!isShowBossBook && temp)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowBossBook = temp;
            DataUpdate(CHECK_RED_TIPS_BOOK);
        }

        public override bool ShowTips
        {
            get { return ShowRedPointNew(); }
        }

        private List<PBossHandbook> _ListBossBooks;
        public List<PBossHandbook> ListBossBooks
        {
            get
            {
                return _ListBossBooks;
            }
            set
            {
                // InitDic has to run before UpdateProgress because UpdateProgress walks
                // dic.Values; InitDic builds the dictionary only on the first assignment, and
                // later assignments just recompute progress.
                _ListBossBooks = value;
                InitDic();
                UpdateProgress();
            }
        }
        public List<PBossHandbook> nowBossBooks;

        /// <summary>
        /// 用于主面板小红点提示
        /// </summary>
        public bool ShowRedPoint()
        {
            if (ListBossBooks != null)
            {
                foreach (var data in ListBossBooks)
                {
                    // Checks only cards already in the owned list, unlike ShowRedPointNew, which
                    // checks every card in every configured group.
                    if (IsFullToUp(data.id))
                        return true;

                }
            }
            return false;
        }

        /// <summary>
        /// 获取卡牌组合
        /// </summary>
        public string GetCardForm(uint id)
        {
            string temp = string.Empty;
            foreach (var item in Newlist)
            {
                // When a card appears in several groups, the last match wins; the result is empty
                // when none contains it.
                if (item.boss_card.Contains(id))
                {
                    temp = item.name;
                }
            }
            return temp;
        }

        public List<SysBossCardTypeVo> Newlist;

        public bool ShowRedPointNew()
        {
            if (Newlist != null)
            {
                for (int i = 0; i < Newlist.Count; i++)
                {
                    if (ShowBossBookItem(i))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Full recompute: each group's cur becomes the sum of the owned levels of its cards, so
        /// two cards at levels 2 and 3 in one group give cur = 5.
        /// </summary>
        private void UpdateProgress()
        {
            foreach (var item in dic.Values)
            {
                item.cur = 0;
                foreach (var ite in ListBossBooks)
                {
                    if (item.vo.boss_card.Contains(ite.id))
                    {
                        item.cur += ite.lvl;
                    }
                }
            }
        }

        /// <summary>
        /// Incremental form that adds lv to every group containing key; OnBossBookLvUp ends with
        /// the full recompute, which overwrites these sums.
        /// </summary>
        private void UpdateProgress(uint key, uint lv)
        {
            foreach (var item in dic.Values)
            {
                if (item.vo.boss_card.Contains(key))
                {
                    item.cur += lv;
                }
            }
        }


        public List<CardUpInfo> ShowAddList;        //显示合成卡片列表
        /// <summary>
        /// 设置卡片升级属性增加信息
        /// </summary>
        /// <param name="id">卡片id</param>
        /// <param name="uplvl">升级等级</param>
        /// <param name="Nowlvl">当前升级等级</param>
        private void SetBossBookUpgradeInfo(uint id, uint uplvl, uint num, uint Nowlvl)
        {
            CardUpInfo cuvo = new CardUpInfo();
            cuvo.MapName = GetCardForm(id);
            SysBossCard tempo = BaseDataMgr.instance.GetDataById<SysBossCard>(id);
            cuvo.MonsterName = tempo.name;
            cuvo.id = id;
            cuvo.lvl = uplvl;
            // Example: num 7, Nowlvl 1, costs {5,10,20} give the prefix word plus "7/10"; at
            // Nowlvl 3, past the last cost, only "7" follows the prefix.
            cuvo.NowNum = LanguageManager.GetWord("BossBookMode_700") + num + (Nowlvl < tempo.number.Length ? "/" + tempo.number[Nowlvl] : string.Empty);
            if (uplvl == 0)
            {
                cuvo.Attr = string.Empty;
            }
            else
            {


                // Shows only the first attribute entry of the card, att[0][0], with its id at
                // index 0 and its value at index Nowlvl.
                cuvo.Attr = LanguageManager.GetWord("BossBookMode_800") + VoUtils.GetRoleAttr((int)tempo.att[0][0][0]) + "+" + tempo.att[0][0][Nowlvl];
            }
            ShowAddList.Add(cuvo);
        }

        /// <summary>
        /// 卡片项目升级
        /// </summary>
        /// <param name="msg"></param>
        public void OnBossBookLvUp(Proto.BossHandbookUpgradeMsg_87_2 msg)
        {
            // This local list shadows the class field and is the live owned list, so every change
            // below also changes ListBossBooks.
            var list = Singleton<BossBookMode>.Instance.ListBossBooks;
            var b = false;
            for (int i = 0; i < list.Count; i++)
            {
                // Each owned entry is matched with at most one message entry, because of the break
                // after the first id match.
                foreach (var item in msg.list)
                {
                    if (list[i].id == item.id)
                    {
                        // A level change records an upgrade notice with a positive level gain;
                        // same-level entries update only the fragment count and queue a notice
                        // with lvl 0.
                        if (list[i].lvl != item.lvl)
                        {
                            UpdateProgress(item.id, item.lvl - list[i].num);
                            SetBossBookUpgradeInfo(item.id, item.lvl - list[i].lvl, item.num, item.lvl);
                            list[i].lvl = item.lvl;
                        }
                        else
                        {
                            list[i].num = item.num;
                            SetBossBookUpgradeInfo(item.id, item.lvl - list[i].lvl, item.num, item.lvl);
                        }
                        b = true;
                        break;
                    }

                }

            }
            // Message entries are appended as new cards only when none of them matched an existing
            // card.
            if (!b)
            {
                for (int i = 0; i < msg.list.Count; i++)
                {
                    var t = new PCustomDataType.PBossHandbook();
                    t.id = msg.list[i].id;
                    t.lvl = msg.list[i].lvl;
                    list.Add(t);
                    UpdateProgress(msg.list[i].id, msg.list[i].lvl);
                    SetBossBookUpgradeInfo(msg.list[i].id, msg.list[i].lvl, msg.list[i].num, msg.list[i].lvl);
                }

            }
            UpdateProgress();
            DataUpdate(UPDATE_SLI);
            DataUpdate(UPDATE_UPLVL);
            DataUpdate(UPDATE_SHOWINFO);
            SetRedTips();
            // Passing true to the coroutine manager is the value this module uses; the delayed
            // red-point refresh runs on that coroutine.
            CoroutineManager.StartCoroutine(DelayUpdateLv(), true);
        }

        /// <summary>
        /// 调用红点更新 下面改变数值
        /// </summary>
        private IEnumerator DelayUpdateLv()
        {
            // The readyUpdateLv flag merges bursts of upgrade messages: calls made during the 0.2
            // s wait find it set and return, so only one main-screen refresh runs.
            if (!readyUpdateLv)
            {
                readyUpdateLv = true;
                yield return new WaitForSeconds(0.2f);
                UpdateHhhd();
                DataUpdate(UPDATE_UPLVL);
                readyUpdateLv = false;
            }
        }
        private bool readyUpdateLv = false;


        /// <summary>
        /// Returns {sum of group cur, sum of group total}, for example groups at 5/9 and 2/6 give
        /// {7, 15}; it needs dic, so ListBossBooks must have been assigned first.
        /// </summary>
        public uint[] GetTotalProgress()
        {
            uint cur = 0;
            uint total = 0;
            foreach (var item in dic.Values)
            {
                cur += item.cur;
                total += item.total;
            }
            return new uint[] { cur, total };
        }

        public BossBookVO GetBossBookVOById(uint id)
        {
            if (dic.ContainsKey(id))
            {
                return dic[id];
            }
            return null;
        }

        private void InitDic()
        {
            if (dic == null)
            {
                var list = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
                dic = new Dictionary<uint, BossBookVO>();
                foreach (var item in list)
                {
                    var vo = new BossBookVO();
                    dic[item.id] = vo;
                    vo.vo = item;
                    var t = 0;
                    foreach (var ite in item.boss_card)
                    {
                        var tempVo = BaseDataMgr.instance.GetDataById<SysBossCard>(ite);
                        // A group's total is the sum of the maximum levels of its cards, for
                        // example two cards with three cost entries each give total 6.
                        t += GetMaxLevel(tempVo);
                    }
                    vo.total = (uint)t;
                }
            }
        }

        private List<SysBossCard> _list_sysMainInfo = null;




        public uint GetBookLvlById(uint id)
        {
            if (ListBossBooks == null)
            {
                return 0;
            }
            // Linear scan of the owned list; cards not yet owned report level 0.
            foreach (var item in ListBossBooks)
            {
                if (item.id == id)
                {
                    return item.lvl;
                }
            }
            return 0;
        }

        public int GetMaxLevel(SysBossCard vo)
        {
            int max = vo.number.Length;
            return max;
        }

        public bool IsMaxLevel(SysBossCard vo)
        {
            var cur = GetBookLvlById(vo.id);
            var total = GetMaxLevel(vo);

            return cur >= total;
        }

        /// <summary>
        /// 用于显示卡片属性
        /// </summary>
        /// <returns>The have pro sum.</returns>
        public string GetHaveProSum()
        {
            string attrText = string.Empty;
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (var item in ListBossBooks)
            {
                if (item.lvl > 0)
                {
                    SysBossCard cur = BaseDataMgr.instance.GetDataById<SysBossCard>(item.id);
                    // att[i][j][0] is an attribute id and att[i][j][lvl] is its value at that
                    // level, so index 0 is never used as a level; cards at level 0 are skipped.
                    for (int i = 0; i < cur.att.Length; i++)
                    {
                        for (int j = 0; j < cur.att[i].Length; j++)
                        {
                            if (!dic.ContainsKey(cur.att[i][j][0]))
                            {
                                // Values are summed per attribute id across all owned cards, for
                                // example id 3 with 10 from one card and 15 from another shows 25.
                                dic.Add(cur.att[i][j][0], cur.att[i][j][item.lvl]);
                            }
                            else
                            {
                                uint temp = dic[cur.att[i][j][0]];
                                dic[cur.att[i][j][0]] = temp + cur.att[i][j][item.lvl];
                            }
                        }
                    }
                }
            }
            foreach (var item in dic)
            {
                attrText = attrText + VoUtils.RoleAttrFormat((PropertyConst)(int)item.Key, item.Value, true, true, false, ":", "[8b7560]{0}[-]", "[5e4641]{0}[-]") + "\n";
            }
            return attrText;
        }


        /// <summary>
        /// 用于显示卡片属性
        /// </summary>
        /// <returns>The have pro sum.</returns>
        public string GetHaveProSum(uint[] monsters)
        {
            string attrText = string.Empty;
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (var item in ListBossBooks)
            {
                // Same summation as the overload without arguments, limited to owned cards whose
                // id is in monsters.
                if (item.lvl > 0 && monsters.Contains(item.id))
                {
                    SysBossCard cur = BaseDataMgr.instance.GetDataById<SysBossCard>(item.id);
                    for (int i = 0; i < cur.att.Length; i++)
                    {
                        for (int j = 0; j < cur.att[i].Length; j++)
                        {
                            if (!dic.ContainsKey(cur.att[i][j][0]))
                            {
                                dic.Add(cur.att[i][j][0], cur.att[i][j][item.lvl]);
                            }
                            else
                            {
                                uint temp = dic[cur.att[i][j][0]];
                                dic[cur.att[i][j][0]] = temp + cur.att[i][j][item.lvl];
                            }
                        }
                    }
                }
            }
            foreach (var item in dic)
            {
                attrText = attrText + VoUtils.RoleAttrFormat((PropertyConst)(int)item.Key, item.Value, true, true, false, ":", "[8b7560]{0}[-]", "[5e4641]{0}[-]") + "\n";
            }
            return attrText;
        }

        public string GetAttrProStr(uint[][][] att, uint lvl, string split = "  ", string color1 = "[5e4641]{0}[-]", string color2 = "[FFFFFF]{0}[-]")
        {
            string attrText = string.Empty;
            // Gives an empty string for level 0 or for a level at or past the length of the first
            // attribute row, so callers can pass any level.
            if (att[0][0].Length > lvl && lvl > 0)
            {
                for (int i = 0; i < att.Length; i++)
                {
                    for (int j = 0; j < att[i].Length; j++)
                    {
                        attrText = attrText + VoUtils.RoleAttrFormat((PropertyConst)(int)att[i][j][0], att[i][j][lvl], false, true, false, ":", color1, color2) + split;
                    }
                }

            }
            return attrText;
        }

        string[] colorString;
        public string GetStringByColor(uint color)
        {
            // color is taken as 1-based, so 1 maps to colorString[0].
            return colorString[color - 1];
        }

        public void request87_1()
        {
            // Asks the server for the full book; the reply is expected to assign ListBossBooks.
            var ms = Proto.Module_87.write_87_1();
            AppNet.gameNet.send(ms);
        }

        public void request87_2(uint id)
        {
            // Asks the server to upgrade card id; the result comes back through OnBossBookLvUp.
            var ms = Proto.Module_87.write_87_2(id);
            AppNet.gameNet.send(ms);
        }

        public void UpdateHhhd()
        {
            getIsShowMainHhhd();
        }

        /// <summary>
        /// 设置主界面小红点
        /// </summary>
        private void getIsShowMainHhhd()
        {
            int Num = 0;
            uint LevelTemp = 0;
            bool tempisShowBossBook = false;
            // Goes over every configured card, not only owned ones; a card the player doesn't own
            // has level 0, so its first cost entry is checked against the bag.
            List<SysBossCardTypeVo> tem = BaseDataMgr.instance.GetDataListByType<SysBossCardTypeVo>();
            foreach (var item in tem)
            {
                foreach (var itemZu in item.boss_card)
                {
                    SysBossCard itemvo = BaseDataMgr.instance.GetDataById<SysBossCard>(itemZu);
                    //碎片数量
                    Num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemvo.fragment);
                    if (IsMaxLevel(itemvo))
                    //是否达到最大等级
                    {
                        // Skipping maxed cards keeps the cost lookup below from indexing past the
                        // end of number.
                        continue;
                    }
                    LevelTemp = getListBooksItem(itemvo);
                    //卡片下级需要卡片数
                    LevelTemp = itemvo.number[LevelTemp];
                    //满足合成
                    if (Num >= LevelTemp)
                    {
                        tempisShowBossBook = true;
                        // The break leaves only the inner loop; the outer loop keeps going, but
                        // the flag can no longer go back to false.
                        break;
                    }
                }
            }
            ShowMainTips = tempisShowBossBook;
        }

        /// <summary>
        /// 由客户端计算的战斗力 仅供参考
        /// </summary>
        public uint GetFightPoint()
        {
            Dictionary<PropertyConst, int> temp = new Dictionary<PropertyConst, int>();
            foreach (var item in ListBossBooks)
            {
                if (item.lvl > 0)
                {
                    SysBossCard cur = BaseDataMgr.instance.GetDataById<SysBossCard>(item.id);
                    for (int i = 0; i < cur.att.Length; i++)
                    {
                        for (int j = 0; j < cur.att[i].Length; j++)
                        {
                            if (!temp.ContainsKey((PropertyConst)(int)cur.att[i][j][0]))
                            {
                                // Same per-attribute summation as GetHaveProSum, but keyed by
                                // PropertyConst with signed values, as the power formula expects.
                                temp.Add((PropertyConst)(int)cur.att[i][j][0], (int)cur.att[i][j][item.lvl]);
                            }
                            else
                            {
                                int t = temp[(PropertyConst)(int)cur.att[i][j][0]];
                                temp[(PropertyConst)(int)cur.att[i][j][0]] = t + (int)cur.att[i][j][item.lvl];
                            }
                        }
                    }
                }
            }
            // The power formula also takes the player's job attribute type and level, so equal
            // cards can give different values on different characters.
            return GoodsConst.CalcFightPoint(temp, VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level) ;
        }

        /// <summary>
        /// 获取卡片等级
        /// </summary>
        private uint getListBooksItem(SysBossCard card)
        {
            if (ListBossBooks == null)
            {
                return 0;
            }
            foreach (var item in ListBossBooks)
            {
                if (item.id == card.id)
                {
                    return item.lvl;
                }
            }
            return 0;
        }
    }

    public class BossBookUpInfoItem : MonoBehaviour
    {
        private UILabel desc;
        private UILabel NowNum;
        private UILabel Attr;
        public BossBookUpInfoItem()
        {

        }
        /// <summary>
        /// Init has to be called before SetInfo; until then the three label fields are null.
        /// </summary>
        public void Init()
        {
            desc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            NowNum = NGUITools.FindInChild<UILabel>(gameObject, "num");
            Attr = NGUITools.FindInChild<UILabel>(gameObject, "attr");
        }

        public void SetInfo(CardUpInfo info)
        {
            // A non-zero lvl means the card gained levels and uses the upgrade text; lvl 0 means
            // only the fragment count changed and uses the other text.
            if (info.lvl != 0)
            {
                desc.text = "【" + info.MapName + "】【" + info.MonsterName + "】" + LanguageManager.GetWord("BossBookUpgraView_100");
            }
            else
            {
                desc.text = "【" + info.MapName + "】【" + info.MonsterName + "】" + LanguageManager.GetWord("BossBookUpgraView_200");
            }
            NowNum.text = info.NowNum;
            Attr.text = info.Attr;
        }
    }
}
