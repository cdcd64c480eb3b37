/*
 * Story step that turns one character to face another, rotating it a little on each poll. Run
 * resolves the turning transform and the target transform once from ids: -1 is the local player,
 * -2 their story pet, and other ids are a special role or a created monster. It gets the facing
 * heading by briefly calling LookAt, then restores the old rotation. The CanInterrupt getter then
 * rotates step by step and reports done when yaw matches.
 */
using System;

using com.game;
using com.game.module.test;
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.Story
{
    public class LookAtAction : BaseAction
    {
        private string createId;
        private string target;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;

        public override bool CanInterrupt
        {
            get
            {
                if (tf == null)
                    return true;

                // Each poll moves the angle vector at most 15 units toward the target and writes
                // it to the transform; polling is what drives the turn.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15f);
                tf.eulerAngles = curEulerAngles;

                // Only yaw is compared, within 0.1 degree; any pitch from LookAt is turned too but
                // not checked.
                float ss = curEulerAngles.y - eulerAngles.y;
                if (ss >= -0.1f && ss <= 0.1f)
                    return true;
                return false;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.createId = node.GetValue("@id");
            this.target = node.GetValue("@target");
        }

        public override void Run()
        {
            base.Run();

            // Lookup happens only while tf is unset, so a second Run keeps the first result.
            if (tf == null)
            {
                if ("-1" == createId)
                {
                    tf = AppMap.Instance.me.Controller.transform;
                    curEulerAngles = tf.eulerAngles;

                    Transform targetTf;
                    // For the local player, the target may be the pet (-2) or a created monster;
                    // other ids are not tried as special roles here.
                    if ("-2" == target)
                    {
                        if (AppMap.Instance.me.StroyPetDisplay == null)
                            return;

                        targetTf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                    }
                    else
                    {
                        var monsterData = Singleton<StoryMode>.Instance.GetCreateAction(target);
                        if (monsterData == null)
                            return;

                        targetTf = AppMap.Instance.GetMonster(monsterData.MonsterId).Controller.transform;
                    }

                    // LookAt is used only to get the facing heading; the previous rotation is put
                    // back right after, so the turn can be animated.
                    tf.LookAt(targetTf);
                    eulerAngles = tf.eulerAngles;
                    tf.eulerAngles = curEulerAngles;
                }
                else if ("-2" == createId)
                {
                    if (AppMap.Instance.me.StroyPetDisplay == null)
                        return;

                    tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                    curEulerAngles = tf.eulerAngles;

                    Transform targetTf;
                    // For the pet, the target may be the local player (-1) or a created monster.
                    if ("-1" == target)
                    {
                        targetTf = AppMap.Instance.me.Controller.transform;
                    }
                    else
                    {
                        var monsterData = Singleton<StoryMode>.Instance.GetCreateAction(target);
                        if (monsterData == null)
                            return;

                        targetTf = AppMap.Instance.GetMonster(monsterData.MonsterId).Controller.transform;
                    }

                    tf.LookAt(targetTf);
                    eulerAngles = tf.eulerAngles;
                    tf.eulerAngles = curEulerAngles;
                }
                else
                {
                    // Other ids are first resolved as a special role to a player id; 0 means none,
                    // and the id is then looked up as a created monster.
                    ulong player_id = Singleton<StoryMode>.Instance.GetSpecialRole(createId);
                    if (player_id > 0u)
                    {
                        PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(player_id.ToString());
                        if (playerDisplay == null)
                            return;

                        tf = playerDisplay.Controller.transform;
                    }
                    else
                    {
                        var monsterData = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                        if (monsterData == null)
                            return;

                        tf = AppMap.Instance.GetMonster(monsterData.MonsterId).Controller.transform;
                    }

                    curEulerAngles = tf.eulerAngles;

                    Transform targetTf;
                    // Here the target accepts every kind of id, tried in order: local player, pet,
                    // special role, created monster.
                    if ("-1" == target)
                    {
                        targetTf = AppMap.Instance.me.Controller.transform;
                    }
                    else if ("-2" == target)
                    {
                        if (AppMap.Instance.me.StroyPetDisplay == null)
                            return;

                        targetTf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                    }
                    else
                    {
                        player_id = Singleton<StoryMode>.Instance.GetSpecialRole(target);
                        if (player_id > 0u)
                        {
                            PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(player_id.ToString());
                            if (playerDisplay == null)
                                return;

                            targetTf = playerDisplay.Controller.transform;
                        }
                        else
                        {
                            var monsterData = Singleton<StoryMode>.Instance.GetCreateAction(target);
                            if (monsterData == null)
                                return;

                            targetTf = AppMap.Instance.GetMonster(monsterData.MonsterId).Controller.transform;
                        }
                    }

                    tf.LookAt(targetTf);
                    eulerAngles = tf.eulerAngles;
                    tf.eulerAngles = curEulerAngles;
                }

                // Unwraps the start yaw so the turn takes the shorter way. With current 10 and
                // target 300, the difference 290 is over 180, so current becomes 370 and the turn
                // is 70 degrees.
                if (Math.Abs(curEulerAngles.y - eulerAngles.y) > 180)
                {
                    if (curEulerAngles.y > eulerAngles.y)
                        curEulerAngles.y -= 360;
                    else
                        curEulerAngles.y += 360;
                }
            }
        }
    }
}
