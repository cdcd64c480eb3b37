/*
 * Decodes the 6-14 bounty-accept reply: return code, bounty task list, today's claim count, and
 * next reset time.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//任务信息 {code:1550, desc="6-14 悬赏接任务"}
public class TaskRecruitMsg_6_14 : BaseProto{

//返回码
public ushort code;
//任务信息
public List<PCustomDataType.PRecruit> tasklist;
//今日已经领取的次数
public ushort count;
//下次开始重置时间
public uint time;

//构造函数
public TaskRecruitMsg_6_14()
{
tasklist = new List<PCustomDataType.PRecruit>();
}
//返回协议号
public static int getCode(){return 1550;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
PCustomDataType.PRecruit.readLoop(msdata,tasklist);
// Count and time sit after the variable-length list, so they line up only if the list read
// consumes exactly its own entries.
count = proto_util.readUShort(msdata);
time = proto_util.readUInt(msdata);
}
}}
