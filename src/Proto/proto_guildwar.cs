/*
 * Decodes the guild-war messages the server sends to the client. Each class extends BaseProto and
 * has two parts: a static getCode that returns the numeric message id, and a read method that
 * fills its public fields from a MemoryStream. Fields carry no tags, so read must take values in
 * exactly the order and widths the sender wrote them, and each field starts where the one before
 * it ends. Repeated entries go to readLoop helpers of PCustomDataType types or proto_util, which
 * fill the lists each field already holds.
 */
using System;
using System.Collections.Generic; //use :list
using System.IO;
using PCustomDataType;

namespace Proto
{
	//===================protocal================
	//开始报名
	public class GuildWarMsg_55_0 : BaseProto
	{
		public byte status;
		public uint first;
		public uint last;
		
		
		public static int getCode()
		{
            
			// The id is 55 × 256 plus the class-name suffix: 55 × 256 = 14080 for _55_0, and most
			// siblings below count up from it, such as 14080 + 13 = 14093 for _55_13.
			return 14080;
		}
		
		/// <summary>
		/// Reads one unsigned byte, then two unsigned ints. first and last have the same width, so
		/// swapping their reads would not fail; it would only exchange the two values.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			status = proto_util.readUByte(msdata);
			first = proto_util.readUInt(msdata);
			last = proto_util.readUInt(msdata);
			
		}
	}
	
	
    //开始匹配
    public class GuildWarMatchMsg_55_1 : BaseProto
    {
        public byte status;
        
        
        public static int getCode()
        {
            
            return 14081;
        }
        
        public void read(MemoryStream msdata)
        {
            status = proto_util.readUByte(msdata);
            
        }
    }
	
	
	//活动开始，进入活动
	public class GuildWarOpenMsg_55_2 : BaseProto
	{
		public byte period;
		/// <summary>
		/// Created up front so PKeyValue.readLoop has a list to fill rather than null.
		/// </summary>
		public List<PKeyValue> list = new List<PKeyValue>();
		
		
		public static int getCode()
		{
            
			return 14082;
		}
		
		public void read(MemoryStream msdata)
		{
			period = proto_util.readUByte(msdata);
			// The key-value entries start right after the single period byte, at the stream
			// position that read leaves.
			PKeyValue.readLoop(msdata, list);
			
		}
	}
	
	
	//阶段结束
	public class GuildWarEndMsg_55_3 : BaseProto
	{
		public byte type;
		
		
		public static int getCode()
		{
            
			return 14083;
		}
		
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			
		}
	}
	
	
	//活动第二阶段结束    公会战结束统计公会排行
	public class GuildWarGuildRankMsg_55_4 : BaseProto
	{
		public uint count;
		public uint times;
		public List<PGuildRank> rank = new List<PGuildRank>();
		
		
		public static int getCode()
		{
            
			return 14084;
		}
		
		public void read(MemoryStream msdata)
		{
			// count and times are both four-byte unsigned values read before the rank list, so
			// getting their order wrong would mislabel them without any error.
			count = proto_util.readUInt(msdata);
			times = proto_util.readUInt(msdata);
			PGuildRank.readLoop(msdata, rank);
			
		}
	}
	
	
	//取消匹配
	public class GuildWarCancelMatchMsg_55_5 : BaseProto
	{
		public UInt16 code;
		
		
		public static int getCode()
		{
            
			return 14085;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			
		}
	}
	
	
	//切换据点
	public class GuildWarSwitchMsg_55_6 : BaseProto
	{
		public byte footholdId;
		public byte posIndex;
		
		
		public static int getCode()
		{
            
			return 14086;
		}
		
		public void read(MemoryStream msdata)
		{
			footholdId = proto_util.readUByte(msdata);
			posIndex = proto_util.readUByte(msdata);
			
		}
	}
	
	
	
	
	//积分排行
	public class GuildRankMsg_55_8 : BaseProto
	{
		public int myRank;
		public uint myScore;
		public List<PRankGuild> guild = new List<PRankGuild>();
		
		
		public static int getCode()
		{
            
			return 14088;
		}
		
		public void read(MemoryStream msdata)
		{
			// myRank is read as a signed int while myScore is unsigned, so the rank can hold a
			// negative value that a uint field could not.
			myRank = proto_util.readInt(msdata);
			myScore = proto_util.readUInt(msdata);
			PRankGuild.readLoop(msdata, guild);
			
		}
	}
	
	
	//领取公会排名奖励
	public class GuildWarGetRewardMsg_55_10 : BaseProto
	{
		public UInt16 code;
		public List<UInt16> id = new List<ushort>();
		
		
		public static int getCode()
		{
            
			return 14090;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// The ushort ids follow the two-byte code, and proto_util.readLoopUShort fills id from
			// that point.
			proto_util.readLoopUShort(msdata, id);
		}
	}
	
	
	
	
	//战斗结果
	public class GuildWarBattleResultMsg_55_12 : BaseProto
	{
		public byte result;
		public byte times;
		public UInt16 score;
		public UInt16 devotion;
		public List<PKeyValue> reward = new List<PKeyValue>();
		
		
		public static int getCode()
		{
            
			return 14092;
		}
		
		/// <summary>
		/// Two bytes, then two ushorts, then the reward list, for 1 + 1 + 2 + 2 = 6 fixed bytes.
		/// Reading score with a wider type would also eat devotion's bytes and misplace the list.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			result = proto_util.readUByte(msdata);
			times = proto_util.readUByte(msdata);
			score = proto_util.readUShort(msdata);
			devotion = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, reward);
		}
	}
	
	
	//已匹配怪物数量
	public class GuildWarEnterNumMsg_55_13 : BaseProto
	{
		public byte num;
		
		
		public static int getCode()
		{
            
			return 14093;
		}
		
		public void read(MemoryStream msdata)
		{
			num = proto_util.readUByte(msdata);
		}
	}
	
	
	//据点占领情况
	public class GuildWarFootholdMsg_55_14 : BaseProto
	{
		public string myGuildName = string.Empty;
		public uint myGuildScore;
		public string youGuildName = string.Empty;
		public uint youGuildScore;
		public List<PGuildWarFoothold> info = new List<PGuildWarFoothold>();
		
		
		public static int getCode()
		{
            
			return 14094;
		}
		
		public void read(MemoryStream msdata)
		{
			// The two guild-name strings alternate with fixed-width scores, so each string read
			// must end exactly where the uint after it begins.
			myGuildName = proto_util.readString(msdata);
			myGuildScore = proto_util.readUInt(msdata);
			youGuildName = proto_util.readString(msdata);
			youGuildScore = proto_util.readUInt(msdata);
			PGuildWarFoothold.readLoop(msdata, info);
		}
	}
	
	
	
	//可以离开据点战的通知
	public class GuildWarFlagMsg_55_15 : BaseProto
	{
		public bool flag;
		
		
		public static int getCode()
		{
            
			return 14095;
		}
		
		public void read(MemoryStream msdata)
		{
			// Only a bool is carried. GuildWarFlagMsg_55_19 uses the same layout under a different
			// id.
			flag = proto_util.readBool(msdata);
		}
	}
	
	
	//通知据点的双方护盾状态
	public class GuildWarFootholdUpdateMsg_55_16 : BaseProto
	{
		public UInt16 id;
		public byte state;
		public bool isOccupy;
		public byte roleNum;
		
		
		public static int getCode()
		{
            
			return 14096;
		}
		
		/// <summary>
		/// Reads id, state, isOccupy and roleNum in that order; state and roleNum are single
		/// unsigned bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
			isOccupy = proto_util.readBool(msdata);
			roleNum = proto_util.readUByte(msdata);
		}
	}
	
	
	//积分增加通知
	public class GuildWarFootholdScoreMsg_55_20 : BaseProto
	{
		public bool isOccupy;
		public UInt16 score;
		public byte friendNum;
		public byte enemyNum;
		
		
		public static int getCode()
		{
            
			return 14100;
		}
		
		public void read(MemoryStream msdata)
		{
			isOccupy = proto_util.readBool(msdata);
			score = proto_util.readUShort(msdata);
			friendNum = proto_util.readUByte(msdata);
			enemyNum = proto_util.readUByte(msdata);
		}
	}
	
	
	//boss出生
	public class GuildWarBossBornMsg_55_17 : BaseProto
	{
		
		
		
		public static int getCode()
		{
            
			return 14097;
		}
		
		/// <summary>
		/// Nothing is read because this message has no payload: its id alone is the notification,
		/// and the stream is left where it was.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}
	
	
	//boss死亡
	public class GuildWarBossDieMsg_55_18 : BaseProto
	{
		public string guildName = string.Empty;
		public UInt16 score;
		
		
		public static int getCode()
		{
            
			return 14098;
		}
		
		public void read(MemoryStream msdata)
		{
			guildName = proto_util.readString(msdata);
			score = proto_util.readUShort(msdata);
		}
	}
	
	
	//打据点怪物攻破，活回归据点
	public class GuildWarFlagMsg_55_19 : BaseProto
	{
		public bool flag;
		
		
		public static int getCode()
		{
            
			return 14099;
		}
		
		public void read(MemoryStream msdata)
		{
			flag = proto_util.readBool(msdata);
		}
	}
	
	
	//据点结果
	public class GuildWarFootholdResultMsg_55_25 : BaseProto
	{
		public bool isWin;
		public UInt16 score;
		public UInt16 kill;
		public UInt16 dead;
		public List<PKeyValue> goods = new List<PKeyValue>();
		
		
		public static int getCode()
		{
            
			return 14105;
		}
		
		public void read(MemoryStream msdata)
		{
			isWin = proto_util.readBool(msdata);
			score = proto_util.readUShort(msdata);
			kill = proto_util.readUShort(msdata);
			dead = proto_util.readUShort(msdata);
			PKeyValue.readLoop(msdata, goods);
		}
	}
	
	
	//据点内玩家信息
	public class GuildWarFootholdRoleInfoMsg_55_23 : BaseProto
	{
		public UInt16 id;
		public List<PFootholdRoleInfo> myInfo = new List<PFootholdRoleInfo>();
		public List<PFootholdRoleInfo> youInfo = new List<PFootholdRoleInfo>();
		
		
		public static int getCode()
		{
            
			return 14103;
		}
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			// myInfo and youInfo are two lists stored back to back, so myInfo must be decoded
			// first for youInfo to start at the right position.
			PFootholdRoleInfo.readLoop(msdata, myInfo);
			PFootholdRoleInfo.readLoop(msdata, youInfo);
		}
	}
	
	public class GuildWarMyGuilModeNotifyMsg_55_204: BaseProto {
		public byte mode;
		
		
		public static int getCode()
		{
			
			return 15060;
		}
		
		public void read(MemoryStream msdata)
		{
			mode = proto_util.readUByte(msdata);
		}
	}
	
	
}
