/*
 * Decodes message 8455, whose body is only a list of PBetExchangeItem entries, filled by
 * PBetExchangeItem.readLoop into list.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	using PCustomDataType;

public class ChoujiangShopMsg_33_7 : BaseProto
{
	public List<PBetExchangeItem> list = new List<PBetExchangeItem>();

	public static int getCode()
	{
		return 8455;
	}

	public void read(MemoryStream msdata)
	{
		PBetExchangeItem.readLoop(msdata, list);
	}
}



}
