/*
 * Shows three names under the figures, taken either from the qualifying ranking's first page or
 * from the finals top three. The finals case asks the server after opening and redraws on
 * UPDATE_TOP3. SetModeVisible hides or shows the figures while another screen covers them.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The top three of the qualifying ranking (from its first page) or of the finals (asked of the
    /// server, module 65 action 20). The figures hide while the flower screen is over them.
    /// </summary>
    public class KingWarTop3View : BaseView<KingWarTop3View>
    {
        /// <summary>
        /// Chosen at open. It decides the name source and whether UPDATE_TOP3 triggers a redraw.
        /// </summary>
        private KingWarTop3Type type;

        public override string url
        {
            get { return "UI/KingWar/KingWarTop3View.assetbundle"; }
        }

        public void OpenView(KingWarTop3Type type)
        {
            this.type = type;
            OpenView();
            if (type == KingWarTop3Type.finals)
            {
                // Sent after opening, so the first drawing uses the FinalsTop3 already held; the
                // fresh names replace it when UPDATE_TOP3 arrives.
                Singleton<KingWarControl>.Instance.request20();
            }
        }

        public void SetModeVisible(bool visible)
        {
            // Does nothing while the view is closed.
            if (IsOpened)
            {
                FindChild("models").SetActive(visible);
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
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
            // A view opened for the ranking ignores every update.
            if (code == KingWarMode.UPDATE_TOP3 && type == KingWarTop3Type.finals)
            {
                HandleAfterOpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            List<string> names = new List<string>();
            if (type == KingWarTop3Type.rank)
            {
                // All the names on the page are collected, but only the first three are shown.
                foreach (PKwQualifyRank row in Singleton<KingWarMode>.Instance.PrimaryRankInfo.list)
                {
                    names.Add(row.name);
                }
            }
            else
            {
                foreach (PKwRankRole row in Singleton<KingWarMode>.Instance.FinalsTop3.list)
                {
                    names.Add(row.role.name);
                }
            }
            // Slots are "models/1" to "models/3"; with two names the third slot is blank.
            for (int i = 0; i < 3; i++)
            {
                FindInChild<UILabel>("models/" + (i + 1) + "/name").text = i < names.Count ? names[i] : string.Empty;
            }
        }
    }
}
