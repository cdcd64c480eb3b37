namespace com.game.module.takePhoto
{
    /// <summary>Called with the stored picture's key once a chosen photo is uploaded.</summary>
    public delegate void PhotoCallBackDelegate(string url);
}
