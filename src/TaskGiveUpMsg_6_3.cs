using System.IO;
using System; namespace Proto{



//放弃任务 {code:1539, desc="6-3 放弃任务请求/响应"}
public class TaskGiveUpMsg_6_3 : BaseProto{

//返回码
public ushort code;
//任务ID
public uint taskId;


//构造函数
public TaskGiveUpMsg_6_3()
{
}
//返回协议号
public static int getCode(){return 1539;}

//读取消息
public void read(MemoryStream msdata)
{
// The two-byte code comes before the four-byte task id. Reading them in another order corrupts
// both.
code = proto_util.readUShort(msdata);
taskId = proto_util.readUInt(msdata);
}
}}
