/*
 * Decodes the 6-8 task-finish reply: return code, finished task type, finish mode, and the reward
 * goods list, read in that fixed order.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//完成任务消息 {code:1544, desc="6-8 完成任务请求/响应"}
public class TaskFinishMsg_6_8 : BaseProto{

//返回码
public ushort code;
//完成的任务类型
public byte taskType;
//任务完成类型 0=默认处理，1=加速完成
public byte type;
//完成任务给出的奖励
public List<PCustomDataType.PGoodsSimple> reward;

//构造函数
public TaskFinishMsg_6_8()
{
reward = new List<PCustomDataType.PGoodsSimple>();
}
//返回协议号
public static int getCode(){return 1544;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
taskType = proto_util.readUByte(msdata);
type = proto_util.readUByte(msdata);
// The reward list is read last, after the ushort code and the two bytes, matching the field order
// on the wire.
PCustomDataType.PGoodsSimple.readLoop(msdata,reward);
}
}}
