using com.game.manager;
using Com.Game.Module.Tips;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.game.module.test
{
	/// <summary>
	/// Base of the screens. A view with a url loads its layout through AssetManager, puts it under
	/// its layer of ViewTree.go and runs Init once per root object; a view without url is a part
	/// of another view, bound by setting gameObject, which runs its Init on that root (its host
	/// may then call it before opening it). OpenView registers the view with ViewManager,
	/// which calls Update every frame until CloseView.
	/// </summary>
	public class BaseView<T> : Singleton<T>, IView where T : new()
	{
		private GameObject _gameObject;
		/// <summary>
		/// The root object Init last ran on; a newly bound or reloaded root runs Init again.
		/// </summary>
		private GameObject initedObject;
		private bool isOpened;
		private Vector3 clickWorldPos;

		/// <summary>
		/// Called once by a view when its content is ready, for the guide waiting on it.
		/// </summary>
		public OpenViewGuideDelegate updateCallback;
		public OpenViewGuideDelegate AfterCloseGuideDelegate;
		/// <summary>
		/// The button the guide points at in this view.
		/// </summary>
		public Button guideButton;
		public PopupRule popupRule;
		/// <summary>
		/// Set by a view while the running guide may close it (its request went out).
		/// </summary>
		public bool IsGuideClose;
		public TweenPlay showTween;

		public GameObject gameObject
		{
			get { return _gameObject; }
			set
			{
				_gameObject = value;
				if (value != null && string.IsNullOrEmpty(url) && initedObject != value)
				{
					initedObject = value;
					Init();
				}
			}
		}

		public Transform transform
		{
			get { return _gameObject == null ? null : _gameObject.transform; }
		}

		public bool IsOpened
		{
			get { return isOpened; }
		}

		/// <summary>
		/// Whether Init has run on the current root object.
		/// </summary>
		public bool isInit
		{
			get { return _gameObject != null && initedObject == _gameObject; }
		}

		/// <summary>
		/// 界面资源路径; none for a view bound into another view
		/// </summary>
		public virtual string url
		{
			get { return null; }
		}

		public virtual ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public virtual ViewType viewType
		{
			get { return ViewType.NormalView; }
		}

		public virtual int panelID
		{
			get { return 0; }
		}

		/// <summary>
		/// 关闭时是否销毁界面
		/// </summary>
		public virtual bool isDestroy
		{
			get { return false; }
		}

		public virtual bool IsShowMoney
		{
			get { return false; }
		}

		public virtual bool IsFullUI
		{
			get { return false; }
		}

		public virtual bool IsCloseCantrol
		{
			get { return true; }
		}

		public virtual bool waiting
		{
			get { return true; }
		}

		public virtual bool IsAdaptive
		{
			get { return false; }
		}

		public virtual bool MoneyViewChangePosition
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the layout goes first in the loading queue; loading is immediate here.
		/// </summary>
		public virtual bool isFastestAssetBundleLoad
		{
			get { return true; }
		}

		public virtual ShowTweenType isShowTween
		{
			get { return ShowTweenType.NONE; }
		}

		protected virtual bool IsNeedGC
		{
			get { return false; }
		}

		protected virtual bool FirstOpen
		{
			get { return false; }
		}

		protected virtual UISprite Mask
		{
			get { return null; }
		}

		public virtual void OpenView()
		{
			if (_gameObject == null)
			{
				if (string.IsNullOrEmpty(url))
				{
					return;
				}
				// A layout already loaded comes back before LoadAsset returns, so the view is open
				// (and Init has run) when OpenView returns.
				AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack);
				return;
			}
			ShowView();
		}

		private void LoadViewCallBack(GameObject prefab)
		{
			if (prefab == null)
			{
				Debug.LogError("界面资源加载失败: " + url);
				return;
			}
			if (_gameObject == null)
			{
				GameObject go = Object.Instantiate(prefab);
				go.name = prefab.name;
				go.transform.parent = ViewTree.GetLayer(layerType).transform;
				_gameObject = go;
			}
			ShowView();
		}

		private void ShowView()
		{
			_gameObject.SetActive(true);
			if (initedObject != _gameObject)
			{
				initedObject = _gameObject;
				Init();
				// A view that hides itself in Init is shown by its opening.
				_gameObject.SetActive(true);
			}
			if (!isOpened)
			{
				isOpened = true;
				ViewManager.Register(this);
				RegisterUpdateHandler();
			}
			if (isShowTween != ShowTweenType.NONE)
			{
				AddOpenTween();
			}
			HandleAfterOpenView();
		}

		public virtual void CloseView()
		{
			if (!isOpened)
			{
				return;
			}
			HandleBeforeCloseView();
			CancelUpdateHandler();
			isOpened = false;
			if (_gameObject != null)
			{
				_gameObject.SetActive(false);
			}
			ViewManager.UnRegister(this);
			if (AfterCloseGuideDelegate != null)
			{
				OpenViewGuideDelegate callback = AfterCloseGuideDelegate;
				AfterCloseGuideDelegate = null;
				callback();
			}
			if (IsNeedGC)
			{
				GC();
			}
			if (isDestroy)
			{
				// what its Init listened to goes with it (the bag listens there and on opening); its
				// Clear lets go of what it docked into its root (the bag's equipment list) first
				CancelUpdateHandler();
				Clear();
				Destroy();
			}
		}

		/// <summary>
		/// 初始化界面, once per root object
		/// </summary>
		protected virtual void Init()
		{
		}

		protected virtual void HandleAfterOpenView()
		{
		}

		protected virtual void HandleBeforeCloseView()
		{
		}

		public virtual void RegisterUpdateHandler()
		{
		}

		public virtual void CancelUpdateHandler()
		{
		}

		public virtual void DataUpdated(object sender, int code)
		{
		}

		/// <summary>
		/// Every frame while the view is open.
		/// </summary>
		public virtual void Update()
		{
		}

		public virtual void OnReConnect()
		{
		}

		public override void Clear()
		{
		}

		/// <summary>
		/// Drops the root object; the next OpenView loads the layout again and runs Init.
		/// </summary>
		public virtual void Destroy()
		{
			if (_gameObject != null)
			{
				Object.Destroy(_gameObject);
				_gameObject = null;
			}
		}

		public virtual void DestroyTest()
		{
			Destroy();
		}

		public virtual void DestoryHelp()
		{
			if (!isOpened)
			{
				Destroy();
			}
		}

		protected virtual void GC()
		{
			Resources.UnloadUnusedAssets();
		}

		public virtual void SelfAdaptive()
		{
		}

		public virtual float GetPanelWidth()
		{
			return 0f;
		}

		public virtual float GetPanelHeight()
		{
			return 0f;
		}

		protected virtual void AddOpenTween()
		{
			if (showTween != null)
			{
				showTween.PlayForward();
			}
		}

		/// <summary>
		/// Where the click that opened the view hit, for placing a popup next to it.
		/// </summary>
		public void SetClickWorldPos(float x, float y)
		{
			clickWorldPos = new Vector3(x, y, 0f);
		}

		public T1 FindInChild<T1>(string path = null) where T1 : Component
		{
			return NGUITools.FindInChild<T1>(_gameObject, path);
		}

		public GameObject FindChild(string path)
		{
			return NGUITools.FindChild(_gameObject, path);
		}
	}
}
