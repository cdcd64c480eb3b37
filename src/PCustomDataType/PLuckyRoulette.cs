using System;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A lucky roulette activity: its tab name, time span (0 and 0 for always), description and rules
/// text, kind (4 costs diamonds at price a spin), free spins, spins left (count of sum, limit 0 for
/// no limit) and its ten prizes.
/// </summary>
[Serializable]
public class PLuckyRoulette : BaseProto
{
	public uint id;
	public string name;
	public uint startTime;
	public uint endTime;
	public string desc;
	public string sweetPrompt;
	public byte type;
	public uint price;
	public uint free;
	public uint limit;
	public uint count;
	public uint sum;
	public List<PGoodsSimple> reward = new List<PGoodsSimple>();
}
}
