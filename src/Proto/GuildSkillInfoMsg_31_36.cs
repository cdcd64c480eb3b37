/*
 * Decodes message 7972, whose body is only a run of uints read by proto_util.readLoopUInt into
 * list.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class GuildSkillInfoMsg_31_36 : BaseProto
{
	public List<uint> list = new List<uint>();

	public static int getCode()
	{
		return 7972;
	}

	public void read(MemoryStream msdata)
	{
		proto_util.readLoopUInt(msdata, list);
	}
}



}
