using System;
using System.Collections.Generic;
using com.elrinia.bases.display.character;
using com.game.module.test;
using PCustomDataType;

namespace com.game.vo
{
	/// <summary>
	/// Robot opponents sent by the server: each becomes a player display that the caller's
	/// callback sets up (AI, camp).
	/// </summary>
	public class PlayerRobotMgr : Singleton<PlayerRobotMgr>
	{
		private readonly List<PlayerDisplay> robots = new List<PlayerDisplay>();

		/// <summary>
		/// True while robot opponents are on the map.
		/// </summary>
		public bool IsPVPRobot
		{
			get { return robots.Count > 0; }
		}

		public void SetRobot(List<PRobot> list, Action<PlayerDisplay> callback)
		{
			robots.Clear();
			foreach (PRobot robot in list)
			{
				PlayerDisplay display = DisplayCreater.CreatePlayer(VoUtils.ToPlayerVo(robot));
				robots.Add(display);
				if (callback != null)
				{
					callback(display);
				}
			}
		}

		public override void Clear()
		{
			robots.Clear();
		}
	}
}
