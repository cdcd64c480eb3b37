/*
 * Decodes message 8452 as a ushort code followed by a list of PGift entries gathered into reward.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class ChoujiangSoulChestMsg_33_4 : BaseProto
{
	public ushort code;
	public List<PGift> reward = new List<PGift>();

	public static int getCode()
	{
		return 8452;
	}

	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		PGift.readLoop(msdata, reward);
	}
}



}
