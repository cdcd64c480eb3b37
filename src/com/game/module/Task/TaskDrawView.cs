using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Task
{
    /// <summary>
    /// The reward draw of a kind of looped task (6_20): it shows the goods drawn and takes them
    /// with the get button (6_21). While it is open the next task doesn't start by itself.
    /// </summary>
    public class TaskDrawView : BaseView<TaskDrawView>
    {
        private byte type;
        private List<PGoodsSimple> rewards = new List<PGoodsSimple>();
        private UILabel labRewards;
        private Button btnGet;

        public override string url
        {
            get { return "UI/Task/TaskDrawView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public void OpenView(byte type, List<PGoodsSimple> rewards)
        {
            this.type = type;
            this.rewards = rewards;
            base.OpenView();
        }

        protected override void Init()
        {
            labRewards = FindInChild<UILabel>("rewards");
            btnGet = FindInChild<Button>("btn_get");
            btnGet.onClick = OnGet;
        }

        protected override void HandleAfterOpenView()
        {
            string rewardText = string.Empty;
            foreach (PGoodsSimple goods in rewards)
            {
                SysItemVo item = BaseDataMgr.instance.getGoodsVo(goods.id);
                rewardText += (item != null ? item.name : goods.id.ToString()) + " x" + goods.count + "\n";
            }
            labRewards.text = rewardText;
        }

        private void OnGet(GameObject go)
        {
            Singleton<TaskModel>.Instance.RequestGetDrawAward(type, 1);
        }
    }
}
