/*
 * Decodes the 60-2 reward reply, whose whole body is a list of simple goods entries read by
 * PGoodsSimple.readLoop into the goods list.
 */
using System.IO;
using System; namespace Proto{using System.Collections.Generic;




//奖励信息返回 {code:15362, desc="60-2 奖励信息返回"}
public class BossContendRewardInfoMsg_60_2 : BaseProto{

//奖励数据
public List<PCustomDataType.PGoodsSimple> goods;

//构造函数
public BossContendRewardInfoMsg_60_2()
{
goods = new List<PCustomDataType.PGoodsSimple>();
}
//返回协议号
public static int getCode(){return 15362;}

//读取消息
public void read(MemoryStream msdata)
{
PCustomDataType.PGoodsSimple.readLoop(msdata,goods);
}
}}
