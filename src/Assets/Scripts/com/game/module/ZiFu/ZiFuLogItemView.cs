/*
 * Declares two empty MonoBehaviour types with no members of their own.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    internal class ZiFuLogLeftItem : MonoBehaviour
    {
    }


    internal class ZiFuRightItem : MonoBehaviour
    {
    }
}
