using Assets.Scripts.com.game.module.Role.Fame;
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena screen: opens on its main page, or on the page a caller names (the fame screen opens
    /// page 4, which holds the fame page).
    /// </summary>
    public class ArenaView : BaseView<ArenaView>
    {
        private int page;

        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        public void OpenArenaMainView()
        {
            OpenView(0);
        }

        public void OpenView(int page)
        {
            this.page = page;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            Singleton<FameView>.Instance.gameObject = FindChild("fame");
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("page").text = page.ToString();
            if (page == 4)
            {
                Singleton<FameView>.Instance.OpenView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<FameView>.Instance.CloseView();
        }
    }
}
