/*
 * Lets Lua open, close and query C# screens by name. OpenByLua builds one BaseLuaView per name on
 * first use and reuses it afterwards; the constructor reads the view's settings from Lua once.
 * Every override passes the view name to the matching MyXLua hook, so the Lua side keeps each
 * screen's state under that name.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Hotfix;

namespace com.game.module.test
{
	/// <summary>
	/// A screen written in Lua, one view a name: its layout, layer and flags come from the Lua side
	/// (BaseLuaViewGetVariables), and each step of its life calls the Lua hook of that name.
	/// </summary>
	public class BaseLuaView : BaseView<BaseLuaView>
	{
		/// <summary>
		/// One view per name, kept for the life of the process; nothing here removes an entry.
		/// </summary>
		private static Dictionary<string, BaseLuaView> views = new Dictionary<string, BaseLuaView>();

		private readonly string viewName;
		private readonly string _url;
		private readonly int _layerType;
		private readonly int _viewType;
		private readonly bool _isDestroy;
		private readonly bool _isShowMoney;
		private readonly int _panelID;

		/// <summary>
		/// This constructor leaves viewName null and every setting at its default.
		/// </summary>
		public BaseLuaView()
		{
		}

		private BaseLuaView(string viewName)
		{
			this.viewName = viewName;
			// Settings are read once, at creation; later changes on the Lua side don't reach a
			// view that already exists.
			MyXLua.BaseLuaViewGetVariables(viewName, out _url, out _layerType, out _viewType, out _isDestroy, out _isShowMoney, out _panelID);
		}

		public override string url
		{
			get { return _url; }
		}

		public override ViewLayer layerType
		{
			// The Lua int is cast straight to ViewLayer, so it must match one of its values.
			get { return (ViewLayer)_layerType; }
		}

		public override ViewType viewType
		{
			get { return (ViewType)_viewType; }
		}

		public override bool isDestroy
		{
			get { return _isDestroy; }
		}

		public override bool IsShowMoney
		{
			get { return _isShowMoney; }
		}

		public override int panelID
		{
			get { return _panelID; }
		}

		protected override void Init()
		{
			MyXLua.BaseLuaViewInit(viewName, gameObject);
		}

		protected override void HandleAfterOpenView()
		{
			MyXLua.BaseLuaViewHandleAfterOpenView(viewName);
		}

		protected override void HandleBeforeCloseView()
		{
			MyXLua.BaseLuaViewHandleBeforeCloseView(viewName);
		}

		public override void RegisterUpdateHandler()
		{
			MyXLua.BaseLuaViewRegisterUpdateHandler(viewName);
		}

		public override void CancelUpdateHandler()
		{
			MyXLua.BaseLuaViewCancelUpdateHandler(viewName);
		}

		public override void Destroy()
		{
			MyXLua.BaseLuaViewDestroy(viewName);
			// The Lua hook runs first, then the base Destroy.
			base.Destroy();
		}

		public static void OpenByLua(string viewName)
		{
			BaseLuaView view;
			if (!views.TryGetValue(viewName, out view))
			{
				view = new BaseLuaView(viewName);
				views[viewName] = view;
			}
			view.OpenView();
		}

		public static void CloseByLua(string viewName)
		{
			BaseLuaView view;
			// An unknown name does nothing.
			if (views.TryGetValue(viewName, out view))
			{
				view.CloseView();
			}
		}

		public static bool CheckIsOpened(string viewName)
		{
			BaseLuaView view;
			// False for a name that was never opened.
			return views.TryGetValue(viewName, out view) && view.IsOpened;
		}
	}
}
