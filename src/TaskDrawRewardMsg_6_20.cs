/*
 * Decodes the 6-20 reward reply: a type byte, then the list of goods that were granted.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//请求领取任务奖励 {code:1556, desc="6-20 请求领取周/月常任务积分奖励"}
public class TaskDrawRewardMsg_6_20 : BaseProto{

//type=1周常任务奖励，=2月常任务奖励
public byte type;
//奖励物品列表
public List<PCustomDataType.PGoodsSimple> list;

//构造函数
public TaskDrawRewardMsg_6_20()
{
list = new List<PCustomDataType.PGoodsSimple>();
}
//返回协议号
public static int getCode(){return 1556;}

//读取消息
public void read(MemoryStream msdata)
{
type = proto_util.readUByte(msdata);
// The goods list is read directly after the single type byte, so these two reads must stay in this
// order.
PCustomDataType.PGoodsSimple.readLoop(msdata,list);
}
}}
