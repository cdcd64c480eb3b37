using System;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// One line of a roulette's draw log: who drew how many of which goods.
/// </summary>
[Serializable]
public class PLuckyRouletteLog : BaseProto
{
	public string name;
	public uint goodsId;
	public uint num;
}
}
