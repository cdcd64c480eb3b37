/*
 * Moves a follower object so it keeps a fixed distance from its master's display, throttled to run
 * only after at least 0.01 seconds have built up since the last pass. Each pass picks the follow
 * distance from the master's PlayerVo and lifts the follower's first child model higher when the
 * master rides a mount of type 1. Inside the distance plus a small margin, the follower stops with
 * NoRun. Otherwise it faces a ground-level point on the line from the master toward itself, eases
 * toward that point and switches actionMgr to Run.
 */
using UnityEngine;
using com.elrinia.bases.display;
using com.game.vo;
using com.elrinia.bases.display.vo;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.controller;
using com.game.consts;
namespace com.elrinia.bases.controller
{
    public class ShouHuBaseController : MonoBehaviour
    {
        public ShouHuVo shouHuVo;
        public BaseControler baseControler;
        public ActionMgr actionMgr;
        private float radian=0;
        public float dis = 2;
        private readonly float PI2 = 2 * Mathf.PI;
        private float timeInterval;
        private Vector3 targetPos=new Vector3();
        private Vector3 lastMasterPos = new Vector3();
        public float moveLerp = 2.8f;
        float height;
        void Update()
        {
            timeInterval += Time.deltaTime;
            if (timeInterval < 0.01f)
            {
                return;
            }
            timeInterval = 0;
            if(null== baseControler || null == baseControler.Me|| null == baseControler.Me.GoBase)
            {
                return;
            }
            if (null != shouHuVo && null != shouHuVo.MasterDisplay && null != shouHuVo.MasterDisplay.GoBase && null != shouHuVo.MasterDisplay.GoCloth)
            {
                Vector3 masterPos = shouHuVo.MasterDisplay.GoBase.transform.position;
                Vector3 currentPos = baseControler.Me.GoBase.transform.position;
                PlayerVo vo = shouHuVo.MasterDisplay.GetMeVoByType<PlayerVo>();
                // Overwrites the public dis field on every pass, so any value set beforehand is
                // replaced.
                if (vo.guardVO == null)
                    dis = 0.6f;
                else
                    dis = 1.2f;
                height = 2.3f;
                if (shouHuVo.MasterDisplay.GoMount && shouHuVo.MasterDisplay.GoMount.activeSelf && vo.mountType == 1)
                {
                    height = 3.3f;
                }
                if (baseControler.Me.GoBase.transform.childCount > 0)
                {
                    var model= baseControler.Me.GoBase.transform.GetChild(0);
                    var localPos = model.localPosition;
                    // Writes the position only when the height differs, leaving x and z untouched.
                    if(localPos.y!= height)
                    {
                        model.localPosition = new Vector3(localPos.x,height,localPos.z);
                    }
                }
                // The extra 0.1 stops small back-and-forth moves around the exact distance.
                if (Vector3.Distance(masterPos, currentPos) <= dis + 0.1f)
                {
                    actionMgr.SetState(ActionState.NoRun);
                    return;
                }
                // Master at (0,0,0), follower at (3,0,4), dis 1.2: direction (0.6,0,0.8), target
                // (0.72,0,0.96).
                Vector3 p = masterPos;
                Vector3 dir = currentPos - masterPos;
                targetPos = p + dir.normalized * dis;
                targetPos = new Vector3(targetPos.x, 0, targetPos.z);
                baseControler.Me.Controller.transform.LookAt(targetPos);
                // With moveLerp 2.8 and a 0.016 s frame, this covers about 4.5% of the remaining
                // gap, so movement eases out.
                baseControler.Me.GoBase.transform.position = Vector3.Lerp(currentPos, targetPos, moveLerp*Time.deltaTime);
                actionMgr.SetState(ActionState.Run);
                return;
                
            }
        }
    }
}
