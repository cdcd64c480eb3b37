using System;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A black market slot: its position, the goods, its price in black coins and how many are left
/// (0 for no limit).
/// </summary>
[Serializable]
public class PBlackMarket : BaseProto
{
	public byte pos;
	public uint goodsId;
	public uint price;
	public uint num;
}
}
