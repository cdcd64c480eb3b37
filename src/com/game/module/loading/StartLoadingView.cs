using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.loading
{
	/// <summary>
	/// The loading screen of a map change: its bar runs towards the target SetProgress gives, then
	/// to the end once every loader in loaderList has loaded. The map's callback closes it.
	/// </summary>
	public class StartLoadingView : BaseView<StartLoadingView>
	{
		public List<AssetBundleLoader> loaderList = new List<AssetBundleLoader>();

		private UISlider progressBar;
		private UILabel progressLabel;
		private float progress;
		private float speed = 1f;
		private int maxProgress = 100;

		public override string url
		{
			get { return "UI/Loading/StartLoadingView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		protected override void Init()
		{
			progressBar = FindInChild<UISlider>("progress");
			progressLabel = FindInChild<UILabel>("progress/label");
		}

		protected override void HandleAfterOpenView()
		{
			progress = 0f;
			ShowProgress();
		}

		/// <summary>
		/// speed: the part of the bar run per second; maxProgress: the percent the bar stops at
		/// while loaders are still loading.
		/// </summary>
		public void SetProgress(float speed, int maxProgress)
		{
			this.speed = speed;
			this.maxProgress = maxProgress;
		}

		public override void Update()
		{
			float target = loaderList.TrueForAll(loader => loader == null || loader.state != DownLoadState.Init && loader.state != DownLoadState.Loading) ? 100f : maxProgress;
			progress = Mathf.MoveTowards(progress, target, speed * 100f * Time.deltaTime);
			ShowProgress();
		}

		private void ShowProgress()
		{
			progressBar.value = progress / 100f;
			progressLabel.text = (int)progress + "%";
		}
	}
}
