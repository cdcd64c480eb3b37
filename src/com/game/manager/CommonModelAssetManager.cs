using com.game.module.test;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Models shared by many figures, loaded once: the arrow at the player's feet that points
    /// the guided way.
    /// </summary>
    public class CommonModelAssetManager : Singleton<CommonModelAssetManager>
    {
        private const string FOOT_ARROW_URL = "Model/Common/FootArrow.assetbundle";

        private GameObject footArrow;

        public GameObject GetFootArrowGameObject()
        {
            if (footArrow == null)
            {
                AssetManager.Instance.LoadAsset<GameObject>(FOOT_ARROW_URL, o => footArrow = o);
            }
            return footArrow;
        }
    }
}
