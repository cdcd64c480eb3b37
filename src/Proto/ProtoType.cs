using System.Collections.Generic;
using System.IO;
using System;
//auto generated , do not edite!!!

namespace Proto
{
	using SocketType=System.UInt32;
	using RoleType=System.UInt64;
	using LgcSvrIdType=System.UInt16;
	using CorpsType=System.UInt32;
	[XLua.LuaCallCSharp]
	public class DungeonGetTowerRewardMsg_8_21:BaseProto//通天塔领取未开启关卡的奖励
	{
		public ushort code;
		public static int getCode()
		{
			return 2069;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonGetTrialRewardMsg_8_43:BaseProto//通过秘境挑战
	{
		public ushort code;
		public static int getCode()
		{
			return 2091;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonGoldTreeAddGoldMsg_8_14:BaseProto//点金树增加黄金返回
	{
		public uint monid;
		public uint gold;
		public static int getCode()
		{
			return 2062;
		}
		public void read(MemoryStream msdata)
		{
			monid=proto_util.readUInt(msdata);
			gold=proto_util.readUInt(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonGoldTreeClearCdMsg_8_12:BaseProto
	{
		public ushort code;
		public static int getCode()
		{
			return 2060;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonGoldTreeInfoMsg_8_11:BaseProto//点金树次数以及cd时间
	{
		public byte times;
		public uint remainTime;
		public ushort diam;
		public static int getCode()
		{
			return 2059;
		}
		public void read(MemoryStream msdata)
		{
			times=proto_util.readUByte(msdata);
			remainTime=proto_util.readUInt(msdata);
			diam=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonGroupInfoMsg_8_3:BaseProto//地图信息
	{
		public List<PCustomDataType.PDungeonMapInfo> group;
		public DungeonGroupInfoMsg_8_3()
		{
			group=new List<PCustomDataType.PDungeonMapInfo>();
		}
		public static int getCode()
		{
			return 2051;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDungeonMapInfo.readLoop(msdata,group);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonHangDungeonMsg_8_52:BaseProto//挂机
	{
		public ushort code;
		public static int getCode()
		{
			return 2100;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonHangEnterMsg_8_54:BaseProto//进入副本的返回消息
	{
		public ushort code;
		public static int getCode()
		{
			return 2102;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonHangInviteMsg_8_53:BaseProto//副本房主邀请加入
	{
		public ulong inviteId;
		public string inviteName;
		public DungeonHangInviteMsg_8_53()
		{
			inviteName=string.Empty;
		}
		public static int getCode()
		{
			return 2101;
		}
		public void read(MemoryStream msdata)
		{
			inviteId=proto_util.readULong(msdata);
			inviteName=proto_util.readString(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonHangOwnerMsg_8_55:BaseProto//副本是否是房主
	{
		public byte isSelf;
		public static int getCode()
		{
			return 2103;
		}
		public void read(MemoryStream msdata)
		{
			isSelf=proto_util.readUByte(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonInfoDailyMsg_8_51:BaseProto
	{
		public List<PCustomDataType.PTypeDungeonDaily> list;
		public DungeonInfoDailyMsg_8_51()
		{
			list=new List<PCustomDataType.PTypeDungeonDaily>();
		}
		public static int getCode()
		{
			return 2099;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTypeDungeonDaily.readLoop(msdata,list);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonInfoMsg_8_8:BaseProto//进入铜币、经验副本的返回
	{
		public uint expire;
		public static int getCode()
		{
			return 2056;
		}
		public void read(MemoryStream msdata)
		{
			expire=proto_util.readUInt(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonLeaveMsg_8_4:BaseProto//离开副本
	{
		public static int getCode()
		{
			return 2052;
		}
		public void read(MemoryStream msdata)
		{
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonLiveInfoMsg_8_56:BaseProto//直播进入返回
	{
		public uint enterCount;
		public ushort record;
		public static int getCode()
		{
			return 2104;
		}
		public void read(MemoryStream msdata)
		{
			enterCount=proto_util.readUInt(msdata);
			record=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonLiveRankMsg_8_57:BaseProto//直播榜信息刷新
	{
		public List<PCustomDataType.PDungeonLiveRank> list;
		public DungeonLiveRankMsg_8_57()
		{
			list=new List<PCustomDataType.PDungeonLiveRank>();
		}
		public static int getCode()
		{
			return 2105;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDungeonLiveRank.readLoop(msdata,list);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonMapInfoMsg_8_2:BaseProto//地图信息
	{
		public PCustomDataType.PDungeonMapInfo info;
		public DungeonMapInfoMsg_8_2()
		{
			info=new PCustomDataType.PDungeonMapInfo();
		}
		public static int getCode()
		{
			return 2050;
		}
		public void read(MemoryStream msdata)
		{
			info.read(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonMopUpMsg_8_15:BaseProto
	{
		public ushort code;
		public uint mapid;
		public List<PCustomDataType.PDungeonReward> reward;
		public List<PCustomDataType.PGoodsSimple> extraReward;
		public DungeonMopUpMsg_8_15()
		{
			reward=new List<PCustomDataType.PDungeonReward>();
			extraReward=new List<PCustomDataType.PGoodsSimple>();
		}
		public static int getCode()
		{
			return 2063;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
			mapid=proto_util.readUInt(msdata);
			PCustomDataType.PDungeonReward.readLoop(msdata,reward);
			PCustomDataType.PGoodsSimple.readLoop(msdata,extraReward);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonNormalDungeonResetTimesMsg_8_64:BaseProto//今日可次数（精英，秘境）
	{
		public byte resetTimes;
		public byte maxTimes;
		public static int getCode()
		{
			return 2112;
		}
		public void read(MemoryStream msdata)
		{
			resetTimes=proto_util.readUByte(msdata);
			maxTimes=proto_util.readUByte(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonNoticeNewMsg_8_10:BaseProto//通知有新的地图
	{
		public uint mapid;
		public static int getCode()
		{
			return 2058;
		}
		public void read(MemoryStream msdata)
		{
			mapid=proto_util.readUInt(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonPassMonWaveMsg_8_45:BaseProto//通过波数返回
	{
		public ushort wave;
		public static int getCode()
		{
			return 2093;
		}
		public void read(MemoryStream msdata)
		{
			wave=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonPauseMsg_8_6:BaseProto//暂停副本
	{
		public ushort code;
		public static int getCode()
		{
			return 2054;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonPickPrivateDropMsg_8_59:BaseProto//获取个人掉落
	{
		public ushort code;
		public List<uint> list;
		public DungeonPickPrivateDropMsg_8_59()
		{
			list=new List<uint>();
		}
		public static int getCode()
		{
			return 2107;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
			proto_util.readLoopUInt(msdata,list);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonPrivateDropMsg_8_58:BaseProto//副本个人掉落通知
	{
		public ulong ownerId;
		public List<PCustomDataType.PPrivateDrop> list;
		public DungeonPrivateDropMsg_8_58()
		{
			list=new List<PCustomDataType.PPrivateDrop>();
		}
		public static int getCode()
		{
			return 2106;
		}
		public void read(MemoryStream msdata)
		{
			ownerId=proto_util.readULong(msdata);
			PCustomDataType.PPrivateDrop.readLoop(msdata,list);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonProgressDailyMsg_8_50:BaseProto//副本进度
	{
		public byte type;
		public byte wave;
		public byte waveSum;
		public uint rewardN;
		public uint rewardData;
		public uint extraParam;
		public static int getCode()
		{
			return 2098;
		}
		public void read(MemoryStream msdata)
		{
			type=proto_util.readUByte(msdata);
			wave=proto_util.readUByte(msdata);
			waveSum=proto_util.readUByte(msdata);
			rewardN=proto_util.readUInt(msdata);
			rewardData=proto_util.readUInt(msdata);
			extraParam=proto_util.readUInt(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonRefreshExplorationMsg_8_31:BaseProto//刷新秘境
	{
		public ushort code;
		public uint price;
		public List<byte> id;
		public DungeonRefreshExplorationMsg_8_31()
		{
			id=new List<byte>();
		}
		public static int getCode()
		{
			return 2079;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
			price=proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata,id);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonRefreshMonMsg_8_44:BaseProto//刷新小怪
	{
		public static int getCode()
		{
			return 2092;
		}
		public void read(MemoryStream msdata)
		{
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonResetDungeonCountMsg_8_25:BaseProto//精英副本重置
	{
		public ushort code;
		public static int getCode()
		{
			return 2073;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonResetNormalDungeonMsg_8_63:BaseProto//重置秘境，精英
	{
		public ushort code;
		public static int getCode()
		{
			return 2111;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
		}
	}
	[XLua.LuaCallCSharp]
	public class DungeonResumeMsg_8_7:BaseProto//恢复副本
	{
		public ushort code;
		public ushort remainTime;
		public static int getCode()
		{
			return 2055;
		}
		public void read(MemoryStream msdata)
		{
			code=proto_util.readUShort(msdata);
			remainTime=proto_util.readUShort(msdata);
		}
	}
}
