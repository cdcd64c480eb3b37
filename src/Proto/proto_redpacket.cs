/*
 * Decodes the red-packet messages the server sends. Each class pairs a static getCode id with a
 * read that fills public fields from a MemoryStream in fixed order. The id is 54 × 256 = 13824
 * plus the class suffix, for example 13824 + 9 = 13833 for _54_9. Many replies begin with a ushort
 * code read before any other field. Paged lists carry page and totalPage bytes ahead of their
 * entries. Nested records such as PRecvRedPacket decode themselves, so a layout change there
 * shifts every field after them.
 */
using System;
using System.Collections.Generic; //use :list
using System.IO;
using PCustomDataType;

namespace Proto
{
	//===================protocal================
	// 发送口令红包金额
	public class RedPacketMoneyMsg_54_0 : BaseProto
	{
		public uint packetMoney;
		
		
		public static int getCode()
		{
            
			return 13824;
		}
		
		public void read(MemoryStream msdata)
		{
			packetMoney = proto_util.readUInt(msdata);
			
		}
	}
	

    // 发送口令红包信息，领取的开上限，和已发数量和红包剩余数量
    public class RedPacketInfoMsg_54_1 : BaseProto
    {
        public uint sendMoney;
        public uint sendPacket;
        public uint receiveDiam;
        public uint receiveGold;
        public uint receivePacket;
        public UInt16 bestLuck;
        
        
        public static int getCode()
        {
            
            return 13825;
        }
        
        public void read(MemoryStream msdata)
        {
            // Five four-byte uints come before the two-byte bestLuck. The reads must follow this
            // exact sequence because nothing in the stream labels the fields.
            sendMoney = proto_util.readUInt(msdata);
            sendPacket = proto_util.readUInt(msdata);
            receiveDiam = proto_util.readUInt(msdata);
            receiveGold = proto_util.readUInt(msdata);
            receivePacket = proto_util.readUInt(msdata);
            bestLuck = proto_util.readUShort(msdata);
        }
    }
	
	// 发送口令红包
	public class RedPacketPresentPacketMsg_54_2 : BaseProto
	{
		public UInt16 code;
		public uint packetId;
		
		
		public static int getCode()
		{
            
			return 13826;
		}
		
		public void read(MemoryStream msdata)
		{
			// packetId is read after code whatever code holds, so every reply of this kind must
			// contain both.
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			
		}
	}


	// 服务器推送
	public class RedPacketNewMsg_54_3 : BaseProto
	{
		public List<uint> idList = new List<uint>();
		
		
		public static int getCode()
		{
            
			return 13827;
		}
		
		public void read(MemoryStream msdata)
		{
			// The whole payload is a list of uint ids, filled by proto_util.readLoopUInt.
			proto_util.readLoopUInt(msdata, idList);
			
		}
	}


	// 领取红包回复
	public class RedPacketPacketInfoMsg_54_4 : BaseProto
	{
		public UInt16 code;
		/// <summary>
		/// Allocated at construction because read calls packet.read on this object instead of
		/// assigning a new one.
		/// </summary>
		public PRecvRedPacket packet = new PRecvRedPacket();
		public string blessWords = string.Empty;
		
		
		public static int getCode()
		{
            
			return 13828;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// The packet record sits between the code and the bless text, so its own read must
			// take exactly its bytes for blessWords to start in the right place.
			packet.read(msdata);
			blessWords = proto_util.readString(msdata);
			
		}
	}


	// 发送祝福语
	public class RedPacketBlessWordsMsg_54_5 : BaseProto
	{
		public UInt16 code;
		public uint packetId;
		public string blessWords = string.Empty;
		
		
		public static int getCode()
		{
            
			return 13829;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			blessWords = proto_util.readString(msdata);
			
		}
	}


	// 查看手气最佳玩家
	public class RedPacketShowRoleLuckMsg_54_6 : BaseProto
	{
		public byte page;
		public byte totalPage;
		public uint packetId;
		public ulong bestId;
		public byte recvNum;
		public byte totalNum;
		public List<PRecvPacketRole> list = new List<PRecvPacketRole>();
		
		
		public static int getCode()
		{
            
			return 13830;
		}
		
		public void read(MemoryStream msdata)
		{
			// page and totalPage are single bytes, so paging here tops out at 255.
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			packetId = proto_util.readUInt(msdata);
			// bestId is an eight-byte unsigned value, read between the four-byte packetId and the
			// recvNum byte.
			bestId = proto_util.readULong(msdata);
			recvNum = proto_util.readUByte(msdata);
			totalNum = proto_util.readUByte(msdata);
			PRecvPacketRole.readLoop(msdata, list);
			
		}
	}


	// 红包发送记录
	public class RedPacketSendInfoMsg_54_7 : BaseProto
	{
		public byte type;
		public byte page;
		public byte totalPage;
		public List<PSendRedPacket> list = new List<PSendRedPacket>();
		
		
		public static int getCode()
		{
            
			return 13831;
		}
		
		public void read(MemoryStream msdata)
		{
			// type comes before page and totalPage. RedPacketRecvInfoMsg_54_8 uses the same
			// three-byte header before its own entry list.
			type = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PSendRedPacket.readLoop(msdata, list);
			
		}
	}


	// 红包领取记录
	public class RedPacketRecvInfoMsg_54_8 : BaseProto
	{
		public byte type;
		public byte page;
		public byte totalPage;
		/// <summary>
		/// Holds the same PRecvRedPacket record that RedPacketPacketInfoMsg_54_4 reads singly, here
		/// read as a list.
		/// </summary>
		public List<PRecvRedPacket> list = new List<PRecvRedPacket>();
		
		
		public static int getCode()
		{
            
			return 13832;
		}
		
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PRecvRedPacket.readLoop(msdata, list);
			
		}
	}


	// 领取红包
	public class RedPacketGrabMsg_54_9 : BaseProto
	{
		public UInt16 code;
		public uint packetId;
		public byte moneyType;
		public uint receiveDiam;
		public byte type;
		public string name = string.Empty;
		
		
		public static int getCode()
		{
            
			return 13833;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			// moneyType sits between packetId and receiveDiam, so the kind byte is taken before
			// the amount.
			moneyType = proto_util.readUByte(msdata);
			receiveDiam = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			
		}
	}


	// 通知被领取完了
	public class RedPacketNotifyGrabedMsg_54_10 : BaseProto
	{
		public ulong roleId;
		public byte job;
		public string name = string.Empty;
		public byte moneyType;
		public uint diam;
		
		
		public static int getCode()
		{
            
			return 13834;
		}
		
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			// The name string lies between fixed-width fields, so the moneyType read depends on
			// readString leaving the stream just past the text.
			name = proto_util.readString(msdata);
			moneyType = proto_util.readUByte(msdata);
			diam = proto_util.readUInt(msdata);
			
		}
	}


	// 修改红包玩家名字
	public class RedPacketChangeNameMsg_54_11 : BaseProto
	{
		public UInt16 code;
		public uint packetId;
		public string name = string.Empty;
		
		
		public static int getCode()
		{
            
			return 13835;
		}
		
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			
		}
	}


	// 全部领取完通知
	public class RedPacketAllGrabbedMsg_54_12 : BaseProto
	{
		public uint packetId;
		public string name = string.Empty;
		
		
		public static int getCode()
		{
            
			return 13836;
		}
		
		public void read(MemoryStream msdata)
		{
			// Unlike the replies above, this message has no code field and opens directly with
			// packetId.
			packetId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			
		}
	}



}
