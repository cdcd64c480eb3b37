/*
 * Shows the activity's task list and countdown. Opening the view hides it, refreshes the countdown
 * and asks StarWarControl for the tasks. StarWarMode's code 2 update then drives initItems, which
 * shows the view again and builds one row per configured SysStarWarVo entry, merged with the
 * server's task states. Update refreshes the countdown and the enter button once a second. Row
 * buttons accept or commit tasks through StarWarControl, and the enter button changes scene.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.StarWar
{
	internal class StarWarView : BaseView<StarWarView>
	{
		private List<GameObject> items;

		private GameObject template;

		private UIGrid grid;

		private UIScrollView scrollView;

		private UILabel time;

		private Button btn_in;

		private float nextTime;

		public override string url
		{
			get
			{
				return "UI/StarWar/StarWarView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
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

		public override int panelID
		{
			get
			{
				return 279;
			}
		}

		public override void RegisterUpdateHandler()
		{
			base.RegisterUpdateHandler();
			// Must stay paired with CancelUpdateHandler so the mode stops calling back into this
			// view once its handlers are cancelled.
			Singleton<StarWarMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		public override void CancelUpdateHandler()
		{
			base.CancelUpdateHandler();
			Singleton<StarWarMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
		}

		public void DataUpdatedWithParam(object sender, int code, object param)
		{
			// Only task-list updates (code 2) are handled here; start and message updates are
			// ignored.
			if (code == 2)
			{
				List<PStarWarTask> list = (List<PStarWarTask>)param;
				this.initItems(list);
			}
		}

		private void updateMyAreaInfo()
		{
			StarWarMode instance = Singleton<StarWarMode>.Instance;
			if (instance.IsStart)
			{
				NGUITools.SetActive(this.time, true);
				// The remaining seconds are truncated to an int, so 12.7 seconds left shows as 12.
				this.time.text = TimeUtil.GetCountdown((int)(Singleton<StarWarMode>.Instance.EndTime - Time.realtimeSinceStartup));
				this.btn_in.isEnabled = true;
			}
			else
			{
				NGUITools.SetActive(this.time, false);
				this.btn_in.isEnabled = false;
			}
		}

		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate(this.OnCloseClick);
			this.FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
			{
				RulesView.instance.ShowWindow(this.panelID, null);
			};
			this.template = base.FindChild("reward/panel/grid/0");
			this.grid = this.FindInChild<UIGrid>("reward/panel/grid");
			this.scrollView = this.FindInChild<UIScrollView>("reward/panel");
			this.time = this.FindInChild<UILabel>("time");
			this.btn_in = this.FindInChild<Button>("btn_in");
			// The grey sprite is set only here, once at Init; updateMyAreaInfo later toggles
			// isEnabled every second instead.
			if (Singleton<StarWarMode>.Instance.IsStart)
			{
				this.btn_in.enabled = true;
				this.btn_in.FindChild("background").gameObject.GetComponent<UISprite>().IsGray = false;
			}
			else
			{
				this.btn_in.enabled = false;
				this.btn_in.FindChild("background").gameObject.GetComponent<UISprite>().IsGray = true;
			}
			this.btn_in.onClick = new UIWidgetContainer.VoidDelegate(this.OnIn);
			this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
			this.items = new List<GameObject>();
			// The template row serves as the first item, and initItems clones further rows from
			// it.
			this.items.Add(this.template);
		}

		private void OnIn(GameObject go)
		{
			Singleton<MapMode>.Instance.changeScene(60007u, false, 0f, 0f, 0u, null);
		}

		private void initItems(List<PStarWarTask> swlist)
		{
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(true);
			}
			List<SysStarWarVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysStarWarVo>();
			int index = 0;
			foreach (SysStarWarVo vo in dataListByType)
			{
				int progress = 0;
				Color color = ColorConst.Color1_color;
				// A task in state 2 shows no progress and keeps the default colour. Otherwise
				// state 0 is shown in blue and any other state in green.
				PStarWarTask sw = swlist.Find((PStarWarTask e) => e.taskId == vo.id);
				if (sw != null && sw.state != 2)
				{
					progress = sw.num;
					color = ((sw.state == 0) ? ColorConst.BLUE_COLOR : ColorConst.GREEN_COLOR);
				}
				GameObject item = null;
				// Rows are reused by index and reactivated. Only when the list grows is a new
				// clone added under the template's parent, named by its index.
				if (this.items.Count > index)
				{
					item = this.items[index];
					item.SetActive(true);
				}
				else
				{
					item = NGUITools.AddChild(this.template.transform.parent.gameObject, this.template);
					item.name = index.ToString();
					this.items.Add(item);
				}
				NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
				NGUITools.FindInChild<UILabel>(item, "act").text = ((vo.type == 2) ? LanguageManager.GetWord("StarWarView_100") : LanguageManager.GetWord("StarWarView_200"));
				Button button = NGUITools.FindInChild<Button>(item, "btn");
				UISprite sprite = NGUITools.FindInChild<UISprite>(item, "haveSprite");
				byte sendId = vo.id;
				// sendId and sw are declared inside the loop, so each button captures its own
				// task. A click accepts the task when the server sent none for it, and commits it
				// otherwise.
				button.onClick = delegate(GameObject o)
				{
					this.OnTask(sendId, sw == null);
				};
				NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, "Going"), false);
				button.SetActive(false);
				// State 1 shows the button with one caption, state 2 shows the have sprite, and
				// any other state shows the Going label. A row with no server task shows the
				// button with a different caption.
				if (sw != null)
				{
					if (sw.state == 1)
					{
						button.SetActive(true);
						NGUITools.SetActive(sprite, false);
						button.label.text = LanguageManager.GetWord("StarWarView_300");
					}
					else if (sw.state == 2)
					{
						button.SetActive(false);
						NGUITools.SetActive(sprite, true);
					}
					else
					{
						button.SetActive(false);
						NGUITools.SetActive(sprite, false);
						NGUITools.SetActive(NGUITools.FindInChild<UILabel>(item, "Going"), true);
					}
				}
				else
				{
					button.SetActive(true);
					NGUITools.SetActive(sprite, false);
					button.label.text = LanguageManager.GetWord("StarWarView_400");
				}
				UILabel targetLabel = NGUITools.FindInChild<UILabel>(item, "target");
				if (sw != null && sw.state == 2)
				{
					targetLabel.text = string.Format(LanguageManager.GetWord("StarWarView_500"), vo.name);
				}
				else
				{
					// For example, a target of 10 with 3 done shows the name followed by (3/10).
					targetLabel.text = string.Format("{0}({1}/{2})", vo.name, progress, vo.target);
				}
				targetLabel.color = color;
				uint[][] reward = vo.reward;
				// Each row has four reward slots. Slot i is filled from reward[i], whose first
				// value is the goods id and second the count, and slots past the end of the reward
				// list are hidden.
				for (int i = 0; i < 4; i++)
				{
					GameObject slot = NGUITools.FindChild(item, "items/" + i);
					if (reward.Length > i)
					{
						ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(slot);
						itemContainer.initContainer();
						slot.SetActive(true);
						itemContainer.setGoods(reward[i][0], 0u, true);
						itemContainer.setItemCount(reward[i][1], true, false, null);
						itemContainer.updateGoodsSprite(true);
					}
					else
					{
						slot.SetActive(false);
					}
				}
				UISprite background = NGUITools.FindInChild<UISprite>(item, null);
				// Even and odd rows alternate between two background sprites.
				background.spriteName = ((index % 2 == 0) ? "liebiaodi2" : "liebiaodi1");
				index++;
			}
			// Rows left over from a longer earlier list are hidden, not destroyed, so a later
			// longer list can reuse them.
			if (this.items.Count > dataListByType.Count)
			{
				for (int j = dataListByType.Count; j < this.items.Count; j++)
				{
					this.items[j].SetActive(false);
				}
			}
			this.grid.Reposition();
		}

		private void OnTask(byte p, bool isAccept)
		{
			if (isAccept)
			{
				Singleton<StarWarControl>.Instance.TaskAccept(p);
			}
			else
			{
				Singleton<StarWarControl>.Instance.TaskCommit(p);
			}
		}

		private void OnCloseClick(GameObject obj)
		{
			this.CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			// The view stays hidden until initItems receives the requested task list and shows it
			// again.
			base.gameObject.SetActive(false);
			base.HandleAfterOpenView();
			this.updateMyAreaInfo();
			Singleton<StarWarControl>.Instance.GetTask();
		}

		public override void Update()
		{
			if (Time.realtimeSinceStartup > this.nextTime)
			{
				this.updateMyAreaInfo();
				// The countdown text and button state are rebuilt at most once per second, not
				// every frame.
				this.nextTime = Time.realtimeSinceStartup + 1f;
			}
		}
	}
}
