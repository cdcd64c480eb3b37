/*
 * Callback type for a dialog close that receives a GameObject.
 */
using UnityEngine;

namespace com.game.dialog
{
    public delegate void CloseCallback(GameObject go);
}
