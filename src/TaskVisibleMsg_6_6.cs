using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//接任务消息 {code:1542, desc="6-6 接任务/任务可见消息（接受到新的任务）"}
public class TaskVisibleMsg_6_6 : BaseProto{

//任务可见，玩家可接的任务
public List<uint> visible;

//构造函数
public TaskVisibleMsg_6_6()
{
// The list is created here so read can fill it without a null check.
visible = new List<uint>();
}
//返回协议号
public static int getCode(){return 1542;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the list of unsigned task ids.
proto_util.readLoopUInt(msdata,visible);
}
}}
