/*
 * Story action that makes a character leap to a grid target along a parabola, while the camera
 * zooms out and back. ParseNode and Run read the node and resolve the character from the id just
 * as the fly action does. "-1" is the local player, "-2" its story pet, and any other id a special
 * role player or a created monster. JumpMove moves goBase itself up and across, and scales the
 * character and the camera with the flight's progress. It also attaches forearm effects to the
 * local player. On landing it restores idle, resets goCloth, removes the ghost, clears the jump
 * flag and calls Finish.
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
using com.game.module.effect;
using com.game.start;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 跳跃动作
    /// </summary>
    public class JumpAction : BaseAction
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
        /// Root object that JumpMove raises, moves across and scales during the leap.
        /// </summary>
        private GameObject goBase;

        /// <summary>
        /// Visual child that is put back to local zero after landing. It may be null.
        /// </summary>
        private GameObject goCloth;

        /// <summary>
        /// Animation controller of the resolved character. It may stay null, and then no animation
        /// is set.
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
        /// The action reports that it can be interrupted while the block flag is set, or once it
        /// has finished.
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

            // A missing or non-positive speed becomes 3.888 world units per second after the
            // scaling below.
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

            // Converts the cell index to world space at the centre of the cell: (index + 0.5) ×
            // 0.62225395 on x and z, with y 0.
            targetPos = new Vector3((targetX + 0.5f) * 0.62225395F, 0, (targetY + 0.5f) * 0.62225395F);

            if ("-1" == createId)
            {
                goBase = AppMap.Instance.me.GoBase;
                goCloth = AppMap.Instance.me.GoCloth;
                actionMgr = (AppMap.Instance.me.Controller as elriniaCore.ActionControler).ACTControler;
            }
            else if ("-2" == createId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                {
                    // Returning here never starts the coroutine, so Finish is called here before
                    // leaving the action.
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

                // 0 means the id is not a special role, so the id is looked up as a CreateAction
                // instead.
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
            // Only a jump by the local player adds a ghost. The RemoveGhost call at the end of the
            // coroutine runs for every id.
            if ("-1" == createId)
            {
                AppMap.Instance.me.AddGhost();
            }

            goBase.transform.LookAt(targetPos);

            float curTime = 0; //当前时间
            float startTime = Time.realtimeSinceStartup; //起始时间

            float height = 0;

            // halfTotalTime is the time to cover half the distance at speed. With v = −a × half,
            // the height h(t) = v·t − 5t² returns to 0 at 2 × half. For distance 3.888 and speed
            // 3.888: half = 0.5, v = 5, the peak is 1.25 at 0.5 s and landing is at 1 s.
            float halfTotalTime = (goBase.transform.position - targetPos).magnitude*0.5f / speed;
            float a = -10f; //加速度
            float v = -a * halfTotalTime;   //初速度

            // Effect "91853" is attached to the local player's cloth whichever character jumps.
            // Job 2 uses a bone path with an extra Spine2 joint, and other jobs get no effect. A
            // bone that is not found skips that arm.
            if (AppMap.Instance.me.playerVo.job == 1 || AppMap.Instance.me.playerVo.job == 3)
            {
                var RLeftArm = NGUITools.FindChild(AppMap.Instance.me.GoCloth, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm");
                var LLeftArm = NGUITools.FindChild(AppMap.Instance.me.GoCloth, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm");

                if (RLeftArm != null)
                {
                    EffectMgr.Instance.CreateMainFollowEffect("91853", RLeftArm, Vector3.zero, true, null, null, true, false, false);
                }
                if (LLeftArm != null)
                {
                    EffectMgr.Instance.CreateMainFollowEffect("91853", LLeftArm, Vector3.zero, true, null, null, true, false, false);
                }
            }
            else if (AppMap.Instance.me.playerVo.job == 2)
            {
                var RLeftArm = NGUITools.FindChild(AppMap.Instance.me.GoCloth, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm");
                var LLeftArm = NGUITools.FindChild(AppMap.Instance.me.GoCloth, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm");

                if (RLeftArm != null)
                {
                    EffectMgr.Instance.CreateMainFollowEffect("91853", RLeftArm, Vector3.zero, true, null, null, true, false, false);
                }
                if (LLeftArm != null)
                {
                    EffectMgr.Instance.CreateMainFollowEffect("91853", LLeftArm, Vector3.zero, true, null, null, true, false, false);
                }
            }

            // After one frame, the start position is read and startTime is reset, so setup time is
            // not counted in the flight.
            yield return 0;

            Vector3 seize = goBase.transform.position;
            float beignx = seize.x;
            float beginz = seize.z;
            float distancex = targetPos.x - seize.x;
            float distancez = targetPos.z - seize.z;

            startTime = Time.realtimeSinceStartup;

            float totalTime = 2 * halfTotalTime;
            bool finish = false;

            // The camera's starting size is the base for the zoom and for the character scale, and
            // it is what the size returns to at landing.
            float initSize = AppStart.MainCamera.orthographicSize;
            float scale = 0.5f;
            float t = 0f;
            float size = initSize;
            float playerScale = 1;

            var shadow = goBase.transform.Find("FootShadow(Clone)");

            while (!finish)
            {
                curTime = Time.realtimeSinceStartup - startTime;

                // t is the fraction of the flight done. Horizontal position moves linearly with t
                // while height follows the parabola, so both reach the target at t = 1.
                t = curTime / totalTime;
                height = v * curTime + a * curTime * curTime * 0.5f;

                // The camera size rises by scale to initSize + 0.5 at t = 0.5 and falls back to
                // initSize at t = 1, then holds there. With initSize 5 and t = 0.25, size is 5.25
                // and the character scale is 1.05.
                if (t <= 0.5f)
                {
                    size = initSize + scale * t * 2;
                }
                else if (t <= 1f)
                {
                    size = initSize + scale * (1 - t) * 2;
                }
                else
                {
                    size = initSize;
                }

                playerScale = size / initSize;
                goBase.transform.localScale = new Vector3(playerScale, playerScale, playerScale);
                // The shadow gets the inverse of the character's scale so it keeps its size while
                // the character grows.
                if (shadow != null)
                {
                    shadow.transform.localScale = new Vector3(1 / playerScale, 1 / playerScale, 1 / playerScale);
                }

                AppStart.MainCamera.orthographicSize = size;


                seize.y = height;
                // Height goes negative only after curTime passes totalTime. So t > 1 on that
                // frame, and the camera size and character scale have already been set back to
                // initSize and 1. The character is then snapped onto the target.
                if (height < 0)
                {
                    height = 0;
                    goBase.transform.position = targetPos;
                    finish = true;
                }
                else
                {
                    seize.x = beignx + t * distancex;
                    seize.z = beginz + t * distancez;
                    seize.y = height;
                    goBase.transform.position = seize;
                }

                if (shadow != null)
                {
                    // Offsets the shadow downward by the current height, against goBase's rise, so
                    // it stays near the ground under the character.
                    shadow.localPosition = new Vector3(0f, -height, 0f);
                }

                yield return 0;
            }

            if (actionMgr != null && !string.IsNullOrEmpty(animation))
            {
                actionMgr.SetImmediately("idel");
            }

            if (goCloth != null)
            {
                goCloth.transform.localPosition = Vector3.zero;
            }

            AppMap.Instance.me.RemoveGhost();
            // The jump flag is cleared only when the coroutine runs to its end.
            StoryMode.isStoryJump = false;
            Finish();
        }
    }
}
