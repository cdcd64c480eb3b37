/*
 * Story step that turns a character to a heading, or to face an NPC or spawned monster, rotating
 * it a little on each poll. Run finds the transform to turn and the target heading once. The
 * CanInterrupt getter then does the turning, so it has side effects and must be polled repeatedly.
 * If no transform is found, the step counts as finished at once.
 */
using System;

using com.game;
using com.game.module.test;
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.Story
{
    public class DirectionAction : BaseAction
    {
        private string createId;
        private int dir;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;
        private int targetType;
        private int targetId;

        public override bool CanInterrupt
        {
            get
            {
                if (tf == null)
                    return true;
                // Moves the whole angle vector at most 15 units per poll, so a pure 90-degree yaw
                // turn takes six polls.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15f);
                tf.eulerAngles = curEulerAngles;

                // Done once yaw is within 0.1 degree of the target; x and z are not checked.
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
            // The configured dir is shifted by -45, and negatives are raised by 360 until
            // non-negative; for example, dir 30 becomes -15, then 345.
            this.dir = System.Convert.ToInt32(node.GetValue("@dir")) - 45;
            this.targetType = System.Convert.ToInt32(node.GetValue("@targetType"));
            this.targetId = System.Convert.ToInt32(node.GetValue("@targetId"));

            while (this.dir < 0)
                this.dir += 360;

            this.eulerAngles = new Vector3(0, this.dir, 0);
        }

        private void ComputeAngles(Transform t)
        {
            BaseDisplay targetDisplay = null;

			// Type 1 is an NPC id and type 2 the id of a story create action whose monster is
			// looked up; any other type keeps the parsed heading.
			if (targetType == 1)
			{
				targetDisplay = AppMap.Instance.GetNpcDisplay((uint)targetId);
			}
			else if (targetType == 2)
			{
                var data = Singleton<StoryMode>.Instance.GetCreateAction(targetId.ToString());
                if (data != null)
                    targetDisplay = AppMap.Instance.GetMonster(data.MonsterId);
            }

            if (targetDisplay != null && t != null)
            {
                // Vector3.Angle gives 0..180 from world forward, and the sign of the cross
                // product's y picks the side. A target due east gives +90, and due west gives -90.
                Vector3 dd = targetDisplay.Controller.transform.position - t.position;
                float angle = Vector3.Angle(Vector3.forward, dd);
                Vector3 cross = Vector3.Cross(Vector3.forward, dd);
                if (cross.y <= 0)
                    angle = -angle;
                this.eulerAngles = new Vector3(0, angle, 0);
            }
        }

        public override void Run()
        {
            base.Run();
			
			// Lookup happens only while tf is unset, so a second Run keeps the first result.
			if (tf == null)
            {
                // -1 is the local player and -2 the player's story pet; other ids are tried as a
                // special role, then as a created monster.
                if ("-1" == createId)
                {
                    tf = AppMap.Instance.me.Controller.transform;
                }
                else if ("-2" == createId)
                {
                    if (AppMap.Instance.me.StroyPetDisplay == null)
                        return;

                    tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                }
                else
                {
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
                        var monster = AppMap.Instance.GetMonster(monsterData.MonsterId);
                        if (monster == null)
                            return;

                        tf = monster.Controller.transform;
                    }
                }

                // Starts from the current rotation so the turn is animated from where the
                // character faces now.
                this.curEulerAngles = tf.eulerAngles;

                this.ComputeAngles(tf);

                // Unwraps the start yaw so the turn takes the short way. With current 350 and
                // target 10, the difference 340 is over 180, so current becomes -10 and the turn
                // is 20 degrees.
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
