/*
 * Fills one row of a guild boss damage ranking list. Init looks up the row's child widgets and
 * picks an alternating background, and it must run before Set, which writes a rank entry's rank,
 * name, shortened damage and the reward read from the reward table.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossMenberItem : MonoBehaviour
    {

        UILabel rank;
        UILabel who;
        UILabel hurt;
        UILabel reward;
        UISprite icon;
        UISprite bg;

        public void Init(int i)
        {
            icon = NGUITools.FindInChild<UISprite>(gameObject, "reward/icon");
            rank = NGUITools.FindInChild<UILabel>(gameObject, "rank");
            who = NGUITools.FindInChild<UILabel>(gameObject, "name");
            hurt = NGUITools.FindInChild<UILabel>(gameObject, "hurt");
            reward = NGUITools.FindInChild<UILabel>(gameObject, "reward");
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            // Odd indices get the first background sprite and even ones the second, so
            // neighbouring rows alternate; index 3 gives the first.
            if (i % 2 == 1)
            {
                bg.spriteName = "liebiaodi1";
            }
            else
            {
                bg.spriteName = "liebiaodi2";
            }
        }

        public void Set(PCustomDataType.PGuildBossRank vo)
        {
            rank.text = vo.rank.ToString();
            who.text = vo.name;
            // Damage under 1,000,000 is shown in full. Up to 999,999,999 it is divided by 10,000,
            // and from 1,000,000,000 by 100,000,000, each followed by its localized unit word.
            // Integer division drops the remainder, so 2,345,678 shows as 234 plus the first unit
            // word.
            if (vo.damage >= 1000000)
            {
                if (vo.damage < 1000000000)
                {
                    ulong sw;
                    sw = vo.damage / 10000;
                    hurt.text = sw + LanguageManager.GetWord("GuildBossView_300");
                }
                else
                {
                    ulong b;
                    b = vo.damage / 100000000;
                    hurt.text = b + LanguageManager.GetWord("GuildBossView_400");
                }
            }
            else {
                hurt.text = vo.damage.ToString();
            }
            int rankNumber = vo.rank;
            SysGuildBossRewardVo rankDate;
            // Every rank above 50 shares the reward row with id 50.
            if (vo.rank <= 50)
            {
                rankDate = BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>((uint)rankNumber);
            }
            else
            {
                rankDate = BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>(50);
            }
            // The reward string parses to an int array. Its first element is the item id used for
            // the icon, and its second is the amount shown beside it.
            int[] gold = StringUtils.GetArrayStringToInt(rankDate.gold_reward);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)gold[0]);
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = itemVo.icon.ToString();
            icon.SetDimensions(45, 45);
            reward.text = gold[1].ToString();
        }
    }
}
