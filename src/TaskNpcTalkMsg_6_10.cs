using System.IO;
using System; namespace Proto{



//npc对话请求 {code:1546, desc="6-10 npc对话请求"}
public class TaskNpcTalkMsg_6_10 : BaseProto{

//返回码
public ushort code;


//构造函数
public TaskNpcTalkMsg_6_10()
{
}
//返回协议号
public static int getCode(){return 1546;}

//读取消息
public void read(MemoryStream msdata)
{
// The body is only the return code. The protocol number is 6*256+10=1546.
code = proto_util.readUShort(msdata);
}
}}
