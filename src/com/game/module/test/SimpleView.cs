using UnityEngine;

namespace com.game.module.test
{
	/// <summary>
	/// A part of a view made with new and bound to an existing object by buildView. Show and Hide
	/// switch it on and off; it listens to its modes (OnRegiest) only while shown.
	/// </summary>
	public class SimpleView
	{
		public GameObject view;
		public bool isInit;
		public bool visible;

		public GameObject gameObject
		{
			get { return view; }
		}

		public virtual ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		public virtual ViewType viewType
		{
			get { return ViewType.NormalView; }
		}

		public virtual int panelID
		{
			get { return 0; }
		}

		public void buildView(GameObject go)
		{
			view = go;
			visible = go != null && go.activeSelf;
			Init();
			isInit = true;
			if (visible)
			{
				OnRegiest();
			}
		}

		public virtual void Show()
		{
			if (view != null)
			{
				view.SetActive(true);
			}
			if (!visible)
			{
				visible = true;
				OnRegiest();
			}
			HandleOnShow();
		}

		public virtual void Hide()
		{
			if (view != null)
			{
				view.SetActive(false);
			}
			if (visible)
			{
				visible = false;
				OnRemove();
			}
			HandleOnHide();
		}

		protected virtual void Init()
		{
		}

		/// <summary>
		/// 注册事件
		/// </summary>
		protected virtual void OnRegiest()
		{
		}

		/// <summary>
		/// 移除事件
		/// </summary>
		protected virtual void OnRemove()
		{
		}

		protected virtual void HandleOnShow()
		{
		}

		protected virtual void HandleOnHide()
		{
		}

		public virtual void DataUpdated(object sender, int code)
		{
		}

		/// <summary>
		/// Called by the owning view's Update.
		/// </summary>
		public virtual void Update()
		{
		}

		/// <summary>
		/// The owning view clears its parts as it goes (ClosetView.Destroy): a shown part stops listening.
		/// </summary>
		public virtual void Clear()
		{
			if (visible)
			{
				visible = false;
				OnRemove();
			}
		}

		public T FindInChild<T>(string path = null) where T : Component
		{
			return NGUITools.FindInChild<T>(view, path);
		}

		public GameObject FindChild(string path)
		{
			return NGUITools.FindChild(view, path);
		}
	}
}
