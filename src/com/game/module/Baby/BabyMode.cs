/*
 * Keeps the latest baby info message and derives the HHHD flag from it. Each update fires a data
 * update code that views can listen for. UpdataBabyLevel writes into the stored info in place, so
 * UpdataBabyInfo must have run first. OnEnterLoveHome adds a pet built from BABY_ID to the
 * player's data and resets the player's pets on the map.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Proto;
using Com.Game.Module.Trump;
using com.game.Public.Message;
using Com.Game.Utils;
using com.game.Public.Confirm;
using Com.Game.Module.Tips;
using com.game.consts;

namespace com.game.module.Baby
{
    class BabyMode : BaseMode<BabyMode>
    {
        public const uint BABY_ID = 204;//王子宠物的神将ID号
        public const byte UPDATE_BABY_INFO = 1;//更新王子信息成功监听码
        public const byte UPDATE_BABY_LEVEL = 2;//更新王子等级监听码
        public const byte UPDATE_BABY_REWARD = 3;//更新王子每日领取奖励标志
        public const byte UPDATE_BABY_FEEDTIMES = 4;//更新王子喂食次数


        public LoveBabyInfoMsg_77_6 BabyInfo
        { get; private set; }

        /// <summary>
        /// 王子是否可以强化标志
        /// </summary>
        public bool ShowLvRewardTips;

        /// <summary>
        /// 可以提示
        /// </summary>
        public override bool ShowTips
        {
            // ShowTips reports ShowLvRewardTips, and checkLvRewardTips does not change it.
            get { return ShowLvRewardTips; }
        }

        /// <summary>
        /// 是否是欢天喜地王子宠物的标志
        /// </summary>
        private bool isShowBabyHHHD;

        public bool IsShowBabyHHHD
        {
            get { return isShowBabyHHHD; }
        }

        //更新王子信息
        public void UpdataBabyInfo(LoveBabyInfoMsg_77_6 msg)
        {
            // The message object itself is kept, and later level updates change this same
            // instance.
            BabyInfo = msg;
            checkLvRewardTips();
            CheckBabyHHHD();
            DataUpdateWithParam(UPDATE_BABY_INFO, BabyInfo);
        }
        public void UpdataBabyLevel(LoveBabyFeedMsg_77_7 msg)
        {
            BabyInfo.level = msg.level;
            BabyInfo.exp = msg.exp;
            checkLvRewardTips();
            CheckBabyHHHD();

            // Listeners get the feed reply here, while UpdataBabyInfo passes the full info.
            DataUpdateWithParam(UPDATE_BABY_LEVEL, msg);
          
        }

        public void CheckBabyHHHD()
        {
            var datas = BaseDataMgr.instance.GetDataListByType<SysBaby>();
            // Takes the lvl of the last SysBaby entry as the cap.
            var maxLevel = datas[datas.Count - 1].lvl;
            isShowBabyHHHD = false;
            // The flag is true only when info has loaded, the level is at or below that cap, and
            // the bag holds at least one of goods 100123.
            if (BabyInfo != null && BabyInfo.level <= maxLevel && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100123, -1) > 0)
            {
                isShowBabyHHHD = true;
            }
        }

        private void checkLvRewardTips()
        {

        }

        public void OnEnterLoveHome()
        {
            TrumpVo tempTrumpVo = TrumpLogic.CreateTrumpVo(BABY_ID, 1, 0, 0);

            // HP is set to 100 before the pet is added to MeVo.
            tempTrumpVo.CurHp = 100;

            MeVo.instance.AddLingBaoVO(tempTrumpVo);

            // The map pets are reset only when a player object exists; otherwise only the MeVo
            // data changes.
            if (AppMap.Instance.me != null)
                AppMap.Instance.me.ResetAllPet(null);
        }
    }
}
