/*
 * Unity component that attaches a single unsigned id to its GameObject.
 */
namespace Com.Game.Module.Trump
{
    using UnityEngine;
    using XLua;

    [Hotfix]
    internal class TrumpItem : MonoBehaviour
    {
        public uint id;
    }
}
