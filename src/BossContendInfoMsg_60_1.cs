/*
 * Decodes the 60-1 boss info reply: a return code, a first-time flag, two remaining-count bytes,
 * then a list of boss entries read by PBossContend.readLoop.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//boss信息 {code:15361, desc="60-1 boss夺宝信息,请求boss信息"}
public class BossContendInfoMsg_60_1 : BaseProto{

//返回码
public ushort code;
//是否第一次
public bool isFirst;
//领取次数
public byte drawRemainTimes;
//击杀玩家次数
public byte killRemainTimes;
//boss信息
public List<PCustomDataType.PBossContend> info;

//构造函数
public BossContendInfoMsg_60_1()
{
info = new List<PCustomDataType.PBossContend>();
}
//返回协议号
public static int getCode(){return 15361;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
isFirst = proto_util.readBool(msdata);
drawRemainTimes = proto_util.readUByte(msdata);
killRemainTimes = proto_util.readUByte(msdata);
// The boss list is read after the four fixed fields, matching their order on the wire.
PCustomDataType.PBossContend.readLoop(msdata,info);
}
}}
