/*
 * Implements a top-layer tips popup that describes one daily activity: its name, time text, level
 * requirement, activity reward and reward items. openViewByVO or openViewByID stores the activity
 * record in actVO and opens the view. HandleAfterOpenView then fills the labels from actVO and
 * from a guide-limit record with the same id, and creates one item cell per reward. Clicking the
 * mask closes the popup. The background sprite's size is reported as the panel size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using Proto;
using com.game.data;
using com.game.vo;

namespace com.game.module.Tips
{
    public class ActivityTipsView : BaseView<ActivityTipsView>
    {

        private UISprite background;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel timelabel;
        private UILabel lab_level;
        private UILabel levellabel;
        private UILabel lab_activeReward;
        private UILabel activityRewardLabel;
        private UILabel lab_Desc;
        private UILabel caliliaoLabel;
        SysDailyActivityVo actVO;
        ItemAsynCreater itemList;
        UITable table;
        /// <summary>
        /// Returns true, so the base view is told to destroy this view rather than keep it.
        /// </summary>
        public override bool isDestroy
        {
            get
            {

                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Tips/ActivityTips/ActivityTipsView.assetbundle";
            }
        }

        public override bool IsAdaptive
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
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = e => { CloseView(); };
            background = FindInChild<UISprite>("bg");
            lab_name = FindInChild<UILabel>("Scroll View/lab_name");
            lab_time = FindInChild<UILabel>("Scroll View/lab_time");
            timelabel = FindInChild<UILabel>("Scroll View/lab_time/timelabel");
            lab_level = FindInChild<UILabel>("Scroll View/lab_level");
            levellabel = FindInChild<UILabel>("Scroll View/lab_level/levellabel");
            lab_activeReward = FindInChild<UILabel>("Scroll View/lab_activeReward");
            caliliaoLabel = FindInChild<UILabel>("Scroll View/cailiaoLabel");
            activityRewardLabel = FindInChild<UILabel>("Scroll View/lab_activeReward/activityRewardLabel");
            lab_Desc = FindInChild<UILabel>("Scroll View/lab_Desc");
            // The item creator is attached to the grid at runtime and clones the grid's item child
            // for each reward added.
            itemList = FindChild("Scroll View/lab/grid").AddComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("Scroll View/lab/grid/item");
            table = FindInChild<UITable>("Scroll View/Table");
        }

        protected override void HandleAfterOpenView()
        {
            // The level requirement comes from the guide-limit table, keyed by the same id as the
            // activity.
            SysGuideLimitVo limitvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)actVO.id);
            lab_name.text = actVO.name;
            // An info of "0" means there is no time text, so a fixed word is shown; otherwise line
            // breaks are flattened to spaces.
            if (actVO.info.Equals("0"))
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_200");
                timelabel.text =  LanguageManager.GetWord("ActivityTipsView_700");
            }
            else
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_200");
                timelabel.text = actVO.info.Replace("\n", " ");
            }
            lab_level.text = LanguageManager.GetWord("ActivityTipsView_800");
            // Activity 330 is special-cased: it hides the level row, shows the material label and
            // uses a fixed reward word.
            NGUITools.SetActive(lab_level, (actVO.id != 330));
            NGUITools.SetActive(caliliaoLabel, (actVO.id == 330));
            // A level of 0 shows a no-requirement word; otherwise the level is wrapped in two
            // words, for example 30 becomes word 1000 + "30" + word 1100.
            levellabel.text = limitvo.lvl == 0 ? LanguageManager.GetWord("ActivityTipsView_900") : LanguageManager.GetWord("ActivityTipsView_1000") + limitvo.lvl.ToString() + LanguageManager.GetWord("ActivityTipsView_1100");
            lab_activeReward.text = LanguageManager.GetWord("ActivityTipsView_1200");
            if (actVO.id != 330)
            {
                activityRewardLabel.text = actVO.max == 0 ? LanguageManager.GetWord("ActivityTipsView_600") : actVO.max.ToString();
            }
            else
            {
                activityRewardLabel.text = LanguageManager.GetWord("ActivityTipsView_1300");       
            }
            lab_Desc.text = actVO.des;

            int i = 0;
            int j = 0;
            // Rewards are chosen per job: job 2 reads row 1. A table with fewer than 3 rows is
            // treated as shared and always uses row 0.
            i = MeVo.instance.job - 1;
            if (actVO.rewards != null && actVO.rewards.Length < 3)
            {
                i = 0;
            }
            if (actVO.rewards != null && actVO.rewards.Length > 0)
            {
                for (j = 0; j < actVO.rewards[i].Length; j++)
                {
                    ItemContainer item = itemList.Add<ItemContainer>();
                    item.initContainer();
                    item.setGoods(actVO.rewards[i][j], 0, true);
                    item.updateGoodsSprite(true);
                    item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
            }

            int k = 0;
            int m = 0;
            // Bound rewards use the same row rule as plain rewards, and their cells are appended
            // after them and marked bound.
            k = MeVo.instance.job - 1;
            if (actVO.rewards_bind != null && actVO.rewards_bind.Length < 3)
            {
                k = 0;
            }
            if (actVO.rewards_bind != null && actVO.rewards_bind.Length > 0)
            {
                for (m = 0; m < actVO.rewards_bind[k].Length; m++)
                {
                    ItemContainer item = itemList.Add<ItemContainer>();
                    item.initContainer();
                    item.setGoods(actVO.rewards_bind[k][m], 0, true);
                    item.SetBind(1);
                    item.updateGoodsSprite(true);
                    item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
            }
            // The item grid is laid out before the table, so the table positions its rows using
            // the grid's final size.
            itemList.Reposition();
            table.Reposition();

        }

        /// <summary>
        /// A null record returns early without opening the view.
        /// </summary>
        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0, float clickY = 0)
        {
            actVO = vo;
            if (actVO == null)
            {
                return;
            }
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Compares the id string with each activity id as text. It opens the view for each match;
        /// with no match nothing happens.
        /// </summary>
        public void openViewByID(string DailyActivityId, float clickX = 0, float clickY = 0)
        {
            List<SysDailyActivityVo> actVOList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            for (int i = 0; i < actVOList.Count; i++)
            {
                if (DailyActivityId == actVOList[i].id.ToString())
                {
                    actVO = actVOList[i];
                    SetClickWorldPos(clickX, clickY);
                    OpenView();
                }
            }

        }

        public override float GetPanelWidth()
        {
            return background.width;
        }

        public override float GetPanelHeight()
        {
            return background.height;
        }
    }

}
