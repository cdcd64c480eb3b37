using System.IO;
using System; namespace Proto{



//领取奖励 {code:15363, desc="60-3 领取奖励"}
public class BossContendGetRewardMsg_60_3 : BaseProto{

//返回码
public ushort code;
//第几个
public byte index;


//构造函数
public BossContendGetRewardMsg_60_3()
{
}
//返回协议号
public static int getCode(){return 15363;}

//读取消息
public void read(MemoryStream msdata)
{
// The two-byte code is followed by a one-byte index. The protocol number is 60*256+3=15363.
code = proto_util.readUShort(msdata);
index = proto_util.readUByte(msdata);
}
}}
