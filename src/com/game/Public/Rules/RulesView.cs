/*
 * A single shared rules popup, shown either with a given title and text or with a panel id whose
 * config row supplies the rules text. ShowWindow stores the inputs and calls OpenView. The first
 * open loads the prefab asynchronously, then instantiates it under ViewTree.go and runs Init to
 * find the widgets. Later opens reactivate the same object, reset the scroll position and refill
 * it through UpdateInfo. CloseView hides the popup, clears title and text, and runs the close
 * callback once.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module;

namespace com.game.Public.Rules
{
    /// <summary>
    /// 规则查看界面
    /// </summary>
	public class RulesView
	{
		public static RulesView instance = new RulesView();

		/// <summary>
		/// Static, so the loaded prefab is cached across instances and later loads skip the asset
		/// request.
		/// </summary>
		protected static GameObject viewPrefab;
		protected GameObject gameObject;

		protected Button btnClose;
	
		protected UILabel labTips;
		protected UILabel labTitle;

	
		private UISprite bg;
		private UISprite bg2;
		/// <summary>
		/// Captured once in Init and restored on every reopen so the tips scroll view starts at its
		/// original position.
		/// </summary>
		private Vector2 Initpos = Vector2.zero;
		private Vector3  InitScrollPos = Vector3.zero;
		private UIScrollView tipScrollview;
		private UIPanel scrollPanel;

		protected static string url
		{
			get
			{
				return "UI/Rules/RulesView.assetbundle";
			}
		}
		
		public bool visible
		{
			get
			{ 
				if(null !=  gameObject)
				{
					return gameObject.activeSelf;
				}
				return false;
			}
			
			set
			{ 
				if(null != gameObject)
				{
					gameObject.SetActive(value);
				}
			}
		}
		
		
		private int panelId;
		public int PanelId
		{
			get
			{ 
				return panelId;
			}
			
			set
			{ 
				panelId = value;
			}
		}
		
		private string   title;
		public  string   Title
		{
			get
			{ 
				return title;
			}
			
			set
			{ 
				title = value;
			}
		}
		
		
		private string    text;
		public  string    Text
		{
			get
			{ 
				return text;
			}
			
			set
			{ 
				text = value;
			}
		}

		private ClosedCallback viewCloseCallback;
		
		public ClosedCallback ViewClosedCallback
		{
			get
			{
				return viewCloseCallback;
			}
			set
			{
				viewCloseCallback = value;
			}
		}
		

		protected virtual void Init()
		{
			UIPanel panel = gameObject.GetComponent<UIPanel>();
			panel.depth = 60001;
			btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
			labTips = NGUITools.FindInChild<UILabel>(gameObject, "tip/tip");
			labTitle = NGUITools.FindInChild<UILabel>(gameObject, "title_bg/title");

			bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
			bg2 = NGUITools.FindInChild<UISprite>(gameObject, "bg2");

			tipScrollview = NGUITools.FindInChild<UIScrollView>(gameObject, "tip");
			scrollPanel   = tipScrollview.GetComponent<UIPanel>();

			Initpos       = scrollPanel.clipOffset;
			InitScrollPos = tipScrollview.gameObject.transform.position;



			// The close button's click handler leads to CloseView.
			btnClose.onClick = CloseOnClick;

			UpdateInfo();
		}
		
		protected void UpdateInfo()
		{
			// 未设置标题、内容的时候从配表读取对应ID读取
			labTips.text = string.Empty;
			// Explicit text takes priority, and the title is then used as given, even if null;
			// otherwise the config row for PanelId and a default title are used.
			if (Text != null && Text.Length > 0)
			{
				labTips.text = string.Format("[5e4641]{0}[-]", Text);
				labTitle.text = Title;
			}
			else
			{
				SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)PanelId);
				// A rules value of "0" leaves the label empty.
				if (vo != null && vo.rules != "0")
				{
					labTips.text = string.Format("[5e4641]{0}[-]", vo.rules);
				}
				if (string.IsNullOrEmpty(Title))
				{
					labTitle.text = LanguageManager.GetWord("RulesView_100");
				}
				else
				{
					labTitle.text = Title;
				}
			}

			// Background height is the label height plus 150, clamped to 308..450. For example,
			// 100 gives 250, clamped to 308; 200 gives 350; 400 gives 550, clamped to 450. bg2
			// stays 64 shorter, so 308 gives 244.
			int height = labTips.height + 150;
			bg.height = height < 450 ? (height < 308 ? 308 : height) : 450;
			bg2.height = bg.height - 64;
			
			SetToLayerTopUI();
		}
		
		protected void SetToLayerTopUI()
		{
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
		}
		
		
		protected void CloseOnClick(GameObject go)
		{
			CloseView();
		}
		
		//按钮内容描述
		public void ShowWindow(string title, string content, ClosedCallback callback = null)
		{	
			this.Title = title;
			this.Text = content;
			this.ViewClosedCallback = callback;
			OpenView();
		}
		
		public void ShowWindow(string title, int panel, ClosedCallback callback = null)
		{
			this.Title = title;
			this.PanelId = panel;
			this.ViewClosedCallback = callback;
			OpenView();
		}
		
		
		/// <summary>
		/// Title is not set here; after a close it is null, so the default title word is shown.
		/// </summary>
		public void ShowWindow(int panel, ClosedCallback callback = null)
		{
			this.PanelId = panel;
			this.ViewClosedCallback = callback;
			OpenView();
		}
		
		protected virtual void LoadViewCallBack(GameObject prefab)
		{
			// Only the first completed load creates the view; later callbacks just reapply the
			// layer.
			if(null == viewPrefab)
			{
				viewPrefab    = prefab;
				CreateView();
			}

			SetToLayerTopUI();
		}
		
		protected virtual void CreateView()
		{
			gameObject  =  NGUITools.AddChild(ViewTree.go, viewPrefab);
			gameObject.SetActive(true);

			Init();
		}
		
		protected virtual void LoadView()
		{
			if(null == viewPrefab)
			{
				AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack, null, true, true, true, false, true);
			}
			else
			{
				CreateView();
			}
		}
		
		protected virtual void OpenView()
		{
			// Reopening reuses the object but resets the scroll and refreshes the content, since
			// the inputs may have changed.
			if(null == gameObject)
			{
				LoadView();
			}
			else
			{
				gameObject.SetActive(true);
				scrollPanel.clipOffset = Initpos;
				tipScrollview.gameObject.transform.position = InitScrollPos;
				UpdateInfo();
			}
		}
		
		protected virtual void CloseView()
		{
			// Clearing text and title stops a later call that passes only an id from showing stale
			// content.
			Text =  null;
			Title = null; 
			gameObject.SetActive(false);

			//调用关闭回调, 按钮回调
			if(null != ViewClosedCallback)
			{
				ViewClosedCallback();
				// Cleared after calling so the callback fires once per show.
				ViewClosedCallback = null;
			}
		}
	}
}
