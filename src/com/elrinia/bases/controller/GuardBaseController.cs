/*
 * Keeps a guard display at distance dis from its master's base. On each tick of at least 0.01 s it
 * lifts the guard's first child to height 2.3, or 3.3 when the master rides an active mount of
 * type 1. If the guard is farther than dis + 0.1, it moves toward the point dis away from the
 * master along the current direction and plays the run state; otherwise it switches to the normal
 * state.
 */
using UnityEngine;
using com.game.module.map;
using com.game.data;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.debug;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.module.Convoy;
using Com.Game.Module.SystemSetting;

namespace com.elrinia.bases.controller
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	public class GuardBaseController : MonoBehaviour
	{
		public GuardVo guardVo;
		public BaseControler baseControler;
        public ActionMgr actionMgr;
        private float radian;
        public float dis = 0.6f; //default 0.6f
		private readonly float PI2 = Mathf.PI * 2;
		private float timeInterval = 0;
		private Vector3 targetPos = new Vector3();
		private Vector3 lastMasterPos = new Vector3();
        /// <summary>
        /// Fraction of the remaining gap closed per second; it is scaled by deltaTime in the lerp.
        /// </summary>
        public float moveLerp = 2.8f;
        private float height;
		void Update()
		{
			timeInterval += Time.deltaTime;
			if (timeInterval < 0.01f)
			{
				return;
			}
            // Resetting the accumulator makes each pass need another 0.01 s.
            timeInterval = 0;
            if (this.baseControler == null || this.baseControler.Me == null || this.baseControler.Me.GoBase == null)
            {
                return;
            }

            if (guardVo != null && guardVo.MasterDisplay != null && guardVo.MasterDisplay.GoBase != null && guardVo.MasterDisplay.GoCloth != null)
            {
                Vector3 masterPos = guardVo.MasterDisplay.GoBase.transform.position;

                Vector3 selfPos = this.baseControler.Me.GoBase.transform.position;

                height = 2.3f;
                // The bool cast on GoMount is false when it is null or destroyed.
                if ((bool)guardVo.MasterDisplay.GoMount && guardVo.MasterDisplay.GoMount.activeSelf
                    && guardVo.MasterDisplay.GetMeVoByType<PlayerVo>().mountType == 1)
                {
                    height = 3.3f;
                }
                if (this.baseControler.Me.GoBase.transform.childCount > 0)
                {
                    Transform tf = this.baseControler.Me.GoBase.transform.GetChild(0);
                    Vector3 localPos = tf.localPosition;
                    // Writes only on change, keeping the child's x and z as they were.
                    if (localPos.y != height)
                    {
                        tf.localPosition = new Vector3(localPos.x, height, localPos.z);
                    }
                }
                // E.g. dis 0.6: at distance 0.65 the guard idles, and at 0.8 it moves.
                if (Vector3.Distance(masterPos, selfPos) <= dis + 0.1f)
                {
                    actionMgr.SetState(ActionState.ACTION_NORMAL);
                    return;
                }

                Vector3 offset = selfPos - masterPos;
                // E.g. master at the origin and guard at (3,0,4): the unit offset (0.6,0,0.8)
                // times 0.6 gives (0.36,0,0.48), then y is forced to 0.
                Vector3 targetPos = masterPos + offset.normalized * dis;
                targetPos = new Vector3(targetPos.x, 0, targetPos.z);

                this.baseControler.Me.Controller.transform.LookAt(targetPos);

                // Uses this frame's deltaTime, not the accumulated interval: at 60 fps it closes
                // about 2.8/60 ≈ 0.047 of the gap per pass.
                this.baseControler.Me.GoBase.transform.position = Vector3.Lerp(selfPos, targetPos, moveLerp * Time.deltaTime);
                actionMgr.SetState(ActionState.ACTION_RUN);
            }
        }
    }
}
