using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The battle state: whether the player fights on full auto or half auto (both shown on the
    /// battle screen), and the drops picked up on this map with where the last one was opened
    /// (in UI space, for the effects that fly from it).
    /// </summary>
    public class BattleMode : BaseMode<BattleMode>
    {
        public const int UPDATE_AUTO = 1;

        private bool _isAutoSystem;
        private bool _isHalfAutoSystem;

        public Vector3 GoodsPos;

        /// <summary>
        /// Keys of the drops picked up on this map, so a drop is taken once.
        /// </summary>
        public List<string> DropKeys = new List<string>();

        public bool IsAutoSystem
        {
            get { return _isAutoSystem; }
            set
            {
                _isAutoSystem = value;
                DataUpdate(UPDATE_AUTO);
            }
        }

        public bool IsHalfAutoSystem
        {
            get { return _isHalfAutoSystem; }
            set
            {
                _isHalfAutoSystem = value;
                DataUpdate(UPDATE_AUTO);
            }
        }

        public void AddDropKey(string key)
        {
            if (!DropKeys.Contains(key))
            {
                DropKeys.Add(key);
            }
        }
    }
}
