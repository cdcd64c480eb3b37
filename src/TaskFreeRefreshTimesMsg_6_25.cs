/*
 * Decodes the 6-25 message, which carries only a list of key-value pairs giving today's refresh
 * counts per category; PKeyValue.readLoop reads the whole body.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//各种免费刷新次数列表 {code:1561, desc="6-25 各种免费刷新次数列表"}
public class TaskFreeRefreshTimesMsg_6_25 : BaseProto{

//所有今日已经刷新的次数列表，key=1日常，2=神界，3=魔界，4=炼狱
public List<PCustomDataType.PKeyValue> times;

//构造函数
public TaskFreeRefreshTimesMsg_6_25()
{
times = new List<PCustomDataType.PKeyValue>();
}
//返回协议号
public static int getCode(){return 1561;}

//读取消息
public void read(MemoryStream msdata)
{
PCustomDataType.PKeyValue.readLoop(msdata,times);
}
}}
