/*
 * Decodes the 6-16 completion-count push; unlike the other bounty messages here, the count comes
 * before the task list.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//任务完成次数推送 {code:1552, desc="6-16 任务完成次数推送"}
public class TaskRecruitPushMsg_6_16 : BaseProto{

//返回码
public ushort code;
//任务完成次数
public ushort count;
//任务信息
public List<PCustomDataType.PRecruit> tasklist;

//构造函数
public TaskRecruitPushMsg_6_16()
{
tasklist = new List<PCustomDataType.PRecruit>();
}
//返回协议码
public static int getCode(){return 1552;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
count = proto_util.readUShort(msdata);
// The list is the last field, so nothing else is read after it.
PCustomDataType.PRecruit.readLoop(msdata,tasklist);
}
}}
