/*
 * Turns type strings from story script data into objects: GetEntry builds trigger entries (scene,
 * stage, quest, level and similar events) and GetAction builds the actions they run (dialogue,
 * camera, movement, effects and others). Each call returns a new instance. Both methods and the
 * constructor first check a static XLua DelegateBridge field; when that field is set, its delegate
 * handles the call and the built-in mapping is skipped. The class keeps no state beyond these
 * three fields.
 */
using Com.Game;
using Com.Game.Module.Story;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Story
{
	public class StoryFactory
	{
		/// <summary>
		/// Each of these three fields is null unless assigned; when non-null, it replaces the body
		/// of the matching member.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_GetEntry;

		private static DelegateBridge __Hotfix0_GetAction;

		public StoryFactory()
		{
			DelegateBridge _c__Hotfix0_ctor = StoryFactory._c__Hotfix0_ctor;
			// With no bridge assigned, the constructor does nothing.
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
				return;
			}
		}

		public static ScriptBaseEntry GetEntry(string type)
		{
			// A set bridge returns its own result for every type, even names the switch below does
			// not list.
			DelegateBridge get_EntryString = StoryFactory.__Hotfix0_GetEntry;
			if (get_EntryString != null)
			{
				return get_EntryString.__Gen_Delegate_Imp1197(type);
			}
			// Matching is exact and case-sensitive, so "Born" matches no case while "born" yields
			// ScriptBorn.
			switch (type)
			{
			case "enter_scene":
				return new ScriptEnterSceneEntry();
			case "exit_scene":
				return new ScriptExitSceneEntry();
			case "start_stage":
				return new ScriptStartStageEntry();
			case "fight_stage":
				return new ScriptFightStageEntry();
			case "end_stage":
				return new ScriptEndStageEntry();
			case "quest_add":
				return new ScriptReveiveTaskEntry();
			case "quest_finished":
				return new ScriptFinishTaskEntry();
			case "level_up":
				return new ScriptLevelUpEntry();
			case "hp_change":
				return new ScriptHpChangeEntry();
			case "born":
				return new ScriptBorn();
			case "hero_arrive_area":
				return new ScriptHeroArriveAreaEntry();
			case "marriage_start":
				return new ScriptMarry();
			case "first_pet":
				return new ScriptFirstPet();
			}
			// An unknown or null type ends here, so callers must handle a null entry.
			return null;
		}

		public static BaseAction GetAction(string type)
		{
			DelegateBridge get_ActionString = StoryFactory.__Hotfix0_GetAction;
			if (get_ActionString != null)
			{
				return get_ActionString.__Gen_Delegate_Imp1190(type);
			}
			// For example, "cam_move" yields a CameraMoveAction, while "camera_move" falls through
			// to null.
			switch (type)
			{
			case "show_mask":
				return new MaskAction();
			case "talk":
				return new TalkAction();
			case "talk_head":
				return new TalkHeadAction();
			case "effectOn":
				return new EffectOnAction();
			case "effect":
				return new EffectAction();
			case "full_effect":
				return new FullEffectAction();
			case "create":
				return new CreateAction();
			case "create_marry_npc":
				return new CreateMarryNPCAction();
			case "change":
				return new ChangeAction();
			case "find_monster":
				return new FindMonsterAction();
			case "find_npc":
				return new FindNpcAction();
			case "move":
				return new MoveAction();
			case "jump":
				return new JumpAction();
			case "fly":
				return new FlyAction();
			case "visible":
				return new VisibleAction();
			case "remove":
				return new RemoveAction();
			case "direction":
				return new DirectionAction();
			case "lookat":
				return new LookAtAction();
			case "showpose":
				return new ShowPoseAction();
			case "pose":
				return new PoseAction();
			case "spell":
				return new SpellAction();
			case "delay":
				return new DelayAction();
			case "horse":
				return new HorseAction();
			case "movie":
				return new MovieAction();
			case "aside":
				return new AsideAction();
			case "subtitle":
				return new SubtitleAction();
			case "cam_move":
				return new CameraMoveAction();
			case "cam_shock":
				return new CameraShockAction();
			case "cam_zoom":
				return new CameraZoomAction();
			case "cam_size":
				return new CameraSizeAction();
			case "emotion":
				return new EmotionAction();
			case "mapChange":
				return new MapChangeAction();
			case "leaveDungeon":
				return new LeaveDungeonAction();
			case "playAudio":
				return new PlayAudioAction();
			case "group":
				return new GroupAction();
			case "born_monster":
				return new BornMonsterAction();
			case "model_zoom":
				return new ModelZoomAction();
			case "ui_visible":
				return new SetUIVisibleAction();
			}
			// Any type not listed above, and a null type, returns null rather than throwing.
			return null;
		}
	}
}
