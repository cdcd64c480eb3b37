using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    /// <summary>
    /// The gold hit fight screen; its failure panel opens when the hero dies on map 0.
    /// </summary>
    public class GoldHitMainView : BaseView<GoldHitMainView>
    {
        public override string url
        {
            get { return "UI/GoldHit/GoldHitMainView.assetbundle"; }
        }

        public void OpenFailPannel(bool win)
        {
            if (gameObject != null)
            {
                FindChild("failPanel").SetActive(!win);
            }
        }
    }
}
