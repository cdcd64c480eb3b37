/*
 * Unity component holding an id and a pos on its GameObject.
 */
namespace Com.Game.Module.Trump
{
    using UnityEngine;
    using XLua;

    [Hotfix]
    internal class TeamItem : MonoBehaviour
    {
        public uint id;
        public uint pos;
    }
}
