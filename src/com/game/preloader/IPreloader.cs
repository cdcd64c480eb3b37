/*
 * Preloader contract: a coroutine that preloads through a bundle loader, and a check whether a
 * url's resource is held.
 */
using System.Collections;
using com.game.manager;

namespace com.game.preloader
{
    /// <summary>
    /// 资源预加载接口
    /// </summary>
    public interface IPreloader
    {
        IEnumerator PreloadResource(AssetBundleLoader loader);

        bool HasResource(string url);
    }
}
