/*
 * Shows a ranking-activity panel with one toggle button per key in RankMode's activity dictionary,
 * and, for the selected activity, a title, end text, description and a scrollable grid of rank
 * bands with job-specific rewards. Init finds the widgets and clones the toggles. Selecting a
 * toggle sets curType and fills the grid through UpdateItems and InitItem. After opening,
 * SetFunctionItem shows or hides each button's time label, and Update refreshes the countdown once
 * a second from curType. The "look" button turns curType into a rank-type byte, opens TopListView
 * with it and closes this view.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module;
using com.game.utils;

namespace Com.Game.Module.TopList
{
    class TopListActivitiesView : BaseView<TopListActivitiesView>
    {

        #region 所有活动

        /// <summary>
        /// Values double as keys of the activity dictionary and as toggle names; onToggleChange
        /// casts the parsed toggle name back to this enum.
        /// </summary>
        private enum ActivitiesType
        {
            ZhanLi = 20002,
            JingJie = 20004,
            DengJi = 20001,
            Pet = 20021,
            Charm = 20005,
            Copy = 20006,
        }

        #endregion

        private UILabel labTitle;
        private UILabel labTime;
        private UILabel labInfo;
        private UILabel labInfo2;
        private UIGrid grid;
        private UIGrid funGrid;
        private GameObject itemMode;
        public UIToggle btn_activitieMode;
        private ActivitiesType curType;
        private UIAnchor anchor;
        /// <summary>
        /// Toggle buttons in dictionary key order; updateGridList uses each one's index to offset
        /// its sprite depths.
        /// </summary>
        private List<GameObject> funtionList = new List<GameObject>();
        public override string url
        {
            get { return "UI/TopList/TopListActivitiesView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get{ return true;}
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy { get { return true; }  }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };



            labTitle = FindInChild<UILabel>("activities/title");
            labTime = FindInChild<UILabel>("activities/time");
            labInfo = FindInChild<UILabel>("activities/info1");
            labInfo2 = FindInChild<UILabel>("activities/info2");
            anchor = FindInChild<UIAnchor>("activities/info2");
            FindInChild<UIWidgetContainer>("activities/look").onClick = (GameObject obj) =>
            {
                // The byte depends on curType, which is only set once a toggle reports itself as
                // selected.
                byte type = GetRankModeType();
                OnGoToList(obj, type);
            };

            grid = FindInChild<UIGrid>("activities/items/grid");
            itemMode = FindChild("activities/items/grid/0");
            // Every reposition of the grid also resets the scroll view, so a refilled list starts
            // from its top.
            grid.onReposition = FindInChild<UIScrollView>("activities/items").ResetPosition;

            funGrid = FindInChild<UIGrid>("function/grid");
            btn_activitieMode = FindInChild<UIToggle>("function/grid/btn");            
            // The template stays hidden and only its clones are shown.
            btn_activitieMode.SetActive(false);
            InitActivitiesToggle();
        }

        /// <summary>
        /// The byte goes to RankMode.CountdownTime and TopListView.OpenView. For example, Pet
        /// (20021) gives 21, and any value not listed falls back to 2, the same as ZhanLi.
        /// </summary>
        private byte GetRankModeType()
        {
            switch (curType)
            {
                case ActivitiesType.DengJi:
                    return 1;
                case ActivitiesType.JingJie:
                    return 4;
                case ActivitiesType.ZhanLi:
                    return 2;
                case ActivitiesType.Pet:
                    return 21;
                case ActivitiesType.Charm:
                    return 5;
                case ActivitiesType.Copy:
                    return 6;
                default:
                    return 2;
            }
        }

        private void InitActivitiesToggle()
        {
            // The first clone is selected once the loop ends, so the dictionary needs at least one
            // entry or the assignment after the loop has no toggle.
            UIToggle _firstToggle = null;
            foreach (var _uint in Singleton<RankMode>.Instance.acitivitysDictionary.Keys)
            {
                GameObject _btn = NGUITools.AddChild(funGrid.gameObject, btn_activitieMode.gameObject);
                // The key becomes the name, which onToggleChange and SetFunctionItem parse back
                // with int.Parse.
                _btn.name = _uint.ToString();
                _btn.SetActive(true);
                funtionList.Add(_btn);

                UILabel _nameLabel1 = NGUITools.FindInChild<UILabel>(_btn, "hightlight/name");
                UILabel _nameLabel2 = NGUITools.FindInChild<UILabel>(_btn, "background/name");

                UIToggle _toggle = _btn.GetComponent<UIToggle>();
              
                if (_firstToggle == null)
                    _firstToggle = _toggle;
                _toggle.onStateChange = onToggleChange;

                // Both labels show the name of the first entry in that activity's list.
                _nameLabel1.text = Singleton<RankMode>.Instance.acitivitysDictionary[_uint][0].name;
                _nameLabel2.text = Singleton<RankMode>.Instance.acitivitysDictionary[_uint][0].name;        
            }
            _firstToggle.value = true;
            updateGridList();

        }

        /// <summary>
        /// Button i lowers every sprite's depth by 3*(i+1): the first button by 3 and the third by
        /// 9, so later buttons draw beneath earlier ones.
        /// </summary>
        private void updateGridList()
        {
            for (int i = 0; i < funtionList.Count; i++)
            {
                Transform[] sprites = funtionList[i].GetComponentsInChildren<Transform>(true);
                foreach (Transform t in sprites)
                {
                    if (t.GetComponent<UISprite>() != null)
                    {
                        UISprite sprite = t.GetComponent<UISprite>();
                        sprite.depth -= 3 * (i + 1);
                    }
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            SetFunctionItem();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
          
        }

        private void SetFunctionItem()
        {
            foreach (var _go in funtionList)
            {
                UILabel time = NGUITools.FindInChild<UILabel>(_go, "time");
                // A positive GetTime for the button's key hides its time label, and zero or a
                // negative value shows it.
                if (Singleton<RankMode>.Instance.GetTime(int.Parse(_go.name)) > 0)
                {
                    NGUITools.SetActive(time, false);
                }
                else
                {
                    NGUITools.SetActive(time, true);
                }
            }
        }

        private void onToggleChange(bool state)
        {
            if (state)
            {
                // UIToggle.current is the toggle that fired the event, and its name is the
                // activity key.
                int _type = int.Parse(UIToggle.current.name);
                curType = (ActivitiesType)_type;
                // The key is cast to uint to match the dictionary's key type.
                UpdateItems(Singleton<RankMode>.Instance.acitivitysDictionary[(uint)_type]);
            }
        }

        private void OnGoToList(GameObject obj, byte type)
        {
            // A running countdown passes false as OpenView's second argument and an expired one
            // passes true. The view closes either way.
            if (Singleton<RankMode>.Instance.CountdownTime(type) > 0)
                Singleton<TopListView>.Instance.OpenView(type, false);
            else
                Singleton<TopListView>.Instance.OpenView(type, true);
            CloseView();
        }

        /// <summary>
        /// Time.time after which Update next rewrites the countdown label.
        /// </summary>
        private float updateTime = 0f;
        public override void Update()
        {
            // Limits the label refresh to once per second instead of every frame.
            if (Time.time > updateTime)
            {
                updateTime = Time.time + 1.0f;
                byte _type = GetRankModeType();
                if (Singleton<RankMode>.Instance.CountdownTime(_type) > 0)
                    labTime.text = string.Format("[ee0001]{0}[-]", TimeUtil.GetTimeDdHhmmss((int)Singleton<RankMode>.Instance.CountdownTime(_type)));
                else
                    labTime.text = string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("TopListActivitiesView_400"));
            }
        }

        private void UpdateItems(List<SysListActivityVo> listAcitivitys)
        {
            labTitle.text = listAcitivitys[0].name;
            // The format arguments are elements 0 and 1 of the first entry's activity_end.
            string _str = string.Format(LanguageManager.GetWord("TopListActivitiesView_1900"), listAcitivitys[0].activity_end[0], listAcitivitys[0].activity_end[1]);
            // The cases match the enum values. Any other type leaves labInfo and labInfo2 with
            // their previous text.
            switch(listAcitivitys[0].type)
            {
                case 20002:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2000");
                    break;
                case 20004:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2100");
                    break;
                case 20001:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2200");
                    break;

                case 20021:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2300");
                    break;

                case 20005:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2400");
                    break;

                case 20006:
                    labInfo.text = _str;
                    labInfo2.text = LanguageManager.GetWord("TopListActivitiesView_2500");
                    break;


            }
            anchor.enabled = true;
            // Counts the larger of the data and the existing rows so leftover rows from an earlier
            // activity get hidden. With 3 rows and 5 entries, rows 0–2 are reused and 3–4 are
            // cloned. Switching to 2 entries then hides rows 2–4.
            int _maxCount = Mathf.Max(listAcitivitys.Count, grid.transform.childCount);

            for (int i = 0; i < _maxCount; i++)
            {
                // Rows are found by the names "0", "1" and so on. The template is itself named
                // "0", so it serves as row 0.
                Transform _t = grid.transform.Find(i.ToString());
                if (_t == null)
                    _t = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                _t.name = i.ToString();
                if (i < listAcitivitys.Count)
                {
                    _t.gameObject.SetActive(true);
                    // The previous entry is passed so InitItem can show the rank range this band
                    // covers.
                    InitItem(_t.gameObject, listAcitivitys[i], i > 0 ? listAcitivitys[i - 1] : null);
                }
                else
                {
                    _t.gameObject.SetActive(false);
                }
            }

            grid.Reposition();

        }

        private void InitItem(GameObject item, SysListActivityVo sv, SysListActivityVo lastSv)
        {
            uint[][][] _reward = sv.reward;
            // Rewards are indexed by job minus one, so job 1 reads index 0. The band shows as many
            // rewards as that job's array holds.
            int _rewardCount = _reward[MeVo.instance.job - 1].Length;

            // The first band shows a single rank. Later bands show previous rank plus one up to
            // this rank, e.g. previous 3 and current 10 give "4-10".
            NGUITools.FindInChild<UILabel>(item, "value").text = LanguageManager.GetWord("TopListActivitiesView_1100") + (lastSv == null ? sv.rank.ToString() : (lastSv.rank + 1) + "-" + sv.rank) + LanguageManager.GetWord("TopListActivitiesView_1200");
            for (int i = 0; i < _rewardCount; i++)
            {
                // Children named item0, item1 and so on get an ItemContainer added if they lack
                // one.
                ItemContainer _itemc = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item,"item"+i)).initContainer();
                if (_itemc != null)
                {
                    // Each reward's element 0 goes to setGoods and element 1 to setItemCount.
                    _itemc.setGoods(_reward[MeVo.instance.job - 1][i][0], 0, true);
                
                     _itemc.setItemCount(_reward[MeVo.instance.job - 1][i][1], true, false, null);
                     _itemc.updateGoodsSprite(true);
                }
            }
        }
    }
}
