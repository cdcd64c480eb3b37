using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//子任务执行成功消息 {code:1563, desc="6-27 子任务执行成功消息"}
public class TaskLeafDoneMsg_6_27 : BaseProto{

//子任务ID
public List<uint> list;

//构造函数
public TaskLeafDoneMsg_6_27()
{
// The list is created here so read can fill it directly.
list = new List<uint>();
}
//返回协议号
public static int getCode(){return 1563;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the list of unsigned ids.
proto_util.readLoopUInt(msdata,list);
}
}}
