using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A gold roulette: its id, the money kind and price of a spin and of a first spin, the free, first and bought spins left, the most spins, the pool, the rates (val, times 10000), the last winner and the log.
/// Wire order: id, moneyType, price, firstMoneyType, firstPrice, freeTimes, firstTimes, times, curMaxTimes, nextMaxTimes, pool, reward, lastWinner, logList.
/// </summary>
[Serializable]
public class PGoldRoulette : BaseProto
{
	public uint id;
	public byte moneyType;
	public uint price;
	public byte firstMoneyType;
	public uint firstPrice;
	public ushort freeTimes;
	public ushort firstTimes;
	public ushort times;
	public ushort curMaxTimes;
	public ushort nextMaxTimes;
	public uint pool;
	public List<PKeyValue> reward = new List<PKeyValue>();
	public List<PGoldRouletteLog> lastWinner = new List<PGoldRouletteLog>();
	public List<PGoldRouletteLog> logList = new List<PGoldRouletteLog>();

	public void read(MemoryStream msdata)
	{
		id = proto_util.readUInt(msdata);
		moneyType = proto_util.readUByte(msdata);
		price = proto_util.readUInt(msdata);
		firstMoneyType = proto_util.readUByte(msdata);
		firstPrice = proto_util.readUInt(msdata);
		freeTimes = proto_util.readUShort(msdata);
		firstTimes = proto_util.readUShort(msdata);
		times = proto_util.readUShort(msdata);
		curMaxTimes = proto_util.readUShort(msdata);
		nextMaxTimes = proto_util.readUShort(msdata);
		pool = proto_util.readUInt(msdata);
		PKeyValue.readLoop(msdata, reward);
		PGoldRouletteLog.readLoop(msdata, lastWinner);
		PGoldRouletteLog.readLoop(msdata, logList);
	}

	public static void readLoop(MemoryStream msdata, List<PGoldRoulette> p)
	{
		int len = proto_util.readShort(msdata);
		for (int i = 0; i < len; ++i)
		{
			PGoldRoulette child = new PGoldRoulette();
			child.read(msdata);
			p.Add(child);
		}
	}
}
}
