/*
 * Displays one row of the global buff list: a name, a description, an icon and, for timed buffs, a
 * countdown. Awake caches the child widgets, and SetInfo fills them, using a separate world-level
 * layout for id 999999. Update then refreshes the remaining time for ordinary buffs.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Buff;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.module.RoleReborn;
using com.game.vo;

namespace com.game.module.main
{
    public class GlobalBuffItem : MonoBehaviour
    {
        float endTime;
        SysBuffVo buffVO;
        UILabel lab_time;
        UISprite icon;
        UILabel lab_name;
        UILabel lab_desc;

        uint buffId;
        float lastUpdateTime;

        void Awake()
        {
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
            lab_time = NGUITools.FindInChild<UILabel>(gameObject, "lab_time");
            icon = NGUITools.FindInChild<UISprite>(gameObject, "sp_icon");
        }

        void Update()
        {
            // Ids 0, 999999 and 100101 show no countdown. endTime is compared against
            // realtimeSinceStartup, and Convert.ToInt32 rounds to the nearest whole second.
            // Example: endTime 125.4 at time 60 gives 65 seconds.
            if (buffId != 0 && buffId != 999999 && buffId != 100101)
            {
                int second = System.Convert.ToInt32(endTime - Time.realtimeSinceStartup);

                if (second > 0)
                {
                    // The text is refreshed at most once per second of Time.time; lastUpdateTime
                    // starts at 0, so nothing is written before Time.time reaches 1.
                    if ((Time.time - lastUpdateTime) >= 1f)
                    {
                        lab_time.text = TimeUtil.GetTimeHhmmss(second);
                        lastUpdateTime = Time.time;
                    }
                }
                else
                {
                    // Expired buffs show a fixed zero text, written every frame without the
                    // one-second throttle.
                    lab_time.text = "00：00";
                }
            }
        }
        public void SetInfo(BuffData buff)
        {
            buffId = buff.id;
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (buff.id == 999999)//世界等级
            {
                lab_name.text = ColorUtils.GetColorText("[35b1ff]", LanguageManager.GetWord("GlobalBuffItem_100") + Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)Singleton<RoleMode>.Instance.WorldLv));
                // Three cases by player level: at or below 30, at or above the world level, and
                // otherwise the bonus line. In that line WorldLvExpAddPercent is scaled by 0.01,
                // so 1500 shows 15%.
                if (MeVo.instance.Level <= 30)
                {
                    lab_desc.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GlobalBuffItem_400"));
                }
                else if (MeVo.instance.Level >= Singleton<RoleMode>.Instance.WorldLv)
                {
                    lab_desc.text = ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("GlobalBuffItem_200"));
                }
                else
                {
                    lab_desc.text = ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("GlobalBuffItem_300") + Singleton<RoleMode>.Instance.WorldLvExpAddPercent * 0.01 + "%");
                }

                lab_time.text = string.Empty;
                icon.spriteName = "900120";
            }
            else
            {
                if (buff.id == 100101)
                {
                    lab_time.text = string.Empty;
                }
                // endTime is set only in this branch, so the world-level row never runs the
                // countdown.
                buffVO = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                endTime = buff.endTime;
                lab_name.text = ColorUtils.GetColorText("[35b1ff]", buffVO.name);
                lab_desc.text = buffVO.desc;
                icon.spriteName = buffVO.res.ToString();
            }
        }
    }
}
