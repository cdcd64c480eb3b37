/*
 * Empty class whose only members come from its Singleton<TipsView> base.
 */
using com.game.module.test;
using Com.Game.Module.Chat;
using PCustomDataType;
public class TipsView : Singleton<TipsView>{
}
