/*
 * Tracks, times and expires the timed status effects (buffs) on the local player, monsters, other
 * players and pets, and tells listeners when the local player's buffs change. Server lists and
 * skill hits both go through MakePBuff, which turns a configured SysBuffVo into a BuffData.
 * AddBuff and RemoveBuff then put the result on a role's value object and report changes to the
 * server through BuffControl. CheckSpecialBuff copies the effect values of some buffs (spread,
 * reflect, absorb, life steal, move speed) onto the role. SetMeBuff must run once to turn on the
 * half-second expiry sweep that Update drives, and InitConfig must run before GetBuffStateFlag can
 * return anything but 0.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.game.Public.Hud;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Buff;

namespace Com.Game.Module.Buff
{
    /// <summary>
    /// Singleton mode object reached as Singleton&lt;BuffMode&gt;.Instance; the readonly ints are
    /// event codes passed to DataUpdate and remove modes passed to RemoveAllBuff.
    /// </summary>
    public class BuffMode : BaseMode<BuffMode>
    {

        public readonly int UPDATE_SYS_BUFF = 1;
        public readonly int UPDATE_ME_BUFF = 1000;
        public readonly int REMOVE_ME_BUFF = 2000;

        public readonly int BUFF_ALL = 1;
        public readonly int BUFF_ALL_BUFF = 2;
        public readonly int BUFF_ALL_DEBUFF = 3;

        /// <summary>
        /// Buff ids that AddBuff handles apart from the general path.
        /// </summary>
        private readonly int BUFFID_UNBEAT = 100011;
        private readonly int BUFFID_CHARM = 100033;
        public readonly int OPEN_XUEYUE_BUFF = 13;
        private const int BUFFID_DAMAGE_SHARE = 100064;

        public readonly int STATEFLAG_SET = 10;
        public readonly int STATEFLAG_REMOVE = 11;
        public readonly int BUFF_TIME_START = 12;

        // buff属性对应的状态标志
        private Dictionary<int, uint> BuffStateFlags = new Dictionary<int, uint>();

        // 保存装备基础属性
        public Dictionary<ulong, TrumpVo> BaseTrumpAttrs = new Dictionary<ulong, TrumpVo>();

        /// <summary>
        /// Stays false until SetMeBuff has stored the first server buff list, so Update does no
        /// sweeping before that.
        /// </summary>
        private bool BuffInit = false;

        // 是否显示小提示
        public bool isNotTips = false;

        /// <summary>
        /// Keeps a detached copy of the equipment's attributes keyed by its Id, so GetTrumpBaseAttr
        /// can later restore them after buffs have changed the live object; saving again for the
        /// same Id replaces the stored copy.
        /// </summary>
        public void SaveTrumpBaseAttr(TrumpVo vo)
        {
            TrumpVo baseVo = new TrumpVo();
            baseVo.setAttr(vo, false);

            if (BaseTrumpAttrs.ContainsKey(vo.Id))
            {
                BaseTrumpAttrs[vo.Id] = baseVo;
            }
            else
            {
                BaseTrumpAttrs.Add(vo.Id, baseVo);
            }
        }

        /// <summary>
        /// Cancels any refresh already pending for BuffModeUpdateBuff before scheduling a new one,
        /// so repeated calls leave a single refresh, one second after the given delay.
        /// </summary>
        public void UpdateBuffAfterTime(float time)
        {
            vp_Timer.CancelAll("BuffModeUpdateBuff");
            vp_Timer.In(time + 1, BuffModeUpdateBuff);
        }

        private void BuffModeUpdateBuff()
        {
            DataUpdate(UPDATE_ME_BUFF);
        }

        public void OpenXueYueBuff()
        {
            DataUpdate(OPEN_XUEYUE_BUFF);
        }

        /// <summary>
        /// Writes the saved copy back onto vo and returns true; it returns false and leaves vo
        /// unchanged when SaveTrumpBaseAttr was never called for this Id.
        /// </summary>
        public bool GetTrumpBaseAttr(TrumpVo vo)
        {
            ulong languageId = vo.Id;
            if (BaseTrumpAttrs.ContainsKey(languageId))
            {
                TrumpVo baseVo = BaseTrumpAttrs[languageId];
                vo.setAttr(baseVo, false);
                return true;
            }
            return false;
        }

        // buff效果自定义逻辑处理
        public void CheckBuffs()
        {
            // Skipped while the scene is changing, since the display lists are being rebuilt.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }

            // 玩家buff效果
            CheckBuffsOne(MeVo.instance, AppMap.Instance.me, 2);

            // Each list is copied with ToList, so the loop walks a snapshot even if buff events
            // change the map's lists.
            IList<ActionDisplay> monsterList = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actDis in monsterList)
            {
                BaseRoleVo roleVo = actDis.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(roleVo, actDis, 1);
            }

            IList<ActionDisplay> playerList = AppMap.Instance.playerList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actDis in playerList)
            {
                BaseRoleVo roleVo = actDis.GetMeVoByType<BaseRoleVo>();

                // Other players are swept here only when they are run by a local AI controller and
                // are not the local player.
                if (actDis.Controller != null && actDis.Controller.AiController != null && roleVo.Id != MeVo.instance.Id)
                {
                    CheckBuffsOne(roleVo, actDis, 2);
                }
            }

            IList<ActionDisplay> petList = AppMap.Instance.petList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actDis in petList)
            {
                BaseRoleVo roleVo = actDis.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(roleVo, actDis, 3);
            }
        }

        /// <summary>
        /// objType is the object kind passed to BuffControl.RemoveBuff: 2 for the local player and
        /// other players, 1 for monsters, 3 for pets, as CheckBuffs passes them.
        /// </summary>
        private void CheckBuffsOne(BaseRoleVo roleVo, ActionDisplay actionDisplay, byte objType)
        {
            if (roleVo == null)
            {
                return;
            }

            bool isChanged = false;
            // Walks backwards because removeBuff shrinks the list, and a forward index would then
            // skip the buff after each one removed.
            for (int i = roleVo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = roleVo.GetBuff(i);
                bool isExpier = CheckExpire(buff);
                if (isExpier)
                {
                    isChanged = true;
                    roleVo.removeBuff(buff.id);

                    // Only the local player's expiries go to the server and raise REMOVE_ME_BUFF;
                    // global buffs are dropped locally without being reported.
                    if (roleVo == MeVo.instance && !VoUtils.IsGlobalBuff(buff.pBuff))
                    {
                        Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buff.id);

                        DataUpdate(REMOVE_ME_BUFF);
                    }
                }
                else
                {
                    buff.TriggerEvent(roleVo, actionDisplay);

                }
            }

            // The local player's attributes are not recalculated here, only those of other roles
            // that lost a buff.
            if (isChanged == true && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        /// <summary>
        /// Only buff types 2 and 5 can expire, by comparing Unity's real time since startup with
        /// endTime; every other type reports false and stays until removed some other way.
        /// </summary>
        private bool CheckExpire(BuffData buff)
        {
            bool result = false;
            switch (buff.type)
            {
                case 2:
                case 5:
                    {
                        result = Time.realtimeSinceStartup >= buff.endTime;
                        break;
                    }
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// type 1 means a monster, found by its id as a string; type 2 means the local player or
        /// another player. For monsters, flag 0 clears the effect 100092 and flag 16 shows it, and
        /// each case raises its own event. Other flag values are stored without any event.
        /// </summary>
        public void UpdateStateFlag(byte type, ulong objId, uint flag, uint stillTime)
        {
            switch (type)
            {
                case 1:
                    {
                        MonsterVo vo = Singleton<MonsterMgr>.Instance.GetMonster(objId.ToString());
                        if (vo != null)
                        {
                            if (flag == 0)
                            {
                                vo.Controller.SetBuffEffect(100092, false, true);
                                DataUpdate(STATEFLAG_REMOVE);
                            }

                            if (flag == 16)//冰冻
                            {
                                vo.CreatSpecialBuffEffect(100092);
                                DataUpdate(STATEFLAG_SET);

                                // stillTime is in milliseconds and is cut to whole seconds before
                                // being added to the server timestamp, e.g. stillTime 3500 at
                                // timestamp 1000 gives an end of 1003.
                                int end = ServerTime.Instance.Timestamp + (int)(stillTime / 1000);
                                DataUpdateWithParam(BUFF_TIME_START, end);
                            }
                            // The flag is stored after the effect handling, whatever its value.
                            vo.StateFlag = flag;
                        }
                        break;
                    }
                case 2:
                    {
                        if (MeVo.instance.Id == objId)
                        {
                            MeVo.instance.StateFlag = flag;
                        }
                        else
                        {
                            PlayerVo vo = PlayerMgr.instance.getPlayer(objId);
                            if (vo != null)
                            {
                                vo.StateFlag = flag;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps buff attribute ids to state bit values; some values, such as 3, 7 and 19, set more
        /// than one bit.
        /// </summary>
        public void InitConfig()
        {
            BuffStateFlags[1000] = 3;
            BuffStateFlags[1001] = 2;
            BuffStateFlags[1002] = 7;
            BuffStateFlags[1003] = 19;
            BuffStateFlags[1005] = 8;
            BuffStateFlags[1006] = 16;
            BuffStateFlags[1007] = 1;
            BuffStateFlags[1010] = 32;
            BuffStateFlags[1014] = 64;
            BuffStateFlags[1016] = 1048576;
            BuffStateFlags[1017] = 2097152;
            BuffStateFlags[1018] = 4194304;
            BuffStateFlags[1019] = 8388608;
            BuffStateFlags[1020] = 16777216;
        }


        /// <summary>
        /// Returns 0 for an id with no mapping, including every id when InitConfig has not run.
        /// </summary>
        public uint GetBuffStateFlag(int buffAttrId)
        {
            if (BuffStateFlags.ContainsKey(buffAttrId))
            {
                return BuffStateFlags[buffAttrId];
            }

            return 0;
        }

        /// <summary>
        /// Next Time.time at which Update may sweep again.
        /// </summary>
        private float nextTime = 0;
        public void Update()
        {
            // Throttles CheckBuffs to at most once every half second of scaled game time.
            if (BuffInit && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                CheckBuffs();
            }
        }

        /// <summary>
        /// 发送给自己的BUFF先保存一下
        /// </summary>
        /// <param name="mebuff"></param>
        public void SetMeBuff(List<PBuff> mebuff)
        {
            List<BuffData> temp = new List<BuffData>();
            foreach (PBuff buff in mebuff)
            {
                // Values of the two timed types are multiplied by 1000 before BuffData is built,
                // e.g. a val of 5 becomes 5000; the PBuff objects in the incoming list are changed
                // in place.
                if (buff.type == 2 || buff.type == 5)
                {
                    buff.val = (buff.val * 1000);
                }
                temp.Add(new BuffData(buff));
            }

            // The whole buff list of the local player is replaced, not merged.
            MeVo.instance.Buffer = temp;

            BuffInit = true;

            int count = temp.Count;
            for (int i = 0; i < count; i++)
            {
                BuffData buffData = temp[i];
                // Applies the effect values of special buffs for every buff received, after the
                // list is in place.
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffData.id, buffData.pBuff.lvl);
                CheckSpecialBuff(MeVo.instance, buffVo, buffData);
            }

            DataUpdate(UPDATE_ME_BUFF);
        }

        /// <summary>
        /// 根据SysBuffVo创建获得PBuff
        /// </summary>
        /// <param name="buffVo"></param>
        /// <param name="parm"></param>
        /// <returns></returns>
        public BuffData MakePBuff(SysBuffVo buffVo, BuffParm parm = null)
        {
            // Builds a single-stack PBuff from configuration; BuffParm only matters when the buff
            // has a per-pet bonus.
            PBuff pBuff = new PBuff();

            pBuff.id = (uint)buffVo.id;
            pBuff.lvl = (byte)buffVo.lvl;
            pBuff.lastEffectTime = (uint)buffVo.last_interval;
            if (buffVo.is_debuff)
            {
                pBuff.isDebuff = 1;
            }
            else
            {
                pBuff.isDebuff = 0;
            }

            // Configured last_type 1 to 4 maps to PBuff type 2 to 5; any other value keeps the
            // type PBuff starts with.
            switch (buffVo.last_type)
            {
                case 1:
                    {
                        pBuff.type = 2;
                        break;
                    }
                case 2:
                    {
                        pBuff.type = 3;
                        break;
                    }
                case 3:
                    {
                        pBuff.type = 4;
                        break;
                    }
                case 4:
                    {
                        pBuff.type = 5;
                        break;
                    }
                default:
                    break;
            }

            pBuff.val = (uint)buffVo.last_val;
            // The pet bonus grows with the attacking pet's evolution, e.g. last_val 5000,
            // last_val_pet 200 and evolution 3 give val 5600.
            if (buffVo.last_val_pet > 0 && parm != null)
            {
                pBuff.val += (uint)(buffVo.last_val_pet * parm.petEvolution);
            }

            pBuff.overlap = 1;

            return new BuffData(pBuff);
        }

        /// <summary>
        /// buffList holds pairs, each buff id followed by its level, so its count is expected to be
        /// even. The role's buffs are replaced by the new list and its attributes recalculated.
        /// </summary>
        public void BuffListChange(ActionDisplay actionDisplay, List<uint> buffList)
        {
            BaseRoleVo vo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            List<BuffData> temp = new List<BuffData>();

            for (int i = 0; i < buffList.Count; i += 2)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);
                BuffData buffData = MakePBuff(buffVo);
                temp.Add(buffData);

                CheckSpecialBuff(vo, buffVo, buffData);
            }

            vo.Buffer = temp;

            Singleton<BuffAttr>.Instance.CalcAttr(vo);
        }

        /// <summary>
        /// 注意需要判断是否免疫负面效果
        /// </summary>
        /// <param name="buffId"></param>
        /// <param name="level"></param>
        /// <param name="actionDisplay"></param>
        /// <param name="needSyn"></param>
        public void AddBuff(uint buffId, uint level, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId = 0, BuffParm parm = null)
        {
            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, level);
            AddBuff(buffVo, actionDisplay, needSyn, attDisplay, skillId, parm);
        }

        /// <summary>
        /// Checks run in this order: follower displays are ignored, monsters may resist, an immune
        /// target shows a miss for debuffs, and a pet attacker's evolution is recorded. The buff is
        /// then reported to the server if needed, stacked on an existing copy, stored, and its
        /// special effects applied.
        /// </summary>
        public void AddBuff(SysBuffVo buffVo, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId, BuffParm parm = null)
        {
            if (actionDisplay is FollowDisplay)
            {
                return;
            }

            if (actionDisplay is MonsterDisplay)
            {
                MonsterVo mapVo = actionDisplay.GetMeVoByType<MonsterVo>();

                if (buffVo.id == 100004)//吸收普通子弹
                {
                    if (mapVo.monsterId == 910000)//BOSS二阶段无敌
                    {
                        return;
                    }
                }

                if (mapVo.monsterId == 710091)
                {
                    return;
                }

                // buff_resist is a string of ids. A match on this buff's id, the entry 999999, or
                // the entry 999998 when the buff is a debuff each ends the call with no buff
                // added.
                int[] resistBuffs = StringUtils.GetArrayStringToInt(mapVo.MonsterVO.buff_resist);

                foreach (int item in resistBuffs)
                {
                    if (item == buffVo.id)
                    {
                        return;
                    }

                    if (item == 999999)
                    {
                        return;
                    }

                    if (item == 999998 && buffVo.is_debuff == true)
                    {
                        return;
                    }
                }
            }

            BaseRoleVo vo = actionDisplay.GetMeVoByType<BaseRoleVo>();

            if (vo.IsImmunity() && buffVo.is_debuff)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Miss, LanguageManager.GetWord("BuffMode_100"), 1, 4);
                return;
            }
            // A pet attacker's evolution goes into parm, creating one if none was given, so
            // MakePBuff can add the per-pet bonus.
            if (attDisplay is PetDisplay)
            {
                int evolution = attDisplay.GetMeVoByType<TrumpVo>().pTrump.evolution;
                if (parm != null)
                {
                    parm.petEvolution = evolution;
                }
                else
                {
                    parm = new BuffParm();
                    parm.petEvolution = evolution;
                }
            }
            BuffData buff = MakePBuff(buffVo, parm);

            // The server is told before the local add, and only when the target is the local
            // player or when sync is asked for a display of type 400 or 100.
            if (MeVo.instance == vo || (needSyn == true && (actionDisplay.Type == 400 || actionDisplay.Type == 100)))
            {
                byte type = (byte)GameConst.GetObjType(actionDisplay.Type);
                byte attType = 0;
                ulong attId = 0;

                if (attDisplay != null)
                {
                    attType = (byte)GameConst.GetObjType(attDisplay.Type);
                    attId = attDisplay.GetVo().Id;
                }

                Singleton<BuffControl>.Instance.AddBuff(type, vo.Id, (uint)buffVo.id, buffVo.lvl, skillId, attType, attId);
            }

            BuffData oldBuff = vo.GetBuffForBuffId(buff.id);
            //已经包含该BUFF，叠加层数
            if (oldBuff != null)
            {
                // A repeat of the same buff adds the old stack count to the new one. For buff type
                // 5, reaching valueArray[2] stacks also applies buff valueArray[0] at level
                // valueArray[1], e.g. 2 old stacks plus 1 new reach a threshold of 3.
                buff.pBuff.overlap += oldBuff.pBuff.overlap;
                if (buffVo.type == 5)
                {
                    if (buff.pBuff.overlap >= buffVo.valueArray[2])
                    {
                        AddBuff((uint)buffVo.valueArray[0], (uint)buffVo.valueArray[1], actionDisplay, needSyn, attDisplay, skillId, parm);
                    }
                }
            }

            vo.AddBuff(buff);

            // Only roles other than the local player get their attributes recalculated here.
            if (vo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(vo);
            }

            if (buffVo.id == BUFFID_UNBEAT)//无敌
            {
                vo.SetUnbeatFlag();
            }

            // Charm and damage share both need the attacker, so both are skipped when attDisplay
            // is null.
            if (buffVo.id == BUFFID_CHARM && attDisplay != null)
            {
                vo.CharmTargetID = attDisplay.GetVo().Id;
                vo.CharmTargetType = attDisplay.Type;
            }

            if (buffVo.id == BUFFID_DAMAGE_SHARE && attDisplay != null)
            {
                vo.BuffDamageShareRole = (BaseRoleVo)attDisplay.GetVo();
                // Rates are in ten-thousandths, e.g. valueArray[2] of 2500 gives a share rate of
                // 0.25.
                if (buffVo.valueArray.Length > 2 && buffVo.valueArray[0] == 1013)
                {
                    vo.BuffDamageShareEndTime = buff.endTime;
                    vo.BuffDamageShareRate = buffVo.valueArray[2] / 10000f;
                }
            }

            CheckSpecialBuff(vo, buffVo, buff);

            // Pets (display type 402) send their buff separately with their master's id, which
            // stays 0 when no master is known.
            if (needSyn == true)
            {
                if (actionDisplay.Type == 402)
                {
                    TrumpVo petVo = actionDisplay.GetMeVoByType<TrumpVo>();
                    ulong masterId = 0;
                    if (petVo != null && petVo.MasterVo != null)
                        masterId = petVo.MasterVo.Id;
                    Singleton<BuffControl>.Instance.SendPetBuff((uint)actionDisplay.GetVo().Id, masterId, (uint)buffVo.id, buffVo.lvl, attDisplay);
                }
            }
        }

        /// <summary>
        /// The server hears of the removal only for the local player, with object kind 1 for
        /// display type 400 and 2 otherwise; other roles get their attributes recalculated instead.
        /// Nothing happens when the buff was not present.
        /// </summary>
        public void RemoveBuff(uint buffID, ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo vo = actionDisplay.GetMeVoByType<BaseRoleVo>();

            bool removed = vo.removeBuff(buffID);
            if (removed == true && MeVo.instance == vo)
            {
                byte type = 2;
                if (actionDisplay.Type == 400)
                {
                    type = 1;
                }

                Singleton<BuffControl>.Instance.RemoveBuff(type, vo.Id, buffID);
            }

            if (removed == true && vo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(vo);
            }
        }

        /// <summary>
        /// Removes buffs that match removeType, each with its own roll against rate. Buffs of type
        /// 31, and buffs above type 10 on player displays, are always kept, and with isme set buff
        /// 100091 is kept too. Walks backwards because each removal shrinks the list.
        /// </summary>
        public void RemoveAllBuff(ActionDisplay actionDisplay, int removeType, int rate, bool isme = false)
        {
            BaseRoleVo vo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            bool needSyn = vo.Id == MeVo.instance.Id;

            for (int i = vo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = vo.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                bool isRemove = false;
                if (actionDisplay is PlayerDisplay && buffVo.type > 10)
                {
                    isRemove = false;
                }
                else if (buffVo.type == 31)
                {
                    isRemove = false;
                }
                else if (removeType == BUFF_ALL)
                {
                    isRemove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_BUFF && buffVo.is_debuff == false)
                {
                    isRemove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_DEBUFF && buffVo.is_debuff == true)
                {
                    isRemove = CheckRate(rate);
                }

                if (isRemove)
                {
                    if (isme && buff.id == 100091)
                    {
                        continue;
                    }
                    RemoveBuff(buff.id, actionDisplay, needSyn);
                }
            }
        }

        /// <summary>
        /// Succeeds when the value from MathUtils.Random is not above rate, so a larger rate
        /// removes more often.
        /// </summary>
        private bool CheckRate(int rate)
        {
            int roll = MathUtils.Random();
            return roll <= rate;
        }

        /// <summary>
        /// 被击中后需要唤醒昏睡状态
        /// </summary>
        /// <param name="actionDisplay"></param>
        public void AwakeAfterBeAttack(ActionDisplay actionDisplay, bool needSyn)
        {
            // Removes buff 100007 from a sleeping role when it is hit; this does nothing if that
            // buff is not on the role.
            BaseRoleVo vo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            if (vo.isSleep())
            {
                RemoveBuff(100007, actionDisplay, needSyn);
            }
        }

        /// <summary>
        /// Copies effect values from the configured valueArray onto the role, with the buff's end
        /// time, for other code to read. Each block tests its own key in valueArray[0], and most
        /// read valueArray[2], which holds the amount.
        /// </summary>
        private void CheckSpecialBuff(BaseRoleVo roleVo, SysBuffVo buffVo, BuffData buff)
        {
            if (buffVo.type == 6)
            {
                roleVo.BuffSpreadEndTime = buff.endTime;

                int[] buffData = buffVo.valueArray;
                roleVo.BuffSpreadId = (uint)buffData[0];
                roleVo.BuffSpreadLvl = (uint)buffData[1];
                roleVo.BuffSpreadPercent = buffData[2];
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1004)
            {
                roleVo.BuffReflectEndTime = buff.endTime;

                int[] buffData = buffVo.valueArray;
                roleVo.BuffReflectHurtPercent = buffData[1] == 1;
                roleVo.BuffReflectHurtValue = buffData[2];
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1012)
            {
                roleVo.BuffAbsorbEndTime = buff.endTime;

                int[] buffData = buffVo.valueArray;
                if (buffData[1] == 1)
                {
                    // When valueArray[1] is 1, the shield is a share of current Hp in
                    // ten-thousandths, rounded up; e.g. 1500 with Hp 20000 gives 3000. The
                    // multiplication is done in long so a large Hp cannot overflow int first.
                    roleVo.BuffAbsorbValue = (int)Math.Ceiling((buffData[2] * (long)roleVo.Hp) / 10000f);
                }
                else
                {
                    roleVo.BuffAbsorbValue = buffData[2];
                }
                // 地狱回廊开启符石技能 地狱之盾 增加吸收效果
                if(buffVo.id == 100055)
                {
                    float per = 0;
                    SysSkillRefineVo SysSkillRefineVo;
                    // The refine entry with key 231 may be missing, leaving per at 0 and the
                    // absorb unchanged; with data_per 2000 a shield of 3000 grows to 3600.
                    roleVo.refineDic.TryGetValue(231, out SysSkillRefineVo);
                    if (SysSkillRefineVo != null)
                    {
                        per = SysSkillRefineVo.data_per / 10000f;
                    }
                    if(per>0)
                    {
                        roleVo.BuffAbsorbValue = (int)(roleVo.BuffAbsorbValue * (1f + per));
                    }
                }
                // Only the first absorb buff's id is recorded; later absorb buffs keep the
                // existing id until something else resets it to 0.
                if(roleVo.buffAbsortId == 0)
                {
                    roleVo.buffAbsortId = buff.id;
                }

            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1011)
            {
                roleVo.BuffSuckBloodEndTime = buff.endTime;
                roleVo.BuffSuckBloodBuffLevel = buff.pBuff.lvl;

                int[] buffData = buffVo.valueArray;
                // Rate in ten-thousandths, e.g. 1000 becomes 0.1.
                roleVo.BuffSuckBloodRate = buffData[2] / 10000f;
            }

            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 22)
            {
                roleVo.BuffMoveSpeedEndTime = buff.endTime;

                int[] buffData = buffVo.valueArray;
                roleVo.BuffMoveSpeedRate = buffData[2] / 10000f;
            }

            //增加难度降低怪物伤害
            if (buffVo.valueArray.Length > 1 && buffVo.valueArray[0] == 1025)
            {
                roleVo.buffHurtMonEndTime = buff.endTime;

                int[] buffData = buffVo.valueArray;
                // Stored as a fraction, e.g. valueArray[2] of 3000 becomes 0.3, together with the
                // id of the buff that set it.
                roleVo.buffHurtMon = buffData[2] / 10000f;
                roleVo.buffHurtMonId = buff.id;
            }
        }


    }

    /// <summary>
    /// Carries the attacking pet's evolution from AddBuff into MakePBuff.
    /// </summary>
    public class BuffParm
    {
        public int petEvolution;
    }
}
