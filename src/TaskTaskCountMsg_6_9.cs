/*
 * Decodes the 6-9 task counter push, whose whole body is a list of counter entries read by
 * PTaskCount.readLoop.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//任务计数数据 {code:1545, desc="6-9 任务计数数据"}
public class TaskTaskCountMsg_6_9 : BaseProto{

//计数数据
public List<PCustomDataType.PTaskCount> list;

//构造函数
public TaskTaskCountMsg_6_9()
{
list = new List<PCustomDataType.PTaskCount>();
}
//返回协议号
public static int getCode(){return 1545;}

//读取消息
public void read(MemoryStream msdata)
{
PCustomDataType.PTaskCount.readLoop(msdata,list);
}
}}
