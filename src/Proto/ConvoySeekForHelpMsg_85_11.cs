using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
/// <summary>
/// Push 85/11: a role asks for escort help (the result code, then the asker as a chat line takes it).
/// </summary>
public class ConvoySeekForHelpMsg_85_11 : BaseProto
{
	public ushort code;
	public ulong roleId;
	public string name = string.Empty;
	public byte sex;
	public byte job;
	public ushort lvl;
	public byte vip;
	public string customIcon = string.Empty;
	public byte loveState;

	public static int getCode()
	{
		return 21771;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
		name = proto_util.readString(msdata);
		sex = proto_util.readUByte(msdata);
		job = proto_util.readUByte(msdata);
		lvl = proto_util.readUShort(msdata);
		vip = proto_util.readUByte(msdata);
		customIcon = proto_util.readString(msdata);
		loveState = proto_util.readUByte(msdata);
	}
}
}
