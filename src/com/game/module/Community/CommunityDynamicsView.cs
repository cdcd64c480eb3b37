/*
 * Runs a community moments panel with four views: a main list in dynamicLayout, a tabbed list in
 * dynamicLayout2, a reply-tips history list and a follow grid. Most handlers switch GameObjects on
 * and off so that the chosen view shows. Buttons and toggles ask CommunityMode for a page of
 * moments with a numeric tag. The mode answers through dataUpdatedWithParam, and
 * DataUpdatedWithParam fills pooled DynamicItem rows, cloning the first row when it needs more.
 * Posting uploads each chosen image in turn inside a coroutine, then sends the text with the file
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.module.takePhoto;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
using static com.game.Main;

namespace com.game.module.Community
{
    /// <summary>
    /// 动态界面
    /// </summary>
    internal class CommunityDynamicsView : BaseView<CommunityDynamicsView>
    {
        /// <summary>
        /// 默认
        /// </summary>
        public GameObject top_def;

        /// <summary>
        /// 回复
        /// </summary>
        public GameObject top_reply;

        /// <summary>
        /// 发送
        /// </summary>
        public GameObject top_send;

        /// <summary>
        /// 热点
        /// </summary>
        public GameObject top_hot;

        /// <summary>
        /// Main list; its rows are pooled in items and it is filled for any tag other than 2, 3, 4
        /// or 6.
        /// </summary>
        private UIVerticalLayout dynamicLayout;

        /// <summary>
        /// List used by the top_hot toggles; its rows are pooled in items2 and it is filled when
        /// NowShowTag is 2, 3, 4 or 6.
        /// </summary>
        private UIVerticalLayout dynamicLayout2;

        /// <summary>
        /// Holds the TipsItem rows that UpdateTips fills from zoneMomentCommentTips.
        /// </summary>
        private UIVerticalLayout His_dynamicLayout;

        /// <summary>
        /// Shown by DataUpdatedWithParam when a received page has no moments.
        /// </summary>
        private GameObject none;

        /// <summary>
        /// Scroll view of the dynamics panel; ChangeDirection reads its vertical scroll bar to
        /// decide when to ask for another page.
        /// </summary>
        private UIScrollView scView;

        /// <summary>
        /// Row pool for dynamicLayout; each entry wraps one child GameObject, and entry 0 is the
        /// template cloned when a page has more moments than rows.
        /// </summary>
        private readonly List<DynamicItem> items = new List<DynamicItem>();

        /// <summary>
        /// Row pool for dynamicLayout2, grown the same way from items2[0].
        /// </summary>
        private readonly List<DynamicItem> items2 = new List<DynamicItem>();

        /// <summary>
        /// Row pool for the history list; UpdateTips clones Tipitems[0] to grow it, so at least one
        /// row must exist in the prefab.
        /// </summary>
        private readonly List<TipsItem> Tipitems = new List<TipsItem>();

        /// <summary>
        /// Row pool for followGrid, grown by cloning followItems[0].
        /// </summary>
        private readonly List<FollowItem> followItems = new List<FollowItem>();

        private UIInput inputReply;

        private UIInput inputSendDesc;

        private Button btnMy;

        private Button btnHome;

        private Button btn_follow;

        private UIToggle btnMyServer;

        private UIToggle btnAllServer;

        private UIToggle btnOfficial;

        private UIToggle btnSameCity;

        private GameObject objSend;

        private GameObject objDynamics;

        /// <summary>
        /// One slot per child of send/items; OnSendDynamics uploads each slot that has a
        /// textureUrl.
        /// </summary>
        private SendImgItem[] sendImgItem;

        private UIGrid followGrid;

        private UISprite followbg;
        private UISprite historybg;

        private bool isMine;
        private UISprite hhhd_Tips;
        private Button btn_text;

        /// <summary>
        /// False until OnHome runs once; the first OnHome call only sets it and resets the scroll
        /// position, and later calls also rebuild the view through CloseAllShow(1).
        /// </summary>
        private bool initHome;

        /// <summary>
        /// Set while a delayed reposition is pending, so that repeated LayoutReposition calls
        /// within 0.2 s start only one timer.
        /// </summary>
        private bool setReposition;

        /// <summary>
        /// Decides whether top_def shows in CloseAllShow(2), OnLiuyan and SetIsMy, and affects
        /// which list DataUpdatedWithParam shows.
        /// </summary>
        private bool isMy = true;

        /// <summary>
        /// Stored by OnReply(PZoneMoment) and read by OnReply(GameObject), which dereferences it,
        /// so a reply can be sent only after a moment has been chosen.
        /// </summary>
        private PZoneMoment zoneMoment; //当前回复的动态

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy { get { return true; } }

        /// <summary>
        /// Finds every child object, wires the button and toggle handlers, and wraps the existing
        /// children of each layout in row objects. Init must run before any other method, because
        /// all of them use the fields it sets.
        /// </summary>
        protected override void Init()
        {
            top_def = this.FindChild("top_def");
            top_def.SetActive(isMy);
            top_def.FindInChild<Button>("btn_dongtai").onClick = this.OnDongtai;
            top_send = this.FindChild("top_send");
            top_send.SetActive(false);
            btnHome = top_def.FindInChild<Button>("btn_home");
            btnHome.onClick = this.OnHome;
            btnHome.SetActive(false);
            btnMy = top_def.FindInChild<Button>("btn_my");
            btnMy.SetActive(true);
            btn_text = this.FindInChild<Button>("btn_text");
            btn_text.onClick = this.OnSend;
            // Shows the list for the current player's id. It hides the history, follow and send
            // groups and swaps btnMy for btnHome.
            btnMy.onClick = delegate (GameObject s)
                {
                    if (s)
                    {
                        isMine = true;
                        His_dynamicLayout.gameObject.SetActive(false);
                        followGrid.SetActive(false);
                        objDynamics.SetActive(true);
                        objSend.SetActive(false);
                        Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(MeVo.instance.Id);
                        btnMy.SetActive(false);
                        btnHome.SetActive(true);
                        dynamicLayout.gameObject.FindInChild<UIScrollView>(null).ResetPosition();

                    }
                };
            btn_follow = top_def.FindInChild<Button>("btn_follow");
            btn_follow.onClick = this.OnFollow;
            objDynamics = this.FindChild("dynamics");
            objDynamics.SetActive(true);
            objSend = this.FindChild("send");
            objSend.SetActive(false);
            top_hot = this.FindChild("top_hot");
            top_hot.SetActive(false);
            btnMyServer = top_hot.FindInChild<UIToggle>("btn_myServer");
            // Requests a tag 3 page and returns to the tabbed layout, but only when the toggle
            // turns on. It also hides an open CommunityReplyView and rewinds the list.
            btnMyServer.onStateChange = delegate (bool s)
                {
                    if (s)
                    {
                        Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(3UL);
                        ReturnHot();
                        if (Singleton<CommunityReplyView>.Instance.IsOpened)
                        {
                            Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                            dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                        }
                    }
                };
            btnAllServer = top_hot.FindInChild<UIToggle>("btn_allServer");
            // Requests a tag 4 page only when the toggle turns on. ReturnHot, hiding the reply
            // view and rewinding the scroll run on every state change.
            btnAllServer.onStateChange = delegate (bool s)
                {
                    if (s)
                    {
                        Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(4UL);
                    }
                    ReturnHot();
                    if (Singleton<CommunityReplyView>.Instance.IsOpened)
                    {
                        Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    }
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                };

            btnOfficial = top_hot.FindInChild<UIToggle>("btn_official");
            // Same pattern as the previous toggle, with tag 2.
            btnOfficial.onStateChange = delegate (bool s)
                {
                    if (s)
                    {
                        Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(2UL);
                    }
                    ReturnHot();
                    if (Singleton<CommunityReplyView>.Instance.IsOpened)
                    {
                        Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    }
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                };
            btnSameCity = top_hot.FindInChild<UIToggle>("btn_samecity");
            // Same pattern, with tag 6.
            btnSameCity.onStateChange = delegate (bool s)
                {
                    if (s)
                    {
                        Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(6UL);
                    }
                    ReturnHot();
                    if (Singleton<CommunityReplyView>.Instance.IsOpened)
                    {
                        Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    }
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                };

            top_def.FindInChild<Button>("btn_tips").onClick = OnTips;

            hhhd_Tips = top_def.gameObject.FindInChild<UISprite>("btn_tips/hhhd");
            NGUITools.SetActive(hhhd_Tips, false);


            // Replaces the OnDongtai handler assigned above, so this button opens
            // CommunityWrittingView.
            top_def.FindInChild<Button>("btn_dongtai").onClick = delegate (GameObject o)
                {
                    Singleton<CommunityWrittingView>.Instance.OpenView();

                };

            top_send.FindInChild<Button>("btn_back").onClick = delegate (GameObject o)
                {
                    CloseSend();
                };

            top_send.FindInChild<Button>("btn_send").onClick = this.OnSendDynamics;
            inputSendDesc = this.FindInChild<UIInput>("send/desc");
            top_send.FindInChild<Button>("btn_biaoqing").onClick = delegate (GameObject o)
                {
                    Singleton<CommunityView>.Instance.OpenEmotions(inputSendDesc);
                };
            top_reply = this.FindChild("top_reply");
            top_reply.SetActive(false);

            inputReply = this.FindInChild<UIInput>("top_reply/desc");
            top_reply.FindInChild<Button>("btn_biaoqing").onClick = delegate (GameObject o)
                {
                    Singleton<CommunityView>.Instance.OpenEmotions(inputReply);
                };
            top_reply.FindInChild<Button>("btn_back").onClick = this.OnLiuyan;
            top_reply.FindInChild<Button>("btn_reply").onClick = this.OnReply;
            dynamicLayout = this.FindInChild<UIVerticalLayout>("dynamics/panel");
            dynamicLayout2 = this.FindInChild<UIVerticalLayout>("dynamics/panel2");
            none = this.FindChild("dynamics/none");
            followbg = this.FindInChild<UISprite>("followbg");
            historybg = this.FindInChild<UISprite>("historybg");
            // A zone opened again is a new layout: the rows of the one destroyed go.
            items.Clear();
            items2.Clear();
            foreach (Transform trans in dynamicLayout.transform)
            {
                var item = new DynamicItem(trans.gameObject, LayoutReposition);
                items.Add(item);
            }
            foreach (Transform trans in dynamicLayout2.transform)
            {
                var item = new DynamicItem(trans.gameObject, LayoutReposition);
                items2.Add(item);
            }
            followGrid = this.FindInChild<UIGrid>("follow");
            followGrid.SetActive(false);
            foreach (Transform trans in followGrid.transform)
            {
                var item = new FollowItem(trans.gameObject);
                followItems.Add(item);
            }
            His_dynamicLayout = this.FindInChild<UIVerticalLayout>("history");
            His_dynamicLayout.gameObject.SetActive(false);
            foreach (Transform trans in His_dynamicLayout.transform)
            {
                var item = new TipsItem(trans.gameObject, His_dynamicLayout);
                Tipitems.Add(item);
            }


            // Only colliders that already exist under dynamics get the drag-end hook here;
            // DataUpdatedWithParam hooks the rows it clones later.
            scView = objDynamics.FindInChild<UIScrollView>("panel");
            var GoSendImg = NGUITools.FindChild(objSend, "items");
            // The slot count is the child count of send/items, and each slot gets its own index.
            sendImgItem = new SendImgItem[GoSendImg.transform.childCount];
            for (int i = 0; i < GoSendImg.transform.childCount; ++i)
            {
                var trans = GoSendImg.transform.GetChild(i);
                var item = new SendImgItem(trans.gameObject, i);
                sendImgItem[i] = item;
            }
            var tt = objDynamics.GetComponentsInChildren<BoxCollider>(true);
            foreach (var t in tt)
            {
                UIEventListener.Get(t.gameObject).onDragEnd = this.ChangeDirection;
            }
        }
        public void NewAPPDownLoad()
        {
            Application.OpenURL("http://cdn.example/apk/" + MySDKManager.SDKType + ".apk");
        }
        /// <summary>
        /// Refreshes the tip and follow rows before showing the follow grid, so the grid opens
        /// already filled. It hides the dynamics, send and history groups and the
        /// CommunityEvdevanYanView object.
        /// </summary>
        private void OnFollow(GameObject go)
        {
            UpdateTips();
            followbg.SetActive(true);
            historybg.SetActive(false);


            objDynamics.SetActive(false);
            objSend.SetActive(false);
            followGrid.SetActive(true);


            His_dynamicLayout.gameObject.SetActive(false);

            Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
            Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds the layout from the CommunityView tab checkboxes. With ckb_dongtai set, every
        /// group and top bar is hidden. With ckb_redian set, only top_hot stays visible and both
        /// btnMy and btnHome are hidden.
        /// </summary>
        public void SetReply()
        {
            if (Singleton<CommunityView>.Instance.ckb_dongtai.value)
            {
                His_dynamicLayout.gameObject.SetActive(false);
                followGrid.SetActive(false);
                objDynamics.SetActive(false);
                objSend.SetActive(false);
                top_hot.SetActive(false);
                top_def.SetActive(false);
                top_send.SetActive(false);
                top_reply.SetActive(false);
            }
            else if (Singleton<CommunityView>.Instance.ckb_redian.value)
            {
                dynamicLayout2.gameObject.SetActive(false);

                His_dynamicLayout.gameObject.SetActive(false);
                followGrid.SetActive(false);
                objDynamics.SetActive(false);
                objSend.SetActive(false);
                top_hot.SetActive(true);
                top_def.SetActive(false);
                top_send.SetActive(false);
                top_reply.SetActive(false);
                btnMy.SetActive(false);
                btnHome.SetActive(false);
            }
        }

        /// <summary>
        /// Hides every group, then shows the one set for ShowType. Type 1 is the main list with a
        /// new tag 1 request, type 2 is the main list with top_def set by isMy, and type 3 is the
        /// tabbed list under top_hot. Any other value leaves everything hidden.
        /// </summary>
        private void CloseAllShow(byte ShowType)
        {
            dynamicLayout.gameObject.SetActive(false);
            dynamicLayout2.gameObject.SetActive(false);
            His_dynamicLayout.gameObject.SetActive(false);
            followbg.SetActive(false);
            historybg.SetActive(false);
            top_hot.SetActive(false);
            followGrid.SetActive(false);
            objDynamics.SetActive(false);
            objSend.SetActive(false);
            top_send.SetActive(false);
            top_reply.SetActive(false);
            Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);


            switch (ShowType)
            {
                //默认
                case 1:

                    objDynamics.SetActive(true);
                    dynamicLayout.gameObject.SetActive(true);
                    // Swaps whichever of btnMy and btnHome is showing. For example, if btnMy is
                    // active it is hidden and btnHome is shown.
                    if (btnMy.gameObject.activeSelf)
                    {
                        btnMy.SetActive(false);
                        btnHome.SetActive(true);
                    }
                    else
                    {
                        btnMy.SetActive(true);
                        btnHome.SetActive(false);
                    }
                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(1UL);
                    // Rows are reset before the layout repositions, so that stale offsets do not
                    // carry into the new arrangement.
                    for (int i = 0; i < items.Count; ++i)
                    {
                        items[i].RestPosition();
                    }
                    dynamicLayout.Reposition();
                    break;
                case 2:
                    dynamicLayout.gameObject.SetActive(true);
                    top_def.SetActive(isMy);
                    btnMy.SetActive(isMy);
                    objDynamics.SetActive(true);
                    for (int i = 0; i < items.Count; ++i)
                    {
                        items[i].RestPosition();
                    }
                    dynamicLayout.Reposition();
                    gameObject.SetActive(true);
                    break;
                case 3:
                    dynamicLayout2.gameObject.SetActive(true);
                    objDynamics.SetActive(true);
                    top_hot.SetActive(true);
                    for (int i = 0; i < items2.Count; ++i)
                    {
                        items2[i].RestPosition();
                    }
                    dynamicLayout2.Reposition();
                    break;

            }
        }

        #region TopDef
        /// <summary>
        /// Also called with null from UpdateViewInfo on code 13. The first call only arms initHome,
        /// and only later calls rebuild through CloseAllShow(1) and show top_def.
        /// </summary>
        private void OnHome(GameObject go)
        {
            if (initHome)
            {
                CloseAllShow(1);
                top_def.SetActive(true);
            }
            initHome = true;
            dynamicLayout.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
        }


        public void SetDef()
        {
            CloseAllShow(2);
        }


        /// <summary>
        /// Opens the send panel on top of the tabbed list. It shows objSend and top_hot and hides
        /// the reply bar and both top_def buttons.
        /// </summary>
        private void OnSend(GameObject go)
        {
            dynamicLayout2.gameObject.SetActive(true);
            His_dynamicLayout.gameObject.SetActive(false);
            followGrid.SetActive(false);
            objDynamics.SetActive(true);

            top_hot.SetActive(true);
            top_send.SetActive(false);

            top_reply.SetActive(false);
            btnMy.SetActive(false);
            btnHome.SetActive(false);

            objSend.SetActive(true);
        }

        /// <summary>
        /// Restores the tabbed-list layout, but only while the CommunityView ckb_redian checkbox is
        /// on; otherwise it does nothing.
        /// </summary>
        public void ReturnHot()
        {
            if (Singleton<CommunityView>.Instance.ckb_redian.value)
            {

                dynamicLayout2.gameObject.SetActive(true);
                His_dynamicLayout.gameObject.SetActive(false);
                followGrid.SetActive(false);
                objDynamics.SetActive(true);

                objSend.SetActive(false);

                top_hot.SetActive(true);
                top_send.SetActive(false);

                top_reply.SetActive(false);
                btnMy.SetActive(false);
                btnHome.SetActive(false);
            }
        }

        /// <summary>
        /// After CloseAllShow(3), it requests the page for the first toggle that is on, checked in
        /// this order: tag 3, then 4, then 2, then 6. If no toggle is on, no request is made.
        /// </summary>
        public void SetHot()
        {
            CloseAllShow(3);
            if (btnMyServer.value)
            {
                Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(3UL);
                ReturnHot();
                if (Singleton<CommunityReplyView>.Instance.IsOpened)
                {
                    Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                }
            }
            else if (btnAllServer.value)
            {
                Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(4UL);
                ReturnHot();
                if (Singleton<CommunityReplyView>.Instance.IsOpened)
                {
                    Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                }
            }
            else if (btnOfficial.value)
            {
                Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(2UL);
                ReturnHot();
                if (Singleton<CommunityReplyView>.Instance.IsOpened)
                {
                    Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                }
            }
            else if (btnSameCity.value)
            {
                Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(6UL);
                ReturnHot();
                if (Singleton<CommunityReplyView>.Instance.IsOpened)
                {
                    Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);
                    dynamicLayout2.gameObject.FindInChild<UIScrollView>(null).ResetPosition();
                }
            }
            top_def.SetActive(false);
        }

        public void CloseHis_layout()
        {
            top_def.SetActive(false);
            His_dynamicLayout.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears IsReplyCommentTips and matches two row pools to the mode's lists. For each pool,
        /// it fills one row per entry and clones row 0 when entries outnumber rows. For example, 5
        /// tips and 3 rows gives 2 clones, while 2 tips and 3 rows leaves the third row hidden.
        /// </summary>
        private void UpdateTips()
        {
            Singleton<CommunityMode>.Instance.IsReplyCommentTips = false;
            List<PZoneMoment> tipsItems = Singleton<CommunityMode>.Instance.zoneMomentCommentTips;
            // The loop runs to the larger of the two counts, so it both fills and hides rows in
            // one pass.
            for (int i = 0; i < tipsItems.Count || i < Tipitems.Count; ++i)
            {
                if (i < tipsItems.Count)
                {
                    TipsItem item = null;
                    if (i < Tipitems.Count)
                    {
                        item = Tipitems[i];
                    }
                    else
                    {
                        item = new TipsItem(NGUITools.AddChild(His_dynamicLayout.gameObject, Tipitems[0].gameObject), His_dynamicLayout);
                        Tipitems.Add(item);
                    }
                    item.gameObject.SetActive(true);
                    item.SetData(tipsItems[i]);
                }
                else
                {
                    Tipitems[i].gameObject.SetActive(false);
                }
            }

            List<PZoneMomentFollow> followInfos = Singleton<CommunityMode>.Instance.followInfo;
            for (int i = 0; i < followInfos.Count || i < followItems.Count; ++i)
            {
                if (i < followInfos.Count)
                {
                    FollowItem item = null;
                    if (i < followItems.Count)
                    {
                        item = followItems[i];
                    }
                    else
                    {
                        item = new FollowItem(NGUITools.AddChild(followGrid.gameObject, followItems[0].gameObject));
                        followItems.Add(item);
                    }
                    item.gameObject.SetActive(true);
                    item.SetData(followInfos[i]);
                }
                else
                {
                    followItems[i].gameObject.SetActive(false);
                }
            }
            // Only followGrid is repositioned here; the history rows rely on the layout given to
            // each TipsItem.
            followGrid.Reposition();
        }

        /// <summary>
        /// Hooked to the drag end of every collider under the dynamics panel. When the vertical
        /// scroll bar is at 0.98 or beyond after a drag, it asks CommunityMode for another page
        /// with tag 0.
        /// </summary>
        public void ChangeDirection(GameObject go)
        {
            if (scView == null || scView.verticalScrollBar == null)
                return;
            if (scView.verticalScrollBar.value >= 0.98f)
            {
                Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(0UL);
            }
        }
        #endregion
        #region OnSend
        /// <summary>
        /// Leaves the send panel and goes back to the main top bar with the dynamics group, then
        /// repositions both lists. Unity's bool test on objSend makes it do nothing if the object
        /// is destroyed or was never assigned.
        /// </summary>
        public void CloseSend()
        {
            if (!objSend)
                return;

            top_send.SetActive(false);
            top_def.SetActive(true);
            objDynamics.SetActive(true);
            objSend.SetActive(false);
            top_reply.SetActive(false);
            top_hot.SetActive(false);
            
            dynamicLayout.Reposition();
            dynamicLayout2.Reposition();
        }


        /// <summary>
        /// Clears the red tip flag, asks CommunityControl for the reply-comment tips and refreshes
        /// CommunityTipsView. It then shows the history list with its background and hides the
        /// other groups.
        /// </summary>
        private void OnTips(GameObject go)
        {
            Singleton<CommunityMode>.Instance.isShowRedTips = false;
            Singleton<CommunityControl>.Instance.GetReplyCommentTips();
            Singleton<CommunityTipsView>.Instance.UpdateTips();

            His_dynamicLayout.gameObject.SetActive(true);
            followbg.SetActive(false);
            historybg.SetActive(true);
            objDynamics.SetActive(false);
            objSend.SetActive(false);
            followGrid.SetActive(false);

            Singleton<CommunityEvdevanYanView>.Instance.gameObject.SetActive(false);
            Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
        }

        /// <summary>
        /// Callback handed to every DynamicItem, so that a row can ask for a delayed reposition
        /// without changing whether the view is active.
        /// </summary>
        private void LayoutReposition()
        {
            LayoutRepositionAndSetActive(false);
        }

        /// <summary>
        /// Coalesces reposition requests: the first call arms a 0.2 s timer and later calls return
        /// until it fires. The timer briefly activates the view, repositions both layouts, then
        /// restores the active state saved here. Passing true activates the view first, so the
        /// saved state is active and the view stays shown afterwards.
        /// </summary>
        public void LayoutRepositionAndSetActive(bool active)
        {
            if (!gameObject || setReposition)
                return;
            setReposition = true;
            if (active)
            {
                gameObject.SetActive(true);
            }
            active = gameObject.activeSelf;
            vp_Timer.In(0.2f, () =>
                {
                    setReposition = false;
                    gameObject.SetActive(true);
                    dynamicLayout.Reposition();
                    dynamicLayout2.Reposition();
                    gameObject.SetActive(active);
                });
        }

        /// <summary>
        /// Called from outside to store the flag and show or hide top_def to match it.
        /// </summary>
        public void SetIsMy(bool isMy)
        {
            this.isMy = isMy;
            top_def.SetActive(isMy);
        }

        /// <summary>
        /// Starts the posting coroutine through CoroutineManager; the button's GameObject is not
        /// used.
        /// </summary>
        private void OnSendDynamics(GameObject go)
        {
                CoroutineManager.StartCoroutine(OnSendDynamics(), true);
        }

        /// <summary>
        /// Uploads images one at a time. For each slot with a texture, it starts
        /// AliyunHelper.AsyncPutObject and yields each frame until the callback supplies a non-null
        /// result. It then records the slot's fileName and closes the slot. The comment is sent
        /// only after the loop, with the text and the collected names, which may be an empty list.
        /// </summary>
        private IEnumerator OnSendDynamics()
        {
            var fileNames = new List<string>();
            for (int i = 0; i < sendImgItem.Length; ++i)
            {
                if (!string.IsNullOrEmpty(sendImgItem[i].textureUrl)) //有图片，先上传
                {
                    string etg = null;
                    AliyunHelper.Instance.AsyncPutObject(sendImgItem[i].textureUrl, (st) => { etg = st; });
                    while (etg == null)
                    {
                        yield return 0;
                    }
                    fileNames.Add(sendImgItem[i].fileName);
                    sendImgItem[i].OnClose(null);
                }
            }
            //再发布评论
            Singleton<CommunityControl>.Instance.AddZoneComment(inputSendDesc.value, fileNames);
        }
        #endregion

        /// <summary>
        /// Both events must be removed again through CancelUpdateHandler with the same handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated += UpdateViewInfo;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated -= UpdateViewInfo;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Each frame, it copies CommunityMode.isShowRedTips onto the red dot over btn_tips, so the
        /// dot follows the flag without any event.
        /// </summary>
        public override void Update()
        {
            if (hhhd_Tips)
            {
                NGUITools.SetActive(hhhd_Tips, Singleton<CommunityMode>.Instance.isShowRedTips);
            }
        }

        /// <summary>
        /// Reacts only to events raised by the CommunityMode singleton. Code 13 runs OnHome(null),
        /// code 7 runs UpdateTips, and every other code is ignored.
        /// </summary>
        private void UpdateViewInfo(object sender, int code)
        {
            if (sender == Singleton<CommunityMode>.Instance)
            {
                if (code == 13)
                {
                    OnHome(null);
                }
                else if (code == 7)
                {
                    UpdateTips();
                }
            }
        }

        /// <summary>
        /// Code 5 carries a ZoneMomentsMsg_76_21 page. Tags 2, 3, 4 and 6 fill items2 in
        /// dynamicLayout2, and every other tag fills items in dynamicLayout. Code 9 carries a
        /// single PZoneMoment that updates the matching row, if there is one.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 5) //更新列表
            {
                if (Singleton<CommunityMode>.Instance.NowShowTag == 2UL ||
                    Singleton<CommunityMode>.Instance.NowShowTag == 3UL ||
                    Singleton<CommunityMode>.Instance.NowShowTag == 4UL ||
                    Singleton<CommunityMode>.Instance.NowShowTag == 6UL)
                {
                    dynamicLayout.gameObject.SetActive(false);
                    ZoneMomentsMsg_76_21 msg = (ZoneMomentsMsg_76_21)param;
                    // A page number of 1 or less is a fresh list, so the scroll view goes back to
                    // its top. Later pages keep the current position.
                    if (msg.page <= 1)
                    {
                        scView.ResetPosition();
                    }
                    none.SetActive(msg.list.Count == 0);
                    dynamicLayout2.gameObject.SetActive(msg.list.Count > 0);
                    for (int i = 0; i < msg.list.Count || i < items2.Count; ++i)
                    {
                        if (i < msg.list.Count)
                        {
                            DynamicItem item = null;
                            if (i < items2.Count)
                            {
                                item = items2[i];
                            }
                            else
                            {
                                // Clones row 0 and places the clone at row 0's local position for
                                // the layout to move. It then hooks the clone's colliders to
                                // ChangeDirection, so that new rows can also trigger paging.
                                item = new DynamicItem(NGUITools.AddChild(dynamicLayout2.gameObject, items2[0].gameObject), LayoutReposition);
                                item.gameObject.transform.localPosition = items2[0].gameObject.gameObject.transform.localPosition;
                                items2.Add(item);
                                var tt1 = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                                foreach (var t in tt1)
                                {
                                    UIEventListener.Get(t.gameObject).onDragEnd = this.ChangeDirection;
                                }
                            }
                            item.gameObject.SetActive(true);
                            item.SetData(msg.list[i]);
                        }
                        else
                        {
                            items2[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    dynamicLayout2.gameObject.SetActive(false);
                    ZoneMomentsMsg_76_21 msd = (ZoneMomentsMsg_76_21)param;
                    none.SetActive(msd.list.Count == 0);
                    // The main list shows when the hot tab is off, or when isMy is false and the
                    // dongtai tab is on. In all other cases, the tabbed layout stays visible
                    // instead.
                    if (Singleton<CommunityView>.Instance.ckb_redian.value == false
                        || (isMy == false && Singleton<CommunityView>.Instance.ckb_dongtai.value))
                    {
                        dynamicLayout2.gameObject.SetActive(false);
                        dynamicLayout.gameObject.SetActive(msd.list.Count > 0);
                    }
                    else
                    {
                        dynamicLayout2.gameObject.SetActive(true);
                        dynamicLayout.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < msd.list.Count || i < items.Count; ++i)
                    {
                        if (i < msd.list.Count)
                        {
                            DynamicItem item = null;
                            if (i < items.Count)
                            {
                                item = items[i];
                            }
                            else
                            {
                                item = new DynamicItem(NGUITools.AddChild(dynamicLayout.gameObject, items[0].gameObject), LayoutReposition);
                                item.gameObject.transform.localPosition = items[0].gameObject.gameObject.transform.localPosition;
                                items.Add(item);
                                var tt1 = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                                foreach (var t in tt1)
                                {
                                    UIEventListener.Get(t.gameObject).onDragEnd = this.ChangeDirection;
                                }
                            }
                            // Skips rows whose GameObject has been destroyed, leaving that moment
                            // undrawn rather than failing.
                            if (!item.gameObject)
                                continue;
                            item.gameObject.SetActive(true);
                            item.SetData(msd.list[i]);
                        }
                        else
                        {
                            items[i].gameObject.SetActive(false);
                        }

                        isMine = false;
                    }
                }
            }
            else if (code == 9)
            {
                PZoneMoment pz = (PZoneMoment)param;
                // Searches only the main list's pool, so a moment that is shown only in
                // dynamicLayout2 is not refreshed.
                DynamicItem item = items.Find(it => it.id == pz.id);
                if (item != null)
                {
                    item.SetData(pz);
                }
            }
        }

        /// <summary>
        /// Sends the reply text for the stored moment; its input field is not cleared here.
        /// </summary>
        private void OnReply(GameObject go)
        {
            Singleton<CommunityControl>.Instance.RepZoneComment(zoneMoment.id, inputReply.value);
        }

        /// <summary>
        /// Closes the reply bar and brings back top_def only when isMy is set.
        /// </summary>
        private void OnLiuyan(GameObject go)
        {
            top_def.SetActive(isMy);
            top_reply.SetActive(false);
        }



        private void OnDongtai(GameObject go)
        {
            top_reply.SetActive(true);
        }

        /// <summary>
        /// Stores the moment to reply to and switches the top bar to the reply input.
        /// </summary>
        public void OnReply(PZoneMoment zone)
        {
            zoneMoment = zone;
            top_send.SetActive(false);
            top_def.SetActive(false);
            top_reply.SetActive(true);
        }



        /// <summary>
        /// Opens the image picker only for players at level 60 or higher, or with vip 2 or higher.
        /// On success, fileName receives a new value from GuidTo16String. Otherwise a message
        /// formatted with 2 and 60 is shown, and fileName keeps its value.
        /// </summary>
        public void OnAddImg(PhotoCallBackDelegate pcbCallback, ref string fileName)
        {
            if(MeVo.instance.Level >= 60 || MeVo.instance.vip >= 2)
            {
                fileName = GuidTo16String();
                Singleton<AvatarSelectView>.Instance.OpenView(pcbCallback, fileName);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 60));
            }
            
        }

        /// <summary>
        /// Multiplies each of the 16 GUID bytes plus one into a long, so each factor lies from 1 to
        /// 256. In C#'s default unchecked context the product wraps on overflow. The current
        /// DateTime ticks are subtracted and the result is formatted as lowercase hex. A negative
        /// result prints as its 16-digit two's complement form.
        /// </summary>
        public static string GuidTo16String()
        {
            long product = 1L;
            foreach (byte b in Guid.NewGuid().ToByteArray())
            {
                product *= b + 1;
            }

            return string.Format("{0:x}", product - DateTime.Now.Ticks);
        }

    }
}
