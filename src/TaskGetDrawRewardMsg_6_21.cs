using System.IO;
using System; namespace Proto{



//请求领取周月积分 {code:1557, desc="6-21 通知领取周/月奖励成功"}
public class TaskGetDrawRewardMsg_6_21 : BaseProto{

//返回码
public ushort code;


//构造函数
public TaskGetDrawRewardMsg_6_21()
{
}
//返回协议号
public static int getCode(){return 1557;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the return code. The protocol number is 6*256+21=1557.
code = proto_util.readUShort(msdata);
}
}}
