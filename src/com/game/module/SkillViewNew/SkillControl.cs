/*
 * Sends module-13 skill requests and decodes the replies. The learned list goes to MeVo and the
 * local skill controller, and kill streaks go to SkillMode. HP messages are first resolved to a
 * figure by GetDisplay, and then that figure's HP vo is changed.
 */
using System.Collections.Generic;
using com.elrinia.bases.display;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;

namespace com.game.module.SkillViewNew
{
    /// <summary>
    /// Skill requests and replies (module 13): learning and upgrading skills (every upgrade is
    /// answered with the learned skill list, 13_6), the kill streak (13_30), HP lost to a skill
    /// (13_13) and HP drained back (13_15), which change the figure's HP and show the number over
    /// it.
    /// </summary>
    public class SkillControl : BaseControl<SkillControl>
    {
        protected override void NetListener()
        {
            // Each id is 13 * 256 plus the sub-id, e.g. 3328 + 6 = 3334.
            AppNet.main.addCMD(3334u, Fun_13_6);
            AppNet.main.addCMD(3341u, Fun_13_13);
            AppNet.main.addCMD(3343u, Fun_13_15);
            AppNet.main.addCMD(3358u, Fun_13_30);
        }

        public void LearnSkill(uint skillId)
        {
            AppNet.gameNet.send(Module_13.write_13_4(skillId));
        }

        public void OneKeyLearnSkill(uint skillId)
        {
            AppNet.gameNet.send(Module_13.write_13_5(skillId));
        }

        public void SkillAllUp(List<uint> skillIds)
        {
            AppNet.gameNet.send(Module_13.write_13_6(skillIds));
        }

        public void UpgradeRefineSkill(uint skillId, bool useItem)
        {
            // useItem travels as a byte, 1 or 0.
            AppNet.gameNet.send(Module_13.write_13_23(skillId, (byte)(useItem ? 1 : 0)));
        }

        //技能学习返回
        private void Fun_13_6(INetData data)
        {
            SkillAllStudyMsg_13_6 msg = new SkillAllStudyMsg_13_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.SetSkillList(msg.skillids);
            // The controller is re-initialised only when the local figure and its controllers
            // exist, for example not while off the map.
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && AppMap.Instance.me.Controller.SkillController != null)
            {
                AppMap.Instance.me.Controller.SkillController.Init();
            }
            // The mode is told last, after MeVo holds the new list.
            Singleton<SkillMode>.Instance.DataUpdateWithParam(8);
        }

        //技能掉血
        private void Fun_13_13(INetData data)
        {
            SkillDropHpMsg_13_13 msg = new SkillDropHpMsg_13_13();
            msg.read(data.GetMemoryStream());
            ActionDisplay display = GetDisplay(msg.type, msg.roleId, msg.petId);
            if (display == null)
            {
                return;
            }
            BaseRoleVo vo = display.GetMeVoByType<BaseRoleVo>();
            // The loss is capped at current HP so the unsigned subtraction cannot wrap: dropHp 500
            // on CurHp 300 cuts 300 and leaves 0.
            ulong cutHp = msg.dropHp < vo.CurHp ? msg.dropHp : vo.CurHp;
            vo.CurHp -= cutHp;
            if (display.Controller != null && display.Controller.AiController != null)
            {
                bool isMe = vo == MeVo.instance;
                // A miss shows when missTimes is positive and nothing was cut. The local player's
                // number is red, others white.
                display.Controller.AiController.AddHudView(msg.missTimes > 0 && cutHp == 0, false, false, (long)cutHp, (long)vo.CurHp, isMe ? Color.red : Color.white, isMe);
            }
        }

        //吸血回血
        private void Fun_13_15(INetData data)
        {
            SkillAbsorbHpMsg_13_15 msg = new SkillAbsorbHpMsg_13_15();
            msg.read(data.GetMemoryStream());
            ActionDisplay display = GetDisplay(msg.type, msg.rid, msg.petId);
            if (display == null)
            {
                return;
            }
            BaseRoleVo vo = display.GetMeVoByType<BaseRoleVo>();
            // Healing is capped at Hp: CurHp 900 plus addHp 300 with Hp 1000 gives 1000.
            vo.CurHp = vo.CurHp + msg.addHp < vo.Hp ? vo.CurHp + msg.addHp : vo.Hp;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.HP, "+" + msg.addHp, 1, 4, 1f, 1f, 32, vo == MeVo.instance);
        }

        //连斩
        private void Fun_13_30(INetData data)
        {
            SkillSeqKillMsg_13_30 msg = new SkillSeqKillMsg_13_30();
            msg.read(data.GetMemoryStream());
            // Each message replaces the previous streak, and listeners get the count with code 9.
            Singleton<SkillMode>.Instance.SeqKill = new SeqKillData(msg);
            Singleton<SkillMode>.Instance.DataUpdateWithParam(9, msg.count);
        }

        /// <summary>
        /// The figure a skill message names: type 1 a monster, 2 a player (the local one by its
        /// id), 3 a pet.
        /// </summary>
        private static ActionDisplay GetDisplay(byte type, ulong id, uint petId)
        {
            switch (type)
            {
                case 1:
                    return AppMap.Instance.GetMonster(id.ToString());
                case 2:
                    // The local id is checked first, since the local figure is AppMap.Instance.me
                    // rather than a listed player.
                    return id == MeVo.instance.Id ? (ActionDisplay)AppMap.Instance.me : AppMap.Instance.GetPlayer(id.ToString());
                case 3:
                    return AppMap.Instance.GetPet(petId.ToString());
            }
            // Any other type gives null, and both HP handlers then drop the message.
            return null;
        }
    }
}
