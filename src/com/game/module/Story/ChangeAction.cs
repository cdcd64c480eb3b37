/*
 * Runs a scripted story step that changes the player's body according to the targetType attribute:
 * into an NPC model, back to the player's own body, into a pet model, or into a story-only
 * awakened form. ParseNode reads the model id, target type and attack range from XML, and Run then
 * picks one branch. Every branch except the own-body one puts ChangeBodyCallback where the loader
 * will call it once the new model is ready. That callback sets modelLoaded, and modelLoaded is
 * what lets the story interrupt this step.
 */
using System;
using UnityEngine;
using com.elrinia.bases.debug;
using com.game.module.effect;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.game.module.test;
using com.game.module.main;
using com.game.sound;
using PCustomDataType;
using com.game.manager;
using com.game;
using com.game.vo;

namespace Com.Game.Module.Story
{
    public class ChangeAction : BaseAction
    {
        protected string Id;
        protected string resourceType;
        protected uint attRadio;               //替换攻击距离

        /// <summary>
        /// Set only by ChangeBodyCallback or by the catch in Run, so it stays false until the model
        /// finishes loading.
        /// </summary>
        protected bool modelLoaded;
        protected string targetType;
		protected const string TARGET_ME = "me";
		protected const string TARGET_NPC = "npc";
        protected const string TARGET_PET = "pet";
        protected const string TARGET_AWAKE = "awake";//剧情变身幻力（不解开主角自动变为战斗状态）

        public ChangeAction()
        {
            attRadio = 1;
            // Used when the XML node has no targetType; the attRadio default is always
            // overwritten, because ParseNode parses @att unconditionally.
            targetType = TARGET_NPC;
        }

        public override bool CanInterrupt
		{
			get
			{
                return modelLoaded;
			}
		}

        public override void Update()
		{

		}

        public override void ParseNode(XMLNode node)
		{
			base.ParseNode(node);
            Id = node.GetValue("@id");
            string type = node.GetValue("@targetType");
            if (!string.IsNullOrEmpty(type))
            {
                targetType = type;
            }
            // uint.Parse throws on non-numeric text, and nothing here catches it.
            attRadio = uint.Parse(node.GetValue("@att"));
		}
        
        public override void Run()
		{
			base.Run();
			try
			{
                // A targetType that matches none of the four constants registers no callback, so
                // modelLoaded stays false.
                if (targetType == TARGET_NPC)
				{
                    DisplayCreater.SetMeVoChange(MeVo.instance, uint.Parse(Id), ChangeBodyCallback);
                    AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2,attRadio);
				}
				else if (targetType == TARGET_ME)
				{
					DisplayCreater.SetMeVoNoChange(MeVo.instance, ChangeBodyCallback);
					// Restores the player's own body with a fixed attack range of 1 instead of
					// attRadio.
					AppMap.Instance.me.ChangeBody(MeVo.instance, false, -1, 1u);
				}
                else if (targetType == TARGET_PET)
                {
                    DisplayCreater.SetPetChangeVo(MeVo.instance, uint.Parse(Id));
                    // The callback is stored on MeVo before ChangeBody so it is in place when
                    // loading starts.
                    MeVo.instance.ModelLoadCallBack = ChangeBodyCallback;
                    AppMap.Instance.me.ChangeBody(MeVo.instance, true, 2, attRadio);
                }
                else if (targetType == TARGET_AWAKE)
                {
                    OnChangePlaySound();
                    PWorkFightSpirit fs = new PWorkFightSpirit();
                    fs.fsId = uint.Parse(Id);
                    var fightAwake = BaseDataMgr.instance.GetDataById<com.game.data.SysFightAwakeVo>(fs.fsId);
                    var info = BaseDataMgr.instance.GetBreakInfo(fs.fsId, 10);
                    // Skills are indexed by job - 1, so job 1 reads index 0.
                    fs.skills.AddRange(info.getskill[MeVo.instance.job - 1]);
                    MeVo.instance.FightSpirit = fs;
                    MeVo.instance.IsStoryAwake = true;
                    MeVo.instance.ModelLoadCallBack = ChangeBodyCallback;
                    AppMap.Instance.me.ReLoad(true);
                }
            }
            catch (System.Exception ex)
			{
				// Without this, a failed change would leave CanInterrupt false and the story
				// unable to move past this step.
				modelLoaded = true;
                Log.error(this, "ChangeAction error, exception is: " + ex.StackTrace);
            }

        }
        private void OnChangePlaySound()
        {
            byte job = MeVo.instance.job;
            // Only jobs 1 to 3 have a voice line; any other job plays nothing.
            if (job == 1)
            {
                SoundMgr.Instance.PlaySpeakAudio("11001", 0, false);
            }
            else if (job == 2)
            {
                SoundMgr.Instance.PlaySpeakAudio("11002", 0, false);
            }
            else if (job == 3)
            {
                SoundMgr.Instance.PlaySpeakAudio("11003", 0, false);
            }
        }
        private void ChangeBodyCallback(BaseDisplay display)
		{
            EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero, useCache: true);
			modelLoaded = true;
            if (targetType == TARGET_AWAKE)
            {
                // Only the awakened form updates the skill bar, using the body now on MeVo.
                Singleton<MainView>.Instance.skillView.MeChangeBody(MeVo.instance.ChangedBody, 0);
            }
		}

		public override void Clear()
		{

		}
    }
}
