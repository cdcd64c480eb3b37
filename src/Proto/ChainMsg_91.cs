namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using PCustomDataType;

	/// <summary>
	/// An exchange between diamonds and ingots: the result, the way (1 diamonds to ingots) and how many came.
	/// </summary>
	public class ChainExchangeMsg_91_1 : BaseProto {
		public ushort code;
		public byte type;
		public uint gotNum;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			gotNum = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23297; }
	}

	/// <summary>
	/// The ingots the player holds.
	/// </summary>
	public class ChainSilverInfoMsg_91_2 : BaseProto {
		public uint num;
		public void read(MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23298; }
	}

	/// <summary>
	/// The open rooms.
	/// </summary>
	public class ChainRoomListMsg_91_3 : BaseProto {
		public List<PChainRoom> list = new List<PChainRoom>();
		public void read(MemoryStream msdata)
		{
			PChainRoom.readLoop(msdata, list);
		}
		public static int getCode() { return 23299; }
	}

	/// <summary>
	/// Joining a room: the result, the room and its players.
	/// </summary>
	public class ChainJoinRoomMsg_91_4 : BaseProto {
		public ushort code;
		public ushort roomId;
		public List<PChainRole> list = new List<PChainRole>();
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roomId = proto_util.readUShort(msdata);
			PChainRole.readLoop(msdata, list);
		}
		public static int getCode() { return 23300; }
	}

	/// <summary>
	/// An invitation to a room, posted to chat with the inviter's card.
	/// </summary>
	public class ChainInviteMsg_91_5 : BaseProto {
		public ushort code;
		public ushort roomId;
		public ulong roleId;
		public string name;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public string customIcon;
		public byte loveState;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roomId = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			customIcon = proto_util.readString(msdata);
			loveState = proto_util.readUByte(msdata);
		}
		public static int getCode() { return 23301; }
	}

	/// <summary>
	/// A player got ready or not.
	/// </summary>
	public class ChainUpdateStateMsg_91_6 : BaseProto {
		public ushort code;
		public ulong roleId;
		public byte state;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			state = proto_util.readUByte(msdata);
		}
		public static int getCode() { return 23302; }
	}

	/// <summary>
	/// The player is to give the red packet of the round: its round, packet count and ingots.
	/// </summary>
	public class ChainNotifyToSendPacketMsg_91_7 : BaseProto {
		public byte round;
		public byte num;
		public uint silver;
		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			num = proto_util.readUByte(msdata);
			silver = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23303; }
	}

	/// <summary>
	/// The result of giving the red packet.
	/// </summary>
	public class ChainSendRedPacketMsg_91_8 : BaseProto {
		public ushort code;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		public static int getCode() { return 23304; }
	}

	/// <summary>
	/// The round waits for a player's red packet.
	/// </summary>
	public class ChainWaitPacketMsg_91_9 : BaseProto {
		public byte round;
		public ulong roleId;
		public string name;
		public uint silver;
		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			silver = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23305; }
	}

	/// <summary>
	/// A red packet was given: by whom and the words on it.
	/// </summary>
	public class ChainPacketInfoMsg_91_10 : BaseProto {
		public ulong roleId;
		public string name;
		public byte job;
		public string words;
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			words = proto_util.readString(msdata);
		}
		public static int getCode() { return 23306; }
	}

	/// <summary>
	/// The result of grabbing and the ingots grabbed.
	/// </summary>
	public class ChainGrabPacketMsg_91_11 : BaseProto {
		public ushort code;
		public uint silver;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			silver = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23307; }
	}

	/// <summary>
	/// A player left the room.
	/// </summary>
	public class ChainQuitMsg_91_12 : BaseProto {
		public ushort code;
		public ulong rid;
		public string name;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			rid = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}
		public static int getCode() { return 23308; }
	}

	/// <summary>
	/// A round ended.
	/// </summary>
	public class ChainRoundResultMsg_91_13 : BaseProto {
		public void read(MemoryStream msdata)
		{
		}
		public static int getCode() { return 23309; }
	}

	/// <summary>
	/// The game ended.
	/// </summary>
	public class ChainStaticMsg_91_14 : BaseProto {
		public void read(MemoryStream msdata)
		{
		}
		public static int getCode() { return 23310; }
	}

	/// <summary>
	/// A player was put out of the room.
	/// </summary>
	public class ChainKickMsg_91_15 : BaseProto {
		public ushort code;
		public ulong rid;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			rid = proto_util.readULong(msdata);
		}
		public static int getCode() { return 23311; }
	}

	/// <summary>
	/// The result of starting the game.
	/// </summary>
	public class ChainStartMsg_91_16 : BaseProto {
		public ushort code;
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
		public static int getCode() { return 23312; }
	}

	/// <summary>
	/// The player has too few ingots to go on.
	/// </summary>
	public class ChainSilverLackMsg_91_17 : BaseProto {
		public void read(MemoryStream msdata)
		{
		}
		public static int getCode() { return 23313; }
	}

	/// <summary>
	/// The ingots that can still be exchanged today.
	/// </summary>
	public class ChainDailyRestCanExchangeMsg_91_18 : BaseProto {
		public uint rest;
		public void read(MemoryStream msdata)
		{
			rest = proto_util.readUInt(msdata);
		}
		public static int getCode() { return 23314; }
	}

}
