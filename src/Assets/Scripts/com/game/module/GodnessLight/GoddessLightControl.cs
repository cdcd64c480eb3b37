/*
 * Drives the client side of the goddess-light activity. It registers handlers for four server
 * commands, decodes each reply into GoddessLightMode or an error popup, and sends start and stop
 * prayer requests. Start and stop each share a received-flag with a two-second vp_Timer, so a
 * repeat request is dropped until the server answers or the timer fires. It rebuilds a ring of
 * area effects plus one goddess effect when the activity state arrives or MapMode reports code
 * 40010. isCreateEffect and effectNum make it skip a rebuild while effect callbacks are still
 * pending.
 */
using com.game.manager;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.module.effect;
using com.game.module.map;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightControl : BaseControl<GoddessLightControl>
    {

        /// <summary>
        /// True means a new start request may be sent; BeginPray clears it, and a success reply or
        /// the two-second timer sets it again.
        /// </summary>
        private bool isBeginMsgReceived = true;
        private bool isEndMsgReceived = true;

        /// <summary>
        /// Set while effect creations are outstanding; the state handler and the map handler skip
        /// their clear-and-rebuild while it is true.
        /// </summary>
        private bool isCreateEffect = false;

        /// <summary>
        /// Names of the spawned area effects, filled by effectCreateCallBack and used by
        /// clearEffect to remove them.
        /// </summary>
        private List<string> listEffectUrls = new List<string>();

        /// <summary>
        /// Count of area effects requested but not yet reported back; effectCreateCallBack lowers
        /// it and clears isCreateEffect once it reaches zero or below.
        /// </summary>
        private int effectNum = 0;
        private GameObject effectGoddess = null;

        protected override void NetListener()
        {
            AppNet.main.addCMD(19201u, Fun_75_1);
            AppNet.main.addCMD(19202u, Fun_75_2);
            AppNet.main.addCMD(19203u, Fun_75_3);
            AppNet.main.addCMD(19204u, Fun_75_4);

            // Also listens to map data changes so the area effects can be rebuilt after a map
            // update.
            Singleton<MapMode>.Instance.dataUpdated += DataUpdate;
        }

        void DataUpdate(object sender, int code)
        { 
            if(sender == Singleton<MapMode>.Instance)
            {
                if(code == 40010 && !isCreateEffect)
                {
                   clearEffect();
                   createBlessArea();
                }
                
            }
        }

        /// <summary>
        /// Spawns the goddess model asynchronously and a rectangle of area effects along the
        /// borders from AREA_X_1 to AREA_X_2 and AREA_Z_1 to AREA_Z_2, or clears everything when
        /// NeedShowEffectId is false.
        /// </summary>
        private void createBlessArea()
        {
            int stepNum = 3;
            if(Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                isCreateEffect = true;

                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl(GoddessLightMode.GODDESS_EFFECT_ID), effectLoadComplete, null, true, true, false, false, true);

                // With stepNum 3, z takes 25, 28, 31, 34 and 37, giving five effects on the x = 20
                // edge; the next loop places five more on the x = 35 edge.
                for (int i = 25; i < 40; i = i + stepNum)
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(GoddessLightMode.AREA_X_1, 0, i), false,null,true,0,0, effectCreateCallBack, false, true, true);
                }

                for (int i = 25; i < 40; i = i + stepNum)
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(GoddessLightMode.AREA_X_2, 0, i), false, null, true, 0, 0, effectCreateCallBack, false, true, true);
                }

                // Starts one step in, so x takes 23, 26, 29 and 32 on the z = 25 edge, four
                // effects; the next loop starts at 20 and places five on the z = 40 edge, and the
                // final call fills the (35, 40) corner, twenty effects in all.
                for (int i = GoddessLightMode.AREA_X_1 + stepNum; i < GoddessLightMode.AREA_X_2; i = i + stepNum)
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(i, 0, GoddessLightMode.AREA_Z_1), false, null, true, 0, 0, effectCreateCallBack, false, true, true);
                }

                for (int i = GoddessLightMode.AREA_X_1; i < GoddessLightMode.AREA_X_2; i = i + stepNum)
                {
                    effectNum++;
                    EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(i, 0, GoddessLightMode.AREA_Z_2), false, null, true, 0, 0, effectCreateCallBack, false, true, true);
                }
                EffectMgr.Instance.CreateMainEffect(GoddessLightMode.EFFECT_ID, new Vector3(GoddessLightMode.AREA_X_2, 0, GoddessLightMode.AREA_Z_2), false, null, true, 0, 0, effectCreateCallBack, false, true, true);
                effectNum++;
              
            }else
            {
                clearEffect();
            }
        }

        /// <summary>
        /// Instantiates the loaded goddess asset under the map's FarLayer1 at zero local offset and
        /// rotation, but destroys the loaded object instead if the effect is no longer wanted when
        /// loading finishes.
        /// </summary>
        private void effectLoadComplete(GameObject go)
        {
            if (go != null)
            {
                if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
                { 
                    GameObject.Destroy(go);
                }else
                {
                    effectGoddess = GameObject.Instantiate(go);
                    CommonEffectControler.DoGameObject(effectGoddess, UrlUtils.GetMainEffectUrl(GoddessLightMode.GODDESS_EFFECT_ID));
                    effectGoddess.transform.parent = MapParser.Instance.FarLayer1.transform;
                    effectGoddess.transform.localPosition = Vector3.zero;
                    effectGoddess.transform.localEulerAngles = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Removes every area effect recorded by name and destroys the goddess instance if one
        /// exists, then empties the name list so a rebuild starts fresh.
        /// </summary>
        private void clearEffect()
        {
            foreach(string effectUrl in listEffectUrls)
            {
                EffectMgr.Instance.RemoveEffect(effectUrl, true);
            }
            if(effectGoddess != null)
            {
                GameObject.Destroy(effectGoddess);
            }
            listEffectUrls.Clear();
        }

        /// <summary>
        /// Runs once per area effect; besides recording the effect's name, it clears everything
        /// again if the effect stopped being wanted while creation was pending.
        /// </summary>
        private void effectCreateCallBack(GameObject effectObj)
        {
            effectNum--;
            if(effectNum <= 0)
            {
                isCreateEffect = false;
            }
            if(effectObj != null)
            {
                listEffectUrls.Add(effectObj.name);

            }
             if (!Singleton<GoddessLightMode>.Instance.NeedShowEffectId())
            {
                clearEffect();
            }

        }

        /// <summary>
        /// Activity state message: stores the type and remaining time in the mode, then rebuilds
        /// the effects unless a build is already in progress.
        /// </summary>
        private void Fun_75_1(INetData receiveData)
        {
            GoddnessLightActivityStateMsg_75_1 msg = new GoddnessLightActivityStateMsg_75_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GoddessLightMode>.Instance.UpdateState(msg.type, msg.restTime);
            if(!isCreateEffect)
            {
                clearEffect();
                createBlessArea();
            }
        }
        private void Fun_75_2(INetData receiveData)
        {
            GoddnessLightInfoMsg_75_2 msg = new GoddnessLightInfoMsg_75_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GoddessLightMode>.Instance.UpdateInfo(msg.type, msg.restTime, msg.awardExp, msg.blessState, msg.coupleAddition);
        }
        private void Fun_75_3(INetData receiveData)
        {
            GoddnessLightStartBlessMsg_75_3 msg = new GoddnessLightStartBlessMsg_75_3();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code shows the error and leaves isBeginMsgReceived false, so another start
            // request waits for the two-second reset timer.
            if (msg.code == 0)
            {
                isBeginMsgReceived = true;
                // The reply has already restored the flag, so the pending reset is cancelled.
                vp_Timer.CancelAll("resetGodnessBeginTag");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void Fun_75_4(INetData receiveData)
        {
            GoddnessLightStopBlessMsg_75_4 msg = new GoddnessLightStopBlessMsg_75_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                isEndMsgReceived = true;
                vp_Timer.CancelAll("resetGodnessEndTag");

            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Sends a start request unless one is still unanswered; the timer restores the flag after
        /// two seconds even if no reply arrives.
        /// </summary>
        public void BeginPray()
        {
            if (!isBeginMsgReceived)
            {
                return;
            }
            isBeginMsgReceived = false;
            var memoryStream = global::Proto.Module_75.write_75_3();
            AppNet.gameNet.send(memoryStream);
            vp_Timer.In(2f, resetGodnessBeginTag);
        }
        private void resetGodnessBeginTag()
        {
            isBeginMsgReceived = true;
        }
        /// <summary>
        /// Same throttle as BeginPray but with its own flag and timer, so start and stop requests
        /// do not block each other.
        /// </summary>
        public void EndPray()
        {
            if (!isEndMsgReceived)
            {
                return;
            }
            isEndMsgReceived = false;
            var memoryStream = global::Proto.Module_75.write_75_4();
            AppNet.gameNet.send(memoryStream);
            vp_Timer.In(2f, resetGodnessEndTag);
        }
        private void resetGodnessEndTag()
        {
            isEndMsgReceived = true;
        }

    }
}
