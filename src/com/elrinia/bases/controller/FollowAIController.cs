/*
 * An AI controller for a following player: Init turns off skill use, makes the follow end time
 * absolute by adding the current time, and stores the master id. UpdateOther removes the follow
 * through PlayerMgr once that time is reached.
 */
using UnityEngine;
using com.game.module.map;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.elrinia.bases.display;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.game.module.effect;
using com.game;
using com.game.sound;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.module.battle;
using Com.Game.Module.SystemSetting;

namespace com.elrinia.bases.controller
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class FollowAIController : JianShiAiController
    {
        private ulong _masterId = 0;
        public override void Init()
        {
            _canUseSkill = false;
            // Converts a relative duration into an absolute time, e.g. 30 at Time.time 100 becomes
            // 130; each further Init call would add again.
            _mePlayerVo.followEndTime += Time.time;
            if (_mePlayerVo.followMasterId == MeVo.instance.Id)
            {
                _masterId = MeVo.instance.Id;
            }
            else
            {
                _masterId = _mePlayerVo.followMasterId;
            }
        }
        public override void UpdateOther()
        {
            if (Time.time >= _mePlayerVo.followEndTime)
            {
                // Called on every update after expiry until the follow is removed.
                PlayerMgr.instance.removeFollow(_mePlayerVo.Id, _masterId);
            }
        }
    }
}
