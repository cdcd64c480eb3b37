/*
 * Empty marker component that drag releases find among parents.
 */
using UnityEngine;

namespace Com.Game.Module.Soul
{
    class SoulDragDropSurface : MonoBehaviour
    {
    }
}
