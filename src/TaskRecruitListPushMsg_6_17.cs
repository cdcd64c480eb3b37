/*
 * Decodes the 6-17 bounty panel push: a return code, the bounty task list, and a refresh time.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//悬赏界面推送 {code:1553, desc="6-17 悬赏界面推送"}
public class TaskRecruitListPushMsg_6_17 : BaseProto{

//返回码
public ushort code;
//任务信息
public List<PCustomDataType.PRecruit> tasklist;
//刷新时间
public uint time;

//构造函数
public TaskRecruitListPushMsg_6_17()
{
tasklist = new List<PCustomDataType.PRecruit>();
}
//返回协议号
public static int getCode(){return 1553;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
PCustomDataType.PRecruit.readLoop(msdata,tasklist);
// The refresh time comes after the variable-length list, so it is read only once every list entry
// has been consumed.
time = proto_util.readUInt(msdata);
}
}}
