/*
 * Decodes the 6-5 task tracking message: task ID, task state, then the tracking entries.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//任务追踪信息 {code:1541, desc="6-5 任务追踪消息"}
public class TaskTrackInfoMsg_6_5 : BaseProto{

//任务ID
public uint taskId;
//任务状态
public byte state;
//追踪信息
public List<PCustomDataType.PTaskTrack> track;

//构造函数
public TaskTrackInfoMsg_6_5()
{
track = new List<PCustomDataType.PTaskTrack>();
}
//返回协议号
public static int getCode(){return 1541;}

//读取消息
public void read(MemoryStream msdata)
{
taskId = proto_util.readUInt(msdata);
state = proto_util.readUByte(msdata);
// The tracking list is read last, after the ID and the state byte.
PCustomDataType.PTaskTrack.readLoop(msdata,track);
}
}}
