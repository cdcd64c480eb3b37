using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.StateLevel
{
	/// <summary>
	/// The realm (state) level: its id, its five conditions with their rewards, and whether the
	/// tribulation battle is due (every condition claimed).
	/// </summary>
	public class StateLevelModel : BaseMode<StateLevelModel>
	{
		public readonly int MSG_GET_LEVEL_INFO = 1;
		public readonly int MSG_UPDATE_LEVEL_INFO = 2;
		public readonly int MSG_GET_LEVEL_REWARD = 3;

		public uint stateLevelId;
		public List<PLevelType> levelTypeInfo = new List<PLevelType>();
		public PLevelType currentLevelTypeInfo;
		public byte currentRewardType;
		public byte currentRewardState;
		/// <summary>
		/// Set when the level went up; the realm screen then shows the level-up view.
		/// </summary>
		public bool needOpenUpView;
		/// <summary>
		/// Attribute ratio typed in the realm screen's test field.
		/// </summary>
		public float testAttrRatio = 1f;

		public void updateLevelInfo(uint id, List<PLevelType> typeInfo)
		{
			needOpenUpView = stateLevelId != 0 && id > stateLevelId;
			stateLevelId = id;
			levelTypeInfo = typeInfo;
			DataUpdate(MSG_GET_LEVEL_INFO);
		}

		public void updateLevelInfo(PLevelType typeInfo)
		{
			levelTypeInfo.RemoveAll(t => t.type == typeInfo.type);
			levelTypeInfo.Add(typeInfo);
			currentLevelTypeInfo = typeInfo;
			DataUpdate(MSG_UPDATE_LEVEL_INFO);
		}

		public void updateLevelReward(byte state, byte type)
		{
			currentRewardState = state;
			currentRewardType = type;
			PLevelType info = levelTypeInfo.Find(t => t.type == type);
			if (info != null)
			{
				info.state = state;
			}
			DataUpdate(MSG_GET_LEVEL_REWARD);
		}

		/// <summary>
		/// The tribulation is due once all five conditions are claimed.
		/// </summary>
		public bool isDujieStatu()
		{
			return levelTypeInfo.Count >= 5 && levelTypeInfo.TrueForAll(t => t.state == 1);
		}
	}
}
