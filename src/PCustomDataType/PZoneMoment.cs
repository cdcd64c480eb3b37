using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A post in the personal zone: its writer, text, pictures, likes, comments and the post it forwards.
/// Wire order: id, roleId, name, servId, job, sex, birthday, customIcon, time, content, pictures, like, likeNum, comments, commentNum, forwardNum, forwardMoment.
/// </summary>
[Serializable]
public class PZoneMoment : BaseProto
{
	public uint id;
	public ulong roleId;
	public string name = string.Empty;
	public ushort servId;
	public byte job;
	public byte sex;
	public uint birthday;
	public string customIcon = string.Empty;
	public uint time;
	public string content = string.Empty;
	public List<string> pictures = new List<string>();
	public List<PZoneMomentRole> like = new List<PZoneMomentRole>();
	public uint likeNum;
	public List<PZoneMomentComment> comments = new List<PZoneMomentComment>();
	public uint commentNum;
	public uint forwardNum;
	public List<PZoneMomentForwardInfo> forwardMoment = new List<PZoneMomentForwardInfo>();

	// The moment list row (DynamicItem) reads the same likes and counts under these names.
	public List<PZoneMomentRole> giveLike { get { return like; } }
	public uint likeCount { get { return likeNum; } }
	public uint commentCount { get { return commentNum; } }
	public uint forwardCount { get { return forwardNum; } }

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		servId = proto_util.readUShort(msdata);
		job = proto_util.readUByte(msdata);
		sex = proto_util.readUByte(msdata);
		birthday = proto_util.readUInt(msdata);
		customIcon = proto_util.readString(msdata);
		time = proto_util.readUInt(msdata);
		content = proto_util.readString(msdata);
		proto_util.readLoopString(msdata, pictures);
		PZoneMomentRole.readLoop(msdata, like);
		likeNum = proto_util.readUInt(msdata);
		PZoneMomentComment.readLoop(msdata, comments);
		commentNum = proto_util.readUInt(msdata);
		forwardNum = proto_util.readUInt(msdata);
		PZoneMomentForwardInfo.readLoop(msdata, forwardMoment);
	}

	public static void readLoop(MemoryStream msdata, List<PZoneMoment> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PZoneMoment child = new PZoneMoment();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
