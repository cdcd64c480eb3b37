/*
 * Decodes the brave duel message group into plain field holders. Each class pairs a fixed code
 * from getCode with a read method that fills its public fields from a MemoryStream. It does this
 * through proto_util for scalars and the PCustomDataType readLoop helpers for lists. Codes are
 * 111*256 plus the class suffix, so _111_1 gives 28416+1 = 28417. Fields are read in a fixed order
 * that must match the sender's layout. Classes with lists create them in the constructor, and the
 * reset and timeout-tips messages carry no body.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Proto
{
    public class BraveDuelStateMsg_111_1 : BaseProto
    {
        public ushort time;
        
        /// <summary>
        /// 111*256+1 = 28417; the same rule gives 28418 through 28428 for the suffixes _111_2 to
        /// _111_12 below.
        /// </summary>
        public static int getCode()
        {
            return 28417;
        }
        
        /// <summary>
        /// Reads the single ushort and nothing more, so any trailing bytes stay in the stream.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            time = proto_util.readUShort(msdata);
        }
    }
    
    public class BraveDuelInfoMsg_111_2 : BaseProto
    {
        public byte section;
        public ushort winPos;
        public ushort scorePos;
        public ulong hp;
        public uint mp;
        public uint win;
        public uint score;
        public uint winMax;
        public uint scoreSum;
        public byte rankId;
        public List<PCustomDataType.PKeyValue> goodsList;
        
        /// <summary>
        /// Creating goodsList here gives readLoop a list to fill and leaves callers an empty list,
        /// not null, before read runs.
        /// </summary>
        public BraveDuelInfoMsg_111_2()
        {
            goodsList = new List<PCustomDataType.PKeyValue>();
        }
        
        public static int getCode()
        {
            return 28418;
        }
        
        /// <summary>
        /// The reads below must keep this exact order, since a swap would shift every later value.
        /// For example, hp is taken as a ulong while mp and the four counters are uints, so moving
        /// hp after mp would misread both.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            section = proto_util.readUByte(msdata);
            winPos = proto_util.readUShort(msdata);
            scorePos = proto_util.readUShort(msdata);
            hp = proto_util.readULong(msdata);
            mp = proto_util.readUInt(msdata);
            win = proto_util.readUInt(msdata);
            score = proto_util.readUInt(msdata);
            winMax = proto_util.readUInt(msdata);
            scoreSum = proto_util.readUInt(msdata);
            rankId = proto_util.readUByte(msdata);
            // The variable-length goods list comes last, after all fixed-size fields have been
            // consumed.
            PCustomDataType.PKeyValue.readLoop(msdata, goodsList);
        }
    }
    
    public class BraveDuelRankMsg_111_3 : BaseProto
    {
        /// <summary>
        /// Filled by PBraveDuelRank.readLoop; this list is the whole payload.
        /// </summary>
        public List<PCustomDataType.PBraveDuelRank> list;
        
        public BraveDuelRankMsg_111_3()
        {
            list = new List<PCustomDataType.PBraveDuelRank>();
        }

        public static int getCode()
        {
            return 28419;
        }
        
        public void read(MemoryStream msdata)
        {
            PCustomDataType.PBraveDuelRank.readLoop(msdata, list);
        }
    }
    
    public class BraveDuelStartMatchMsg_111_4 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 28420;
        }
        
        public void read(MemoryStream msdata)
        {
            // The one ushort is the entire reply; the stop-match message below has the same shape
            // under code 28421.
            code = proto_util.readUShort(msdata);
        }
    }
    
    public class BraveDuelStopMatchMsg_111_5 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 28421;
        }
        
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
    
    public class BraveDuelMatchResultMsg_111_6 : BaseProto
    {
        public byte group;
        public ulong otherId;
        public ushort serverId;
        public byte job;
        public string name;
        
        /// <summary>
        /// Starting name at string.Empty keeps it non-null until read replaces it.
        /// </summary>
        public BraveDuelMatchResultMsg_111_6()
        {
            name = string.Empty;
        }
        
        public static int getCode()
        {
            return 28422;
        }
        
        public void read(MemoryStream msdata)
        {
            group = proto_util.readUByte(msdata);
            otherId = proto_util.readULong(msdata);
            serverId = proto_util.readUShort(msdata);
            job = proto_util.readUByte(msdata);
            // The name string is read last, after the four fixed-size fields.
            name = proto_util.readString(msdata);
        }
    }
    
    public class BraveDuelStartFightMsg_111_7 : BaseProto
    {
        public byte time;

        public static int getCode()
        {
            return 28423;
        }
        
        public void read(MemoryStream msdata)
        {
            // Here time is a single byte read with readUByte, unlike the ushort time of the state
            // message.
            time = proto_util.readUByte(msdata);
        }
    }
    
    public class BraveDuelBattleResultMsg_111_8 : BaseProto
    {
        public byte result;
        public byte win;
        public byte winScore;
        public byte killScore;
        public List<PCustomDataType.PKeyValue> goodsList;

        public BraveDuelBattleResultMsg_111_8()
        {
            goodsList = new List<PCustomDataType.PKeyValue>();
        }
        
        public static int getCode()
        {
            return 28424;
        }
        
        /// <summary>
        /// result and the three counters are each one byte, read before the goods list.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);
            win = proto_util.readUByte(msdata);
            winScore = proto_util.readUByte(msdata);
            killScore = proto_util.readUByte(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, goodsList);
        }
    }
    
    public class BraveDuelResetMsg_111_9 : BaseProto
    {
        public static int getCode()
        {
            return 28425;
        }
        
        /// <summary>
        /// Empty because the message has no body, so the stream position is left as it was.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
    
    public class BraveDuelUseGoodsMsg_111_10 : BaseProto
    {
        public ushort code;

        public static int getCode()
        {
            return 28426;
        }
        
        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
    
    public class BraveDuelRobotMsg_111_11 : BaseProto
    {
        public List<PCustomDataType.PRobot> list;
        
        public BraveDuelRobotMsg_111_11()
        {
            list = new List<PCustomDataType.PRobot>();
        }
        
        public static int getCode()
        {
            return 28427;
        }
        
        public void read(MemoryStream msdata)
        {
            // Fills the constructor-made list with PRobot entries; there are no other fields.
            PCustomDataType.PRobot.readLoop(msdata, list);
        }
    }
    
    public class BraveDuelTimeoutTipsMsg_111_12 : BaseProto
    {
        public static int getCode()
        {
            return 28428;
        }
        
        /// <summary>
        /// No body to read; the code 28428 alone identifies this message.
        /// </summary>
        public void read(MemoryStream msdata)
        {
        }
    }
}
