/*
 * Builds a pick-list for the marriage proposal screen from the friends whose roleId also appears
 * in FriendMode's two-way list, and hands the clicked friend's name and role id to
 * MarryProposeView. OpenviewPanel stores a host panel and opens the view. Init then reparents the
 * view under that panel, filters and sorts the friends with comparison, and fills a grid by
 * reusing and cloning a template row. The nested MarryName class formats one row, either as an
 * online/offline group header or as a clickable friend entry whose click closes the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Friend;

namespace com.game.module.marry
{
    public class MarryNameListView : BaseView<MarryNameListView>
    {
        public override string url
        {
            get
            {
                return "UI/Marry/MarryNameList.assetbundle";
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Init hides this placeholder only when at least one friend qualifies; otherwise it is
        /// left as loaded.
        /// </summary>
        private GameObject none = null;
        /// <summary>
        /// Host panel set by OpenviewPanel. Init reparents under it and derives both panel depths
        /// from it, so it must be assigned before Init runs.
        /// </summary>
        private GameObject panel = null;
        protected override void Init()
        {
            gameObject.transform.parent = panel.transform;
            gameObject.transform.localPosition = new Vector3(-5, -258, 0);
            // Depths are host + 10 for this view and host + 15 for the scrolling list, so the rows
            // draw above both the host and this view's own widgets.
            gameObject.GetComponent<UIPanel>().depth = panel.GetComponent<UIPanel>().depth + 10;
            this.FindChild("list").GetComponent<UIPanel>().depth = panel.GetComponent<UIPanel>().depth + 15;
            none = FindChild("none");

            List<PRelationInfo> sortRelationList = new List<PRelationInfo>();

            // Keeps a friend only if its roleId is found in friendsListTwoWay. The break stops
            // after the first match, so duplicate ids in the two-way list do not add the friend
            // twice.
            foreach (PRelationInfo info in Singleton<FriendMode>.Instance.friendsList)
            {
                foreach (ulong list in Singleton<FriendMode>.Instance.friendsListTwoWay)
                {
                    if (info.roleId == list)
                    {
                        sortRelationList.Add(info);
                        break;
                    }
                }
            }
            bool isFirst = false;
            bool isEndFirst = false;

            // With no qualifying friends, no rows are built and the grid is left untouched.
            if (sortRelationList.Count > 0)
            {
                none.SetActive(false);
                sortRelationList.Sort((j, k) => {
                    return comparison(j, k);
                });
                UIGrid grid = FindInChild<UIGrid>("list/grid");
                GameObject temp = null;
                GameObject friendRow = null;
                foreach (PRelationInfo info in sortRelationList)
                {
                    // The first friend writes into the template row itself. Each later friend
                    // clones the previous row, so the grid always holds exactly one row per friend
                    // plus the header clones.
                    if (temp == null)
                    {
                        temp = FindChild("list/grid/0");
                    }
                    else
                    {
                        temp = NGUITools.AddChild(grid.gameObject, temp);
                    }

                    if (info.isOnline == 1)
                    {
                        // The first online friend, and later the first offline one, gets two rows:
                        // temp becomes the group header and a new clone friendRow holds the friend.
                        // Because the list is sorted online first, each header appears at most
                        // once and always above its group.
                        if (!isFirst)
                        {
                            isFirst = true;
                            if (temp == null)
                            {
                                temp = FindChild("list/grid/0");
                            }
                            else
                            {
                                friendRow = UnityEngine.Object.Instantiate(temp);
                                friendRow.transform.parent = grid.transform;
                                friendRow.transform.localPosition = Vector3.zero;
                                friendRow.transform.localScale = Vector3.one;
                            }

                            new MarryName(temp);
                            new MarryName(friendRow, info);
                        }
                        else
                        {
                            new MarryName(temp, info);
                        }
                    }
                    else
                    {
                        if (!isEndFirst)
                        {
                            isEndFirst = true;
                            if (temp == null)
                            {
                                temp = FindChild("list/grid/0");
                            }
                            else
                            {
                                friendRow = UnityEngine.Object.Instantiate(temp);
                                friendRow.transform.parent = grid.transform;
                                friendRow.transform.localPosition = Vector3.zero;
                                friendRow.transform.localScale = Vector3.one;
                            }

                            new MarryName(temp, false);
                            new MarryName(friendRow, info);
                        }
                        else
                        {
                            new MarryName(temp, info);
                        }
                    }
                }
                // Lays out every row, including the header-split clones added with Instantiate,
                // once all are parented to the grid.
                grid.Reposition();
            }           
        }

        public void OpenviewPanel(GameObject Panel)
        {
            panel = Panel;
            OpenView();
        }

        /// <summary>
        /// Orders friends so that online comes before offline. Within each group, higher intimacy
        /// comes first, then higher level, then lower roleId. The final roleId step gives a fixed
        /// order when the other keys tie.
        /// </summary>
        private int comparison(PRelationInfo x, PRelationInfo y)
        {
            // Comparing y to x puts larger values first. If x.isOnline is 1 and y.isOnline is 0,
            // the result is -1, so x sorts ahead of y.
            int result = y.isOnline.CompareTo(x.isOnline);
            if (result == 0)
            {
                result = y.intimate.CompareTo(x.intimate);
                if (result == 0)
                {
                    result = y.lvl.CompareTo(x.lvl);
                    if (result == 0)
                    {
                        result = x.roleId.CompareTo(y.roleId);
                    }
                }
            }
            return result;
        }
        class MarryName
        {
            private PRelationInfo info;
            /// <summary>
            /// Turns a row into a group header: a left-aligned label at x = -120 showing the online
            /// or offline heading, with its UIWidgetContainer disabled.
            /// </summary>
            public MarryName(GameObject obj,bool OnLine = true)
            {
                obj.FindInChild<UILabel>("Label").pivot = UIWidget.Pivot.Left;
                obj.FindInChild<UILabel>("Label").transform.localPosition = new Vector3(-120, 0, 0);
                if (OnLine)
                {
                    obj.FindInChild<UILabel>("Label").text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("MarryNameListView_200"));
                }
                else
                {
                    obj.FindInChild<UILabel>("Label").text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("MarryNameListView_300"));
                }

                // Header rows stay disabled. Later rows are cloned from a header, so they copy
                // this disabled state and the left pivot, which the friend constructor must undo.
                obj.GetComponent<UIWidgetContainer>().enabled = false;
            }
            /// <summary>
            /// Turns a row into a friend entry. It resets the label's pivot and position,
            /// re-enables the container and wires hover and click, because the row may be a clone
            /// of a header.
            /// </summary>
            public MarryName(GameObject obj, PRelationInfo info)
            {
                this.info = info;
                obj.FindInChild<UILabel>("Label").pivot = UIWidget.Pivot.Center;
                obj.FindInChild<UILabel>("Label").transform.localPosition = new Vector3(0, 0, 0);
                obj.GetComponent<UIWidgetContainer>().onClick = OnClick;
                obj.GetComponent<UIWidgetContainer>().onHover = OnHover;
                obj.GetComponent<UIWidgetContainer>().enabled = true;
                // The level limit comes from the SysGuideLimitVo record with id 110. Friends below
                // it get a short suffix in place of the intimacy figure.
                int lvl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(110).lvl;
                if (info.isOnline == 0)
                {
                    if (info.lvl < lvl)
                    {
                        obj.FindInChild<UILabel>("Label").text = string.Format("[d3b191]{0}[-]",info.name + LanguageManager.GetWord("MarryNameListView_400"));
                    }
                    else
                    {
                        // For a name of "Ann" with intimacy 30, this produces "Ann(30" followed by
                        // the localized word, all in one color.
                        obj.FindInChild<UILabel>("Label").text = string.Format("[d3b191]{0}[-]", info.name + "(" + info.intimate + LanguageManager.GetWord("MarryNameListView_100"));
                    }                   
                }
                else
                {
                    if (info.lvl < lvl)
                    {
                        obj.FindInChild<UILabel>("Label").text = string.Format("[d3b191]{0}[-]", info.name + LanguageManager.GetWord("MarryNameListView_500"));
                    }
                    else
                    {
                        // Online friends at or above the limit show the name and the intimacy part
                        // in two different colors.
                        obj.FindInChild<UILabel>("Label").text = string.Format("[5e4641]{0}[-]", info.name)
                        + string.Format("[8b7560]{0}[-]", "(" + info.intimate + LanguageManager.GetWord("MarryNameListView_100"));
                    }                   
                }

               
                obj.SetActive(true);

            }

            /// <summary>
            /// Shows the row's bg sprite only while the pointer is over the row.
            /// </summary>
            private void OnHover(GameObject obj, bool isOver)
            {
                obj.FindChild("bg").GetComponent<UISprite>().enabled = isOver;
            }

            /// <summary>
            /// Uses the info captured by this row's constructor, so each row reports its own friend
            /// before the list closes.
            /// </summary>
            private void OnClick(GameObject obj)
            {
                Singleton<MarryProposeView>.Instance.SetMarryName(info.name, info.roleId);
                Singleton<com.game.module.marry.MarryNameListView>.Instance.CloseView();
            }
        }
    }
    
}
