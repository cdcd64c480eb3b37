using System.IO;
using System; namespace Proto{



//随机倍数请求 {code:1549, desc="6-13 随机倍数"}
public class TaskRandomRatioMsg_6_13 : BaseProto{

//返回码
public ushort code;
//1day2=guild3=xiuluo4=feng6=daily
public byte type;


//构造函数
public TaskRandomRatioMsg_6_13()
{
}
//返回协议号
public static int getCode(){return 1549;}

//读取消息
public void read(MemoryStream msdata)
{
// The two-byte code is followed by a one-byte type. The protocol number is 6*256+13=1549.
code = proto_util.readUShort(msdata);
type = proto_util.readUByte(msdata);
}
}}
