/*
 * Shows one love-reward theme per page, with its attributes, its reward, the order date and an
 * action button, inside an optional parent panel. Opening the view clears the selection, sends a
 * marriage-order-themes request and a love-reward-info request, and hides the view behind the
 * waiting view. Each code-23 update from LoveMode or MarryMode bumps a shared counter, and the
 * view is revealed once both have arrived. UpdateTheme(int) redraws everything for the selected
 * page and sets `state`, which OnClickBtn later reads to choose between opening an order view and
 * claiming a reward.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Love
{
    [Hotfix]
    internal class MarryOrderView : BaseView<MarryOrderView>
    {
        /// <summary>
        /// Panel passed to OpenView(UIPanel); when it is set, Init re-parents this view under it.
        /// </summary>
        private UIPanel parent;

        /// <summary>
        /// Counts code-23 replies since the last RequestInfo; the view is revealed when it reaches
        /// 2.
        /// </summary>
        private int waitRequest;

        private UILabel attr;

        private UILabel add;

        private UILabel leftHeadName;

        private UILabel rightHeadName;

        private UILabel tip;

        /// <summary>
        /// Number of entries in MarryMode.themes, refreshed in UpdateTheme(); reward pages with ids
        /// up to this value are claimable.
        /// </summary>
        private int curTheme = 0;

        /// <summary>
        /// One-based page currently shown; 0 means "not chosen yet" until UpdateTheme() resolves
        /// it.
        /// </summary>
        private int selectTheme = 1;

        private Button btn;

        private Button btn_next;

        private Button btn_last;

        private Button btn_Home;

        private UISprite leftHead;

        private UISprite rightHead;

        private UISprite titleIcon;

        private List<SysLoveRewardVo> themeList;

        /// <summary>
        /// Count of SysLoveRewardVo config rows, used as the upper clamp for page navigation.
        /// </summary>
        private int totalTheme;

        /// <summary>
        /// Set by UpdateButtonState: 0 means the button does nothing, 1 means open an order view, 2
        /// means claim the reward.
        /// </summary>
        private int state = 0;

        public override string url
        {
            get
            {
                return "UI/Love/MarryOrderView.assetbundle";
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

        /// <summary>
        /// RoleDisplay models keyed by reward id, so each mount preview is created only once per
        /// Init.
        /// </summary>
        private Dictionary<uint, RoleDisplay> dicRoleMode = new Dictionary<uint, RoleDisplay>();

        /// <summary>
        /// Caches widgets, wires the buttons, loads the theme config, and fills the static header
        /// (own name and head, partner name and head).
        /// </summary>
        protected override void Init()
        {
            // Fixed offset and depth one above the parent make this view draw over the panel it is
            // embedded in.
            if (parent != null)
            {
                gameObject.transform.parent = parent.transform;
                gameObject.transform.localEulerAngles = Vector3.zero;
                gameObject.transform.localPosition = new Vector3(-10, -18, 0);
                gameObject.transform.localScale = Vector3.one;
                gameObject.GetComponent<UIPanel>().depth = parent.depth + 1;
            }
            // Stays hidden until DataUpdated has counted both replies.
            gameObject.SetActive(false);
            dicRoleMode.Clear();
            attr = FindInChild<UILabel>("attr");
            tip = FindInChild<UILabel>("tip");
            add = FindInChild<UILabel>("add");
            leftHeadName = FindInChild<UILabel>("leftHead/Label");
            rightHeadName = FindInChild<UILabel>("rightHead/Label");
            btn = FindInChild<Button>("btn");
            btn_last = FindInChild<Button>("btn_last");
            btn_next = FindInChild<Button>("btn_next");
            btn_last.onClick = OnLast;
            btn_next.onClick = OnNext;
            titleIcon = FindInChild<UISprite>("titleIcon");
            leftHead = FindInChild<UISprite>("leftHead/head");
            rightHead = FindInChild<UISprite>("rightHead/head");
            btn.onClick = OnClickBtn;
            btn_Home = FindInChild<Button>("btn_family");
            btn_Home.onClick = onHomeClick;
            // Reward pages come from config; their count bounds the navigation.
            themeList = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();
            totalTheme = themeList.Count;
            leftHeadName.text = MeVo.instance.Name;
            leftHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            rightHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            leftHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            rightHeadName.text = MeVo.instance.loveName;
            titleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            // The partner's head sprite is set only if the partner is found in the friend list;
            // otherwise the sprite keeps whatever it had.
            PRelationInfo rightVo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (rightVo != null)
            {
                rightHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(rightVo.job);
            }
            UpdateIntimate();
        }

        /// <summary>
        /// Home button shows a message while IsSingleDog is true, and otherwise enters the love
        /// scene.
        /// </summary>
        private void onHomeClick(GameObject go)
        {
            if (MeVo.instance.IsSingleDog)
            {
                MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_400"));
            }
            else
            {
                Singleton<LoveMode>.Instance.EnterLoveScene();
            }
        }

        /// <summary>
        /// Steps back one page, never below page 1.
        /// </summary>
        private void OnLast(GameObject go)
        {
            selectTheme--;
            if (selectTheme < 1)
            {
                selectTheme = 1;
            }
            UpdateTheme(selectTheme);
        }

        /// <summary>
        /// Steps forward one page, never past totalTheme.
        /// </summary>
        private void OnNext(GameObject go)
        {
            selectTheme++;
            if (selectTheme > totalTheme)
            {
                selectTheme = totalTheme;
            }
            UpdateTheme(selectTheme);
        }

        /// <summary>
        /// Acts on the `state` set by the last UpdateButtonState, so it must follow an UpdateTheme.
        /// </summary>
        private void OnClickBtn(GameObject go)
        {
            // Next page to order: if an order is placed and not over, the room view opens;
            // otherwise the order-type view opens so one can be chosen.
            if (state == 1)
            {
                if (Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver)
                {
                    Singleton<MarryOrderRoomView>.Instance.OpenView();
                }
                else
                {
                    Singleton<MarryOrderTypeView>.Instance.OpenView();
                }
            }
            else if (state == 2)
            {
                // Claims the reward for the shown page number, cast to byte.
                Singleton<LoveControl>.Instance.RequestGetLoveReward((byte)selectTheme);
            }
        }

        /// <summary>
        /// Resets the reply counter before sending both requests so that DataUpdated can count them
        /// again.
        /// </summary>
        private void RequestInfo()
        {
            waitRequest = 0;
            Singleton<MarryControl>.Instance.RequestOrderThemes();
            Singleton<LoveControl>.Instance.RequestLoveRewardInfo();
            // Hidden until the replies arrive, with the waiting view in front.
            gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Zero makes UpdateTheme() pick the page from the server's theme count.
            selectTheme = 0;
            RequestInfo();
        }

        /// <summary>
        /// Stores the host panel before OpenView so Init can attach the view to it.
        /// </summary>
        public void OpenView(UIPanel parent)
        {
            this.parent = parent;
            OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Both modes feed DataUpdated; CancelUpdateHandler removes the same two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Refreshes curTheme from MarryMode and, when no page is chosen, picks one before
        /// redrawing.
        /// </summary>
        private void UpdateTheme()
        {
            List<POrderParty> themes = Singleton<MarryMode>.Instance.themes;
            curTheme = themes.Count;
            // With no page chosen, the view opens on the latest ordered theme, for example page 3
            // when 3 themes exist; with none ordered it falls back to page 1.
            if (selectTheme == 0)
            {
                selectTheme = curTheme;
            }
            if (selectTheme == 0)
            {
                selectTheme = 1;
            }
            UpdateTheme(selectTheme);
        }

        /// <summary>
        /// Redraws the page for themeId: attribute text, next-level gain, reward, button state,
        /// order time, fight point and title icon.
        /// </summary>
        public void UpdateTheme(int themeId)
        {
            selectTheme = themeId;
            // On the last page, config row totalTheme-1 is shown: with 5 themes, page 5 reads row
            // 4.
            if (selectTheme == totalTheme)
            {
                themeId = totalTheme - 1;
            }
            SysLoveRewardVo vo = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>((uint)themeId);
            // Previous arrow is hidden on page 1; the next arrow is hidden when the page equals
            // themeList.Count-1.
            btn_last.SetActive(selectTheme != 1);
            btn_next.SetActive(selectTheme != themeList.Count - 1);
            string attrText = string.Empty;
            if (vo != null)
            {
                foreach (uint[] item in vo.att)
                {
                    attrText += VoUtils.GetAttrStr(item, true) + "\n";
                }
            }
            // The gain label appears only on the page matching the current ordered count, and only
            // when a later row exists.
            if (themeId == curTheme && themeId < themeList.Count)
            {
                NGUITools.SetActive(add, true);
                if (themeId == (themeList.Count - 1))
                {
                    NGUITools.SetActive(add, false);
                }
                else
                {
                    SysLoveRewardVo nextVo = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>((uint)(themeId + 1));
                    string attrText2 = string.Empty;
                    // Gain lines pair attributes by index and show the next row's value (index 2)
                    // minus this row's value at the same index, so the two rows are read as
                    // listing the same attributes in the same order.
                    for (int i = 0; i < nextVo.att.Length; i++)
                    {
                        attrText2 += VoUtils.GetAttrValue(nextVo.att[i][0], nextVo.att[i][1], nextVo.att[i][2] - vo.att[i][2], true) + "\n";
                    }
                    add.text = attrText2;
                }
            }
            else
            {
                NGUITools.SetActive(add, false);
            }
            attr.text = attrText;
            SetReward(vo);
            UpdateButtonState(vo);
            UpdateOrderTime();
            // Fight point is computed from the shown row's attributes, not from the player's own
            // stats.
            UILabel fightPointLabel = FindInChild<UILabel>("fightPoint/txt");
            uint fightPoint = GoodsConst.GetFightPointByProperty(vo.att);
            fightPointLabel.text = fightPoint.ToString();
            titleIcon.spriteName = vo.title.ToString();
            titleIcon.MakePixelPerfect();
        }

        private void UpdateIntimate()
        {
            UILabel intimateLabel = FindInChild<UILabel>("love/txt");
            uint intimate = Singleton<LoveMode>.Instance.GetLoveIntimate();
            intimateLabel.text = intimate.ToString();
        }

        /// <summary>
        /// Shows the order date for the selected page, or a fixed text when MarryMode returns 0 for
        /// that page.
        /// </summary>
        private void UpdateOrderTime()
        {
            uint time = Singleton<MarryMode>.Instance.GetMarryOrderTime(selectTheme);
            if (time == 0)
            {
                FindInChild<UILabel>("time/txt").text = LanguageManager.GetWord("MarryOrderView_100");
            }
            else
            {
                FindInChild<UILabel>("time/txt").text = TimeUtil.GetTimeYyyymmdd2(time);
            }
        }

        /// <summary>
        /// Checks the cases in order: already claimed, not enough intimacy, claimable, next to
        /// order, and locked.
        /// </summary>
        private void UpdateButtonState(SysLoveRewardVo vo)
        {
            state = 0;
            NGUITools.SetActive(tip, false);
            // Claimed rewards disable the button whatever the other conditions.
            if (Singleton<LoveMode>.Instance.IsGetReward((byte)vo.id))
            {
                btn.label.text = LanguageManager.GetWord("MarryOrderView_200");
                btn.isEnabled = false;
            }
            else
            {
                uint intimate = Singleton<LoveMode>.Instance.GetLoveIntimate();
                // Too little intimacy disables the button and shows the required value in red.
                if (intimate < vo.intimate)
                {
                    btn.label.text = LanguageManager.GetWord("MarryOrderView_300");
                    btn.isEnabled = false;
                    NGUITools.SetActive(tip, true);
                    tip.color = ColorConst.RED_COLOR;
                    tip.text = string.Format(LanguageManager.GetWord("MarryOrderView_400"), vo.intimate);
                }
                else if (vo.id <= curTheme)
                {
                    // Any theme already ordered (id up to curTheme) can be claimed.
                    btn.label.text = LanguageManager.GetWord("MarryOrderView_500");
                    btn.isEnabled = true;
                    state = 2;
                }
                else if ((vo.id == (curTheme + 1)))
                {
                    // Only the theme right after the last ordered one can be ordered; the label
                    // depends on whether an order is in progress.
                    if (Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver)
                    {
                        btn.label.text = LanguageManager.GetWord("MarryOrderView_600");
                    }
                    else
                    {
                        btn.label.text = LanguageManager.GetWord("MarryOrderView_700");
                    }
                    btn.isEnabled = true;
                    state = 1;
                }
                else
                {
                    // Themes two or more past the last ordered one are locked.
                    NGUITools.SetActive(tip, true);
                    tip.color = ColorConst.RED_COLOR;
                    tip.text = LanguageManager.GetWord("MarryOrderView_800");
                    btn.label.text = LanguageManager.GetWord("MarryOrderView_900");
                    btn.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// Type 1 fills the item grid; other types show a description and an icon, or a model for
        /// mounts.
        /// </summary>
        private void SetReward(SysLoveRewardVo vo)
        {
            GameObject gridGo = FindChild("grid");
            GameObject go = FindChild("reward");
            if (vo.type == 1)
            {
                gridGo.SetActive(true);
                go.SetActive(false);
                int i = 0;
                // Only one reward slot is filled; every grid child from index 1 on is hidden
                // below.
                for (i = 0; i < 1; i++)
                {
                    GameObject itemGo = null;
                    if (gridGo.transform.childCount <= i)
                    {
                        itemGo = NGUITools.AddChild(gridGo, gridGo.transform.GetChild(0));
                    }
                    else
                    {
                        itemGo = NGUITools.FindChild(gridGo, (i + 1).ToString());
                    }
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemGo).initContainer();
                    // Three reward rows mean one per job: job 2 uses reward[1]. The count still
                    // comes from reward[0].
                    if (vo.reward.Length == 3)  //按职业奖励
                    {
                        int job = MeVo.instance.job;
                        container.setGoods(vo.reward[job - 1][0]);
                    }
                    else
                    {
                        container.setGoods(vo.reward[i][0]);
                    }
                    container.setItemCount(vo.reward[i][1]);
                    container.updateGoodsSprite(true);
                }
                for (int j = i; j < gridGo.transform.childCount; j++)
                {
                    gridGo.transform.GetChild(j).gameObject.SetActive(false);
                }
                NGUITools.FindInChild<UIGrid>(gridGo, null).Reposition();
            }
            else
            {
                gridGo.SetActive(false);
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "txt").text = vo.desc;
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "icon");
                if (vo.type == 2)           //坐骑
                {
                    loadRoleMode(vo.id, icon.transform, 0, 0, 0, false, true);
                    // The mount is applied to the cached display for this reward id, which
                    // loadRoleMode has created just before.
                    dicRoleMode[vo.id].ChangeMount(20001, 1);
                }
                else if (vo.type == 3)      //称号
                {
                    icon.spriteName = "icon_zh";
                    icon.height = icon.width = 60;
                }
                else if (vo.type == 4)      //寒玉值
                {
                    icon.spriteName = "icon_hunyan_1";
                }
                else
                {
                    icon.spriteName = "icon_hunyan_1";
                }
            }
        }

        /// <summary>
        /// Creates a RoleDisplay for rewardid only when none is cached; the parent parameter
        /// shadows the field and is the transform captured by the callback.
        /// </summary>
        private void loadRoleMode(uint rewardid, Transform parent, uint WeaponId, uint fashionId, uint wingId, bool showWeapon = false, bool isMount = false)
        {
            if (!dicRoleMode.ContainsKey(rewardid))
            {
                dicRoleMode[rewardid] = new RoleDisplay();
                var roleMode = dicRoleMode[rewardid];
                roleMode.CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, 0, (go) =>
                {
                    // The callback can run after the view has closed, so it returns without
                    // placing the model in that case.
                    if (gameObject == null || !IsOpened)
                    {
                        return;
                    }
                    if (roleMode != null && roleMode.GoBase != null)
                    {
                        // Puts the model on the Mode layer under the icon, turns it to face the
                        // camera, and disables the cloth collider.
                        roleMode.GoBase.transform.parent = parent;
                        NGUITools.SetLayer(roleMode.GoBase, LayerMask.NameToLayer("Mode"));
                        NGUITools.SetActive(roleMode.GoBase, true);
                        roleMode.GoBase.transform.localPosition = new Vector3(0, 10, -200);
                        roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                        roleMode.GoBase.transform.localScale = Vector3.one * 100;
                        roleMode.GoCloth.GetComponent<BoxCollider>().enabled = false;
                        // Mount previews sit higher and at half scale, hide the cloth children and
                        // are turned to 230 degrees.
                        if (isMount)
                        {
                            roleMode.GoBase.transform.localPosition = new Vector3(0, 25, -200);
                            roleMode.GoBase.transform.localScale = Vector3.one * 50;
                            for (int i = 0; i < roleMode.GoCloth.transform.childCount; i++)
                            {
                                roleMode.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                            }
                            roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                        }
                    }
                }, showWeapon ? 1 : 2);
            }
        }

        /// <summary>
        /// Only code 23 from either mode counts as a reply; after both replies, every further
        /// update also refreshes the page.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<LoveMode>.Instance)
            {
                if (code == 23)
                {
                    waitRequest++;
                    // When a love update arrives while the last ordered theme is shown, the view
                    // moves one page ahead (clamped), so after a claim the next theme is shown.
                    if (Singleton<MarryMode>.Instance.themes.Count == selectTheme)
                    {
                        selectTheme++;
                        if (selectTheme > totalTheme)
                        {
                            selectTheme = totalTheme;
                        }
                        UpdateTheme(selectTheme);
                    }
                }
            }
            else if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == 23)
                {
                    waitRequest++;
                    UpdateTheme();
                }
            }
            if (waitRequest >= 2)
            {
                // The view is revealed only on exactly the second reply, so later updates do not
                // toggle it again.
                if (waitRequest == 2)
                {
                    gameObject.SetActive(true);
                }
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                }
                // Redraws with the latest data even when the branches above have already redrawn.
                UpdateTheme();
            }
        }
    }
}
