using System.IO;
using System; namespace Proto{



//副本外进入任务副本 {code:1558, desc="6-22 副本外进入任务副本"}
public class TaskEnterTaskDungeonMsg_6_22 : BaseProto{

//返回码
public ushort code;


//构造函数
public TaskEnterTaskDungeonMsg_6_22()
{
}
//返回协议号
public static int getCode(){return 1558;}

//读取消息
public void read(MemoryStream msdata)
{
// The reply carries only a two-byte return code.
code = proto_util.readUShort(msdata);
}
}}
