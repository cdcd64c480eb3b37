using System;
using com.game.data;
using com.game.manager;
using com.game.utils;
using UnityEngine;

namespace com.game.module.PVPLd.view
{
    /// <summary>
    /// One melee goal reward: the score it needs (its id), the goods, and whether it can be taken;
    /// a click on a takeable one hands its id to OnRewardGetHander.
    /// </summary>
    public class PVPLuanDouRewardItem : MonoBehaviour
    {
        public SysLuandouGoalRewardVo vo;
        public Action<int> OnRewardGetHander;
        private StatusReward _status;

        public StatusReward status
        {
            get { return _status; }
            set
            {
                _status = value;
                NGUITools.FindInChild<UILabel>(gameObject, "state").text = value.ToString();
            }
        }

        public void SetInfo(SysLuandouGoalRewardVo vo)
        {
            this.vo = vo;
            NGUITools.FindInChild<UILabel>(gameObject, "score").text = vo.id.ToString();
            int[] goods = StringUtils.GetStringToInt(vo.reward);
            ItemContainer item = NGUITools.FindChild(gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
            item.setGoods((uint)goods[0], 0, true).updateGoodsSprite(true).setItemCount((uint)goods[1], true);
            NGUITools.FindInChild<Button>(gameObject, "item").onClick = go =>
            {
                if (_status == StatusReward.Get && OnRewardGetHander != null)
                {
                    OnRewardGetHander(vo.id);
                }
            };
        }
    }
}
