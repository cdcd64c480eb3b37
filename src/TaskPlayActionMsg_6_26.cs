using System.IO;
using System; namespace Proto{



//触发播放动作 {code:1562, desc="6-26 触发播放动作"}
public class TaskPlayActionMsg_6_26 : BaseProto{

//返回码
public ushort code;


//构造函数
public TaskPlayActionMsg_6_26()
{
}
//返回协议号
public static int getCode(){return 1562;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the return code. The protocol number is 6*256+26=1562.
code = proto_util.readUShort(msdata);
}
}}
