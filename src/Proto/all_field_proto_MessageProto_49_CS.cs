/*
 * Decodes team dungeon server messages. Each class reads its public fields from a MemoryStream in
 * a fixed order through proto_util. getCode returns a fixed number equal to 49 × 256 plus the
 * class-name suffix: for example, 12547 = 12544 + 3. Several of these messages carry only a ushort
 * status code.
 */
namespace Proto
{
	using XLua;
	using UnityEngine;
	using System.Collections.Generic;
	using PCustomDataType;
	using System.IO;

	public class TeamDungeonAcceptTaskMsg_49_24: BaseProto {
		public ushort code;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12568; }
	}

	public class TeamDungeonActivityStateMsg_49_13: BaseProto {
		public byte state;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			state = proto_util.readUByte(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12557; }
	}

	public class TeamDungeonApplyInviteMsg_49_9: BaseProto {
		public ushort code;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12553; }
	}

	public class TeamDungeonCanInvitePeopleMsg_49_12: BaseProto {
		public List<ulong> relationList;
		public List<ulong> guildMemberList;
		public TeamDungeonCanInvitePeopleMsg_49_12(): base() { relationList = new List<ulong>(); guildMemberList = new List<ulong>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			// The two ulong lists are read one after the other, relationList first, so
			// guildMemberList begins where readLoopULong stops on the first list.
			proto_util.readLoopULong(msdata, relationList);
			proto_util.readLoopULong(msdata, guildMemberList);
		}
		[XLua.BlackList] public static new int getCode() { return 12556; }
	}

	public class TeamDungeonCancelMatchMsg_49_3: BaseProto {
		public ushort code;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12547; }
	}

	public class TeamDungeonChangeMapMsg_49_18: BaseProto {
		public ushort code;
		public uint mapId;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			mapId = proto_util.readUInt(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12562; }
	}

	public class TeamDungeonCreateTeamMsg_49_4: BaseProto {
		public uint mapId;
		public ushort code;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			// mapId is read before code here, the reverse of TeamDungeonChangeMapMsg_49_18, so the
			// two layouts cannot share one reader.
			mapId = proto_util.readUInt(msdata);
			code = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12548; }
	}

	public class TeamDungeonDamageRankMsg_49_21: BaseProto {
		/// <summary>
		/// read takes no bytes from the stream, so this message is decoded as having no fields.
		/// </summary>
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
		}
		[XLua.BlackList] public static new int getCode() { return 12565; }
	}

	public class TeamDungeonEnterMapAnswerMsg_49_24: BaseProto {
		public ushort code;
		public ulong roleId;
		public string name;
		public bool isAgree;
		/// <summary>
		/// name starts as string.Empty so it is not null before read replaces it.
		/// </summary>
		public TeamDungeonEnterMapAnswerMsg_49_24(): base() { name = string.Empty; }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			// The string sits between the ulong and the bool, so isAgree is read from wherever
			// readString leaves the stream position.
			isAgree = proto_util.readBool(msdata);
		}
		/// <summary>
		/// Returns 12568, the same as TeamDungeonAcceptTaskMsg_49_24, whose name also ends in
		/// 49_24, so the code alone does not tell the two layouts apart.
		/// </summary>
		[XLua.BlackList] public static new int getCode() { return 12568; }
	}

	public class TeamDungeonEnterMapMsg_49_22: BaseProto {
		public ushort code;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12566; }
	}

}
