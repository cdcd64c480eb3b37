/*
 * Story action that moves a character in a straight line to a grid target, with an optional hop.
 * ParseNode reads the target, speed, animation and block flag from the story XML node. Run works
 * out which character to move from the id, plays the requested animation and starts the JumpMove
 * coroutine. Each frame the coroutine slides goBase toward the target and, for the "jump"
 * animation, lifts goCloth. At the end it switches to "idel" and calls Finish. If the character
 * cannot be found, Run calls Finish at once and the coroutine never starts.
 */
using System;
using System.Collections;
using Com.Game.Module.Story;
using UnityEngine;
using elriniaCore = com.elrinia.bases.display.controler;
using com.game;
using com.game.vo;
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 跳跃动作
    /// </summary>
    public class FlyAction : BaseAction
    {
        /// <summary>
        /// 激活关卡
        /// </summary>
        private string createId;

        /// <summary>
        /// 移动目的地横坐标
        /// </summary>
        private float targetX;

        /// <summary>
        /// 移动目的地纵坐标
        /// </summary>
        private float targetY;

        /// <summary>
        /// 移动速度(米/秒)
        /// </summary>
        private float speed;

        /// <summary>
        /// 指定动作类型
        /// </summary>
        private string animation;

        /// <summary>
        /// Root object that JumpMove turns toward the target and slides across the ground.
        /// </summary>
        private GameObject goBase;

        /// <summary>
        /// Visual child that JumpMove lifts for the "jump" hop and puts back to local zero at the
        /// end. It may be null, and then no height is applied.
        /// </summary>
        private GameObject goCloth;

        /// <summary>
        /// Animation controller of the resolved character. It may stay null, and then no animation
        /// is set before or after the move.
        /// </summary>
        private ActionMgr actionMgr;

        /// <summary>
        /// 移动目的地世界坐标
        /// </summary>
        private Vector3 targetPos = Vector3.zero;

        public string CreateId
        {
            get { return createId; }
        }

        public float TargetX
        {
            get { return targetX; }
        }

        /// <summary>
        /// The action reports that it can be interrupted while the block flag from the node is set,
        /// or once it has finished.
        /// </summary>
        public override bool CanInterrupt
        {
            get { return block || finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = node.GetValue("@id");
            targetX = Convert.ToSingle(node.GetValue("@targetX"));
            targetY = Convert.ToSingle(node.GetValue("@targetY"));
            speed = Convert.ToInt32(node.GetValue("@speed"));
            block = Convert.ToBoolean(node.GetValue("@block"));
            animation = node.GetValue("@animation");

            // A missing or non-positive speed falls back to 3888. After the scaling below, that is
            // 3.888 world units per second, and a speed of 5000 becomes 5.
            if (speed <= 0)
            {
                speed = 3888f; //自然速度
            }
            speed *= 0.001F; //单位换算
        }

        public override void Run()
        {
            base.Run();
            MapMode.InStoryMove = true;
            // Converts a grid cell to a world position: the cell index plus 0.5, times the same
            // factor on both axes. So targetX 2 gives x = 2.5 × 0.62225395 ≈ 1.556. The target
            // always has y 0.
            targetPos = new Vector3((targetX + 0.5f) * 0.62225395F, 0, (targetY + 0.5f) * 0.62225395F);
            // "-1" selects the local player and "-2" that player's story pet. Any other id is
            // tried first as a special role player, then as a monster made by a CreateAction.
            if (createId == "-1")
            {
                goBase = AppMap.Instance.me.GoBase;
                goCloth = AppMap.Instance.me.GoCloth;
                actionMgr = (AppMap.Instance.me.Controller as elriniaCore.ActionControler).ACTControler;
            }
            else if ("-2" == createId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                {
                    Finish();
                    return;
                }

                goBase = AppMap.Instance.me.StroyPetDisplay.GoBase;
                goCloth = AppMap.Instance.me.StroyPetDisplay.GoCloth;
                actionMgr = (AppMap.Instance.me.StroyPetDisplay.Controller as elriniaCore.ActionControler).ACTControler;
            }
            else
            {
                elriniaCore.ActionControler ac=null;

                // A result of 0 means the id is not a special role, so the CreateAction lookup
                // below is used instead.
                ulong id = StoryMode.Instance.GetSpecialRole(createId);
                if (id > 0)
                {
                    var player = AppMap.Instance.GetPlayer(id.ToString());
                    if (player == null)
                    {
                        Finish();
                        return;
                    }

                    goBase = player.GoBase;
                    goCloth = player.GoCloth;
                    ac = player.Controller as elriniaCore.ActionControler;
                }
                else
                {
                    CreateAction monster = StoryMode.Instance.GetCreateAction(createId);

                    if (monster == null)
                    {
                        Finish();
                        return;
                    }

                    var monsterDisplay = AppMap.Instance.GetMonster(monster.MonsterId);
                    goBase = monsterDisplay.GoBase;
                    goCloth = monsterDisplay.GoCloth;
                    ac = monsterDisplay.Controller as elriniaCore.ActionControler;
                }

                actionMgr = ac.ACTControler;
            }

            if (actionMgr != null && !string.IsNullOrEmpty(animation))
            {
                actionMgr.SetImmediately(animation);
            }

            CoroutineManager.StartCoroutine(JumpMove(), true);
        }

        /// <summary>
        /// 跳动
        /// </summary>
        private IEnumerator JumpMove()
        {
            StoryMode.isStoryJump = true;

            goBase.transform.LookAt(targetPos);

            float curTime = 0; //当前时间
            curTime = Time.realtimeSinceStartup;

            float height = 0;

            // This is half the time the slide takes, because MoveTowards covers speed units per
            // second. The launch speed v is chosen so the hop reaches height 2 after exactly
            // totalTime. With distance 3.888 and speed 3.888, totalTime is 0.5 and v = (2 + 1.25)
            // / 0.5 = 6.5, and 6.5 × 0.5 − 5 × 0.25 = 2.
            float totalTime = (goBase.transform.position - targetPos).magnitude*0.5f / speed;
            float a = -10f; //加速度
            float v = (2 - 0.5f * a * totalTime * totalTime) / totalTime; //初速度

            float deltaTime;

            // Skipping one frame means the first deltaTime measures from the coroutine's start
            // rather than being zero.
            yield return 0;

            do
            {
                deltaTime = Time.realtimeSinceStartup - curTime;
                curTime = Time.realtimeSinceStartup;
                goBase.transform.position = Vector3.MoveTowards(goBase.transform.position, targetPos,
                    deltaTime * speed);
                if (animation == "jump") //跳起动作
                {
                    if (goCloth != null)
                    {
                        v += a * deltaTime;
                        // Adds the average of the old and new velocity over the frame, so the arc
                        // follows the same curve for any frame length. Negative heights are
                        // clamped to the ground.
                        height += (v - 0.5f * a * deltaTime) * deltaTime;

                        if (height < 0)
                        {
                            height = 0;
                        }
                        goCloth.transform.localPosition = new Vector3(0, height, 0);
                    }
                }

                // Within about 0.07 units (squared distance 0.005) the position snaps onto the
                // target. That makes the loop condition false and ends the move without waiting
                // another frame.
                if ((goBase.transform.position - targetPos).sqrMagnitude < 0.005f)
                {
                    goBase.transform.position = targetPos;
                }
                else
                {
                    yield return 0;
                }
            } while (goBase.transform.position != targetPos);

            // The idle state is only set when an animation was set in Run.
            if (actionMgr != null && !string.IsNullOrEmpty(animation))
            {
                actionMgr.SetImmediately("idel");
            }

            if (goCloth != null)
            {
                goCloth.transform.localPosition = Vector3.zero;
            }
            StoryMode.isStoryJump = false;
            Finish();
        }
    }
}
