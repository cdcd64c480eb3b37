using System.IO;
using System; namespace Proto{



//上一个任务的ID {code:1543, desc="6-7 上一个主线任务的ID"}
public class TaskLastMainIdMsg_6_7 : BaseProto{

//上一个主线任务
public uint taskId;


//构造函数
public TaskLastMainIdMsg_6_7()
{
}
//返回协议号
public static int getCode(){return 1543;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is a single unsigned four-byte id. The protocol number is 6*256+7=1543.
taskId = proto_util.readUInt(msdata);
}
}}
