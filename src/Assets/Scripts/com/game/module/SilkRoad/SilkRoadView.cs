/*
 * Shows one role's silk-road boxes in a Unity panel and lets the player select, load, request help
 * for and send them off. Open stores the role id and then opens the base view. HandleAfterOpenView
 * and both data listeners call updateInfo, which reads a PSilkRoads snapshot from SilkRoadMode and
 * then runs setItem, setHelpTimes and setRewardAll in that order. The buttons send requests
 * through SilkRoadControl. The fields vo, boxSelect and roleId, and the full-box counter
 * LoadItemCount1 kept on SilkRoadMode, are shared by these methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using com.game.manager;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.Public.Rules;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.data;

namespace Assets.Scripts.com.game.module.SilkRoad
{
	//玩法活动-丝绸之路-我的
	internal class SilkRoadView : BaseView<SilkRoadView>
	{
		#region 变量声明

		/// <summary>
		/// setHelpTimes compares this limit with the number of boxes whose isHelp is 1, and shows
		/// it as "used/2".
		/// </summary>
		private const byte HELP_TIMES_TOTAL = 2;	//允许帮助次数总数

		private UILabel labelHelpTimes;
		private ItemContainer item;
		private ItemContainer itemReward;
		private ItemContainer itemRewardAll;
		private Button btnHelp;
		private Button btnLoad;
		private Button btnGo;
		private List<SilkRoadItem> listItems;

		/// <summary>
		/// Set by Open before the base view opens. setHelpTimes and setItem compare it with
		/// MeVo.instance.Id to decide whether Help and Go are allowed.
		/// </summary>
		private UInt64 roleId = 0;

		/// <summary>
		/// Stays null until updateInfo finds data. onHelp and onLoad do nothing while it is null.
		/// </summary>
		private PSilkRoads vo = null;
		private SilkRoadItem boxSelect = null;
		/// <summary>
		/// Holds Time.time at the moment the help button is pressed, so the release can tell a tap
		/// from a press held for one second.
		/// </summary>
		private float pressTime = 0f;

		private UILabel oneLabel;
		private UILabel allLabel;
		#endregion

        public SilkRoadView()
        {
            listItems = new List<SilkRoadItem>();
        }

        #region 基本信息
        public override string url
        {
            get
            {
                return "UI/SilkRoad/SilkRoadView.assetbundle";
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override int panelID
        {
            get
            {
                return 141;
            }
        }
        #endregion

        //初始化
        protected override void Init()
        {
            this.labelHelpTimes = FindInChild<UILabel>("helpTimes");
            // All three containers get the same setup: the child "pzk" is shown and "background"
            // is hidden. This container shows the goods the selected box needs.
            this.item = FindChild("item").AddMissingComponent<ItemContainer>();
            this.item.initContainer();
            this.item.FindChild("pzk").SetActive(true);
            this.item.FindChild("background").SetActive(false);

            this.itemReward = FindChild("itemReward").AddMissingComponent<ItemContainer>();
            this.itemReward.initContainer();
            this.itemReward.FindChild("pzk").SetActive(true);
            this.itemReward.FindChild("background").SetActive(false);

            this.itemRewardAll = FindChild("itemRewardAll").AddMissingComponent<ItemContainer>();
            this.itemRewardAll.initContainer();
            this.itemRewardAll.FindChild("pzk").SetActive(true);
            this.itemRewardAll.FindChild("background").SetActive(false);

            this.FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            btnHelp = FindInChild<Button>("btnHelp");
            // onPress is used instead of onClick so that onHelp gets both the press (state true)
            // and the release (state false).
            btnHelp.onPress = onHelp;
            btnLoad = FindInChild<Button>("btnLoad");
            btnLoad.onClick = onLoad;
            btnGo = FindInChild<Button>("btnGo");
            btnGo.onClick = onGo;

            // Eight fixed slots named "items/0" to "items/7". onItem parses the clicked
            // GameObject's name as a byte and compares it with each slot's box pos.
            for (int i = 0; i < 8; i++)
            {
                GameObject go = FindChild("items/" + i);
                SilkRoadItem item = new SilkRoadItem(go);
                go.GetComponent<UIWidgetContainer>().onClick = onItem;

                listItems.Add(item);
            }

            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(141, null);
            };

            this.oneLabel = FindChild("bgs/OneLabel").GetComponent<UILabel>();
            this.allLabel = FindChild("bgs/AllLabel").GetComponent<UILabel>();
        }

        //长按显示帮助信息
        private void onHelp(GameObject go, bool state)
        {
            if (vo == null)
            {
                return;
            }

            if (state)
            {
                pressTime = Time.time;

                // If the button is still held after one second, openHelpView opens the help panel
                // with the current snapshot.
                vp_Timer.In(1, openHelpView);
            }
            else
            {
                vp_Timer.CancelAll("openHelpView");

                // Example: press at 10.0 and release at 10.4 gives 0.4, which is under 1, so a
                // help request is sent for the selected box's pos with 0 as the first argument.
                float time = Time.time - pressTime;
                if (time < 1 && boxSelect != null)
                {
                    Singleton<SilkRoadControl>.Instance.ForHelp(0, boxSelect.vo.pos);
                }
            }
        }

        //打开帮助面板
        private void openHelpView()
        {
            Singleton<SilkRoadHelpView>.Instance.Open(vo);
        }

        //清除数据
        public override void Clear()
        {
            base.Clear();

            listItems.Clear();
            vo = null;
            // The old box is deselected before the reference is dropped, so its highlight does not
            // stay on.
            if (boxSelect != null)
            {
                boxSelect.Select(false);
            }
            boxSelect = null;
        }

        //选择宝箱
        private void onItem(GameObject go)
        {
            // The previous selection is cleared first. If no slot's pos matches, boxSelect keeps
            // its earlier value.
            if (boxSelect != null)
            {
                boxSelect.Select(false);
            }

            byte pos = byte.Parse(go.name);
            for (int i = 0; i < listItems.Count; i++)
            {
                PSilkRoadsBox vo = listItems[i].vo;
                if (pos == vo.pos)
                {
                    boxSelect = listItems[i];
                    boxSelect.Select(true);
                    break;
                }
            }

            item.setGoods(boxSelect.vo.goodsId);
            item.setItemCount(boxSelect.vo.num);
            item.updateGoodsSprite(true);

            itemReward.setGoods(boxSelect.vo.reward.id);
            itemReward.setItemCount(boxSelect.vo.reward.count);
            itemReward.SetBind(boxSelect.vo.reward.bind);
            itemReward.updateGoodsSprite(true);

            // Load is enabled only while the box is not full. For example, nowNum 3 of num 5
            // enables it, and 5 of 5 disables it.
            btnLoad.isEnabled = boxSelect.vo.nowNum < boxSelect.vo.num;
        }

        //装卸
        private void onLoad(GameObject go)
        {
            if (vo == null || boxSelect == null)
            {
                return;
            }

            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(boxSelect.vo.goodsId);
            // If the bag holds fewer than the required amount (say 3 of 5), the view that explains
            // how to get the goods opens instead, and no request is sent.
            if (count < boxSelect.vo.num)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(boxSelect.vo.goodsId);

                return;
            }

            // The request uses the snapshot's roleId and always sends the box's full num.
            Singleton<SilkRoadControl>.Instance.Load(vo.roleId, boxSelect.vo.pos, boxSelect.vo.num);
        }

        //出发
        private void onGo(GameObject go)
        {
            Singleton<SilkRoadControl>.Instance.Go();
        }

        //注册监听
        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        //注销监听
        public override void CancelUpdateHandler()
        {
            // Removal with a new delegate works because C# delegates compare equal when they have
            // the same target and method.
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        //伙伴信息（对某玩家进行操作）
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<SilkRoadMode>.Instance && code == (int)DataUpdateType.DUT_UPDATE_INFO)
            {
                // The param carries the role id whose data changed. It is passed to updateInfo,
                // whose parameter hides the roleId field, so vo can switch to that role while the
                // field stays the same.
                updateInfo((UInt64)param);
            }
        }

        //自身信息
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // A change in the bag re-reads the data for the role this view was opened with.
                updateInfo(roleId);
            }
        }

        //刷新界面显示
        private void updateInfo(UInt64 roleId)
        {
            // If the mode has no data for the role, vo is set to null and nothing is redrawn.
            vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            if (vo == null)
            {
                return;
            }

            setItem();
            setHelpTimes();
            setRewardAll();
        }

        private void setRewardAll()   //设置奖励
        {
            // Counts the boxes with nowNum >= num. setItem computes the same value, and it is
            // stored on SilkRoadMode, where other code can read it.
            Singleton<SilkRoadMode>.Instance.LoadItemCount1 = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                if (vo.boxes[i].nowNum >= vo.boxes[i].num)
                {
                    Singleton<SilkRoadMode>.Instance.LoadItemCount1++;
                }
            }

            List<SysRoadsReward> data = BaseDataMgr.instance.GetDataListByType<SysRoadsReward>();

            // With fewer than 5 full boxes, the first reward row is shown as the upcoming reward.
            // From 5 full boxes on, row count - 5 is shown: 5 gives data[0] and 7 gives data[2].
            // Each reward array holds id, count and bind, in that order.
            if (Singleton<SilkRoadMode>.Instance.LoadItemCount1 < 5)
            {
                this.allLabel.text = LanguageManager.GetWord("SilkRoadView_200");
                this.itemRewardAll.setGoods(data[0].reward[0]);
                this.itemRewardAll.setItemCount(data[0].reward[1]);
                this.itemRewardAll.SetBind((byte)data[0].reward[2]);
                this.itemRewardAll.updateGoodsSprite(true);
            }
            else
            {
                this.allLabel.text = LanguageManager.GetWord("SilkRoadView_300");
                this.itemRewardAll.setGoods(data[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[0]);
                this.itemRewardAll.setItemCount(data[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[1]);
                this.itemRewardAll.SetBind((byte)data[Singleton<SilkRoadMode>.Instance.LoadItemCount1 - 5].reward[2]);
                this.itemRewardAll.updateGoodsSprite(true);
            }
        }

        //设置已帮助次数
        private void setHelpTimes()
        {
            byte times = 0;
            byte unfilled = 0;

            for (int i = 0; i < vo.boxes.Count; i++)
            {
                PSilkRoadsBox box = vo.boxes[i];
                if (box.isHelp == 1)
                {
                    times++;
                }

                if (box.nowNum < box.num)
                {
                    unfilled++;
                }
            }

            labelHelpTimes.text = times + "/" + HELP_TIMES_TOTAL;

            // Example: 1 help used, 8 boxes with 5 full (so unfilled is 3), and the player's own
            // role means Help is enabled. A fourth unfilled box, or a second help, disables it.
            btnHelp.isEnabled = times < HELP_TIMES_TOTAL && unfilled <= 3 && roleId == MeVo.instance.Id;

            //具有颜色和光效变化
            if (!btnHelp.isEnabled)
            {
                // When Help is disabled, the counter turns grey with no outline. When enabled, it
                // turns yellow with an outline.
                labelHelpTimes.effectStyle = UILabel.Effect.None;
                labelHelpTimes.color = new Color(200f / 255f, 200f / 255f, 200f / 255f);
            }
            else
            {
                labelHelpTimes.effectStyle = UILabel.Effect.Outline;
                labelHelpTimes.color = new Color(254f / 255f, 247f / 255f, 125f / 255f);
            }
        }

        //设置箱子
        private void setItem()
        {
            Singleton<SilkRoadMode>.Instance.LoadItemCount1 = 0;
            for (int i = 0; i < vo.boxes.Count; i++)
            {
                if (vo.boxes[i].nowNum >= vo.boxes[i].num)
                {
                    Singleton<SilkRoadMode>.Instance.LoadItemCount1++;
                }
            }

            for (int i = 0; i < vo.boxes.Count; i++)
            {
                // Box pos is 1-based and picks the slot: pos 1 goes to listItems[0]. This works
                // only for pos 1 to 8.
                listItems[vo.boxes[i].pos - 1].SetInfo(vo.boxes[i]);
            }

            // On the first refresh the first slot is selected through onItem, which also fills the
            // item panels. Later refreshes keep the current selection and only recheck Load.
            if (boxSelect == null)
            {
                onItem(listItems[0].Go);
            }
            else
            {
                btnLoad.isEnabled = boxSelect.vo.nowNum < boxSelect.vo.num;
            }

            if (Singleton<SilkRoadMode>.Instance.LoadItemCount1 < 5)
            {
                this.btnGo.isEnabled = false;
            }
            else
            {
                this.btnGo.isEnabled = true;
            }

            if (this.roleId != MeVo.instance.Id)
            {
                this.btnGo.isEnabled = false;
            }
        }

        //重新获取数据
        internal void GetInfoAgagin()
        {
            // Asks SilkRoadControl to fetch the data again for the stored roleId, with 1 as the
            // second argument.
            Singleton<SilkRoadControl>.Instance.GetInfo(this.roleId, 1);
        }

        protected override void HandleAfterOpenView()
        {
            // The first draw uses the roleId that Open stored.
            updateInfo(roleId);
            
        }

        public void Open(UInt64 roleId)
        {
            // The role is stored before base.OpenView so that HandleAfterOpenView reads the right
            // id.
            this.roleId = roleId;

            base.OpenView();
        }

        /// <summary>
        /// Left empty, so calling OpenView on this class shows nothing; Open goes to the base
        /// version directly.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
