/*
 * Hosts the enhance window for one fashion item, with two tabs: enchanting and infusing. Each tab
 * is run by its own singleton sub-view, which is bound to a child object of this window.
 * OpenView(ot, fashionId) stores the requested tab and item. Init wires the close button and
 * toggles and hands the child objects to the sub-views. HandleAfterOpenView then selects the
 * starting tab, and the toggle callbacks show or hide the panels.
 */
using Com.Game.Module.Closet;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Closet
{
	class ClosetEnhanceView : BaseView<ClosetEnhanceView>
	{
		private UILabel labelTitle;
		private UIToggle togFumo;
		private UIToggle togInfuse;

		private uint fashionId = 0U;

		private OpenType ot;

		public enum OpenType
		{
			Fumo,
			Infuse
		};

		public override string url
		{
			get
			{
				return "UI/Closet/ClosetEnhanceView.assetbundle";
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

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			base.Init();

			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
			togFumo = this.FindInChild<UIToggle>("function/togFumo");
			togInfuse = this.FindInChild<UIToggle>("function/togInfuse");
			labelTitle = this.FindInChild<UILabel>("title");
			togInfuse.onStateChange = onToggleInfuse;
			togFumo.onStateChange = onToggleFumo;
			// Both panels start hidden; the infuse sub-view is opened once here with the current
			// fashionId and is afterwards only shown or hidden by its toggle.
			GameObject val = FindChild("fumo");
			val.SetActive(false);
			Singleton<ClosetFumoView>.Instance.gameObject = val;
			val = FindChild("infuse");
			Singleton<ClosetInfuseView>.Instance.gameObject = val;
			Singleton<ClosetInfuseView>.Instance.OpenView(fashionId);
			val.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			switch (ot)
			{
			case OpenType.Fumo:
				togFumo.value = true;
				break;
			case OpenType.Infuse:
				// A request for the infuse tab falls back to the enchant tab when function 218 is
				// not open, and the infuse toggle itself is hidden in that case.
				if (GameConfig.isFuncOpen(218))
				{
					togInfuse.value = true;
				}
				else
				{
					togFumo.value = true;
				}
				break;
			}

			togInfuse.SetActive(GameConfig.isFuncOpen(218));
		}

		protected override void HandleBeforeCloseView()
		{
			if (Singleton<ClosetInfuseView>.Instance.IsOpened)
			{
				Singleton<ClosetInfuseView>.Instance.CloseView();
			}
		}

		private void onToggleInfuse(bool state)
		{
			if (state)
			{
				Singleton<ClosetInfuseView>.Instance.gameObject.SetActive(true);
				// Showing the infuse panel refreshes its data each time, because the sub-view is
				// not reopened.
				Singleton<ClosetInfuseView>.Instance.UpdateInfo();
				labelTitle.text = LanguageManager.GetWord("ClosetEnhanceView_100");
			}
			else
			{
				Singleton<ClosetInfuseView>.Instance.gameObject.SetActive(false);
			}
		}

		void onToggleFumo(bool state)
		{
			if (state)
			{
				// The enchant sub-view is reopened with fashionId on every selection and closed on
				// deselection, unlike the infuse panel.
				Singleton<ClosetFumoView>.Instance.OpenView(fashionId);
				labelTitle.text = LanguageManager.GetWord("ClosetEnhanceView_200");
			}
			else
			{
				Singleton<ClosetFumoView>.Instance.CloseView();
			}
		}

		public void OpenView(OpenType ot,uint fashionId)
		{
			// Both fields are stored before OpenView() is called, because Init passes fashionId to
			// the infuse panel and HandleAfterOpenView reads ot.
			this.ot = ot;
			this.fashionId = fashionId;
			OpenView();
		}
	}
}
