using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	/// <summary>
	/// Equipment marks: the marks not yet set, the free summons left and the summon price, and the
	/// mark soul (wakan) that upgrades cost. Every change tells the listening views.
	/// </summary>
	public class MarkMode : BaseMode<MarkMode>
	{
		public readonly int UPDATE_ALL = 13;
		public readonly int UPDATE_WAKAN = 18;
		public readonly int UPDATE_RED = 1;

		public ushort remainTime;
		public ushort price;
		public uint wakan;
		public List<PEquipMark> marks = new List<PEquipMark>();

		public void updateMarksInfo(SmeltMarksMsg_14_13 msg)
		{
			this.remainTime = msg.remainTime;
			this.price = msg.price;
			this.marks = msg.marks;
			this.DataUpdate(UPDATE_ALL);
			this.DataUpdate(UPDATE_RED);
		}

		/**召唤印记成功*/
		public void summomMarkSucced(uint id, ushort markId, ushort remainTime, ushort price)
		{
			this.remainTime = remainTime;
			this.price = price;
			this.DataUpdate(UPDATE_ALL);
			this.DataUpdate(UPDATE_RED);
		}

		public void recycleMarkSucced(uint id)
		{
			this.DataUpdate(UPDATE_ALL);
		}

		public void embedSucced(SmeltInlayMarkMsg_14_16 msg)
		{
			this.DataUpdate(UPDATE_ALL);
		}

		public void markUpSucced()
		{
			this.DataUpdate(UPDATE_ALL);
		}

		public void setWakanValue(uint value)
		{
			this.wakan = value;
			this.DataUpdate(UPDATE_WAKAN);
		}
	}
}
