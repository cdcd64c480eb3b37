/*
 * Drives the achievement overview panel. The left grid holds one toggle row per achievement
 * category, and the right grid lists the achievements of the selected category with their
 * progress, reward and claim button. Opening the view builds the left rows and requests
 * achievement info. Selecting a category, or a data update with code 1, rebuilds the right list
 * through ChangeRight using the shared curType. Each method first checks its static XLua
 * DelegateBridge field; when that field is set, the call goes to it and the C# body is skipped.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using XLua;

namespace com.game.module.Achievement
{
    /// <summary>
    /// Both grids reuse child rows that are named by their index ("0", "1", …) and only add a new
    /// child when no row with that index exists yet.
    /// </summary>
    internal class AchievementOverview : BaseView<AchievementOverview>
    {
        /// <summary>
        /// Category rows, one per SysAchievementTypeVo entry, in data-list order.
        /// </summary>
        private UIGrid leftGrid;
        /// <summary>
        /// Achievement rows for curType. Its reposition callback also resets the enclosing scroll
        /// view.
        /// </summary>
        private UIGrid rightGrid;
        /// <summary>
        /// Category shown on the right. It starts at 0 and is updated by ChangeRight, which
        /// compares it with the requested type to detect a category switch.
        /// </summary>
        private int curType;
        private int curSubType;
        private Button btn_AllGet;
        private UILabel nowPowerLabel;
        private UILabel noowAchievementLabel;

        /// <summary>
        /// XLua hotfix bridges, one per overridable member. When a bridge is non-null, the matching
        /// member delegates to it instead of running its own body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_UpdateInfoByOnOverviewToggle;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_OnDataUpdated;
        private static DelegateBridge __Hotfix0_InitAchievementType;
        private static DelegateBridge __Hotfix0_SetLeftTips;
        private static DelegateBridge __Hotfix0_ComparisonAchievement;
        private static DelegateBridge __Hotfix0_ChangeRight;
        private static DelegateBridge __Hotfix0_InitSysAchievementVo;
        private static DelegateBridge __Hotfix0_GetReward;
        private static DelegateBridge __Hotfix0_GetRewardAll;

        public AchievementOverview()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Without a hotfix the view reports ViewLayer.NoneLayer.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                if (__Hotfix0_get_layerType != null)
                    return __Hotfix0_get_layerType.__Gen_Delegate_Imp37(this);
                else
                    return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Without a hotfix this returns true.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                if (__Hotfix0_get_isDestroy != null)
                    return __Hotfix0_get_isDestroy.__Gen_Delegate_Imp38(this);
                else
                    return true;
            }
        }

        /// <summary>
        /// Resolves widget references by child path. It must run before HandleAfterOpenView or
        /// ChangeRight, because both use these fields.
        /// </summary>
        protected override void Init()
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp13(this);
            }
            else
            {
                leftGrid = FindInChild<UIGrid>("left/grid");
                rightGrid = FindInChild<UIGrid>("right/grid");
                // Repositioning the right grid also resets the scroll view, so a rebuilt list is
                // shown from its start.
                rightGrid.onReposition = FindInChild<UIScrollView>("right").ResetPosition;
                btn_AllGet = FindInChild<Button>("btn_AllGet");
                // The claim-all button collects every claimable achievement across all categories,
                // not only the one shown.
                btn_AllGet.onClick = o => { GetRewardAll(); };
                nowPowerLabel = FindInChild<UILabel>("nowPower/nowPowerLabel");
                noowAchievementLabel = FindInChild<UILabel>("nowAchievementPoint/nowAchievementPointLabel");
            }
        }

        /// <summary>
        /// Asks the controller for fresh achievement info, then builds one left row per category
        /// and fills the counters from the data currently held by AchievementMode.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (__Hotfix0_HandleAfterOpenView != null)
            {
                __Hotfix0_HandleAfterOpenView.__Gen_Delegate_Imp13(this);
            }
            else
            {
                var list = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
                var item = (UnityEngine.GameObject) null;
                AchievementControl.Instance.GetInfo();
                for (var i = 0; i < list.Count; i++)
                {
                    // An existing row is reused and remembered as the template. A missing row is
                    // added as a child cloned from the last row found, then named by its index so
                    // later lookups find it.
                    var row = FindChild("left/grid/" + i);
                    if (row == null)
                    {
                        row = NGUITools.AddChild(leftGrid.gameObject, item);
                        row.name = i.ToString();
                    }
                    else
                    {
                        item = row;
                    }
                    InitAchievementType(row, list[i]);
                }
                // Tips and labels are filled after the rows exist, because SetLeftTips looks rows
                // up by their index path.
                leftGrid.Reposition();
                SetLeftTips();
                nowPowerLabel.text = AchievementMode.Instance.GetFightDoListPoint().ToString();
                noowAchievementLabel.text = AchievementMode.Instance.MyPoint.ToString();
            }
        }

        /// <summary>
        /// Redraws the right list for the current category without changing the selection.
        /// </summary>
        public void UpdateInfoByOnOverviewToggle()
        {
            if (__Hotfix0_UpdateInfoByOnOverviewToggle != null)
            {
                __Hotfix0_UpdateInfoByOnOverviewToggle.__Gen_Delegate_Imp13(this);
            }
            else
            {
                ChangeRight(curType);
            }
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler. Each extra += would make OnDataUpdated run once
        /// more per event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            if (__Hotfix0_RegisterUpdateHandler != null)
            {
                __Hotfix0_RegisterUpdateHandler.__Gen_Delegate_Imp13(this);
            }
            else
            {
                AchievementMode.Instance.dataUpdated += OnDataUpdated;
            }
        }

        public override void CancelUpdateHandler()
        {
            if (__Hotfix0_CancelUpdateHandler != null)
            {
                __Hotfix0_CancelUpdateHandler.__Gen_Delegate_Imp13(this);
            }
            else
            {
                AchievementMode.Instance.dataUpdated -= OnDataUpdated;
            }
        }

        /// <summary>
        /// Only code 1 is handled. It redraws the right list, the left tips and both counters. Any
        /// other code is ignored.
        /// </summary>
        private void OnDataUpdated(object sender, int code)
        {
            if (__Hotfix0_OnDataUpdated != null)
            {
                __Hotfix0_OnDataUpdated.__Gen_Delegate_Imp48(this, sender, code);
            }
            else if (code == 1)
            {
                ChangeRight(curType);
                SetLeftTips();
                nowPowerLabel.text = AchievementMode.Instance.GetFightDoListPoint().ToString();
                noowAchievementLabel.text = AchievementMode.Instance.MyPoint.ToString();
            }
        }

        /// <summary>
        /// Fills one category row and wires its toggle. The lambda captures this row's type and
        /// label, so each row switches the right list to its own category.
        /// </summary>
        private void InitAchievementType(UnityEngine.GameObject obj, SysAchievementTypeVo vo)
        {
            if (__Hotfix0_InitAchievementType != null)
            {
                __Hotfix0_InitAchievementType.__Gen_Delegate_Imp17(this, obj, vo);
            }
            else
            {
                var icon = obj.FindInChild<UISprite>("item/icon");
                icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                icon.spriteName = vo.icon.ToString();
                var labName = obj.FindInChild<UILabel>("name");
                labName.text = vo.name;
                var toggle = obj.GetComponent<UIToggle>();
                var type = vo.type;
                // Turning the toggle on loads this category and whitens the name. Turning it off
                // only recolours the name.
                toggle.onStateChange = o =>
                {
                    if (o)
                    {
                        ChangeRight(type);
                        labName.color = ColorConst.WHITE_COLOR;
                        labName.text = vo.name;
                    }
                    else
                    {
                        labName.color = ColorConst.Color1_color;
                    }
                };
                // The row named "0" is selected by default, so the first category is the one
                // initially shown.
                if (obj.name.Equals("0"))
                {
                    toggle.value = true;
                }
            }
        }

        /// <summary>
        /// For each category index i, shows row i's tips marker when any achievement whose array[0]
        /// equals that category has a player record with a non-empty doList.
        /// </summary>
        private void SetLeftTips()
        {
            if (__Hotfix0_SetLeftTips != null)
            {
                __Hotfix0_SetLeftTips.__Gen_Delegate_Imp13(this);
            }
            else
            {
                var list = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
                for (var i = 0; i < list.Count; i++)
                {
                    var tips = FindChild("left/grid/" + i + "/tips");
                    // Achievements belong to a category by their first array element, matching the
                    // category's type.
                    var achievements = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.array[0] == list[i].type);
                    foreach (var temp in achievements)
                    {
                        // The player record is matched by type and subtype, not by id. The loop
                        // stops at the first record with pending entries. Otherwise it keeps
                        // hiding the marker, and a category with no achievements leaves the marker
                        // unchanged.
                        var achievement = AchievementMode.Instance.Info.list.Find(ac => ac.type == temp.type && ac.subtype == temp.subtype);
                        if (achievement.doList.Count > 0)
                        {
                            tips.SetActive(true);
                            break;
                        }
                        tips.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sort order: claimable first (id in some doList), then unclaimed, then claimed (id in
        /// some doneList). Ties go by ascending id. For example, claimable id 9, open id 2 and
        /// claimed id 1 sort as 9, 2, 1.
        /// </summary>
        private int ComparisonAchievement(SysAchievementVo x, SysAchievementVo y)
        {
            if (__Hotfix0_ComparisonAchievement != null)
            {
                return __Hotfix0_ComparisonAchievement.__Gen_Delegate_Imp113(this, x, y);
            }
            var isGetX = AchievementMode.Instance.Info.list.FindIndex(ac => ac.doList.IndexOf((uint)x.id) >= 0) >= 0;
            var isGetY = AchievementMode.Instance.Info.list.FindIndex(ac => ac.doList.IndexOf((uint)y.id) >= 0) >= 0;
            // Arguments are reversed here, so true (claimable) sorts before false.
            var result = isGetY.CompareTo(isGetX);
            if (result == 0)
            {
                isGetX = AchievementMode.Instance.Info.list.FindIndex(ac => ac.doneList.IndexOf((uint)x.id) >= 0) >= 0;
                isGetY = AchievementMode.Instance.Info.list.FindIndex(ac => ac.doneList.IndexOf((uint)y.id) >= 0) >= 0;
                // Normal order here, so claimed entries sort after unclaimed ones.
                result = isGetX.CompareTo(isGetY);
                if (result == 0)
                {
                    result = x.id.CompareTo(y.id);
                }
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the right grid for one category. It sorts that category's achievements, then
        /// shows at most 7 unclaimed rows per second-array-element group, while claimed rows are
        /// always shown.
        /// </summary>
        private void ChangeRight(int type)
        {
            if (__Hotfix0_ChangeRight != null)
            {
                __Hotfix0_ChangeRight.__Gen_Delegate_Imp39(this, type);
            }
            else
            {
                var dic = AchievementMode.Instance.Info;
                // Detected before curType is overwritten, so only a real category switch counts as
                // a change.
                var change = curType != type;
                curType = type;
                var achievementVos = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(delegate (SysAchievementVo vo) { return vo.array[0] == type; });
                achievementVos.Sort(ComparisonAchievement);
                var item = (UnityEngine.GameObject)null;
                // One counter per distinct array[1] value, starting at 0. It records how many rows
                // of that group have been drawn.
                var indexs = new List<uint>();
                var dicAchievementNum = new Dictionary<uint, int>();
                for (var i = 0; i < achievementVos.Count; i++)
                {
                    if (!indexs.Contains(achievementVos[i].array[1]))
                    {
                        indexs.Add(achievementVos[i].array[1]);
                        dicAchievementNum.Add(achievementVos[i].array[1], 0);
                    }
                }
                // Runs over the larger of the list length and the existing row count, so rows left
                // from a longer earlier list get hidden.
                for (var i = 0; i < achievementVos.Count || i < rightGrid.transform.childCount; i++)
                {
                    var row = FindChild("right/grid/" + i);
                    if (row == null)
                    {
                        row = NGUITools.AddChild(rightGrid.gameObject, item);
                        row.name = i.ToString();
                    }
                    else
                    {
                        item = row;
                    }
                    // Rows past the end of the sorted list are hidden rather than destroyed.
                    if (i < achievementVos.Count)
                    {
                        var id = (uint)achievementVos[i].id;
                        var achievement = dic.list.Find(ac => ac.type == achievementVos[i].type && ac.subtype == achievementVos[i].subtype);
                        // Because of the sort order, the first 7 rows of a group are its claimable
                        // and then open entries. For example, with 10 open entries in a group,
                        // rows 8 to 10 are hidden, while claimed entries are still shown.
                        if (dicAchievementNum[achievementVos[i].array[1]] >= 7 && achievement.doneList.IndexOf(id) < 0)
                        {
                            row.SetActive(false);
                        }
                        else
                        {
                            InitSysAchievementVo(row, achievementVos[i]);

                            // The counter stops at 7, so claimed rows shown after the cap do not
                            // change it.
                            if (dicAchievementNum[achievementVos[i].array[1]] < 7)
                            {
                                dicAchievementNum[achievementVos[i].array[1]]++;
                            }
                        }
                    }
                    else
                    {
                        row.SetActive(false);
                    }
                }
                // The second reposition runs only when the category changed.
                rightGrid.Reposition();
                if (change)
                {
                    rightGrid.Reposition();
                }
            }
        }

        /// <summary>
        /// Fills one achievement row from its config and the player record matched by type and
        /// subtype. It also reactivates rows that ChangeRight hid earlier.
        /// </summary>
        private void InitSysAchievementVo(UnityEngine.GameObject obj, SysAchievementVo vo)
        {
            if (__Hotfix0_InitSysAchievementVo != null)
            {
                __Hotfix0_InitSysAchievementVo.__Gen_Delegate_Imp17(this, obj, vo);
            }
            else
            {
                var dic = AchievementMode.Instance.Info;
                var vid = (uint)vo.id;
                var achievement = dic.list.Find(ac => ac.type == vo.type && ac.subtype == vo.subtype);
                obj.SetActive(true);

                var name = obj.FindInChild<UILabel>("name");
                name.text = vo.name;
                var item = obj.FindInChild<UISprite>("item");
                // The name background is resized to the label width plus 38.
                item.SetDimensions(name.width + 38, item.height);

                var desc = obj.FindInChild<UILabel>("desc");
                desc.text = vo.dec;

                // An id in doneList means claimed, so the "isGet" marker shows. An id in doList
                // means claimable.
                var isGet = achievement.doneList.IndexOf(vid) >= 0;
                var isDo = achievement.doList.IndexOf(vid) >= 0;
                var ts = obj.FindChild("isGet");
                ts.SetActive(isGet);

                // The claim button is visible only while unclaimed and clickable only while
                // claimable.
                var getBtn = obj.FindInChild<Button>("btnGet");
                getBtn.SetActive(!isGet);
                getBtn.isEnabled = isDo;
                getBtn.onClick = o =>
                {
                    GetReward(vid);
                };

                var slider = obj.FindInChild<UISlider>("slider");
                var labSlider = obj.FindInChild<UILabel>("slider/label");
                // Type 3 achievements show a 0/1 or 1/1 progress bar instead of a counted one.
                if (vo.type == 3)
                {
                    labSlider.text = (isGet || isDo) ? "1/1" : "0/1";
                    slider.value = (isGet || isDo) ? 1 : 0;
                }
                else
                {
                    // Counted progress uses the record's n against the config's condition. For
                    // example, n=3 and condition=10 give "3/10" and 0.3. Claimable or claimed
                    // entries show "10/10" and 1.
                    labSlider.text = ((isGet || isDo) ? vo.condition : achievement.n) + "/" + vo.condition;
                    slider.value = (isGet || isDo) ? 1 : (float)achievement.n / vo.condition;
                }
                var label_0 = obj.FindInChild<UILabel>("reward");
                label_0.text = vo.reward.ToString();
                var label_1 = obj.FindInChild<UILabel>("att");
                var label_2 = obj.FindInChild<UILabel>("att/DamagePointLabel");
                label_2.color = ColorConst.WHITE_COLOR;
                // Combines the attribute name from attr[0] and the value attr[1], each in its own
                // NGUI colour tag. The "att" label itself is cleared.
                label_2.text = string.Format("[8b7560]{0}[-]", VoUtils.GetRoleAttr((int)vo.attr[0]) + ":  ") + string.Format("[5e4641]{0}[-]", vo.attr[1]);
                label_1.text = string.Empty;
                obj.FindInChild<UISprite>("att/icon").atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                obj.FindInChild<UISprite>("att/icon").MakePixelPerfect();
                obj.FindInChild<UISprite>("att/icon").transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 1);
            }
        }

        /// <summary>
        /// Sends a claim for one achievement. The id is narrowed to ushort for the controller call.
        /// </summary>
        private void GetReward(uint id)
        {
            if (__Hotfix0_GetReward != null)
            {
                __Hotfix0_GetReward.__Gen_Delegate_Imp106(this, id);
            }
            else
            {
                AchievementControl.Instance.GetReward((ushort)id);
            }
        }

        /// <summary>
        /// Claims every claimable achievement in one request.
        /// </summary>
        private void GetRewardAll()
        {
            if (__Hotfix0_GetRewardAll != null)
            {
                __Hotfix0_GetRewardAll.__Gen_Delegate_Imp13(this);
            }
            else
            {
                var list = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
                var dic = AchievementMode.Instance.Info;
                var count = 0;
                var ids = new List<ushort>();
                // Scans every achievement config across all categories, and collects an id when
                // its player record, matched by type and subtype, lists the id in doList.
                for (var i = 0; i < list.Count; i++)
                {
                    var achievement = dic.list.Find(ac => ac.type == list[i].type && ac.subtype == list[i].subtype);
                    if (achievement.doList.IndexOf((uint)list[i].id) >= 0)
                    {
                        ids.Add((ushort)list[i].id);
                        count++;
                    }
                }
                // No request is sent and the toggles stay unchanged when nothing is claimable.
                if (count > 0)
                {
                    AchievementControl.Instance.GetRewardAll(ids);
                    // After sending, the parent AchievementView turns tog_title on and tog_view
                    // off.
                    AchievementView.Instance.tog_title.value = true;
                    AchievementView.Instance.tog_view.value = false;
                }
            }
        }
    }
}
