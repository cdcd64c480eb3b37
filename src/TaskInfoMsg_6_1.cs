/*
 * Decodes the 6-1 task info reply: return code, next ID, the in-progress task list, then the
 * accepted task IDs as a list of uints.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//任务信息 {code:1537, desc="6-1 任务信息"}
public class TaskInfoMsg_6_1 : BaseProto{

//返回码
public ushort code;
//下个ID
public uint nextId;
//任务信息
public List<PCustomDataType.PTaskDoing> taskDoing;
//接受的任务列表
public List<uint> visible;

//构造函数
public TaskInfoMsg_6_1()
{
taskDoing = new List<PCustomDataType.PTaskDoing>();
visible = new List<uint>();
}
//返回协议号
public static int getCode(){return 1537;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
nextId = proto_util.readUInt(msdata);
// Two variable-length lists follow back to back; the uint list can only be read after the task
// entries are consumed, so their order must stay as is.
PCustomDataType.PTaskDoing.readLoop(msdata,taskDoing);
proto_util.readLoopUInt(msdata,visible);
}
}}
