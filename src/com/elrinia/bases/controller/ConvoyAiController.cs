/*
 * Makes a convoy character follow the local player. Every 0.5 seconds it compares the character's
 * position with the player's. If the player exists and is more than 1 unit away, it pathfinds
 * toward the player and plays the run animation; otherwise it idles. The Move flag records which
 * case applied last, and SetMoveSpeed forwards a speed to the same ActionController that Update
 * drives.
 */
namespace com.elrinia.bases.controller
{
    using com.game;
    using com.game.autoroad;
    using com.game.data;
    using com.game.manager;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.action;
    using com.elrinia.bases.display.character;
    using com.elrinia.bases.display.controler;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class ConvoyAiController : AiControllerBase
    {
        private float timeInterval = 0f;
        private float _curSyncTime;
        private const float ELF_POSITION_SYNC_INTERVAL = 0.5f;
        public ActionControler ActionController;
        public bool Move;

        private void Start()
        {
        }

        public void SetMoveSpeed(uint speed)
        {
            if (this.ActionController != null)
            {
                // The unsigned speed is cast to int, so values above int.MaxValue wrap to
                // negative.
                this.ActionController.MoveSpeed = (int) speed;
            }
        }

        private void Update()
        {
            this.timeInterval += Time.deltaTime;
            if (this.timeInterval >= 0.01f)
            {
                // _curSyncTime starts at 0, so the first check runs on the first frame that passes
                // the interval gate.
                if (Time.time >= this._curSyncTime)
                {
                    // The next check is scheduled 0.5 seconds out, matching
                    // ELF_POSITION_SYNC_INTERVAL.
                    this._curSyncTime = Time.time + 0.5f;
                    if ((AppMap.Instance.me != null) && (Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, base.transform.position) > 1f))
                    {
                        this.Move = true;
                        // The target is the player's position sampled at this moment, so between
                        // checks the character heads for a stale point.
                        AutoRoad.intance.moveTo(this.ActionController, AppMap.Instance.me.GoBase.transform.position, 1, null, false, false);
                        this.ActionController.ACTControler.SetState(ACTION_ID.RUN);
                    }
                    else
                    {
                        this.Move = false;
                        this.ActionController.ACTControler.SetState(ACTION_ID.IDLE);
                    }
                }
            }
        }
    }
}
