using System;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>
    /// The entry window of a daily activity (its SysDailyActivityVo name and its rules text) with a
    /// go button: the button runs the caller's callback, or enters the given map when it was
    /// opened with one (the resource fight's treasure rob passes the map the server named;
    /// 0 means the activity is closed and the button only closes the window).
    /// </summary>
    public class TreasureRobView : BaseView<TreasureRobView>
    {
        public override string url => "UI/ResourceFight/TreasureRobView.assetbundle";

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool isDestroy => true;

        private uint activityId;
        private uint mapId;
        private Action goCallback;

        private UILabel labName;
        private UILabel labDesc;

        protected override void Init()
        {
            labName = FindInChild<UILabel>("bgs/Sprite/Label");
            labDesc = FindInChild<UILabel>("Label");
            FindInChild<Button>("btnClose").onClick = (GameObject go) => { CloseView(); };
            FindInChild<Button>("btnGo").onClick = OnGo;
        }

        public void OpenView(uint activityId, Action goCallback)
        {
            this.activityId = activityId;
            this.mapId = 0;
            this.goCallback = goCallback;
            OpenView();
        }

        public void OpenView(uint activityId, uint mapId)
        {
            this.activityId = activityId;
            this.mapId = mapId;
            this.goCallback = null;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(activityId);
            labName.text = vo != null ? vo.name : string.Empty;
            // The rules text is the activity's SysGuideLimitVo row, as CrystalView (same layout)
            // reads it; "0" means none.
            SysGuideLimitVo rules = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(activityId);
            labDesc.text = rules != null && rules.rules != "0" ? rules.rules : string.Empty;
        }

        private void OnGo(GameObject go)
        {
            CloseView();
            if (goCallback != null)
            {
                goCallback();
            }
            else if (mapId != 0)
            {
                Singleton<MapMode>.Instance.changeScene(mapId, true);
            }
        }
    }
}
