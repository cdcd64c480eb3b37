using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// The map the player stands on: scene changes and the position updates sent to the server.
    /// Listeners get UPDATE_CHANGE_SCENE (40010) once a new scene is entered.
    /// </summary>
    public class MapMode : BaseMode<MapMode>
    {
        public const int UPDATE_MAP_INFO = 40000;
        public const int UPDATE_CHANGE_SCENE = 40010;
        public const int UPDATE_ROLE_DEATH = 40020;

        public static bool InStory;
        public static bool InStoryMove;
        public static bool DisableInput;
        public static bool AIPause;
        public static bool StartAutoMove;
        public static bool CanGoToNextPhase;
        public static int CUR_MAP_PHASE;
        /// <summary>
        /// The server time at which the current timed map ends; expire 999999 means it never ends.
        /// </summary>
        public static int EndTimestamp;
        public static int expire;

        public bool IsChangingScene;
        public bool IsFirstInToScene = true;
        public bool NeedGuideMainTask;
        public int IsShowHead;
        public int reviveNum;
        public uint mirrorTaskId;
        public MapFlyVo mapFlyVo;
        public EnemyLocal m_EnemyLocal;
        public Dictionary<ulong, int> m_Worship;
        public List<uint> waitMonList = new List<uint>();

        private Action changeSceneCallback;

        /// <summary>
        /// Where the nearest enemy of the current map is, as the server told it.
        /// </summary>
        public class EnemyLocal
        {
            public bool exist;
            public int x;
            public int y;
        }

        /// <summary>
        /// Asks the server to move the player to (x, y) (world units; 0 for the map's own spot) of
        /// another map; MapControl loads it when the answer comes. closeOthers closes the open
        /// screens first; npcId is an NPC to talk to there and callback runs once the map is
        /// entered.
        /// </summary>
        public void changeScene(uint mapId, bool closeOthers = true, float x = 0f, float y = 0f, uint npcId = 0, Action callback = null)
        {
            if (closeOthers)
            {
                ViewManager.CloseAllView();
            }
            Singleton<MapControl>.Instance.Fly_NPCID = (int)npcId;
            changeSceneCallback = callback;
            IsChangingScene = true;
            AppNet.gameNet.send(Module_4.write_4_1(mapId, (ushort)(x * 100), (ushort)(y * 100)));
        }

        public void SendRoleMovePath(IList<PPath> paths)
        {
            AppNet.gameNet.send(Module_4.write_4_2(new List<PPath>(paths)));
        }

        public void SendRolePoint(ushort x, ushort y)
        {
            AppNet.gameNet.send(Module_4.write_4_3(x, y));
        }

        public void SendElfPath(IList<PPath> paths)
        {
            AppNet.gameNet.send(Module_4.write_4_4(new List<PPath>(paths)));
        }

        public void SendElfPoint(ushort x, ushort y)
        {
            AppNet.gameNet.send(Module_4.write_4_5(x, y));
        }

        /// <summary>
        /// The player died on this map: one more death raises the next revive's cost.
        /// </summary>
        public void RoleDeath(ulong roleId)
        {
            if (roleId == MeVo.instance.Id)
            {
                reviveNum++;
            }
            DataUpdateWithParam(UPDATE_ROLE_DEATH, roleId);
        }

        /// <summary>
        /// The worship kind of a monument's role, 0 when it can't be worshipped.
        /// </summary>
        public int GetWorshipType(ulong roleId)
        {
            int type;
            return m_Worship != null && m_Worship.TryGetValue(roleId, out type) ? type : 0;
        }

        /// <summary>
        /// Called by MapControl when the scene of a new map has been entered.
        /// </summary>
        public void SceneChanged()
        {
            IsChangingScene = false;
            IsFirstInToScene = false;
            DataUpdate(UPDATE_CHANGE_SCENE);
            if (changeSceneCallback != null)
            {
                Action callback = changeSceneCallback;
                changeSceneCallback = null;
                callback();
            }
        }
    }
}
