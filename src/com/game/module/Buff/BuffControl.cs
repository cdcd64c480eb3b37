using com.elrinia.bases.display;
using com.game;
using com.game.consts;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Buff
{
    /// <summary>
    /// Buff messages: the player's buff list (3_2) and the buff requests of module 35 (a buff
    /// added or removed, a pet's buff, HP or MP a buff gave). Sets up the buff states at start.
    /// </summary>
    public class BuffControl : BaseControl<BuffControl>
    {
        public BuffControl()
        {
            Singleton<BuffMode>.Instance.InitConfig();
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(770u, Fun_3_2);
        }

        //角色增益列表
        private void Fun_3_2(INetData data)
        {
            RoleListMsg_3_2 msg = new RoleListMsg_3_2();
            msg.read(data.GetMemoryStream());
            Singleton<BuffMode>.Instance.SetMeBuff(msg.list);
        }

        public void AddBuff(byte type, ulong id, uint buffId, int lvl, uint skillId, byte attType, ulong attId)
        {
            AppNet.gameNet.send(Module_35.write_35_2(type, id, buffId, (uint)lvl, skillId, attType, attId));
        }

        public void RemoveBuff(byte type, ulong id, uint buffId)
        {
            AppNet.gameNet.send(Module_35.write_35_3(type, id, buffId));
        }

        public void SendPetBuff(uint petId, ulong masterId, uint buffId, int lvl, BaseDisplay attDisplay)
        {
            byte attType = 0;
            ulong attId = 0;
            if (attDisplay != null)
            {
                attType = (byte)GameConst.GetObjType(attDisplay.Type);
                attId = attDisplay.GetVo().Id;
            }
            AppNet.gameNet.send(Module_35.write_35_4(petId, masterId, buffId, (uint)lvl, attType, attId));
        }

        /// <summary>
        /// HP (hpMp 1) or MP a buff or a potion gave a role (type 2 a player, id 0 the player
        /// itself).
        /// </summary>
        public void BuffUpdateHpMp(byte type, ulong id, byte hpMp, uint value)
        {
            AppNet.gameNet.send(Module_35.write_35_7(type, id, hpMp, value));
        }
    }
}
