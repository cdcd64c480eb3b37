using com.game.consts;
using com.game.start;
using com.game.vo;
using UnityEngine;

namespace com.net.debug
{
	/// <summary>
	/// Play statistics: newbie steps are reported to the step log address (not from debug
	/// builds); attacks and skills are written to the log.
	/// </summary>
	public class StatisLog
	{
		public static void SendNewbieStep(int step)
		{
			Debug.Log("newbie step " + step);
			if (AppStart.IsDebug())
			{
				return;
			}
			new WWW(GameConst.LOAD_STEP_URL + "?cmd=newbie_step&step=" + step + "&accname=" + WWW.EscapeURL(MeVo.instance.accountName ?? string.Empty) + "&role_id=" + MeVo.instance.Id);
		}

		public static void MeStartAttack()
		{
			Debug.Log("me attack at " + Time.realtimeSinceStartup);
		}

		public static void MeStartSkill(int skill)
		{
			Debug.Log("me skill " + skill + " at " + Time.realtimeSinceStartup);
		}
	}
}
