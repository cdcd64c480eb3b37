/*
 * Shows one daily reward row: the constructor caches the row's reach label, claimed sprite, name
 * text and item slot, and SetData writes an achieve counter and the reward icon for the player's
 * job. The counter shows achieve.n against achieve.max only when the reward's type is within the
 * opened days or equals 8; otherwise it reads zero in red.
 */
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class DailyRewardItem
    {
        private UILabel labReach;
        public ItemContainer itemContainer;
        public UISprite hasGet;
        public string name;

        public DailyRewardItem(GameObject obj)
        {
            labReach = obj.FindInChild<UILabel>("reach");
            hasGet = obj.FindInChild<UISprite>("hasGet");
            name = obj.FindInChild<UILabel>("name").text;
            itemContainer = obj.AddMissingComponent<ItemContainer>().initContainer();
        }

        public void SetData(com.game.data.SysSevenDayRewardVo data, PCustomDataType.PSevenDayDailyReward achieve)
        {
            GiftSevenDayAchieveMsg_29_63 info = Singleton<GiftSevenDayMode>.Instance.Info;
            if (data.type <= info.openDays || data.type == 8)
            {
                // The counter turns green only when n equals max exactly, e.g. 3/3 is green and
                // 2/3 is red.
                if (achieve.n == achieve.max)
                {
                    labReach.color = com.game.consts.ColorConst.GREEN_COLOR;
                }
                else
                {
                    labReach.color = com.game.consts.ColorConst.RED_COLOR;
                }
                labReach.text = string.Format("({0}/{1})", achieve.n, achieve.max);
            }
            else
            {
                labReach.color = com.game.consts.ColorConst.RED_COLOR;
                labReach.text = string.Format("({0}/{1})", 0, achieve.max);
            }

            this.itemContainer.setTipsActive(false);
            // The icon is picked by job minus one, so job 1 uses icon[0], and job must be at least
            // 1 and within icon's length.
            this.itemContainer.setGoods(data.icon[com.game.vo.MeVo.instance.job - 1],0, true);
            this.itemContainer.SetBind(0);
            this.itemContainer.updateGoodsSprite(true);
        }
    }
}
