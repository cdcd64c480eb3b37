using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The own role's skills as the screens see them (learned skills, refine points, red dots),
    /// the cool-down of eaten recovery items, the kill streak, and who counts as an enemy under
    /// the pk mode.
    /// </summary>
    public class SkillMode : BaseMode<SkillMode>
    {
        public const int CHECK_SHOWICON = 1;
        public const int CHECK_SKILL_RED_POINT = 2;
        public const int CHECK_RED_TIPS_SKILL = 4;
        public const int CLOSE_MP_GUIDE_EFFECT = 5;

        /// <summary>
        /// Seconds a new-skill pop-up stays.
        /// </summary>
        public uint ShowSkillSecond = 3;
        public bool isShowSkill;
        public bool isShowSkillReft;
        public SeqKillData SeqKill;
        public uint PetSkillPoint;

        /// <summary>
        /// Seconds between two eaten recovery items.
        /// </summary>
        private const float EAT_CD = 10f;
        private Dictionary<uint, float> eatCdEnd = new Dictionary<uint, float>();

        public List<SysSkillBaseVo> CurrentSkills()
        {
            List<SysSkillBaseVo> list = new List<SysSkillBaseVo>();
            foreach (uint id in MeVo.instance.skills)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                if (vo != null)
                {
                    list.Add(vo);
                }
            }
            list.Sort((a, b) => a.position.CompareTo(b.position));
            return list;
        }

        public SysSkillBaseVo GetSkillByGroup(uint group)
        {
            return CurrentSkills().Find(s => s.skill_group == group);
        }

        /// <summary>
        /// Name of the job's skill on position index (1 based).
        /// </summary>
        public string GetSkillName(byte job, byte index)
        {
            SysSkillBaseVo vo = CurrentSkills().Find(s => s.job == job && s.position == index);
            return vo != null ? vo.name : string.Empty;
        }

        public uint GetPetSkillPoint()
        {
            return PetSkillPoint;
        }

        /// <summary>
        /// A learned skill can go up when the money its next level asks for is there.
        /// </summary>
        public bool CheckNormalSkillRedPoint()
        {
            foreach (SysSkillBaseVo vo in CurrentSkills())
            {
                if (vo.next != 0 && MeVo.instance.Level >= vo.lvl && MeVo.instance.gold >= vo.beiley)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckRefineSkillRedPoint()
        {
            return isShowSkillReft;
        }

        public void SetRedTips()
        {
            isShowSkill = CheckNormalSkillRedPoint();
            DataUpdate(CHECK_RED_TIPS_SKILL);
        }

        public void SetCanReft()
        {
            isShowSkillReft = MeVo.instance.refinePoint > 0;
            DataUpdate(CHECK_RED_TIPS_SKILL);
        }

        public int GetNomalSkillFightPoint()
        {
            int point = 0;
            foreach (SysSkillBaseVo vo in CurrentSkills())
            {
                point += vo.skill_lvl;
            }
            return point;
        }

        public int GetRefineSkillFightPoint()
        {
            return MeVo.instance.refineSkills.Count;
        }

        public void BuyRefinePoint(int count)
        {
            AppNet.gameNet.send(Module_13.write_13_24((uint)count));
        }

        public void SendAbsorbHp(ulong id, byte type, ulong hp)
        {
            AppNet.gameNet.send(Module_13.write_13_15(type, id, hp));
        }

        /// <summary>
        /// Damage to monsters goes to the server with the skill messages themselves; nothing is
        /// held back here to send.
        /// </summary>
        public void SendMonHurt()
        {
        }

        public bool IsUseEatCDByGoodsID(uint goodsId)
        {
            return GetUseEatCDByGoodsID(goodsId) > 0f;
        }

        public void SetUseEatCDByGoodsID(uint goodsId)
        {
            eatCdEnd[goodsId] = Time.time + EAT_CD;
        }

        /// <summary>
        /// Seconds left of the item's cool-down.
        /// </summary>
        public float GetUseEatCDByGoodsID(uint goodsId)
        {
            float end;
            if (eatCdEnd.TryGetValue(goodsId, out end) && end > Time.time)
            {
                return end - Time.time;
            }
            return 0f;
        }

        /// <summary>
        /// The share of the cool-down still to run, 1 just after eating, 0 when ready.
        /// </summary>
        public float GetUseEatCDRateByGoodsID(uint goodsId)
        {
            return GetUseEatCDByGoodsID(goodsId) / EAT_CD;
        }

        /// <summary>
        /// Eats a recovery item from the bag and starts its cool-down.
        /// </summary>
        public void UseRecoverItem(uint goodsId, bool showTips = true)
        {
            PCustomDataType.PGoods goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
            if (goods == null)
            {
                if (showTips)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SkillMode_100"));
                }
                return;
            }
            SetUseEatCDByGoodsID(goodsId);
            Singleton<GoodsControl>.Instance.UseGoods(goods.id, string.Empty);
        }

        /// <summary>
        /// Eats the hp recovery item (100136) when the role is below half its hp.
        /// </summary>
        public void CheckAutoEatHpMp()
        {
            if (MeVo.instance.CurHp > 0 && MeVo.instance.CurHp < MeVo.instance.Hp / 2 && !IsUseEatCDByGoodsID(100136))
            {
                if (Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100136) != null)
                {
                    UseRecoverItem(100136, false);
                }
            }
        }

        /// <summary>
        /// Whether b is an enemy of a under a's pk mode (PKModeView's): 1 peace, 3 guild, 5 all, 6 camp.
        /// </summary>
        public bool CheckEmenyByFightMode(PlayerVo a, PlayerVo b)
        {
            if (a == null || b == null || a.Id == b.Id)
            {
                return false;
            }
            int mode = a is MeVo ? (a as MeVo).pkMode : 0;
            switch (mode)
            {
                case 5:
                    return true;
                case 3:
                    return a.guildId == 0 || a.guildId != b.guildId;
                case 6:
                    return a.fightCamp != b.fightCamp;
                default:
                    return false;
            }
        }
    }
}
