/*
 * Keeps an ambient rain effect on map 10002, rebuilt whenever the map model reports code 40010.
 * init hooks update onto MapMode's dataUpdated event. updateEffect removes the previous effects
 * and then tiles the map with new ones. The creation callback records each effect's GameObject
 * name, and clearEffect later passes those names to EffectMgr.RemoveEffect.
 */
using Assets.Scripts.com.game.module.map;
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Date:2016/7/21
/// Description:地图环境特效管理类
/// Modify:2016/11/15 15:40:00
/// </summary>
namespace Assets.Scripts.com.game.module.map
{
    class MapEffectMgr : Singleton<MapEffectMgr>
    {
        private const string ID_RAIN = "20061";  //下雨ID
        private const string ID_SNOW = "20062";  //下雪ID
        private List<GameObject> listFollowEffects; //跟踪特效

        /// <summary>
        /// Filled by effectCreateCallBack with each created object's name, which clearEffect passes
        /// back as the URL to remove.
        /// </summary>
        private List<String> listUrls;   //特效路径列表（手动销毁特效时用）

        private const int EFFECT_WIDTH = 20;   //特效区域在x方向的跨度
        private const int EFFECT_HEIGHT = 20;  //特效区域在y方向的跨度

        public MapEffectMgr()
        {
            listFollowEffects = new List<GameObject>();
            listUrls = new List<string>();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Each call adds another handler, so calling init twice would run every rebuild twice.
            MapMode.Instance.dataUpdated += update;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void update(object sender, int code)
        {
            // Only events raised by the map model itself with code 40010 trigger a rebuild; other
            // codes are ignored.
            if (sender == MapMode.Instance && code == 40010)
            {
                updateEffect();
            }
        }

        /// <summary>
        /// 更新地图特效
        /// </summary>
        private void updateEffect()
        {
            clearEffect();
            // Emptied only after clearEffect has used the names, so the next batch of callbacks
            // starts from an empty list.
            listUrls.Clear();
            if (MapParser.Instance.MapId == 10002)
            {
                createEffects(ID_RAIN);

            }
        }

        /// <summary>
        /// 清理地图特效
        /// </summary>
        private void clearEffect()
        {
            foreach (string url in listUrls)
            {
                EffectMgr.Instance.RemoveEffect(url, true);
            }
        }

        /// <summary>
        /// 创建地图特效
        /// 这里的处理实际上是制作跟随的特效（可以直接改成做全屏的，这样更加省事）
        /// </summary>
        /// <param name="id"></param>
        private void createEffects(string id)
        {
            // Scaled by 0.01 into world units: MapWh (4500, 3000) gives (45, 30), so countX =
            // ceil(45/20) = 3 and countY = ceil(30/20) = 2, six effects in all.
            Vector2 mapWH = MapParser.Instance.MapWh * 0.01f;
            byte countX = (byte)Math.Ceiling(mapWH.x / EFFECT_WIDTH);
            byte countY = (byte)Math.Ceiling(mapWH.y / EFFECT_HEIGHT);

            for (int i = 0; i < countX; i++)
            {
                for (int j = 0; j < countY; j++)
                {
                    // Cell centres along each axis: index 0 gives 10, index 1 gives 30, index 2
                    // gives 50.
                    byte pointX = (byte)((i == 0) ? 10 : (10 + i * EFFECT_WIDTH));
                    byte pointZ = (byte)((j == 0) ? 10 : (10 + j * EFFECT_HEIGHT));

                    // Placed on the ground plane (y = 0), with the map's y span used as world z.
                    EffectMgr.Instance.CreateMainEffect(id, new Vector3(pointX, 0, pointZ), false, null, true, 0, 0, effectCreateCallBack, false, false, true);
                }
            }
        }

        /// <summary>
        /// 环境特效创建完成后回调处理
        /// </summary>
        /// <param name="go"></param>
        private void effectCreateCallBack(GameObject go)
        {
            if (go != null)
            {
                listUrls.Add(go.name);
            }
        }
    }
}
