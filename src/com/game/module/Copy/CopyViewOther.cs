/*
 * Lists the daily activities of one copy subtype as ExperienceItem rows in a grid. Init finds the
 * grid, its template child "0" and the scroll view. SetType then rebuilds items: it reuses
 * children named by index, clones the template when a child is missing, hides leftover children,
 * and finally repositions the grid and resets the scroll.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.module.Experience;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本次要界面：宠物技能，经验
    /// </summary>
    public class CopyViewOther : SimpleView
    {
        private GameObject itemModel;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Rebuilt from empty on every SetType. Entry i wraps the grid child named i.
        /// </summary>
        public List<ExperienceItem> items;
        protected override void Init()
        {
            grid = this.FindInChild<UIGrid>("Grid");
            itemModel = grid.FindChild("0");
            scrollView = this.FindInChild<UIScrollView>();
        }
        public void SetType(Module.Copy.CopySubType type)
        {
            if (items == null) 
                items = new List<ExperienceItem>();
            items.Clear();
            int childCount = 0;//用来标志当前操作到第几个Item了
                               //不足的创建补充，多余的隐藏；
                               //判断类型
            List<SysDailyActivityVo> list = Singleton<ExperienceMode>.Instance.GetActListContainCopyBySubType((uint)type);
            // Runs until both the list and the existing children are used up. For example, 2
            // activities and 4 children fill 0 and 1 and hide 2 and 3.
            for (int i = 0; i < list.Count || childCount < grid.transform.childCount; childCount++, i++)
            {
                if (i < list.Count)
                {
                    SysDailyActivityVo vo = list[i];
                    GameObject go = NGUITools.FindChild(grid.gameObject, childCount.ToString());
                    if (go == null)
                    {
                        // Clones are named by index, so the next SetType finds them with
                        // FindChild.
                        go = NGUITools.AddChild(grid.gameObject, itemModel);
                        go.name = childCount.ToString();
                    }
                    go.SetActive(true);
                    ExperienceItem item = new ExperienceItem(list[i], go);
                    items.Add(item);
                }
                else
                {
                    //超出的直接隐藏；
                    NGUITools.FindChild(grid.gameObject, childCount.ToString()).SetActive(false);
                }
            }
            // Repositioning after the loop lays out only the active rows, and ResetPosition
            // scrolls back to the start.
            grid.Reposition();
            scrollView.ResetPosition(); 
        }
    }
}
