using com.game;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MapView
{
    /// <summary>
    /// The map screen's page of the current map: its name and where the player stands on it
    /// (a mark placed by the player's share of the map's width and height).
    /// </summary>
    class SubCurMapView : BaseView<SubCurMapView>
    {
        private UILabel labTitle;
        private UIWidget mapArea;
        private Transform mark;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("titlebg/title");
            mapArea = FindInChild<UIWidget>("map");
            mark = FindInChild<Transform>("map/me");
        }

        protected override void HandleAfterOpenView()
        {
            labTitle.text = MapParser.Instance.MapVo != null ? MapParser.Instance.MapVo.name : string.Empty;
        }

        public override void Update()
        {
            if (AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null || MapParser.Instance.mapDataVo == null)
            {
                return;
            }
            Vector3 pos = AppMap.Instance.me.GoBase.transform.position;
            float rx = pos.x / Mathf.Max(1, MapParser.Instance.mapDataVo.width);
            float ry = pos.z / Mathf.Max(1, MapParser.Instance.mapDataVo.height);
            mark.localPosition = new Vector3(rx * mapArea.width, ry * mapArea.height, 0);
        }

        /// <summary>
        /// Where the line through linePoint along lineDir meets the plane through planePoint
        /// with normal planeNormal; linePoint itself when they are parallel.
        /// </summary>
        public Vector3 CalPlaneLineIntersectPoint(Vector3 planeNormal, Vector3 planePoint, Vector3 lineDir, Vector3 linePoint)
        {
            float d = Vector3.Dot(lineDir, planeNormal);
            if (Mathf.Abs(d) < 1e-6f)
            {
                return linePoint;
            }
            float t = Vector3.Dot(planePoint - linePoint, planeNormal) / d;
            return linePoint + lineDir * t;
        }
    }
}
