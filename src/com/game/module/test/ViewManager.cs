using System.Collections.Generic;
using com.game.module.main;
using UnityEngine;

namespace com.game.module.test
{
	/// <summary>
	/// Keeps the open views in opening order, runs their Update every frame (Main calls Update),
	/// shows the money bar while a view that wants it is open, and hides or shows groups of views.
	/// The HUD is the views of ViewLayer.BaseLayer and LowLayer (the main screen); the screens are those of
	/// MiddleLayer to TopLayer.
	/// </summary>
	public class ViewManager
	{
		public static List<IView> openViewList = new List<IView>();

		/// <summary>
		/// Views hidden by HidePrevFullUI, still open.
		/// </summary>
		private static List<IView> prevHiddenList = new List<IView>();
		/// <summary>
		/// HUD views hidden by HideHudView or CloseAllView, still open.
		/// </summary>
		private static List<IView> hudHiddenList = new List<IView>();
		/// <summary>
		/// Set by CloseAllView: the HUD it hid comes back once no screen is open.
		/// </summary>
		private static bool showHudWhenFree;

		private static bool hasOpen;

		/// <summary>
		/// Whether a screen (not the HUD, a bound part or a top overlay) is open; worked out each
		/// frame and by CheckOpenStateTaskImmediately.
		/// </summary>
		public static bool HasOpen
		{
			get { return hasOpen; }
		}

		public static void Register(IView view)
		{
			if (!openViewList.Contains(view))
			{
				openViewList.Add(view);
			}
			if (view.IsShowMoney && !Singleton<MoneyView>.Instance.IsOpened)
			{
				Singleton<MoneyView>.Instance.OpenView();
			}
			resetAllDepth();
			CheckOpenStateTaskImmediately();
		}

		public static void UnRegister(IView view)
		{
			openViewList.Remove(view);
			prevHiddenList.Remove(view);
			hudHiddenList.Remove(view);
			if (view.IsShowMoney && Singleton<MoneyView>.Instance.IsOpened && !openViewList.Exists(v => v.IsShowMoney))
			{
				Singleton<MoneyView>.Instance.CloseView();
			}
			CheckOpenStateTaskImmediately();
		}

		public static void Update()
		{
			foreach (IView view in openViewList.ToArray())
			{
				if (view.IsOpened)
				{
					view.Update();
				}
			}
			CheckOpenStateTaskImmediately();
			if (showHudWhenFree && !hasOpen)
			{
				ShowHudView();
			}
		}

		public static void CheckOpenStateTaskImmediately()
		{
			hasOpen = openViewList.Exists(IsScreen);
		}

		private static bool IsHud(IView view)
		{
			return view.layerType == ViewLayer.BaseLayer || view.layerType == ViewLayer.LowLayer;
		}

		private static bool IsScreen(IView view)
		{
			return view.layerType >= ViewLayer.MiddleLayer && view.layerType <= ViewLayer.TopLayer;
		}

		/// <summary>
		/// Closes every open view but the HUD, the bound parts and exceptView; hideHud also hides the
		/// HUD until no screen is open.
		/// </summary>
		public static void CloseAllView(bool hideHud = true, IView exceptView = null)
		{
			foreach (IView view in openViewList.ToArray())
			{
				if (view != exceptView && !IsHud(view) && view.layerType != ViewLayer.NoneLayer && view.IsOpened)
				{
					view.CloseView();
				}
			}
			if (hideHud)
			{
				HideHudView();
				showHudWhenFree = true;
			}
		}

		/// <summary>
		/// Hides the screens opened before view; hideHud hides the HUD too.
		/// </summary>
		public static void HidePrevFullUI(IView view, bool hideHud)
		{
			foreach (IView other in openViewList.ToArray())
			{
				if (other != view && IsScreen(other))
				{
					Hide(other, prevHiddenList);
				}
			}
			if (hideHud)
			{
				HideHudView();
			}
		}

		/// <summary>
		/// Shows again the screens hidden by HidePrevFullUI.
		/// </summary>
		public static void ShowPrevFullUI()
		{
			Show(prevHiddenList);
		}

		public static void ShowHudView()
		{
			showHudWhenFree = false;
			Show(hudHiddenList);
		}

		public static void HideHudView()
		{
			showHudWhenFree = false;
			foreach (IView view in openViewList.ToArray())
			{
				if (IsHud(view))
				{
					Hide(view, hudHiddenList);
				}
			}
		}

		private static void Hide(IView view, List<IView> list)
		{
			if (view.gameObject != null && view.gameObject.activeSelf)
			{
				view.gameObject.SetActive(false);
				list.Add(view);
			}
		}

		private static void Show(List<IView> list)
		{
			foreach (IView view in list)
			{
				if (view.IsOpened && view.gameObject != null)
				{
					view.gameObject.SetActive(true);
				}
			}
			list.Clear();
		}

		/// <summary>
		/// Orders the panels of the open views: by layer, then by opening order.
		/// </summary>
		public static void resetAllDepth()
		{
			for (int i = 0; i < openViewList.Count; i++)
			{
				IView view = openViewList[i];
				if (view.gameObject == null || view.layerType == ViewLayer.NoneLayer)
				{
					continue;
				}
				UIPanel panel = view.gameObject.GetComponent<UIPanel>();
				if (panel != null)
				{
					panel.depth = (int)view.layerType * 1000 + i * 10;
				}
			}
		}
	}
}
