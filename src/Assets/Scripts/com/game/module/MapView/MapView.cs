/*
 * Builds the map window, where two toggles switch between the current-map and world-map sub-views,
 * whose root objects are bound in Init, and both close buttons go through CloseView. A third
 * button opens FenXianView only at level 40 or above, and otherwise shows a localized message.
 * After opening, the view asks SystemSettingMode for the player's instance. When that mode reports
 * UPDATE_LINE, the button label is rewritten with the line count. Handlers on MapMode and
 * SystemSettingMode are added and removed in matching pairs.
 */
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.SystemSetting;

namespace Assets.Scripts.com.game.module.MapView
{
	class MapView : BaseView<MapView>
	{
		private bool openWorldMap = true;
		private Button btnFenXian;
		private GameObject fenXianView;
		private UILabel lblFenXian;
		private UILabel fenxianTitle;

		private Button btn_close1;
		private Button btn_close2;

		public override string url
		{
			get
			{
				return "UI/Map/MapView.assetbundle";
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
				return false;
			}
		}
		
		protected override void  Init()
		{
			FindInChild<UIToggle>("toggleCur").onStateChange = onToggleCur;
			FindInChild<UIToggle>("toggleWorld").onStateChange = onToggleWorld;
			
			// Binding the sub-view singletons to these children makes their OpenView and CloseView
			// act on parts of this window, so it must happen before either toggle is used.
			Singleton<SubCurMapView>.Instance.gameObject =  FindChild("curMap");
			Singleton<SubWorldMapView>.Instance.gameObject = FindChild("worldMap");

			btn_close1 = FindInChild<Button>("curMap/btnClose");
			btn_close2 = FindInChild<Button>("worldMap/btnClose");
			
			btn_close1.onClick = delegate(GameObject o) {
				CloseView();
			};
			
			btn_close2.onClick = delegate(GameObject o) {
				CloseView();
			};

			btnFenXian = FindInChild<Button>("fenxianButton");
			fenxianTitle = FindInChild<UILabel>("fenxianTitle");

			// The level check runs on each click, not at Init: a level 39 player gets the
			// MapView_100 message, while a level 40 player gets FenXianView.
			btnFenXian.onClick = delegate (GameObject go) { 
					if (MeVo.instance.Level >= 40)
					{ 
						Singleton<FenXianView>.Instance.OpenView();
					}
					else
					{
						MessageManager.Show(LanguageManager.GetWord("MapView_100"));
					}
				};
			lblFenXian = FindInChild<UILabel>("fenxianButton/Label");
			// Placeholder text that UpdateMyInstance overwrites once line data arrives.
			lblFenXian.text = LanguageManager.GetWord("MapView_200");
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
			Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		/// <summary>
		/// Code 40000 from MapMode closes the whole map, sub-views included; the map's lines (4_32,
		/// asked on open) show on the line button.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			// Code 40000 closes the view only when MapMode sends it, while UPDATE_LINE is accepted
			// from either subscribed mode.
			if (sender == Singleton<global::com.game.module.map.MapMode>.Instance && code == 40000)
			{
				CloseView();
			}
			else if (code == Com.Game.Module.SystemSetting.SystemSettingMode.UPDATE_LINE)
			{
				UpdateMyInstance();
			}
		}

		protected override void HandleAfterOpenView()
		{
			// The reply comes back later through DataUpdated as UPDATE_LINE, so the label is not
			// filled in synchronously.
			Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.RequestMy_instance();
		}
		
		/// <summary>
		/// Receives the toggle's new state: true opens the sub-view and false closes it.
		/// </summary>
		private void onToggleCur(bool state)
		{
			if (state)
			{
				Singleton<SubCurMapView>.Instance.OpenView();
			}
			else
			{
				Singleton<SubCurMapView>.Instance.CloseView();
			}
		}
		
		private void onToggleWorld(bool state)
		{
			if (state)
			{
				Singleton<SubWorldMapView>.Instance.OpenView();
			}
			else
			{
				Singleton<SubWorldMapView>.Instance.CloseView();
			}
		}
		
		public override void Clear()
		{
			// Only the current-map sub-view is cleared here, and the world-map sub-view keeps its
			// state.
			Singleton<SubCurMapView>.Instance.Clear();
			openWorldMap = true;
		}
		
		public override void CloseView()
		{
			// Child views are closed before the base close, so none stays open after the window
			// goes away.
			Singleton<FenXianView>.Instance.CloseView();
			Singleton<SubCurMapView>.Instance.CloseView();
			Singleton<SubWorldMapView>.Instance.CloseView();
			base.CloseView();
		}

		public void UpdateMyInstance()
		{
			uint curServerId = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.My_instance;
			int lineCount = 0;
			lineCount = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.getListNum(curServerId);
			// With 3 lines for the instance, the label reads "3" followed by the MapView_300 word.
			lblFenXian.text = (lineCount).ToString() + LanguageManager.GetWord("MapView_300");
		}
	}
}
