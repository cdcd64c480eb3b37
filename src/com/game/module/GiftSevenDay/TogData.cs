/*
 * Attaches a numeric type to a GameObject as a MonoBehaviour field.
 */
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    internal class TogData : UnityEngine.MonoBehaviour
    {
        public uint type;
    }
}
