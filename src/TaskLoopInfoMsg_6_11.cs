using System.IO;
using System; namespace Proto{



//任务信息 {code:1547, desc="6-11 天赏任务信息"}
public class TaskLoopInfoMsg_6_11 : BaseProto{

//返回码
public ushort code;
//1env 2loop 3guild 4xiuluo 5feng 6daily
public byte type;
//任务ID
public uint taskId;
//经验百分比
public ushort ratio;


//构造函数
public TaskLoopInfoMsg_6_11()
{
}
//返回协议号
public static int getCode(){return 1547;}

//读取消息
public void read(MemoryStream msdata)
{
// The layout is code (2 bytes), type (1 byte), taskId (4 bytes), ratio (2 bytes), nine bytes in
// all.
code = proto_util.readUShort(msdata);
type = proto_util.readUByte(msdata);
taskId = proto_util.readUInt(msdata);
ratio = proto_util.readUShort(msdata);
}
}}
