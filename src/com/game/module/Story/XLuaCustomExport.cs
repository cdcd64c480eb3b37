namespace Com.Game.Module.Story
{
    /// <summary>
    /// The hook through which hot-fix scripts learn of story actions made in C#; nothing of
    /// the game itself listens.
    /// </summary>
    public class XLuaCustomExport
    {
        public static void OnCSObjectCreate(object obj)
        {
        }
    }
}
