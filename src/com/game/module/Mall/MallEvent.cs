namespace com.game.module.Mall
{
    /// <summary>
    /// 打开商店界面回调
    /// </summary>
    public delegate void OpenShopViewCallBack();
}
