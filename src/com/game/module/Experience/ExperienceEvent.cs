/*
 * Delegate that takes a panel id and returns a boolean answer.
 */
namespace com.game.module.Experience
{
    public delegate bool ExperineceViewIsShowOrHide(int panelId);
}
