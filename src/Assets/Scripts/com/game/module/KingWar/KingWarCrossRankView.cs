/*
 * Shows the cross-server qualifying ranking. Each open sends request4(1); when KingWarMode raises
 * UPDATE_CROSS_RANK, showRank writes the player's rank and one row per entry. The rows are clones
 * of the grid's first child "000", named by a zero-padded index and reused on later updates.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The cross-server qualifying ranking: asks for its first page on opening (module 65 action 4)
    /// and lists the rows when they come.
    /// </summary>
    public class KingWarCrossRankView : BaseView<KingWarCrossRankView>
    {
        private UIGrid grid;
        private GameObject itemTemplate;

        public override string url
        {
            get { return "UI/KingWar/KingWarCrossRankView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            grid = FindInChild<UIGrid>("ScrollView/Grid");
            // The template is itself the grid's row "000", so it is reused as row 0 rather than
            // kept aside.
            itemTemplate = FindChild("ScrollView/Grid/000");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == KingWarMode.UPDATE_CROSS_RANK)
            {
                showRank();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The rows are not drawn here; they appear only when the answer raises
            // UPDATE_CROSS_RANK.
            Singleton<KingWarControl>.Instance.request4(1);
        }

        private void showRank()
        {
            KingWarMode mode = Singleton<KingWarMode>.Instance;
            // A rank of 0 or less shows the "unranked" word from the language table instead of a
            // number.
            FindInChild<UILabel>("myRank").text = mode.CrossRankInfo.myRank > 0 ? mode.CrossRankInfo.myRank.ToString() : LanguageManager.GetWord("PVPDuelRankView_100");
            // Every row is hidden first, so rows left over from a longer list stay hidden after a
            // shorter one.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < mode.CrossRankInfo.list.Count; i++)
            {
                PKwQualifyRank row = mode.CrossRankInfo.list[i];
                // Names are padded to three digits: row 7 is "007". Row 1000 would be "1000".
                Transform itemTrans = grid.transform.Find(string.Format("{0:D3}", i));
                // An existing row of that name is reused; otherwise the template is cloned under
                // the grid.
                GameObject item = itemTrans != null ? itemTrans.gameObject : NGUITools.AddChild(grid.gameObject, itemTemplate);
                item.name = string.Format("{0:D3}", i);
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "top").text = row.rank.ToString();
                NGUITools.FindInChild<UILabel>(item, "name").text = row.name;
                // Each row's phase must be a key of PhaseNameDic, because the indexer throws for a
                // missing key.
                NGUITools.FindInChild<UILabel>(item, "txt1").text = mode.PhaseNameDic[row.phase];
                NGUITools.FindInChild<UILabel>(item, "txt2").text = row.score.ToString();
            }
            grid.Reposition();
        }
    }
}
