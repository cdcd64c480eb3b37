using System.IO;
using System; namespace Proto{



//怪物死亡 {code:15365, desc="60-5 怪物死亡，请求发送伤害奖励"}
public class BossContendMonDeadMsg_60_5 : BaseProto{

//返回码
public ushort code;


//构造函数
public BossContendMonDeadMsg_60_5()
{
}
//返回协议号
public static int getCode(){return 15365;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the return code. The protocol number is 60*256+5=15365.
code = proto_util.readUShort(msdata);
}
}}
