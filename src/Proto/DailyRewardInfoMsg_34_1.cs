/*
 * Decodes message 8705, whose whole body is a list of PDailyRewardInfo entries that
 * PDailyRewardInfo.readLoop puts into list.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class DailyRewardInfoMsg_34_1 : BaseProto
{
	public List<PDailyRewardInfo> list = new List<PDailyRewardInfo>();

	public static int getCode()
	{
		return 8705;
	}

	public void read(MemoryStream msdata)
	{
		PDailyRewardInfo.readLoop(msdata, list);
	}
}



}
