namespace Proto
{
	using XLua;
	using UnityEngine;
	using System.Collections.Generic;
	using PCustomDataType;
	using System.IO;

	/// <summary>
	/// Result of claiming a growth-task reward: a ushort status code followed by the uint id of the
	/// task it refers to.
	/// </summary>
	public class GrowTaskGetRewardMsg_48_3: BaseProto {
		public ushort code;
		public uint id;
		/// <summary>
		/// Fields are read in wire order, so the ushort must come before the uint; swapping them
		/// would misread both.
		/// </summary>
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12291; }
	}

	public class GrowTaskInfoMsg_48_1: BaseProto {
		public List<PGrowTask> taskList;
		/// <summary>
		/// The list is created empty here because readLoop fills the list it is given and does not
		/// create it.
		/// </summary>
		public GrowTaskInfoMsg_48_1(): base() { taskList = new List<PGrowTask>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			// Whatever the entries in the stream are, they are appended to taskList in the order
			// they arrive.
			PGrowTask.readLoop(msdata, taskList);
		}
		[XLua.BlackList] public static new int getCode() { return 12289; }
	}

	public class GrowTaskUpdateMsg_48_2: BaseProto {
		public List<PGrowTask> updateList;
		public GrowTaskUpdateMsg_48_2(): base() { updateList = new List<PGrowTask>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			PGrowTask.readLoop(msdata, updateList);
		}
		[XLua.BlackList] public static new int getCode() { return 12290; }
	}

	public class DailyGoalInfoMsg_48_4: BaseProto {
		public List<PDailyGoal> list;
		public DailyGoalInfoMsg_48_4(): base() { list = new List<PDailyGoal>(); }
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			PDailyGoal.readLoop(msdata, list);
		}
		[XLua.BlackList] public static new int getCode() { return 12292; }
	}

	/// <summary>
	/// Result of claiming a daily goal's reward: a ushort status code, then the byte id of the goal.
	/// </summary>
	public class DailyGoalGetRewardMsg_48_5: BaseProto {
		public ushort code;
		public byte id;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12293; }
	}

	/// <summary>
	/// The missed exp that can be bought back and its gold and diamond prices, sent with entering the
	/// game and, all 0, as the answer to buying it back; a status code first.
	/// </summary>
	public class DailyGoalGetExpMsg_48_6: BaseProto {
		public ushort code;
		public uint exp;
		public uint coin;
		public uint diam;
		[XLua.BlackList] public void read(System.IO.MemoryStream msdata) 
		{ 
			code = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			coin = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
		}
		[XLua.BlackList] public static new int getCode() { return 12294; }
	}

}
