using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// The story being played: its actions one after another (an action that doesn't block lets
    /// the next start at once; a talk waits for a click), the figures it made by id and the
    /// players it stars (special roles such as a wedding's "A" and "B"). FORCE_STOP_STORY ends
    /// it at once.
    /// </summary>
    public class StoryMode : BaseMode<StoryMode>
    {
        public int FORCE_STOP_STORY = 1;
        public const int UPDATE_STORY_START = 2;
        public const int UPDATE_STORY_END = 3;

        /// <summary>
        /// While set, the camera jumps with the figure a story throws instead of following.
        /// </summary>
        public static bool isStoryJump;

        public bool RoleGoActive = true;
        public bool PetGoActive = true;

        private const uint FIRST_CREATE_ID = 900000000;

        private readonly Dictionary<string, CreateAction> createActions = new Dictionary<string, CreateAction>();
        private readonly Dictionary<string, ulong> specialRoles = new Dictionary<string, ulong>();
        private uint nextCreateId = FIRST_CREATE_ID;
        private List<BaseAction> actions;
        private int index;
        private Action endCallback;

        public bool IsPlaying
        {
            get { return actions != null; }
        }

        /// <summary>
        /// The action being played, null between stories.
        /// </summary>
        public BaseAction CurrentAction
        {
            get { return actions != null && index < actions.Count ? actions[index] : null; }
        }

        public CreateAction GetCreateAction(string id)
        {
            CreateAction action;
            return id != null && createActions.TryGetValue(id, out action) ? action : null;
        }

        public void AddCreateAction(CreateAction action)
        {
            createActions[action.createId] = action;
        }

        public uint NextCreateId()
        {
            return nextCreateId++;
        }

        public void SetSpecialRole(string id, ulong roleId)
        {
            specialRoles[id] = roleId;
        }

        /// <summary>
        /// The role id starring as id, 0 when id is no special role.
        /// </summary>
        public ulong GetSpecialRole(string id)
        {
            ulong roleId;
            return id != null && specialRoles.TryGetValue(id, out roleId) ? roleId : 0;
        }

        /// <summary>
        /// The actions of the children named name of node, in order; unknown kinds are left out.
        /// </summary>
        public List<BaseAction> GetActionListByXmlNode(XMLNode node, string name)
        {
            List<BaseAction> list = new List<BaseAction>();
            XMLNodeList children = node.GetNodeList(name);
            if (children == null)
            {
                return list;
            }
            foreach (XMLNode child in children)
            {
                BaseAction action = StoryFactory.GetAction(child.GetValue("@type"));
                if (action != null)
                {
                    action.ParseNode(child);
                    list.Add(action);
                }
            }
            return list;
        }

        /// <summary>
        /// The figure a story addresses: "-1" the player, "-2" its pet, a special role or a
        /// figure the story made.
        /// </summary>
        public static BaseDisplay GetDisplay(string id)
        {
            if (AppMap.Instance.me == null)
            {
                return null;
            }
            if (id == "-1")
            {
                return AppMap.Instance.me;
            }
            if (id == "-2")
            {
                return AppMap.Instance.me.StroyPetDisplay;
            }
            ulong roleId = Singleton<StoryMode>.Instance.GetSpecialRole(id);
            if (roleId > 0)
            {
                return AppMap.Instance.GetPlayer(roleId.ToString());
            }
            CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(id);
            if (action == null)
            {
                return null;
            }
            return action.IsMonster ? AppMap.Instance.GetMonster(action.MonsterId) : AppMap.Instance.GetNpc(action.MonsterId);
        }

        public static ActionControler GetControler(string id)
        {
            BaseDisplay display = GetDisplay(id);
            return display != null ? display.Controller as ActionControler : null;
        }

        public static ActionMgr GetActionMgr(string id)
        {
            BaseDisplay display = GetDisplay(id);
            return display != null && display.Controller != null ? display.Controller.ACTControler : null;
        }

        /// <summary>
        /// Plays actions; callback runs when the last is done or the story is stopped.
        /// </summary>
        public void Play(List<BaseAction> storyActions, Action callback)
        {
            Stop();
            actions = storyActions;
            endCallback = callback;
            index = 0;
            Singleton<StoryView>.Instance.OpenView();
            DataUpdate(UPDATE_STORY_START);
            if (actions.Count == 0)
            {
                End();
                return;
            }
            actions[0].Run();
        }

        /// <summary>
        /// Per frame while a story plays: moves on past every action that lets it.
        /// </summary>
        public void Update()
        {
            while (actions != null && index < actions.Count)
            {
                BaseAction action = actions[index];
                action.Update();
                if (!action.CanInterrupt)
                {
                    return;
                }
                action.AfterPlayed();
                index++;
                if (index < actions.Count)
                {
                    actions[index].Run();
                }
            }
            if (actions != null)
            {
                End();
            }
        }

        /// <summary>
        /// A click on the story: a talk waiting for one goes on.
        /// </summary>
        public void Switch()
        {
            BaseAction action = CurrentAction;
            if (action != null && action.MannualSwitch && action.CanMannualSwitch)
            {
                action.skip();
            }
        }

        /// <summary>
        /// Ends the story now: what it showed and made goes away and its callback runs.
        /// </summary>
        public void Stop()
        {
            if (actions == null)
            {
                return;
            }
            for (int i = index; i < actions.Count; i++)
            {
                actions[i].Stop();
            }
            End();
        }

        private void End()
        {
            foreach (BaseAction action in actions)
            {
                action.Clear();
            }
            foreach (CreateAction created in createActions.Values)
            {
                created.Remove();
            }
            createActions.Clear();
            actions = null;
            isStoryJump = false;
            Singleton<StoryView>.Instance.CloseView();
            DataUpdate(UPDATE_STORY_END);
            Action callback = endCallback;
            endCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
