/*
 * Looks up the typed text in the item table and, on a hit, sends a buy-tag search for that item's
 * id before closing. A miss shows a message and leaves the dialog open for another try.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// Searches the auction house for a goods by its name; the results come back as 71_11.
    /// </summary>
    public class AuctionSearchView : BaseView<AuctionSearchView>
    {
        private UIInput inputName;

        public override string url
        {
            get { return "UI/Auction/AuctionSearchView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            inputName = FindInChild<UIInput>("input");
            FindInChild<Button>("btn_search").onClick = onSearch;
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        private void onSearch(GameObject go)
        {
            string name = inputName.value;
            // Needs an exact, case-sensitive match of the whole name, and the first item so named
            // wins. A part of a name finds nothing.
            SysItemVo vo = BaseDataMgr.instance.GetDataListByType<SysItemVo>().Find(p => p.name == name);
            if (vo == null)
            {
                // The view stays open so the name can be corrected.
                MessageManager.Show(LanguageManager.GetWord("AuctionSearchView_100"));
                return;
            }
            // Always searches under the Buy tag, with the item id narrowed to uint.
            Singleton<AuctionControl>.Instance.Search((byte)AuctionMode.Tag.Buy, (uint)vo.id);
            CloseView();
        }
    }
}
