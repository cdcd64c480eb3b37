/*
 * Shows a list of CardUpInfo entries in a scroll view, steps through them one by one, then closes
 * itself. OpenTheView stores the list and opens the view. HandleAfterOpenView then calls SetItem,
 * which fills the 20 grid slots cached in Init and starts the InfoMove coroutine. Every NextMove
 * seconds InfoMove springs the panel to the next entry, and after the last entry it closes the
 * view. Closing empties BossBookMode's ShowAddList.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.BossBook;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookUpgraView : BaseView<BossBookUpgraView>
    {
        public UIScrollView InfoSC;
        /// <summary>
        /// Item scripts on grid children Grid/0 to Grid/19, in that order, collected once in Init.
        /// </summary>
        private List<BossBookUpInfoItem> InfoList;
        private List<CardUpInfo> ShowInfo;
        private int index;
        /// <summary>
        /// Seconds each entry stays in view before InfoMove moves to the next entry or closes the
        /// view.
        /// </summary>
        private float NextMove;
        private float RecordTime;

        public BossBookUpgraView()
        {
            InfoList = new List<BossBookUpInfoItem>();
            index = 1;
            NextMove = 4f;

        }

        #region override

        public override string url
        {
            get { return "UI/BossBook/BossBookUpgraView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            InfoSC = FindInChild<UIScrollView>("Show/ScrollView");
            InfoSC.gameObject.AddComponent<SpringPanel>();
            // Only these 20 slots exist, so SetItem can show at most the first 20 entries;
            // AddMissingComponent attaches the item script to any child that lacks it.
            for (int i = 0; i < 20; i++)
            {
                var item = NGUITools.AddMissingComponent<BossBookUpInfoItem>(NGUITools.FindChild(InfoSC.gameObject, "Grid/" + i));
                InfoList.Add(item);

            }
        }


        public void OpenTheView(List<CardUpInfo> list)
        {
            // The list is kept by reference, not copied, so later changes to the caller's list
            // show up here.
            ShowInfo = list;
            OpenView();
        }

        void SetItem()
        {
            for (int i = 0; i < InfoList.Count; i++)
            {
                // Slots past the entry count are hidden; with 3 entries, slots 0 to 2 are shown
                // and 3 to 19 are hidden.
                if (i < ShowInfo.Count)
                {
                    InfoList[i].Init();
                    InfoList[i].SetInfo(ShowInfo[i]);
                    InfoList[i].gameObject.SetActive(true);
                }
                else
                {
                    InfoList[i].gameObject.SetActive(false);
                }

            }
            StartMove();

        }

        void StartMove()
        {
            // The coroutine is started only while the view is open.
            if (!IsOpened)
            {
                return;
            }

            CoroutineManager.StartCoroutine(InfoMove(), true);
            
        }


        IEnumerator InfoMove()
        {
            // The loop runs one step past the last entry. With 3 entries it scrolls at 0, 4 and 8
            // seconds and closes the view at 12.
            for (int i = 0; i <=  ShowInfo.Count; i++ )
            {
                if (i < ShowInfo.Count)
                {
                    BossBookUpgraView.Instance.MoveTo(i);
                }
                else
                {
                    BossBookUpgraView.Instance.CloseView();
                }
                yield return new WaitForSeconds(NextMove);
            }
          

        }
        protected override void HandleAfterOpenView()
        {
            index = 1;
            RecordTime = Time.time;
            SetItem();
        }

        protected override void HandleBeforeCloseView()
        {
            // When the view was opened from BossBookView, this is the same list object as
            // ShowInfo, so the shown list is emptied too.
            Singleton<BossBookMode>.Instance.ShowAddList.Clear();
        }

        void MoveTo(int pos)
        {
            // A coroutine step that runs after the view has closed does nothing.
            if (!IsOpened)
            {
                return;
            }
            if ( (InfoSC != null) && (InfoSC.panel != null) )
            {
                var target = new Vector3(GetVector3Pos(pos), 0, 0);
                // Springs the panel toward the offset for entry pos with strength 8.
                SpringPanel.Begin(InfoSC.panel.cachedGameObject, target, 8f);
            }
        }

        IEnumerator CloseShow()
        {
            yield return new WaitForSeconds(4f);
            CloseView();
        }
        float GetVector3Pos(int pos)
        {

            // The offset is -340 per entry, so pos 2 gives -680 on the x axis.
            return pos * -340;

        }


        #endregion

    }


}
