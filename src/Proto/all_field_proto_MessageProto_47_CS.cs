/*
 * Decodes server messages from a MemoryStream into plain objects. Each class derives from
 * BaseProto and holds one public field per wire value. Its read method fills those fields in a
 * fixed order through proto_util readers or a nested type's readLoop, so each call takes the bytes
 * of the next field. The static getCode returns a fixed message code, which in this file equals 47
 * × 256 plus the class-name suffix: for example, 12035 = 12032 + 3. Lists are created in the
 * constructors before read fills them.
 */
namespace Proto
{
	using XLua;
	using UnityEngine;
	using System.Collections.Generic;
	using PCustomDataType;
	using System.IO;

	public class SummonBossAuctionMsg_47_3: BaseProto {
		public ushort code;
		public uint seqId;
		public uint price;
		/// <summary>
		/// Reads code, seqId and price back to back as ushort, uint and uint. Each read moves the
		/// stream position past its value, so reordering these lines would shift every later field
		/// onto the wrong bytes.
		/// </summary>
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			seqId = proto_util.readUInt(msdata);
			price = proto_util.readUInt(msdata);
		}
		/// <summary>
		/// Because getCode is `static new`, it hides BaseProto's static getCode, so the value
		/// returned depends on the type named at the call, not on the runtime object.
		/// XLua.BlackList keeps this member out of what xLua exposes to Lua.
		/// </summary>
		[XLua.BlackList] public static new int getCode() { return 12035; }
	}

	public class SummonBossBetIconMsg_47_8: BaseProto {
		public byte state;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			state = proto_util.readUByte(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12040; }
	}

	public class SummonBossBetMsg_47_2: BaseProto {
		public ushort code;
		public ushort id;
		public byte betRate;
		public List<uint> betBoss;
		/// <summary>
		/// betBoss is allocated here so it is not null before read runs.
		/// </summary>
		public SummonBossBetMsg_47_2(): base() { betBoss = new List<uint>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
			betRate = proto_util.readUByte(msdata);
			// The uint list comes last, after the fixed-size fields, and readLoopUInt reads it
			// from the current stream position.
			proto_util.readLoopUInt(msdata, betBoss);
		}
		/// <summary>
		/// Returns 12034, the same value as SummonBossDoMsg_47_2, so the code alone does not tell
		/// these two layouts apart.
		/// </summary>
		[XLua.BlackList] public static new int getCode() { return 12034; }
	}

	public class SummonBossDamageInfoMsg_47_7: BaseProto {
		public ushort damageRate;
		public ushort awardRate;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			damageRate = proto_util.readUShort(msdata);
			awardRate = proto_util.readUShort(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12039; }
	}

	public class SummonBossDoMsg_47_2: BaseProto {
		public ushort code;
		public uint seqId;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			seqId = proto_util.readUInt(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12034; }
	}

	public class SummonBossGetRewardMsg_47_5: BaseProto {
		public ushort code;
		public ushort id;
		public byte type;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12037; }
	}

	public class SummonBossInfoMsg_47_1: BaseProto {
		public List<PRandomBoss> bossList;
		public SummonBossInfoMsg_47_1(): base() { bossList = new List<PRandomBoss>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			PRandomBoss.readLoop(msdata, bossList);
		}
		[XLua.BlackList] public static new int getCode() { return 12033; }
	}

	public class SummonBossLogMsg_47_6: BaseProto {
		public byte type;
		public List<PSummonLog> list;
		public SummonBossLogMsg_47_6(): base() { list = new List<PSummonLog>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			type = proto_util.readUByte(msdata);
			// type is a single byte read before the PSummonLog list, so the list starts one byte
			// into the payload.
			PSummonLog.readLoop(msdata, list);
		}
		[XLua.BlackList] public static new int getCode() { return 12038; }
	}

	public class SummonBossMoreInfoMsg_47_6: BaseProto {
		public ushort id;
		public ushort countdown;
		public ushort bossHpRate;
		public uint map;
		public List<PGoodsSimple> comfortReward;
		public List<PGoodsSimple> reward;
		public List<uint> bossList;
		public List<PKeyValue> priceList;
		/// <summary>
		/// All four lists are created here so that each is non-null before read.
		/// </summary>
		public SummonBossMoreInfoMsg_47_6(): base() { comfortReward = new List<PGoodsSimple>(); reward = new List<PGoodsSimple>(); bossList = new List<uint>(); priceList = new List<PKeyValue>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			id = proto_util.readUShort(msdata);
			countdown = proto_util.readUShort(msdata);
			bossHpRate = proto_util.readUShort(msdata);
			map = proto_util.readUInt(msdata);
			// The two PGoodsSimple lists are read back to back, comfortReward first. Because both
			// have the same element type, swapping these lines would exchange the two reward sets
			// without any decoding error.
			PGoodsSimple.readLoop(msdata, comfortReward);
			PGoodsSimple.readLoop(msdata, reward);
			proto_util.readLoopUInt(msdata, bossList);
			PKeyValue.readLoop(msdata, priceList);
		}
		[XLua.BlackList] public static new int getCode() { return 12038; }
	}

	public class SummonBossNextTimeMsg_47_9: BaseProto {
		public List<PSummonNextTime> list;
		public SummonBossNextTimeMsg_47_9(): base() { list = new List<PSummonNextTime>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			PSummonNextTime.readLoop(msdata, list);
		}
		[XLua.BlackList] public static new int getCode() { return 12041; }
	}

	public class SummonBossRankMsg_47_5: BaseProto {
		public uint seqId;
		public List<PSummonBossRank> rankList;
		public SummonBossRankMsg_47_5(): base() { rankList = new List<PSummonBossRank>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			seqId = proto_util.readUInt(msdata);
			PSummonBossRank.readLoop(msdata, rankList);
		}
		[XLua.BlackList] public static new int getCode() { return 12037; }
	}

	public class SummonBossRoundRewardMsg_47_3: BaseProto {
		public uint myDamge;
		public List<PGoodsSimple> reward;
		public SummonBossRoundRewardMsg_47_3(): base() { reward = new List<PGoodsSimple>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			myDamge = proto_util.readUInt(msdata);
			PGoodsSimple.readLoop(msdata, reward);
		}
		[XLua.BlackList] public static new int getCode() { return 12035; }
	}

	public class SummonBossRoundRewardMsg_47_4: BaseProto {
		public uint myDamge;
		public List<PKeyValue> reward;
		public SummonBossRoundRewardMsg_47_4(): base() { reward = new List<PKeyValue>(); }
		/// <summary>
		/// Has the same leading uint as SummonBossRoundRewardMsg_47_3, but the reward list here
		/// holds PKeyValue entries rather than PGoodsSimple.
		/// </summary>
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			myDamge = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, reward);
		}
		[XLua.BlackList] public static new int getCode() { return 12036; }
	}

	public class SummonBossUpdateMsg_47_4: BaseProto {
		public List<PRandomBoss> bossList;
		public SummonBossUpdateMsg_47_4(): base() { bossList = new List<PRandomBoss>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			// No fixed fields come before the list, so the PRandomBoss list is the whole payload
			// that read decodes.
			PRandomBoss.readLoop(msdata, bossList);
		}
		[XLua.BlackList] public static new int getCode() { return 12036; }
	}

	public class SummonBossUpdateMsg_47_7: BaseProto {
		public List<PSummonBoss> bossList;
		public SummonBossUpdateMsg_47_7(): base() { bossList = new List<PSummonBoss>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			// Unlike SummonBossUpdateMsg_47_4, this list holds PSummonBoss entries, not
			// PRandomBoss.
			PSummonBoss.readLoop(msdata, bossList);
		}
		[XLua.BlackList] public static new int getCode() { return 12039; }
	}

}
