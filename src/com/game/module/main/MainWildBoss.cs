/*
 * Keeps the side-panel list of wild bosses for the map the player is on. Init binds the UI object,
 * its grid and a pooled item creator, then subscribes to WildBossMode. UpdateList filters the
 * SysWildBossVo table by MapParser.Instance.MapId, fills pooled rows in order, hides the rest,
 * then refreshes boss states. States are refreshed again on a dataUpdated code of 1003 and by a
 * throttled Update. Clear unsubscribes only after OpenView has marked the panel as opened.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.WildBoss;
using PCustomDataType;
using com.game.module.test;
using com.game;
  namespace com.game.module.main
{
    class MainWildBoss : Singleton<MainWildBoss>
    {
       
        List<SysWildBossVo> bossVOList;

        ItemAsynCreater bossList;

        UIGrid m_grid;
        GameObject m_desc;

        public GameObject gameObject;

        /// <summary>
        /// Set by OpenView once gameObject exists; Clear acts only when this is true.
        /// </summary>
        private bool isOpened = false;

        /// <summary>
        /// Time.time of the last state refresh done by Update.
        /// </summary>
        private float lastTime;

        public void Init(GameObject obj)
        {
            this.gameObject = obj;
            m_grid = NGUITools.FindInChild<UIGrid>(gameObject, "ScrollView/Grid");
            bossList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "ScrollView/Grid"));
            bossList.itemTemplete = NGUITools.FindChild(gameObject, "ScrollView/Grid/1");
            m_desc = NGUITools.FindChild(gameObject, "desc");
            m_desc.SetActive(false);

            RegisterEvent();
        }

        public void OpenView()
        {
            // RegisterEvent removes the handler before adding it, so repeated OpenView calls keep
            // a single subscription.
            if (gameObject != null && isOpened == false)
            {
                isOpened = true;
            }
            RegisterEvent();
            UpdateList();
        }

        public override void Clear()
        {
            if (isOpened)
            {
                isOpened = false;
                RemoveEvent();
                base.Clear();
            }
        }


        /// <summary>
        /// 更新选中效果
        /// </summary>
        public void UpdateSelect()
        {
           // Resets every active row to the unselected sprite; a clicked row then sets its own
           // highlight afterwards.
           for(int i = 0; i<bossList.itemList.Count;i++)
            {
                if (bossList.itemList[i].gameObject.activeSelf)
                {
                    NGUITools.FindInChild<UISprite>(bossList.itemList[i].gameObject, "bg_renwu/select").spriteName = "renwudi";
                }
            }
        }

        public void UpdateList()
        {
            // The table is loaded on the first call and cached for later ones.
            if (bossVOList == null)
            {
                bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>(); ;
            }

           // j counts the matching bosses and is also the pool index. For example, with 5 bosses
           // of which 2 are on this map, rows 0 and 1 are filled and rows from index 2 on are
           // hidden.
           int j = 0;
            for(int i = 0;i<bossVOList.Count;i++)
            {
                SysWildBossVo vo = bossVOList[i];
                if (MapParser.Instance.MapId == vo.map)
                {
                    MainWildBossItem item = bossList.GetPoolItem<MainWildBossItem>(j);
                    item.gameObject.SetActive(true);
                    item.setInfo(vo, j);
                    j++;
                }
            }

            // Hides leftover rows from an earlier, longer list, such as one for a previous map.
            for (; j < bossList.itemList.Count; j++)
            {
                bossList.itemList[j].gameObject.SetActive(false);
            }
            m_grid.Reposition();
            UpdateListState();
            Singleton<MainWildBoss>.Instance.UpdateSelect();

        }


        private void UpdateListState()
        {
            // With no state data yet, it requests the states and returns. Rows show no state until
            // a later call finds data, through the 1003 callback or Update.
            if (Singleton<WildBossMode>.Instance.bossStateDic == null)
            {
                Singleton<WildBossControl>.Instance.RequestBossStates();
                return;
            }
            else
            {
                // Walks every pooled object, hidden ones included, so each one needs a
                // MainWildBossItem whose bossVO was set by an earlier setInfo.
                foreach (GameObject itemGo in bossList.itemList)
                {

                    MainWildBossItem item = itemGo.GetComponent<MainWildBossItem>();
                    item.SetState(Singleton<WildBossMode>.Instance.GetWildBossTime((uint)item.bossVO.id));
                }

                // The note is shown only when the remaining kill count is zero or less.
                m_desc.SetActive(Singleton<WildBossMode>.Instance.m_remainKillTimes <= 0);
            }

        }

        /// <summary>
        /// 注册监听
        /// </summary>
        public void RegisterEvent()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<WildBossMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 解除监听
        /// </summary>
        public void RemoveEvent()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 数据回调
        /// </summary>
        public void DataUpdated(object sender, int code)
        {
           
            // Only code 1003 is handled; every other code is ignored.
            if (code == 1003)
            {
                UpdateListState();
                m_grid.Reposition();
            }
        }

        public void Update()
        {
            // Refreshes states at most once per second, and only while the panel object is active.
            if (Time.time > lastTime + 1 && gameObject.activeSelf)
            {
                UpdateListState();
                lastTime = Time.time;
            }
        }
    }
}
