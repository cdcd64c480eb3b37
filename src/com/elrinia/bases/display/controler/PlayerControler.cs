using com.elrinia.bases.controller;
using com.elrinia.bases.display.character;

namespace com.elrinia.bases.display.controler
{
    /// <summary>
    /// 移动结束回调
    /// </summary>
    public delegate void MoveEndCallback(BaseControler controler);

    /// <summary>
    /// 动作结束回调
    /// </summary>
    public delegate void PlayEndCallback(BaseControler controler);

}
