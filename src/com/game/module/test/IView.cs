using UnityEngine;

namespace com.game.module.test
{
	/// <summary>
	/// 界面枚举
	/// </summary>
	public enum ViewLayer
	{
		/// <summary>
		///场景层
		/// </summary>
		BaseLayer,
		/// <summary>
		///低层
		/// </summary>
		LowLayer,
		/// <summary>
		///中层
		/// </summary>
		MiddleLayer,
		/// <summary>
		///高层
		/// </summary>
		HighLayer,
		/// <summary>
		///点要最高层
		/// </summary>
		TopLayer,
		/// <summary>
		///顶层UI(最后Hud的最后一层)
		/// </summary>
		TopUILabyer,
		/// <summary>
		/// 不属于以上任何层
		/// </summary>
		NoneLayer,
	}

	/// <summary>
	/// 界面类型枚举
	/// </summary>
	public enum ViewType
	{
		/// <summary>
		///默认界面
		/// </summary>
		NormalView,
		/// <summary>
		///战斗界面
		/// </summary>
		BattleView,
		/// <summary>
		///场景界面
		/// </summary>
		CityView = 3,
	}

	/// <summary>
	/// Contract that every managed UI screen follows: a layer, an open/close lifecycle, and
	/// data-update hooks.
	/// </summary>
	public interface IView
	{
		/// <summary>
		/// Settable, so the root object can be assigned after the view instance exists.
		/// </summary>
		GameObject gameObject{get;set;}
		Transform transform{get;}
		/// <summary>
		/// 界面层数
		/// </summary>
		ViewLayer layerType { get; }

		/// <summary>
		/// Whether the view covers the whole screen.
		/// </summary>
		bool IsFullUI { get; }

		void CloseView();

		void OpenView();

		void Update();
		
		void RegisterUpdateHandler();
		
		/// <summary>
		/// Has the same shape as DataUpateHandler, so it can be registered directly as that
		/// handler.
		/// </summary>
		void DataUpdated(object sender, int code);
		
		void CancelUpdateHandler();

		/// <summary>
		/// Called after the network reconnects, so the view can refresh its state.
		/// </summary>
		void OnReConnect();
		
		bool IsOpened {get;}
		/// <summary>
		/// 是否关闭view即释放view的控制权
		/// </summary>
		bool IsCloseCantrol {get;}

		/// <summary>
		/// Clear and Destroy are declared separately: Clear resets state, while Destroy tears the
		/// view down.
		/// </summary>
		void Clear();

		void Destroy();

		void DestoryHelp();

        bool IsShowMoney { get; }

		/// <summary>
		/// Resource path that the view's assets are loaded from.
		/// </summary>
		string url { get; }
	}
}
