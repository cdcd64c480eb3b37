using System.IO;
using System; namespace Proto{



//刷新指星等级 {code:1560, desc="6-24 刷新指星等级"}
public class TaskRefreshStarMsg_6_24 : BaseProto{

//返回码
public ushort code;
//需要刷新的任务ID
public uint taskId;
//选择要刷新到的等级
public uint star;


//构造函数
public TaskRefreshStarMsg_6_24()
{
}
//返回协议号
public static int getCode(){return 1560;}

//读取消息
public void read(MemoryStream msdata)
{
// The layout is code, taskId, then star. Both ids are four-byte unsigned values.
code = proto_util.readUShort(msdata);
taskId = proto_util.readUInt(msdata);
star = proto_util.readUInt(msdata);
}
}}
