using com.game.manager;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.Public.Confirm
{
	/// <summary>
	/// A dialog with a message and an OK button, with a cancel and a close button when the dialog
	/// has them; each button closes the dialog and runs its callback. One ConfirmView per shown
	/// dialog (see ConfirmMgr); the layout is loaded once for all of them.
	/// </summary>
	public class ConfirmView
	{
		public const string OK_CANCEL = ConfirmCommands.OK_CANCEL;

		/// <summary>
		/// Commands named for the dialog kinds.
		/// </summary>
		public class ConfirmType
		{
			public const string OkCancel = ConfirmCommands.OK_CANCEL;
		}

		protected static GameObject viewPrefab;

		public GameObject gameObject;
		public bool isOpen;

		/// <summary>
		/// The command the dialog is for (ConfirmCommands).
		/// </summary>
		public string cmd;
		public string message;
		public string okText;
		public string cancelText;
		public bool showCancel;
		public bool showClose;
		public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
		public ClickCallback okClickedCallback;
		public ClickCallback cancelClickedCallback;
		public ClickCallback closeClickedCallback;

		/// <summary>
		/// The message label.
		/// </summary>
		public UILabel labTips;
		private Button okButton;
		private Button cancelButton;
		private Button closeButton;

		protected static string url
		{
			get { return "UI/Confirm/ConfirmView.assetbundle"; }
		}

		public ConfirmView()
		{
		}

		protected virtual void Init()
		{
			labTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/tip");
			okButton = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_queding");
			cancelButton = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_quxiao");
			closeButton = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_close");
			okButton.onClick = OkOnClick;
			cancelButton.onClick = CancelOnClick;
			closeButton.onClick = CloseOnClick;
		}

		protected virtual void UpdateInfo()
		{
			labTips.text = message;
			labTips.alignment = alignment;
			okButton.label.text = string.IsNullOrEmpty(okText) ? LanguageManager.GetWord("ConfirmView.Ok") : okText;
			cancelButton.label.text = string.IsNullOrEmpty(cancelText) ? LanguageManager.GetWord("ConfirmView.Cancel") : cancelText;
		}

		protected void AdjustButtons()
		{
			cancelButton.gameObject.SetActive(showCancel);
			closeButton.gameObject.SetActive(showClose);
		}

		protected virtual void OkOnClick(GameObject go)
		{
			CloseView();
			if (okClickedCallback != null)
			{
				okClickedCallback();
			}
		}

		protected virtual void CancelOnClick(GameObject go)
		{
			CloseView();
			if (cancelClickedCallback != null)
			{
				cancelClickedCallback();
			}
		}

		protected virtual void CloseOnClick(GameObject go)
		{
			CloseView();
			if (closeClickedCallback != null)
			{
				closeClickedCallback();
			}
		}

		/// <summary>
		/// Called by ConfirmMgr once the fields are set.
		/// </summary>
		protected virtual void OpenView()
		{
			isOpen = true;
			LoadView();
		}

		public void Show()
		{
			OpenView();
		}

		protected virtual void LoadView()
		{
			if (null == viewPrefab)
			{
				AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack);
			}
			else
			{
				CreateView();
			}
		}

		protected virtual void LoadViewCallBack(GameObject prefab)
		{
			if (null == viewPrefab)
			{
				viewPrefab = prefab;
				CreateView();
			}
			SetToLayerTopUI();
		}

		protected virtual void CreateView()
		{
			gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
			gameObject.SetActive(true);
			Init();
			UpdateInfo();
			AdjustButtons();
		}

		public virtual void CloseView()
		{
			isOpen = false;
			if (gameObject != null)
			{
				Object.Destroy(gameObject);
				gameObject = null;
			}
		}

		/// <summary>
		/// Draws the dialog with the top UI camera, over every view.
		/// </summary>
		protected void SetToLayerTopUI()
		{
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
		}

		/// <summary>
		/// Draws the dialog with the camera of the views.
		/// </summary>
		public void SetToLayerViewport()
		{
			NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
		}
	}
}
