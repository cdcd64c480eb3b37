/*
 * Drives a map transfer point. SetDisplay binds the MapPointDisplay and reads the point's
 * SysTransPosVo row by the display's vo Id. When that row's show flag is set, Update requests the
 * wild boss list for the point's jump map at most once every 2 s, but only while the point's
 * position projects inside the screen. Dispose drops both references.
 */
using UnityEngine;
using com.game.module.map;
using com.elrinia.bases.display.effect;
using com.game.module.WildBoss;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Random = UnityEngine.Random;

namespace com.elrinia.bases.controller
{
    public class MapPointController : MonoBehaviour
    {

        private MapPointDisplay display; //显示对象

        private SysTransPosVo transVO;//传送点数据

        /// <summary>
        /// False until SetDisplay finds a row; a missing row leaves it at its previous value.
        /// </summary>
        private bool showPlayerNum = false;

        private void Start()
        {
        }

        /// <summary>
        /// Time.time of the last request. Because it starts at 0, the first request waits until
        /// Time.time exceeds 2.
        /// </summary>
        private float time = 0;

        private void Update()
        {
            if (showPlayerNum)
            {
                Vector3 screen = Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);
                // The point must be strictly inside the screen rectangle; a point exactly on an
                // edge counts as off-screen.
                if (screen.x > 0 && screen.y > 0 && screen.x < Screen.width && screen.y < Screen.height)
                {
                    if (Time.time - time > 2f)
                    {
                        Singleton<WildBossControl>.Instance.RequestBossList(display.jumpMapId);
                        time = Time.time;
                    }
                }
            }
        }

        public void SetDisplay(MapPointDisplay d)
        {
            display = d;
            transVO = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)display.GetVo().Id);
            if (transVO != null) {
                showPlayerNum = transVO.show;
            }
        }
        public void Dispose()
        {
            display = null;
            transVO = null;
        }
    }

}
