/*
 * Decodes the 6-15 bounty refresh reply: a return code followed by the refreshed bounty task list,
 * which ends the message.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//刷新悬赏回复 {code:1551, desc="6-15 任务刷新成功"}
public class TaskRecruitRefreshMsg_6_15 : BaseProto{

//返回码
public ushort code;
//任务信息
public List<PCustomDataType.PRecruit> tasklist;

//构造函数
public TaskRecruitRefreshMsg_6_15()
{
tasklist = new List<PCustomDataType.PRecruit>();
}
//返回协议号
public static int getCode(){return 1551;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
PCustomDataType.PRecruit.readLoop(msdata,tasklist);
}
}}
