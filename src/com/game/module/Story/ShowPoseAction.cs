/*
 * Story step that plays a named action on a character at once and finishes after a delay. The
 * character is found from the id: -1 is the local player and -2 their story pet. Other ids are
 * tried as a special role's player, then as a created monster.
 */
using System;
using UnityEngine;

using com.game;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.Story
{
    public class ShowPoseAction : BaseAction
    {
        private string createId;
        private string action;
        private float delay;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.createId = node.GetValue("@id");
            this.action = node.GetValue("@action");
            this.delay = System.Convert.ToSingle(node.GetValue("@delay"));
        }
		
		public override void Run()
		{
			ActionMgr actMgr = null;
			if ("-1" == createId)
			{
				actMgr = AppMap.Instance.me.Controller.ACTControler;
			}
            else if ("-2" == createId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                    return;

                actMgr = AppMap.Instance.me.StroyPetDisplay.Controller.ACTControler;
            }
            else
            {
                // A special-role lookup that returns 0 means none, so the id is then tried as a
                // created monster.
                ulong player_id = Singleton<StoryMode>.Instance.GetSpecialRole(createId);
                if (player_id > 0u)
                {
                    PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(player_id.ToString());
                    if (playerDisplay == null)
                        return;

                    actMgr = playerDisplay.Controller.ACTControler;
                }
                else
                {
                    var monsterData = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                    if (monsterData == null)
                        return;
                    var monsterDisplay = AppMap.Instance.GetMonster(monsterData.MonsterId);
                    if (monsterDisplay == null)
                        return;
                    actMgr = monsterDisplay.Controller.ACTControler;
                }
            }

            // The action is set immediately, with no blending wait, so the pose starts on this
            // frame.
            actMgr.SetImmediately(action);

            // Finish is scheduled with vp_Timer; a delay of 0 or less falls back to half a second,
            // so delay 0 finishes 0.5 s after the pose starts.
            if (delay > 0)
                vp_Timer.In(delay, Finish);
            else
                vp_Timer.In(0.5f, Finish);
		}
    }
}
