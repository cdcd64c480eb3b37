/*
 * Shows a scrolling list of teammates who can be put into one guard slot, and loads more pages
 * from GuardMode as the list is dragged near its end. OpenView(int) stores the slot index, which
 * is then used three ways: to fetch candidates, to mark the teammate already chosen for that slot,
 * and to tag the choice sent back through GuardMode's CHOOSE_ROLE_RETURN event. Rows are
 * GuardSelectItem objects cloned from a hidden template and reused across refreshes. Each
 * UPDATE_GUARD_TEAMMATE_INFO event refills the rows and puts back the scroll position saved when
 * the next page was requested.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectView : BaseView<GuardSelectView>
    {
        public override string url
        {
            get { return "UI/GuardShengZong/GuardSelectView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }


        /// <summary>
        /// Slot index set by OpenView(int); CheckFighting also uses it to index
        /// GuardMode.selectTeammates.
        /// </summary>
        private int index;
        private Button btnClose; //关闭按钮
        private UIGrid playerListGrid; //玩家列表格子
        private UIPanel scollPanel; //滚动面板
        private UIScrollView playerListScrollView; //玩家列表滚动视图
        private List<GuardSelectItem> memberItemList; //成员Item的列表      
        private GameObject playerItemObj;    //玩家Item预制体      
        private GameObject noneObj;//空信息。   
        private GameObject moreObj;//有更多的提示。          
        private UILabel moreText;//有更多的提示。  
        /// <summary>
        /// Clip offset Y at the start of the first drag, from which CheckRequest measures scroll
        /// distance.
        /// </summary>
        private float initClipOffsetY;
        /// <summary>
        /// One highlight sprite per row, in the same order as memberItemList.
        /// </summary>
        private List<UISprite> itemList = new List<UISprite>();
        private bool isInitClip = false;
        /// <summary>
        /// showIndex and nextShowTime drive the dot animation in Update.
        /// </summary>
        private int showIndex;
        private float nextShowTime;
        /// <summary>
        /// Number of candidates from the last refresh.
        /// </summary>
        private int targetCount;
        /// <summary>
        /// pos and ScrollPos hold the scroll state saved just before a page request and put back
        /// after the refresh; a zero pos means there is nothing to restore.
        /// </summary>
        private Vector2 pos = Vector2.zero;
        private Vector3 ScrollPos = Vector3.zero;
        public override bool isDestroy
        {
            get
            {
                // The view is kept instead of destroyed while GuardMainView's object is active in
                // the hierarchy.
                if (GuardMainView.Instance.gameObject != null && GuardMainView.Instance.gameObject.activeInHierarchy)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 用于放置Item对象列表
        /// </summary>
        public List<UISprite> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("all/btn_close");
            btnClose.onClick = CloseOnClick;
            playerListGrid = this.FindInChild<UIGrid>("all/scrollView/grid");
            playerListScrollView = this.FindInChild<UIScrollView>("all/scrollView");
            scollPanel = playerListScrollView.GetComponent<UIPanel>();
            // Every grid reposition also resets the scroll view, so UpdatePlayerInfo overrides
            // that reset afterwards when pos is set.
            playerListGrid.onReposition += playerListScrollView.ResetPosition;

            // Drag progress only records the starting clip offset, and the end of a drag decides
            // whether to request another page.
            playerListScrollView.onDragProcess = InitClipOffset;
            playerListScrollView.onDragFinished = CheckRequest;
            memberItemList = new System.Collections.Generic.List<GuardSelectItem>();
            itemList.Clear();
            // The template row is kept inactive, and UpdatePlayerInfo clones it.
            playerItemObj = NGUITools.FindChild(gameObject, "all/scrollView/part1");
            moreObj = NGUITools.FindChild(gameObject, "all/scrollView/grid/zmore");
            moreText = this.FindInChild<UILabel>("all/scrollView/grid/zmore/summoned");
            moreObj.SetActive(false);
            playerItemObj.SetActive(false);
            noneObj = NGUITools.FindChild(gameObject, "all/none");
            noneObj.SetActive(false);
        }

        void InitClipOffset(Vector3 delta)
        {
            if (isInitClip) return;
            // Only the first drag records the offset. Nothing in this class sets isInitClip back
            // to false, so later drags measure from the same value.
            isInitClip = true;
            initClipOffsetY = scollPanel.clipOffset.y;
        }

        void CheckRequest()
        {
            // No request is sent when the list is empty or when there are no more pages (the more
            // indicator is hidden).
            if (targetCount == 0 || !moreObj.activeSelf) return;
            // Fires once the list has scrolled to four rows short of its end. With initClipOffsetY
            // 0, cellHeight 100 and targetCount 10, the limit is 0 - 100*6 = -600, so a clip
            // offset of -600 or lower sends the request.
            if (scollPanel.clipOffset.y <= (initClipOffsetY - playerListGrid.cellHeight * (targetCount - 4)))
            {
                // Saved so the refresh that follows the reply can put the list back where it was.
                pos = scollPanel.clipOffset;
                ScrollPos = playerListScrollView.gameObject.transform.position;
                GuardMode.Instance.ApplyTeammateInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Clearing pos on open stops the first refresh from restoring a scroll position left
            // from an earlier visit.
            pos = Vector2.zero;
           UpdatePlayerInfo();
           GuardMainView.Instance.ShowModel(false);
        }
        protected override void HandleBeforeCloseView()
        {
            GuardMainView.Instance.ShowModel(true);
            // Paging starts again from the first page the next time the view opens, and every row
            // is hidden before the guard effect event is raised.
            GuardMode.Instance.curPageShow = 1;
            for (int i = 0; i < memberItemList.Count; i++)
                memberItemList[i].SetItemInfo(null);
            GuardMode.Instance.DataUpdate(GuardMode.Instance.SHOW_GUARD_EFFECT);
        }

        private void CloseOnClick(GameObject go)
        {           
            CloseView();
        }

        public override void Update()
        {
            if (moreObj.activeSelf&&Time.time > nextShowTime)
            {
                // While the more indicator shows, this runs every 0.3 seconds and sets the text to
                // the localized word followed by showIndex dots.
                nextShowTime = Time.time + 0.3f;
                moreText.text = LanguageManager.GetWord("GuardSelectView_100");
                for (int i = 0; i < showIndex; i++)
                {
                    moreText.text += ".";
                }
                // Because of the post-increment, the count shown goes 0 the first time, then 1, 2
                // and on to 6; at 6 the check 6 > 5 resets it to 1, so the dots cycle from one to
                // six.
                if (showIndex++ > 5)
                    showIndex = 1;
            }
        }

        public override void RegisterUpdateHandler()
        {
            GuardMode.Instance.dataUpdated += UpdatePlayerHandler;
        }

        public override void CancelUpdateHandler()
        {
            GuardMode.Instance.dataUpdated -= UpdatePlayerHandler;
        }

        private void UpdatePlayerHandler(object sender, int code)
        {
            // Every other GuardMode code is ignored here.
            if (code == GuardMode.Instance.UPDATE_GUARD_TEAMMATE_INFO)
            {
                UpdatePlayerInfo();
            }
        }

        /// <summary>
        /// Pads to three digits, so the names compare as strings in numeric order: 7 gives "007",
        /// 42 gives "042" and 150 gives "150".
        /// </summary>
        string GetName(int i)
        {
            if (i < 10)
                return "00" + i;
            else if (i < 100)
                return "0" + i;
            else
                return i.ToString();
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        private void UpdatePlayerInfo()
        {
            int cout = memberItemList.Count;
            List<PCustomDataType.PDefendTeammate> guards = GuardMode.Instance.GetCanFights(index);
            targetCount = guards.Count;
            // Only the missing rows are created. With 3 rows already and 5 candidates, two are
            // cloned and named item003 and item004. No row is ever removed, so surplus rows get
            // hidden below.
            for (int i = 0; i < targetCount - cout; i++)
            {
                GameObject item = GameObject.Instantiate(playerItemObj);
                item.name = "item" + GetName(cout + i);
                // Setting transform.parent keeps the world transform, which is why local position
                // and scale are reset right after.
                item.transform.parent = playerListGrid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetActive(false);
                GuardSelectItem itemPlayer = new GuardSelectItem();
                itemPlayer.Init(item);
                memberItemList.Add(itemPlayer);
            }
            itemList.Clear();
            for (int i = 0; i < memberItemList.Count; i++)
            {
                // The highlight list is rebuilt on every refresh, so index i matches memberItemList.
                itemList.Add(NGUITools.FindChild(memberItemList[i].itemObejct, "neikuang3/hl").GetComponent<UISprite>());
                NGUITools.SetActive(itemList[i], false);
                // Rows past the candidate count receive null, which hides them.
                if (i < targetCount)
                    memberItemList[i].SetItemInfo(guards[i]);
                else
                    memberItemList[i].SetItemInfo(null);
            }
            // After each refresh the first row's highlight is on.
            if (itemList.Count > 0)
            {
                NGUITools.SetActive(itemList[0], true);
            }
            noneObj.SetActive(targetCount == 0);
            // The more indicator shows while GuardMode reports pages beyond the current one.
            moreObj.SetActive(GuardMode.Instance.curPageShow < GuardMode.Instance.sumPage);
            playerListGrid.Reposition();
            if (pos != Vector2.zero)
            {
                scollPanel.clipOffset = pos;
                playerListScrollView.transform.position = ScrollPos;
            }
        }

        public void OpenView(int i)
        {
            // index has to be set before OpenView, because the refresh in HandleAfterOpenView
            // reads it.
            index = i;
            OpenView();
        }


        public void SelectRole(PCustomDataType.PDefendTeammate playerInfo)
        {
            // The view closes first, so HandleBeforeCloseView hides the rows before the choice is
            // broadcast.
            CloseView();
            PGuardInfo pInfo = new PGuardInfo();
            pInfo.index = index;
            pInfo.info = playerInfo;
            GuardMode.Instance.DataUpdateWithParam(GuardMode.Instance.CHOOSE_ROLE_RETURN,pInfo);
        }

        public bool CheckFighting(ulong roleId)
        {
            // With no teammate chosen for this slot, no row counts as fighting.
            if (GuardMode.Instance.selectTeammates[index] == null)
                return false;
            return GuardMode.Instance.selectTeammates[index].roleId == roleId;
        }

        public override void Destroy()
        {
            base.Destroy();
            btnClose = null;
            playerListGrid = null;
            playerListScrollView = null;
            memberItemList = null;
            playerItemObj = null;
        }
    }

    /// <summary>
    /// Payload of CHOOSE_ROLE_RETURN: the chosen teammate and the slot index it was chosen for.
    /// </summary>
    class PGuardInfo
    {
        public PCustomDataType.PDefendTeammate info;
        public int index;
    }
}
