/*
 * Holds the most recent love box info and a display flag. Each update method first raises a data
 * update with its own code and then recomputes the flag from the box states.
 */
using com.game.module.test;


namespace Assets.Scripts.com.game.module.Love
{
public class LoveRewardBoxMode : BaseMode<LoveRewardBoxMode>
{
    /// <summary>
    /// 更新宝箱信息
    /// </summary>
    public const byte UPDATE_BOXINFO = 1;

    /// <summary>
    /// 更新领取宝箱
    /// </summary>
    public const byte UPDATE_GET_REWARD = 2;

	public bool isShowHHHD = false;

    /// <summary>
    /// 宝箱信息
    /// </summary>
    public Proto.LoveBoxInfoMsg_77_24 BoxInfo;

    public LoveRewardBoxMode()
    {
        BoxInfo = new Proto.LoveBoxInfoMsg_77_24();
    }

    public void updateBoxInfo(Proto.LoveBoxInfoMsg_77_24 msg)
    {
        BoxInfo = msg;

        DataUpdate(UPDATE_BOXINFO);
		// The flag is recomputed after DataUpdate, so it is refreshed only once that call returns.
		UpdateHHHD ();
    }


    public void updateBoxReward()
    {
        DataUpdate(UPDATE_GET_REWARD);
		UpdateHHHD ();
    }

	private void UpdateHHHD()
	{
		// The flag is true when either claim is still open and selfState is 1. For example,
		// diamState 1, rewardState 0 and selfState 1 give true, while selfState 0 gives false.
		isShowHHHD  = ((BoxInfo.diamState  == 0) || (BoxInfo.rewardState  == 0)) && BoxInfo.selfState == 1;
	}


}
}
