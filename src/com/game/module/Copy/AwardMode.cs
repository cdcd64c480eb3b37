/*
 * Builds and holds the reward summary for a finished dungeon run, and sends the reward-claim
 * requests. UpdateAwardData turns a server reward message into a fresh AwardVo. It merges gold and
 * exp into one entry each, adds the map's configured rewards unless a contend-boss fight is
 * active, and works out the flip-card count, the first-pass rewards and the first three-star soul
 * reward. getReward and GetDoubleReward send the same claim message with argument 0 or 2.
 * GetDoubleReward first records whether the current map is a daily or develop copy. clear drops
 * the summary until the next update.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.ContendBoss;
using com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using System.IO;
using Proto;
using PCustomDataType;

namespace Com.Game.Module.Copy
{
    public class AwardMode : BaseMode<AwardMode>
    {
        /// <summary>
        /// Copied from UpdateAwardData's flag; when true the map id is fixed instead of read from
        /// the player.
        /// </summary>
        public bool isTestMode;
        public AwardVo award { get { return _award; } }
        private AwardVo _award;
        public bool IsDailyDungeon;
        public bool IsDevelopCopy;
        public List<PGoodsSimple> resultList;

        public AwardMode()
        {
            _award = new AwardVo();

            resultList = new List<PGoodsSimple>();
        }

        /// <summary>
        /// The timer closure reads the resultList field when it fires, so a second call within 1.2
        /// seconds makes both openings show the newer list.
        /// </summary>
        public void UpdateRewaedList(List<PGoodsSimple> list)
        {
            resultList = list;

            vp_Timer.In(1.2f, () =>
            {
                Singleton<DailyGetRewardView>.Instance.OpenTheView(resultList);
            });
        }
        public void getReward()
        {
            // The flags are reset so that a plain claim is never treated as a daily or develop
            // copy claim.
            IsDailyDungeon = false;
            IsDevelopCopy = false;
            MemoryStream stream = Module_8.write_8_24(0);
            com.game.AppNet.gameNet.send(stream);
        }
        public void GetDoubleReward()
        {
            // The flags describe the map that is current when the request is sent.
            IsDailyDungeon = Singleton<DailyDungeonMode>.Instance.IsDailyDungeon(MapParser.Instance.MapId);
            IsDevelopCopy = Singleton<DailyDungeonMode>.Instance.IsDevelopCopy(MapParser.Instance.MapVo);
            MemoryStream stream = Module_8.write_8_24(2);
            com.game.AppNet.gameNet.send(stream);

        }
        public void UpdateAwardData(DungeonRewardMsg_8_5 recDungeonReward, bool _isTestMode = false)
        {
            // A new object on each call keeps lists from the previous run, firstRewardList
            // included, out of this result.
            _award = new AwardVo();
            isTestMode = _isTestMode;
            _award.grade = recDungeonReward.grade;
            _award.time = recDungeonReward.time;
            _award.cardList = recDungeonReward.drawGoods;
            _award.isFirstPass = recDungeonReward.isFirstFinish == 1 ? true : false;
            List<PGoodsSimple> dropList = new List<PGoodsSimple>();

            #region 组合
            //金币
            PGoodsSimple gold = new PGoodsSimple();
            gold.id = GameConst.ID_900003;
            //经验
            PGoodsSimple exp = new PGoodsSimple();
            exp.id = GameConst.ID_900000;

            // Gold and exp drops are summed into one entry each, and all other drops keep their
            // order; for example, two gold drops of 10 and 5 become one gold entry of 15.
            for (int i = 0; i < recDungeonReward.dropGoods.Count; i++)
            {
                PGoodsSimple items = recDungeonReward.dropGoods[i];
                if (items.id == gold.id)
                {
                    gold.count += items.count;
                }
                else if (items.id == exp.id)
                {
                    exp.count += items.count;
                }
                else
                {
                    dropList.Add(items);
                }
            }
            uint mapid;
            // In test mode the map id is a fixed constant, so reward and map data come from that
            // map instead of the player's current map.
            if (_isTestMode)
            {
                mapid = 90001;
            }
            else
            {
                mapid = MeVo.instance.mapId;
            }
            _award.copyId = mapid;
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapid);
            SysDungeonRewardVo rewardVo = BaseDataMgr.instance.GetSysDungeonReward(mapid);
            SysMapVo mapVo = MapParser.Instance.MapVo;
            // During a contend-boss fight only the server's cards are used: configured exp and
            // gold are not added, and drawing is always allowed.
            if (Singleton<ContendBossMode>.Instance.isContendBoss())
            {
                _award.cardList = recDungeonReward.drawGoods;
                _award.canDraw = true;
            }
            else
            {
                // Configured exp is doubled when isDouble is 1; with a dropped exp of 50 and
                // role_exp of 100, the count becomes 50 + 200 = 250.
                exp.count += (uint)(rewardVo.role_exp * (recDungeonReward.isDouble == 1 ? 2 : 1));
                gold.count += (uint)(rewardVo.gold_reward);
                _award.trump_exp = rewardVo.trump_exp;
                _award.canDraw = rewardVo.is_draw == 0 ? false : true;
            }

            _award.exp = exp.count;
            _award.gold = gold.count;
            // Exp and gold go after the other drops, and only when they are nonzero.
            if (exp.count > 0)
            {
                dropList.Add(exp);
            }
            if (gold.count > 0)
            {
                dropList.Add(gold);
            }
            #endregion
            _award.dropList = dropList;
            TrapSpawnMgr.instance.stop();

            if (_award.canDraw)
            {
                // For example, grade 3 with 1 extra time gives 4 flips.
                _award.canDrawCount = _award.grade + recDungeonReward.extraTimes;
            }
            else
            {
                _award.canDrawCount = 0;
            }

            if (_award.isFirstPass)
            {
                // first_goods is read as id and count pairs. The count is cast to uint.
                int[] firstRewards = StringUtils.GetArrayStringToInt(rewardVo.first_goods);
                for (int i = 0; i < firstRewards.Length; i += 2)
                {
                    var firstTempItems = new PGoodsSimple();
                    firstTempItems.id = (uint)firstRewards[i];
                    firstTempItems.count = (uint)firstRewards[i + 1];
                    _award.firstRewardList.Add(firstTempItems);
                }
            }
            if (Singleton<CopyPointMode>.Instance.GetStarNum(mapid) < 3)   //是首次三星通关，则显示灵魂碎片信息
            {
                // A first three-star pass needs a stored star count below 3 and a grade of 3 in
                // this run; every other case clears the soul reward.
                if (_award.grade == 3)
                {
                    _award.isFirstThreeStarPass = true;
                    _award.soul = rewardVo == null ? 0 : rewardVo.first_soul;
                }
                else
                {
                    _award.isFirstThreeStarPass = false;
                    _award.soul = 0;
                }
            }
            else
            {
                _award.isFirstThreeStarPass = false;
                _award.soul = 0;
            }
        }

        /// <summary>
        /// After this, award returns null until UpdateAwardData runs again.
        /// </summary>
        public void clear()
        {
            _award = null;
        }
    }


}
