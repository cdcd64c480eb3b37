using com.game.module.test;
using com.game.module.core;
using Com.Game.Module.Chat;
using PCustomDataType;
/// <summary>
/// Empty singleton.
/// </summary>
public class TipsView : Singleton<TipsView>{
}
