using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The monsters of the current map: their vos by id, their figures (through DisplayCreater),
    /// and the figures of removed monsters kept for reuse, by monster row.
    /// </summary>
    public class MonsterMgr : BaseMode<MonsterMgr>
    {
        public const int UPDATE_MONSTER_LIST = 1;

        /// <summary>
        /// Off while a story plays: monsters then don't start their AI.
        /// </summary>
        public static bool CanSetAi = true;

        private readonly Dictionary<string, MonsterVo> monsters = new Dictionary<string, MonsterVo>();
        private readonly Dictionary<int, List<MonsterDisplay>> monCache = new Dictionary<int, List<MonsterDisplay>>();


        /// <summary>
        /// Monsters on the map that are still alive.
        /// </summary>
        public int LiveMonsterNumber
        {
            get { return AppMap.Instance.GetLiveMonsterNum(); }
        }

        public void AddMonster(MonsterVo vo)
        {
            monsters[vo.Id.ToString()] = vo;
            DisplayCreater.CreateMonster(vo);
            DataUpdate(UPDATE_MONSTER_LIST);
        }

        public MonsterVo GetMonster(string id)
        {
            MonsterVo vo;
            return monsters.TryGetValue(id, out vo) ? vo : null;
        }

        public void RemoveMonster(string id)
        {
            monsters.Remove(id);
            AppMap.Instance.remove(AppMap.Instance.GetMonster(id));
            DataUpdate(UPDATE_MONSTER_LIST);
        }

        /// <summary>
        /// Forgets the monsters of the map left; their figures go with the map.
        /// </summary>
        public void stop()
        {
            monsters.Clear();
        }

        public void AddMonCache(MonsterDisplay display)
        {
            if (display.MonsterVo == null)
            {
                display.Dispose();
                return;
            }
            int id = display.MonsterVo.id;
            if (!monCache.ContainsKey(id))
            {
                monCache[id] = new List<MonsterDisplay>();
            }
            if (display.GoBase != null)
            {
                display.GoBase.SetActive(false);
            }
            monCache[id].Add(display);
        }

        public MonsterDisplay TryGetMonCache(SysMonsterVo vo)
        {
            List<MonsterDisplay> list;
            if (vo == null || !monCache.TryGetValue(vo.id, out list) || list.Count == 0)
            {
                return null;
            }
            MonsterDisplay display = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            if (display.GoBase == null)
            {
                // Its root went with the scene of the map it stood on: the next one is taken.
                return TryGetMonCache(vo);
            }
            display.GoBase.SetActive(true);
            return display;
        }

        /// <summary>
        /// The "pivot" child over a figure's head, where talk bubbles hang.
        /// </summary>
        public GameObject CreatePivot(BaseDisplay display)
        {
            if (display == null || display.Controller == null)
            {
                return null;
            }
            GameObject pivot = new GameObject("pivot");
            pivot.transform.parent = display.Controller.gameObject.transform;
            pivot.transform.localPosition = new Vector3(0, 2f, 0);
            return pivot;
        }
    }
}
