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

    /// <summary>
    /// The controller of a role figure (other players, followers); the player's own is
    /// MeControler.
    /// </summary>
    public class PlayerControler : ActionControler
    {
    }
}
