using com.elrinia.bases.display.controler;
using com.game;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A trap that works on the player: while the player stands within its range (thousandths of
    /// a unit) the player's move speed is scaled by the trap's data (ten-thousandths).
    /// </summary>
    public class TrapController : MonoBehaviour
    {
        public TrapVo trapVo;

        private BaseControler centerController;
        private GameObject effectObj;

        public void SetCenterController(BaseControler controller)
        {
            centerController = controller;
        }

        public void SetEffectGameObject(GameObject obj)
        {
            effectObj = obj;
        }

        /// <summary>
        /// Slows (or speeds) the player if it stands in the trap; true when it did.
        /// </summary>
        public bool CheckAndReduceSpeed()
        {
            if (trapVo == null || trapVo.SysTrapVo == null || centerController == null || AppMap.Instance.me == null || AppMap.Instance.me.Controller == null)
            {
                return false;
            }
            float range = trapVo.SysTrapVo.range * 0.001f;
            if (Vector3.Distance(centerController.transform.position, AppMap.Instance.me.Controller.transform.position) > range)
            {
                return false;
            }
            int rate;
            if (!int.TryParse(trapVo.SysTrapVo.data, out rate))
            {
                return false;
            }
            ActionControler meController = AppMap.Instance.me.Controller as ActionControler;
            meController.MoveSpeedRadio = rate / 10000f;
            return true;
        }

        public void Dispose()
        {
            if (effectObj != null)
            {
                Destroy(effectObj);
                effectObj = null;
            }
            centerController = null;
            trapVo = null;
        }
    }
}
