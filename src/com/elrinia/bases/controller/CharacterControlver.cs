/*
 * Two callback types: one takes the display whose drop ended, the other a float value.
 */
using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// 外观飘落结束回调
    /// </summary>
    public delegate void DropCallBack(BaseDisplay display);

    public delegate void FloatEndCallback(float param);
}
