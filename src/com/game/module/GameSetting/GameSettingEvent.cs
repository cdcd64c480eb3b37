namespace com.game.module.GameSetting
{
    /// <summary>
    /// 请求切换场景回调
    /// </summary>
    public delegate void ChangePhaseSceneCallback();

}
