using System;

namespace com.game.module.marry
{
    public enum RingProgressType
    {
        /// <summary>
        /// None = 0 is the default and selects the main screen.
        /// </summary>
        None = 0,//表示大家界面
        RingProgress = 1,//求婚界面
        Seeking = 2,//签订阶段
        Progress = 3,//进度界面
        Baby = 4,// 宝宝界面
        RewardBox = 5,//爱情宝箱
    }
}
