/*
 * Decodes the 6-23 dungeon-help push: a return code, the requesting player's profile (ID, name,
 * sex, job, level, vip byte, marriage state, icon string), then the task, NPC, map and
 * coordinates.
 */
using System.IO;
using System; namespace Proto{



//为某个玩家接任务请求副本帮助 {code:1559, desc="6-23 请求副本帮助推送消息"}
public class TaskTaskDungeonForHelpMsg_6_23 : BaseProto{

//返回码
public ushort code;
//玩家id
public ulong roleId;
//玩家名字
public string name;
//玩家性别
public byte sex;
//玩家职业
public byte job;
//玩家等级
public ushort lvl;
//玩家复职
public byte vip;
//结婚状态
public byte loveState;
//头像http地址
public string customIcon;
//任务ID
public uint taskId;
//npcId
public uint npcId;
//地图ID
public uint mapId;
//x坐标
public uint x;
//y坐标
public uint y;


//构造函数
public TaskTaskDungeonForHelpMsg_6_23()
{
// Both strings start empty rather than null until read overwrites them.
name = string.Empty;
customIcon = string.Empty;
}
//返回协议号
public static int getCode(){return 1559;}

//读取消息
public void read(MemoryStream msdata)
{
code = proto_util.readUShort(msdata);
roleId = proto_util.readULong(msdata);
// Strings are read inline between fixed-size fields, so each readString must consume exactly its
// own bytes for the later fields to line up.
name = proto_util.readString(msdata);
sex = proto_util.readUByte(msdata);
job = proto_util.readUByte(msdata);
lvl = proto_util.readUShort(msdata);
vip = proto_util.readUByte(msdata);
loveState = proto_util.readUByte(msdata);
customIcon = proto_util.readString(msdata);
taskId = proto_util.readUInt(msdata);
npcId = proto_util.readUInt(msdata);
mapId = proto_util.readUInt(msdata);
x = proto_util.readUInt(msdata);
y = proto_util.readUInt(msdata);
}
}}
