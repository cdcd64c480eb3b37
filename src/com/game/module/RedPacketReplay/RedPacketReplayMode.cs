/*
 * Keeps the client state of the red packet rooms as the server reports it. After each change it
 * calls DataUpdate with one of the UPDATE_ codes, which tells listeners which part changed. Each
 * update method overwrites its fields whole; none of them validates or merges. Room membership
 * rests on RoomId, which UpdateRoomPlayers sets and QuitSuccess clears together with the player
 * list. Round and PacketSilver are set by both the giving and the waiting updates, so they hold
 * whichever update came last.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.RedPacketReplay
{
    /// <summary>
    /// Holds the red packet rooms: the player's ingots and what may still be exchanged today, the
    /// open rooms, the room the player is in with its players, and the round under way; tells the
    /// views through DataUpdate with the UPDATE_ codes.
    /// </summary>
    public class RedPacketReplayMode : BaseMode<RedPacketReplayMode>
    {
        /// <summary>
        /// These are readonly instance fields rather than const, so they are reached through an
        /// instance. Each value is passed to DataUpdate by exactly one method below.
        /// </summary>
        public readonly int UPDATE_INGOT = 1;
        public readonly int UPDATE_EXCHANGE_LEFT = 2;
        public readonly int UPDATE_EXCHANGE_SUCCESS = 3;
        public readonly int UPDATE_INGOT_LACK = 4;
        public readonly int UPDATE_ROOMS = 5;
        public readonly int UPDATE_ROOM_PLAYERS = 6;
        public readonly int UPDATE_PLAYER_STATE = 7;
        public readonly int UPDATE_GIVING = 8;
        public readonly int UPDATE_WAITING = 9;
        public readonly int UPDATE_PACKET_INFO = 10;
        public readonly int UPDATE_ROB_SUCCESS = 11;
        public readonly int UPDATE_QUIT = 12;
        public readonly int UPDATE_ROUND_RESULT = 13;
        public readonly int UPDATE_END = 14;

        public uint Ingot;
        public uint IngotExchangeLeft;
        public List<PChainRoom> Rooms = new List<PChainRoom>();
        public ushort RoomId;
        public List<PChainRole> Players = new List<PChainRole>();
        public byte Round;
        public byte PacketNum;
        public uint PacketSilver;
        public ulong WaitingRoleId;
        public string WaitingName;
        public ulong PacketRoleId;
        public string PacketName;
        public byte PacketJob;
        public string PacketWords;
        public ChainRoundResultMsg_91_13 RoundResult;
        public ChainStaticMsg_91_14 EndInfo;

        /// <summary>
        /// Zero means no room; QuitSuccess resets RoomId to zero.
        /// </summary>
        public bool IsInRoom()
        {
            return RoomId != 0;
        }

        public void UpdateIngot(uint num)
        {
            Ingot = num;
            DataUpdate(UPDATE_INGOT);
        }

        public void UpdateIngotExchangeLeft(uint rest)
        {
            IngotExchangeLeft = rest;
            DataUpdate(UPDATE_EXCHANGE_LEFT);
        }

        public void UpdateExchangeSuccess()
        {
            DataUpdate(UPDATE_EXCHANGE_SUCCESS);
        }

        public void IngotLack()
        {
            DataUpdate(UPDATE_INGOT_LACK);
        }

        public void UpdateRooms(List<PChainRoom> list)
        {
            // The given list is kept as is, not copied.
            Rooms = list;
            DataUpdate(UPDATE_ROOMS);
        }

        public void UpdateRoomPlayers(ushort roomId, List<PChainRole> list)
        {
            RoomId = roomId;
            Players = list;
            DataUpdate(UPDATE_ROOM_PLAYERS);
        }

        public void UpdatePlayerState(ulong roleId, byte state)
        {
            // A roleId that is not in Players changes nothing, yet DataUpdate still fires.
            PChainRole role = Players.Find(p => p.roleId == roleId);
            if (role != null)
                role.state = state;
            DataUpdate(UPDATE_PLAYER_STATE);
        }

        /// <summary>
        /// The player is to give the round's red packet.
        /// </summary>
        public void GivingRedPacket(byte round, byte num, uint silver)
        {
            Round = round;
            PacketNum = num;
            PacketSilver = silver;
            DataUpdate(UPDATE_GIVING);
        }

        public void UpdateWaitingInfo(byte round, ulong roleId, string name, uint silver)
        {
            Round = round;
            WaitingRoleId = roleId;
            WaitingName = name;
            PacketSilver = silver;
            DataUpdate(UPDATE_WAITING);
        }

        public void UpdateRedPacketInfo(ulong roleId, string name, byte job, string words)
        {
            PacketRoleId = roleId;
            PacketName = name;
            PacketJob = job;
            PacketWords = words;
            DataUpdate(UPDATE_PACKET_INFO);
        }

        public void RobSuccess()
        {
            DataUpdate(UPDATE_ROB_SUCCESS);
        }

        public void QuitSuccess()
        {
            RoomId = 0;
            // A new list replaces Players, so a list handed in earlier through UpdateRoomPlayers
            // is left unchanged.
            Players = new List<PChainRole>();
            DataUpdate(UPDATE_QUIT);
        }

        public void UpdateRoundResult(ChainRoundResultMsg_91_13 msg)
        {
            // The message object is stored as received; none of its fields are copied out.
            RoundResult = msg;
            DataUpdate(UPDATE_ROUND_RESULT);
        }

        public void UpdateEndInfo(ChainStaticMsg_91_14 msg)
        {
            EndInfo = msg;
            DataUpdate(UPDATE_END);
        }
    }
}
