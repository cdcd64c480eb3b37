using System.IO;
using System; namespace Proto{



//任务进度更新 {code:1548, desc="6-12 任务进度更新"}
public class TaskUpdateCountMsg_6_12 : BaseProto{

//完成:0默认忽略 1更新数据 2提交物品 3接受
public byte state;
//1task2loop 3diff
public byte type;
//progress
public ushort count;


//构造函数
public TaskUpdateCountMsg_6_12()
{
}
//返回协议号
public static int getCode(){return 1548;}

//读取消息
public void read(MemoryStream msdata)
{
// The layout is state byte, type byte, then a two-byte count, four bytes in all.
state = proto_util.readUByte(msdata);
type = proto_util.readUByte(msdata);
count = proto_util.readUShort(msdata);
}
}}
