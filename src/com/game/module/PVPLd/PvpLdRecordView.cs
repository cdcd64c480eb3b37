/*
 * Shows a player's record from one PVP brawl match: seven summary labels plus a scrolling log of
 * kill, assist and death rows. OpenView stores the server record, HandleAfterOpenView fills the
 * labels and then calls UpdateItemList to lay out the log. Log rows and separator lines come from
 * two pools that start with the prefab's own template objects and grow by cloning. Each layout
 * pass resets the pool cursors and the running y position curY, places rows top-down, then hides
 * whatever pooled objects the pass did not use.
 */
using System;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.PVPLd
{
    public class PvpLdRecordView : BaseView<PvpLdRecordView>
    {
        public override string url
        {
            get { return "UI/PVPLuanDou/PvpLdRecordView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public enum LogType
        {
            Kill = 1,	// 击杀
            Assist = 2, // 助攻
            Dead = 3	// 死亡
        }

        public string titleColorStr = "[FFBA00]";
        private UILabel labScore;
        private UILabel labKill;
        private UILabel labAssist;
        private UILabel labDead;
        private UILabel labTime;
        private UILabel labConKill;
        private UILabel labBuff;
        private Button btnClose;

        private System.Collections.Generic.List<GameObject> itemList = null;
        private System.Collections.Generic.List<GameObject> sepList = null;
        private UIGrid itemListGrid = null;
        private UIScrollView itemListScrollView = null;
        private GameObject logItemObj = null;
        private GameObject sepObj = null;
        private GameObject noneObj = null;

        private Proto.PvpLdRecordMsg_59_4 recordMsg;
        
        /// <summary>
        /// HandleAfterOpenView and UpdateItemList read recordMsg, so it is stored before
        /// base.OpenView is called.
        /// </summary>
        public void OpenView(Proto.PvpLdRecordMsg_59_4 msg)
        {
            this.recordMsg = msg;
            base.OpenView();
        }

        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("part/btn_close");
            btnClose.onClick = CloseOnClick;
            labScore = this.FindInChild<UILabel>("part/score");
            labKill = this.FindInChild<UILabel>("part/kill");
            labAssist = this.FindInChild<UILabel>("part/assist");
            labDead = this.FindInChild<UILabel>("part/dead");
            labTime = this.FindInChild<UILabel>("part/time");
            labConKill = this.FindInChild<UILabel>("part/conkill");
            labBuff = this.FindInChild<UILabel>("part/buff");
            logItemObj = FindChild("part/bg/scrollView/item");
            sepObj = FindChild("part/bg/scrollView/fenggexian");
            // The empty-log placeholder starts hidden; UpdateItemList shows it only when the log
            // has no entries.
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            itemListScrollView = this.FindInChild<UIScrollView>("part/bg/scrollView");
            InitItemList();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /////////////////////////////////////////////////////////////////////
        // itemList
        private float curY = 0;
        /// <summary>
        /// Each log row moves curY down by 20, and each separator by a further 10.
        /// </summary>
        private float ContentHeight = 20;
        private float SepHeight = 10;

        /// <summary>
        /// Each pool is seeded with its template, so the template becomes the first row or
        /// separator and is reused rather than left as a separate hidden object.
        /// </summary>
        private void InitItemList()
        {
            itemList = new System.Collections.Generic.List<GameObject>();
            itemList.Add(logItemObj);
            sepList = new System.Collections.Generic.List<GameObject>();
            sepList.Add(sepObj);
        }

        /// <summary>
        /// Cursor into sepList: the number of separators handed out in the current layout pass.
        /// </summary>
        private int sepIndex = 0;

        /// <summary>
        /// Returns the next unused separator, cloning the template only when the pool is used up.
        /// Clones go under the same parent and UI layer as the template, so they live in the same
        /// scroll view.
        /// </summary>
        private GameObject GetSeqObj()
        {
            if (sepIndex >= sepList.Count)
            {
                GameObject go = UnityEngine.Object.Instantiate(sepObj);
                go.transform.parent = sepObj.transform.parent.transform;
                go.transform.localPosition = sepObj.transform.localPosition;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                sepList.Add(go);
            }
            GameObject item = sepList[sepIndex++];
            item.SetActive(true);

            return item;
        }

        private int itemIndex = 0;

        /// <summary>
        /// Returns the next unused row, cloning as in GetSeqObj, except that a clone starts at the
        /// local origin; SetItemData then sets its y.
        /// </summary>
        private GameObject GetItemObj()
        {
            if (itemIndex >= itemList.Count)
            {
                GameObject go = UnityEngine.Object.Instantiate(logItemObj);
                go.transform.parent = logItemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                itemList.Add(go);
            }
            GameObject item = itemList[itemIndex++];
            item.SetActive(true);
            
            return item;
        }

        /// <summary>
        /// Hides every pooled object past the cursors, so rows left over from a longer earlier log
        /// stay invisible.
        /// </summary>
        private void HideRemainObj()
        {
            while (sepIndex < sepList.Count)
            {
                sepList[sepIndex++].SetActive(false);
            }
            while (itemIndex < itemList.Count)
            {
                itemList[itemIndex++].SetActive(false);
            }
        }

        /// <summary>
        /// Lays out the log top-down from y = 0. A Kill entry takes two rows, the kill and a second
        /// row with the title. Example: Kill then Dead puts the kill row at 0, the second row at
        /// -20 with a separator at -35, and the death row at -50 with a separator at -65. A null
        /// log returns before anything is reset, so the rows shown before stay as they were.
        /// </summary>
        private void UpdateItemList()
        {
            System.Collections.Generic.List<PPvpLdLog> logList = recordMsg.log;
            if (logList == null)
                return;

            curY = 0;
            // Cursors restart at zero so this pass reuses pooled objects from the start.
            sepIndex = itemIndex = 0;
            noneObj.SetActive(logList.Count == 0);
            for (int i = 0; i < logList.Count; i++)
            {
                SetItemData(GetItemObj(), logList[i], 0);
                if (logList[i].type == (int)LogType.Kill) // 击杀额外显示一行被击杀
                {
                    SetItemData(GetItemObj(), logList[i], 1);
                }
            }

            HideRemainObj();
        }

        /// <summary>
        /// index is 0 for an entry's main row and 1 for the second row of a Kill. The row is placed
        /// at the current curY, then curY moves down past it and past any separator.
        /// </summary>
        private void SetItemData(GameObject go, PPvpLdLog logData, int index)
        {
            go.SetActive(true);
            SetObjPosition(go);
            UILabel action = NGUITools.FindInChild<UILabel>(go, "action");
            UILabel score = NGUITools.FindInChild<UILabel>(go, "score");
            UILabel rolename = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel time = NGUITools.FindInChild<UILabel>(go, "time");
            // A pooled row may have had these labels hidden by a previous use, so they are all
            // shown again before this entry decides what to hide.
            NGUITools.SetActive(time, true);
            NGUITools.SetActive(score, true);
            NGUITools.SetActive(rolename, true);
            // 统一设置
            time.text = TimeUtil.GetTimeMmss(logData.time);
            // 分别处理
            bool isShowSep = true;
            // The first row of a kill takes no separator, so it sits directly above its second
            // row.
            if (logData.type == (int)LogType.Kill && index == 0) // 击杀
            {
                isShowSep = false;
                action.text = LanguageManager.GetWord("PvpLdRecordView_ActionKill");
                rolename.text = GetTitleRolename(logData.name, logData.titleId);
                score.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
            }
            else if (logData.type == (int)LogType.Kill) // 被击杀 logData 里的名字要从 titleId1 获取
            {
                // The second row shows only the action text and the title looked up from titleId1,
                // with no time or score; an unknown title leaves the name empty.
                NGUITools.SetActive(time, false);
                NGUITools.SetActive(score, false);
                action.text = LanguageManager.GetWord("PvpLdRecordView_ActionDone");
                SysTitleVo title = BaseDataMgr.instance.GetDataById<SysTitleVo>(logData.titleId1);
                rolename.text = title != null ? ColorUtils.GetColorText(titleColorStr, title.name) : string.Empty;
            }
            else if (logData.type == (int)LogType.Assist) // 助攻
            {
                action.text = LanguageManager.GetWord("PvpLdRecordView_ActionAssist");
                rolename.text = GetTitleRolename(logData.name, logData.titleId);
                score.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_GetScore"), logData.score);
            }
            else if (logData.type == (int)LogType.Dead)
            {
                // A death puts the player's name inside the action text itself, so the separate
                // name and score labels are hidden.
                NGUITools.SetActive(rolename, false);
                NGUITools.SetActive(score, false);
                action.text = string.Format(LanguageManager.GetWord("PvpLdRecordView_ActionDead"), GetTitleRolename(logData.name, logData.titleId));
            }
            // Any other type value sets only the time, but it still takes a row height and a
            // separator.
            curY -= ContentHeight;

            if (isShowSep)
            {
                GameObject seq = GetSeqObj();
                // The separator sits 5 units above the new curY, halfway into the 10-unit gap it
                // reserves.
                SetObjPosition(seq, 5);
                curY -= SepHeight;
            }
        }

        /// <summary>
        /// Only y changes; x and z keep whatever the object already had.
        /// </summary>
        private void SetObjPosition(GameObject obj, float delta=0)
        {
            Vector3 pos = obj.transform.localPosition;
            pos.y = curY + delta;
            obj.transform.localPosition = pos;
        }

        /// <summary>
        /// Returns the name in a fixed color, followed by the title name in parentheses when
        /// titleId matches a title record. Otherwise the name is returned alone.
        /// </summary>
        private string GetTitleRolename(string name, uint titleId)
        {
            string content = ColorUtils.GetColorText("[0ea4cf]", name);
            SysTitleVo title = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleId);
            if (title != null)
                content = content + "(" + ColorUtils.GetColorText(titleColorStr, title.name) + ")";
            return content;
        }

        protected override void HandleAfterOpenView()
        {
            // Each summary label starts with a color prefix around a localized format string. The
            // number inside is wrapped in titleColorStr2, so it takes its own color.
            labScore.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Score"), ColorUtils.GetColorText(titleColorStr2, recordMsg.score.ToString()));
            labKill.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Kill"), ColorUtils.GetColorText(titleColorStr2, recordMsg.kill.ToString()));
            labAssist.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Assist"), ColorUtils.GetColorText(titleColorStr2, recordMsg.assist.ToString()));
            labDead.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Dead"), ColorUtils.GetColorText(titleColorStr2, recordMsg.dead.ToString()));
            labTime.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Time"), ColorUtils.GetColorText(titleColorStr2, TimeUtil.GetTimeMmss(recordMsg.time)));
            labConKill.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_ConKill"), ColorUtils.GetColorText(titleColorStr2, recordMsg.seqKill.ToString()));
            labBuff.text = "[8b7560]" + string.Format(LanguageManager.GetWord("PvpLdRecordView_Buff"), ColorUtils.GetColorText(titleColorStr2, recordMsg.buffNum.ToString()));

            // The log is built after the labels, every time the view opens, from the recordMsg
            // stored by OpenView.
            UpdateItemList();
        }

        private string titleColorStr2 = "[-][5e4641]";
    }
}
