/*
 * One row in an activity list: Init caches its labels and go button from child objects, and
 * SetInfo makes the button open a UI guide by ActivityNum.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.ActivitySystem
{
    public class GamiItem : MonoBehaviour
    {
        private int ActivityNum;
        private int Times;
        private int ActivityPoint;
        private int OpenLevcel = 0;

        UILabel time;
        UILabel name;
        UILabel point;

        Button btn_go;

        private void Init()
        {
            time = NGUITools.FindInChild<UILabel>(this.gameObject, "time");
            name = NGUITools.FindInChild<UILabel>(this.gameObject, "name");
            point = NGUITools.FindInChild<UILabel>(this.gameObject, "activityPoint");

            btn_go = NGUITools.FindInChild<Button>(this.gameObject, "btn_Go");
        }

        public void SetInfo()
        {
            // btn_go must already be set by Init. ActivityNum is read when the button is clicked,
            // not when SetInfo runs.
            btn_go.onClick = (GameObject e) =>
            {
                UIGuideConst.openByUIGuideID2(ActivityNum);
            };
        }
    }
}
