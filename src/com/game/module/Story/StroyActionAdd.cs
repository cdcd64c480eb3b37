/*
 * Defines the story-sequence actions: narration and subtitle text, a movie effect, camera move,
 * shake, size and zoom, model scaling, audio, emotion icons, and lookups of existing monsters,
 * NPCs and wedding NPCs for busts. Each action reads its settings from an XML node in ParseNode,
 * which must run before Run, since Run uses only the parsed fields. Run starts the effect, and
 * Finish is called either at once or later through vp_Timer. CanInterrupt tells the sequence when
 * it may move on, and AfterPlayed or Clear hide or remove what Run set up. Actions share global
 * state through singletons such as StoryView, StoryMode, AppMap and EffectMgr.
 */
using UnityEngine;
using System;
using com.game;
using com.game.module.test;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.character;
using Com.Game.Module.NPCBust;
using com.game.module.effect;
using com.game.module.map;
using com.game.manager;
using com.game.sound;
using com.game.vo;
using com.game.module.marry;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Public.EffectCameraManage;
using Com.Game.Module.Story;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 旁白
    /// </summary>
    public class AsideAction : BaseAction
    {
        /// <summary>
        /// Raw narration text from the node, which may carry emotion codes that ShowEmotion handles
        /// after the label processes it.
        /// </summary>
        private string text;
        private float duration;

        private GameObject asideWindow;
        private UILabel labAsideText;

        /// <summary>
        /// Reports interruptible only after Finish has run, which here happens when the duration
        /// timer fires.
        /// </summary>
        public override bool CanInterrupt
        {
            get
            {
                return finished;
            }
        }

        /// <summary>
        /// Both switch flags return true unconditionally for this action.
        /// </summary>
        public override bool MannualSwitch
        {
            get
            {
                return true;
            }
        }

        public override bool CanMannualSwitch
        {
            get
            {
                return true;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            text = node.GetValue("@text");
            // A zero or negative duration, such as "0" or "-1", is replaced by 2 seconds so the
            // timer always has a positive delay.
            duration = Convert.ToSingle(node.GetValue("@duration"));
            if (duration <= 0)
            {
                duration = 2f;
            }

        }

        public override void Run()
        {
            base.Run();

            asideWindow = Singleton<StoryView>.Instance.AsideWindow;
            labAsideText = Singleton<StoryView>.Instance.AsideText;
            // Encoding support is enabled before the text is assigned, so processedText on the
            // next lines reflects the parsed markup.
            labAsideText.supportEncoding = true;
            labAsideText.text = text;
            // Reads processedText only after text is set, so the emotion pass sees the current
            // narration rather than earlier content.
            Singleton<ChatView>.Instance.ShowEmotion(labAsideText, labAsideText.processedText, true, 28);
            asideWindow.SetActive(true);

            // Finish is scheduled instead of called, so the window stays up for the whole
            // duration, for example 2 seconds when the node gave none.
            vp_Timer.In(duration, Finish);
        }

        public override void AfterPlayed()
        {
            // Hides the shared narration window that Run activated, so it does not carry over into
            // the next action.
            asideWindow.SetActive(false);
        }
    }


    /// <summary>
    /// 字幕
    /// </summary>
    public class SubtitleAction : BaseAction
    {
        private string text;
        /// <summary>
        /// Same defaulting rule as the narration action: values of zero or below become 2 seconds
        /// in ParseNode.
        /// </summary>
        private float duration;

        private GameObject subtitleWindow;
        private UILabel subtitleText;

        public override bool CanInterrupt
        {
            get
            {
                // Interruptible only once the duration timer has called Finish.
                return finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            text = node.GetValue("@text");
            duration = Convert.ToSingle(node.GetValue("@duration"));
            if (duration <= 0)
            {
                duration = 2f;
            }

        }

        public override void Run()
        {
            base.Run();

            subtitleWindow = Singleton<StoryView>.Instance.SubtitleWindow;
            subtitleText = Singleton<StoryView>.Instance.SubtitleText;
            subtitleText.supportEncoding = true;
            subtitleText.text = text;
            // Emotion rendering runs on processedText after the text is assigned, in the same
            // order as the narration action.
            Singleton<ChatView>.Instance.ShowEmotion(subtitleText, subtitleText.processedText, true, 28);
            subtitleWindow.SetActive(true);

            // The subtitle window stays visible until this timer finishes the action, and
            // AfterPlayed then hides it.
            vp_Timer.In(duration, Finish);
        }

        public override void AfterPlayed()
        {
            subtitleWindow.SetActive(false);
        }
    }

    /// <summary>
    /// 剧情动效
    /// </summary>
    public class MovieAction : BaseAction
    {
        private string key;

        public override bool CanInterrupt
        {
            get
            {
                // Interruptibility is delegated to the effect manager, which reports whether the
                // effect started under this key has stopped.
                return EffectMgr.Instance.IsStoryMovieEffectStopped(key);
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            key = node.GetValue("@key");
        }

        public override void Run()
        {
            base.Run();

            // The effect is placed at the effect camera's current position, so it appears in front
            // of whatever that camera is viewing.
            Vector3 position = Singleton<Com.Game.Public.EffectCameraManage.EffectCameraMgr>.Instance.CameraPosition;
            EffectMgr.Instance.CreateStoryMovieEffect(key, position);
        }
    }


    /// <summary>
    /// 摄像机移动
    /// </summary>
    public class CameraMoveAction : BaseAction
    {
        private float targetX;
        private float targetY;
        private string followId;
        /// <summary>
        /// Parsed with Convert.ToInt32 and passed to StoryCameraMove as its move speed.
        /// </summary>
        private int speed;

        private StoryCameraMove cameraMove;
        private GameObject role;


        public override bool CanInterrupt
        {
            get
            {
                // A blocking move lets the sequence continue immediately, while the camera keeps
                // moving in the background.
                if (block)
                {
                    return true;
                }

                StoryCameraMove sm = Camera.main.gameObject.GetComponent<StoryCameraMove>();
                // If no StoryCameraMove is on the main camera, or it has gone past the border,
                // nothing remains to wait for, so the action is interruptible.
                if (null == sm || sm.ExceedBorder)
                {
                    return true;
                }

                if (null != sm)
                {
                    // Otherwise the sequence waits until the component reports that it has
                    // stopped.
                    return sm.Stopped;
                }
                return false;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            targetX = Convert.ToSingle(node.GetValue("@targetX"));
            targetY = Convert.ToSingle(node.GetValue("@targetY"));
            followId = node.GetValue("@followId");
            speed = Convert.ToInt32(node.GetValue("@speed"));
            block = Convert.ToBoolean(node.GetValue("@block"));

            // Target coordinates are multiplied by the same fixed factor used for the wedding NPC
            // positions, for example 10 becomes about 6.2225.
            targetX *= 0.62225395f;
            targetY *= 0.62225395f;

        }

        public override void Run()
        {
            base.Run();

            // Picks the follow target. An empty id means no target, "-1" is the player's own
            // controller, "-2" is the story pet, and any other id is a special role or a created
            // monster.
            if (String.IsNullOrEmpty(followId))
            {
                role = null;
            }
            else if ("-1" == followId)
            {
                role = AppMap.Instance.me.Controller.gameObject;
            }
            else if ("-2" == followId)
            {
                if (null == AppMap.Instance.me.StroyPetDisplay)
                {
                    // With no story pet the method returns before a StoryCameraMove is added, so
                    // CanInterrupt then finds no component and reports true.
                    return;
                }
                role = AppMap.Instance.me.StroyPetDisplay.Controller.gameObject;
            }
            else
            {
                // A nonzero special-role id means the followed character is another player;
                // otherwise the id is treated as a create action's id.
                ulong specialRoleID = Singleton<StoryMode>.Instance.GetSpecialRole(followId);
                if (specialRoleID > 0)
                {
                    PlayerDisplay player = AppMap.Instance.GetPlayer(specialRoleID.ToString());
                    if (null != player)
                    {
                        role = player.Controller.gameObject;
                    }
                }
                else
                {
                    CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(followId);
                    if (null != createAction)
                    {
                        role = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.gameObject;
                    }
                }
            }
            // AddMissingComponent reuses a StoryCameraMove already on the camera, so consecutive
            // moves update one component instead of stacking several.
            cameraMove = Camera.main.gameObject.AddMissingComponent<StoryCameraMove>();
            cameraMove.FollowTarget = role;
            cameraMove.MoveSpeed = speed;
            // The parsed Y value goes into the Z axis, with height fixed at 0.
            cameraMove.TargetPos = new Vector3(targetX, 0, targetY);

        }

        private void DeleteCameraMoveComponent()
        {
            if (null != cameraMove)
            {
                // Only the component this action added or reused is destroyed, and Clear calls
                // this when the action is cleared.
                UnityEngine.Object.Destroy(cameraMove);
            }
        }

        public override void Clear()
        {
            DeleteCameraMoveComponent();
        }
    }

    /// <summary>
    /// 摄像机抖动
    /// </summary>
    public class CameraShockAction : BaseAction
    {
        private int shockType;
        private float duration;
        public override bool CanInterrupt
        {
            get
            {
                // Interruptible once the timer started in Run has called Finish.
                return finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            shockType = Convert.ToInt32(node.GetValue("@shockType"));
            duration = Convert.ToSingle(node.GetValue("@duration"));
        }

        public override void Run()
        {
            base.Run();

            // Shakes the camera for the parsed duration and schedules Finish after the same delay,
            // so the action completes when the shake's time is up.
            CameraEffectManager.TweenShakeCamera(0, duration);
            vp_Timer.In(duration, Finish);
        }
    }


    /// <summary>
    /// 摄像机缩放
    /// </summary>
    public class CameraSizeAction : BaseAction
    {
        private float size;
        private int type;
        public CameraSizeAction() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            this.size = Convert.ToSingle(node.GetValue("@size"));
            // Read as a 16-bit integer and compared with 0 in Run.
            this.type = Convert.ToInt16(node.GetValue("@camType"));
        }

        public override void Run()
        {
            base.Run();

            // Only camera type 0 changes the effect camera size; other types run without effect.
            if (type == 0)
            {
                Singleton<Com.Game.Public.EffectCameraManage.EffectCameraMgr>.Instance.AdjustSize(this.size);
            }
        }
    }

    /// <summary>
    /// 摄像机拉远
    /// </summary>
    public class CameraZoomAction : BaseAction
    {
        private float value;
        private float duration;

        public override bool CanInterrupt
        {
            get
            {
                // A blocking zoom is interruptible at once; otherwise the sequence waits until the
                // timer calls Finish.
                return block || finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            value = Convert.ToSingle(node.GetValue("@value"));
            duration = Convert.ToSingle(node.GetValue("@duration"));
            block = Convert.ToBoolean(node.GetValue("@block"));

            // Positive values are inverted before use, for example 2 becomes 0.5 and 0.25 becomes
            // 4. Zero and negative values pass through unchanged.
            if (value > 0)
            {
                value = 1f / value;
            }

        }

        public override void Run()
        {
            base.Run();

            // The zoom runs over the parsed duration, and Finish is scheduled after the same time.
            Singleton<MapControl>.Instance.MyCamera.ZoomCamera(value, duration);

            vp_Timer.In(duration, Finish);
        }


    }


    /// <summary>
    /// 模型缩放
    /// </summary>
    public class ModelZoomAction : BaseAction
    {
        private float value;
        private float duration;
        private string id;
        private GameObject role;

        public override bool CanInterrupt
        {
            get
            {
                // Same rule as the camera zoom: interruptible at once when blocking, otherwise
                // only after Finish.
                return block || finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            value = Convert.ToSingle(node.GetValue("@value"));
            duration = Convert.ToSingle(node.GetValue("@duration"));
            block = Convert.ToBoolean(node.GetValue("@block"));
            id = node.GetValue("@id");
        }

        public override void Run()
        {
            base.Run();

            // Resolves the target with the same id scheme as the camera move: "-1" is the player,
            // "-2" is the story pet, and anything else is a special role or a created monster.
            if ("-1" == id)
            {
                role = AppMap.Instance.me.Controller.gameObject;
            }
            else if ("-2" == id)
            {
                if (null == AppMap.Instance.me.StroyPetDisplay)
                {
                    // Without a story pet there is nothing to scale, so the action finishes at once.
                    Finish();
                    return;
                }
                role = AppMap.Instance.me.StroyPetDisplay.Controller.gameObject;
            }
            else
            {
                ulong specialRoleID = Singleton<StoryMode>.Instance.GetSpecialRole(id);
                if (specialRoleID > 0)
                {
                    PlayerDisplay player = AppMap.Instance.GetPlayer(specialRoleID.ToString());
                    // A special role whose player is not on the map ends the action at once
                    // instead of scaling anything.
                    if (null == player)
                    {
                        Finish();
                        return;
                    }
                    Transform playerTransform = player.Controller.transform;
                    role = playerTransform.gameObject;
                }
                else
                {
                    CreateAction createAction = Singleton<StoryMode>.Instance.GetCreateAction(id);
                    // A missing create action and a missing monster are treated alike, and both
                    // finish the action immediately.
                    MonsterDisplay monster = null == createAction ? null : AppMap.Instance.GetMonster(createAction.MonsterId);
                    if (null == monster)
                    {
                        Finish();
                        return;
                    }
                    Transform monsterTransform = monster.Controller.transform;
                    role = monsterTransform.gameObject;
                }
            }

            // Scales all three axes by value with linear easing, for example 1.5 makes the model
            // half again as large over the duration.
            iTween.ScaleTo(role, iTween.Hash("scale", new Vector3(value, value, value), "time", duration, "easetype", "linear"));
            vp_Timer.In(duration, Finish);
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public class PlayAudioAction : BaseAction
    {
        private String name;
        private byte type;
        public override bool CanInterrupt
        {
            get
            {
                return finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            name = node.GetValue("@name");
            // Subtype 1 plays scene audio, 2 skill audio, 3 UI audio and 4 speech audio.
            type = Convert.ToByte(node.GetValue("@subtype"));
        }

        public override void Run()
        {
            base.Run();

            switch (type)
            {
                case 1:
                    SoundMgr.Instance.PlaySceneAudio(name, true);
                    break;
                case 2:
                    SoundMgr.Instance.PlaySkillAudio(name, 0, 1, false);
                    break;
                case 3:
                    SoundMgr.Instance.PlayUIAudio(name, 0, false);
                    break;
                case 4:
                    SoundMgr.Instance.PlaySpeakAudio(name, 0, false);
                    break;
            }
            // Finish is called right after starting playback, so the sequence does not wait for
            // the sound to end, and an unknown subtype plays nothing but still finishes.
            Finish();

        }
    }

    /// <summary>
    /// 显示表情
    /// </summary>
    public class EmotionAction : TalkAction
    {
        private string key;
        private UISprite sprEmotion;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            key = node.GetValue("@key");
        }

        public override void Run()
        {
            base.Run();

            // npcId comes from the base talk action. Ids "-1" and "-2" use the left emotion
            // sprite, and all others use the right one.
            if ("-1" == npcId || "-2" == npcId)
            {
                sprEmotion = Singleton<StoryView>.Instance.LeftEmotionSprite;
            }
            else
            {
                sprEmotion = Singleton<StoryView>.Instance.RightEmotionSprite;
            }
            sprEmotion.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
            // Builds the sprite name from the key, for example key "5" gives "bq5 (1)" in the chat
            // atlas.
            sprEmotion.spriteName = "bq" + key + " (1)";
            sprEmotion.gameObject.SetActive(true);
        }


        public override void Clear()
        {
            // Clearing goes through Finish, which also hides the emotion sprite.
            Finish();
        }

        protected override void Finish()
        {
            base.Finish();
            // The sprite is hidden after the base Finish, so a finished emotion does not stay on
            // screen.
            sprEmotion.gameObject.SetActive(false);
        }

        public override void AfterPlayed()
        {
            base.AfterPlayed();
            sprEmotion.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 创建怪物立绘
    /// </summary>
    public class FindMonsterAction : CreateAction
    {
        public override void ParseNode(XMLNode node)
        {
            // resourceType is set to the monster constant before BaseParseNode runs, while the NPC
            // variant assigns its type after that call.
            resourceType = RESOURCE_MONSTER;
            BaseParseNode(node);

            createId = node.GetValue("@id");
            sysRoleId = uint.Parse(node.GetValue("@monsterId"));
        }

        public override void Run()
        {
            base.BaseRun();
            try
            {
                // Takes the first map monster whose configured id equals sysRoleId. If none
                // matches, no bust is requested and neither loaded flag is set here.
                foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
                {
                    if (monster.MonsterVo.id == sysRoleId)
                    {
                        // The bust is requested with a key of resourceType, an underscore and
                        // sysRoleId, for example sysRoleId 2001 gives "<resourceType>_2001".
                        NPCBustMgr.Instance.GetBust(bustUrl, BustLoaded, resourceType + "_" + this.sysRoleId);
                        modelLoaded = true;
                        // Stores the monster's runtime id in the 32-bit form used by GetMonster
                        // lookups, such as the ones the camera move and model zoom make through
                        // GetCreateAction.
                        monsterId = MonsterVo.long2int(monster.GetVo().Id);
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                // On any error both the model and bust flags are set to true, so anything checking
                // them sees the loads as done despite the failure.
                modelLoaded = true;
                bustLoaded = true;
                Log.error(this, err.Message + err.StackTrace);
            }
        }


        public override void Clear()
        {
            // Only hides the bust object; it is not destroyed here.
            if (null != bustGo)
            {
                bustGo.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 创建NPC立绘
    /// </summary>
    public class FindNpcAction : CreateAction
    {
        public override void ParseNode(XMLNode node)
        {
            BaseParseNode(node);
            resourceType = RESOURCE_NPC;

            createId = node.GetValue("@id");
            sysRoleId = uint.Parse(node.GetValue("@npcId"));
        }

        public override void Run()
        {
            base.BaseRun();

            try
            {
                NpcDisplay npcRole = AppMap.Instance.GetNpcDisplay(sysRoleId);
                // The bust request is made before npcRole is used, so it is issued even when the
                // NPC lookup returned null.
                NPCBustMgr.Instance.GetBust(bustUrl, BustLoaded, resourceType + "_" + this.sysRoleId);
                modelLoaded = true;
                // If npcRole is null, this line throws, and the catch below marks both loads as
                // done.
                monsterId = (uint)npcRole.GetVo().Id;
            }
            catch (Exception err)
            {
                modelLoaded = true;
                bustLoaded = true;
                Log.error(this, err.Message + err.StackTrace);
            }
        }


        public override void Clear()
        {
            // Hides the NPC bust if one was loaded, leaving the object in place.
            if (null != bustGo)
            {
                bustGo.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 创建婚礼NPC
    /// </summary>
    public class CreateMarryNPCAction : CreateAction
    {
        private string marryType;

        public override void ParseNode(XMLNode node)
        {
            BaseParseNode(node);

            marryType = node.GetValue("@marryType");
            // The job index defaults to 0 when there is no wedding state, so the first resource id
            // in the list is used.
            int _job = 0;
            if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg != null)
            {
                if (marryType == "A")
                {
                    // Side "A" uses aJob and any other side uses bJob, each minus one to give a
                    // zero-based index into the resource list.
                    _job = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aJob - 1;
                }
                else
                {
                    _job = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bJob - 1;
                }
            }
            createId = node.GetValue("@id");
            // The resource ids are comma-separated, one per job; for example "101,102,103" with
            // bJob 2 selects index 1, which is 102.
            sysRoleId = Convert.ToUInt32(node.GetValue("@resourceId").Split(',')[_job]);
            targetX = Convert.ToSingle(node.GetValue("@targetX"));
            targetY = Convert.ToSingle(node.GetValue("@targetY"));
            resourceType = node.GetValue("@resourceType");
            // The parsed direction is offset by 45 before it is stored.
            dir = Convert.ToInt32(node.GetValue("@dir")) - 45 ;

            // Half a unit is added before the fixed factor is applied; for example a targetX of 4
            // becomes 4.5 × 0.62225395, about 2.8001.
            targetX = (targetX + 0.5f) * 0.62225395f;
            targetY = (targetY + 0.5f) * 0.62225395f;
        }
    }

}
