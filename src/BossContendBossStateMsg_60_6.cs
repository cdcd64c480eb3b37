using System.IO;
using System; namespace Proto{



//boss当前状态 {code:15366, desc="60-6 boss当前状态"}
public class BossContendBossStateMsg_60_6 : BaseProto{

//哪个地图
public uint mapId;
//0=未刷新,1=已经刷新
public byte state;


//构造函数
public BossContendBossStateMsg_60_6()
{
}
//返回协议号
public static int getCode(){return 15366;}

//读取消息
public void read(MemoryStream msdata)
{
// The mapId (4 bytes) is followed by the state byte. The protocol number is 60*256+6=15366.
mapId = proto_util.readUInt(msdata);
state = proto_util.readUByte(msdata);
}
}}
