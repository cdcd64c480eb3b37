/*
 * Drives one activity row in a list. Init finds the row's child sprites, labels and buttons and
 * hides the claim controls, so it must run before SetInfo uses them. SetInfo fills the row from a
 * liveness record and picks the go-button handler by type. Type 2 reads cultivate-activity config
 * and opens the screen keyed by its guide_id; any other type reads daily-activity config and opens
 * by the record id itself. The claim button sends the stored type and id to the reward request.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.ActivitySystem;
using Com.Game.Utils;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.ActivitySystem
{
    public class ActivitySystemItem : MonoBehaviour
    {
        public uint id = 0;
        public UISprite bg;
        public UISprite getIcon;
        public UILabel name;
        public UILabel time;
        public UILabel point;
        public Button btn_go;
        public Button btn_get;

        /// <summary>
        /// Starts at 1 and is overwritten by SetInfo; OnGetAward sends whatever value was set last.
        /// </summary>
        byte curType = 1;

        public void Init()
        {
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            getIcon = NGUITools.FindInChild<UISprite>(gameObject, "getIcon");
            name = NGUITools.FindInChild<UILabel>(gameObject, "name");
            time = NGUITools.FindInChild<UILabel>(gameObject, "time");
            point = NGUITools.FindInChild<UILabel>(gameObject, "activityPoint");

            btn_go = NGUITools.FindInChild<Button>(gameObject, "btn_Go");
            btn_get = NGUITools.FindInChild<Button>(gameObject, "btn_Get");

            NGUITools.SetActive(getIcon, false);
            btn_get.SetActive(false);

            btn_get.onClick = OnGetAward;
        }

        void OnGetAward(GameObject go)
        {
            Singleton<GamiControl>.Instance.RequestGamieReward(this.curType, id);
        }

        public void SetInfo(byte type, PCustomDataType.PLiveness info)
        {
            id = info.id;
            // rewardState shows one control: 0 shows go, 1 shows claim, 2 shows the claimed icon,
            // and any other value hides all three.
            btn_get.SetActive(info.rewardState == 1);
            btn_go.SetActive(info.rewardState == 0);
            NGUITools.SetActive(getIcon, info.rewardState == 2);
            curType = type;
            if (type == 2)
            {               
                SysCultivateActivity sysCul = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(info.id);
                gameObject.name = sysCul.guide_id.ToString();
                name.text = sysCul.name;
                time.text = info.count + "/" + sysCul.times;
                point.text = sysCul.active.ToString();
                // onClick is reassigned on every SetInfo call, so a reused row takes the handler
                // for its latest type.
                btn_go.onClick = CulOnClick;
            }
            else
            {
                SysDailyActivityVo sysDaily = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(info.id);
                gameObject.name = info.id.ToString();
                name.text = sysDaily.name;
                if (sysDaily.limit != 0)
                {
                    time.text = info.count + "/" + sysDaily.limit;
                }
                else
                {
                    // With no limit, the cap is max divided by each in integer division, e.g. max
                    // 100 and each 30 gives "n/3".
                    time.text = info.count + "/" + (sysDaily.max / sysDaily.each);
                }                
                point.text = sysDaily.each.ToString();
                btn_go.onClick = DayOnClick;
            }
        }

        void CulOnClick(GameObject go)
        {
            // Looks the config up again by the stored id and returns quietly when there is no
            // entry.
            SysCultivateActivity sysCul = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(id);
            if (sysCul == null)
                return;

            if (OpenLevelLimitManager.CheckOpenState((int)sysCul.guide_id, true))
            {
                if (Singleton<OutLookView>.Instance.IsOpened)
                {
                    Singleton<OutLookView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID2((int)sysCul.guide_id);
            }                
        }

        void DayOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState((int)id, true))
            {
                // Record id 181 goes through ExperienceMode instead of the guide opener.
                if (id == 181)
                {
                    Singleton<ExperienceMode>.Instance.OpenExperieItem(181);
                }
                else
                {
                    UIGuideConst.openByUIGuideID2((int)id);
                }
            }
            // Unlike CulOnClick, this closes the outlook view even when the open check fails.
            if (Singleton<OutLookView>.Instance.IsOpened)
            {
                Singleton<OutLookView>.Instance.CloseView();
            }
        }
    }
}
