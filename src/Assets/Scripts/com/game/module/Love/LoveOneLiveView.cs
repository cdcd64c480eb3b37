/*
 * Defines a city-type view on no layer whose Init looks up two portrait sprites, two name labels,
 * an info label, two labels on the right side and a button by child path, and keeps them in
 * fields. The open, close and data-update overrides have empty bodies, so after Init these widgets
 * keep whatever the loaded asset gives them.
 */
using com.game.data;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.Bag;

namespace Assets.Scripts.com.game.module.Love
{
	class LoveOneLiveView:BaseView<LoveOneLiveView>
	{
		public override string url
		{
			get
			{
				return "UI/Love/LoveOneLiveView.assetbundle";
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
                return ViewLayer.NoneLayer;
            }
        }


		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}


		protected override void Init()
		{
			// The two portraits sit under "left/love", and each has its own "Label" child that
			// holds a player name.
			weddingPicture1 = FindInChild<UISprite>("left/love/icon1");
			weddingPicture2 = FindInChild<UISprite>("left/love/icon2");
			playerName1 = FindInChild<UILabel>("left/love/icon1/Label");
			playerName2 = FindInChild<UILabel>("left/love/icon2/Label");
			marriageInfo = FindInChild<UILabel>("left/info");
			// Widgets on the right side: two labels and the button stored as getAwardButton.
			fightingLabel = FindInChild<UILabel>("right/fighting");
			attLabel = FindInChild<UILabel>("right/att");
			getAwardButton = FindInChild<UIButton>("right/btnShake");

		}

		protected override void HandleAfterOpenView ()
		{

		}

		protected override void HandleBeforeCloseView ()
		{

		}

		public override void RegisterUpdateHandler ()
		{
		}

		public override void CancelUpdateHandler ()
		{
		}

		public override void DataUpdated (object sender, int code){
		
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
		
		}

		/// <summary>
		/// Of these fields, Init assigns every one except item.
		/// </summary>
		private UISprite weddingPicture1,weddingPicture2;
		private UILabel playerName1,playerName2,marriageInfo,fightingLabel,attLabel;
		private ItemContainer item;
		private UIButton getAwardButton;


	}

}
