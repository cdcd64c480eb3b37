using com.elrinia.bases.display.controler;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// How a figure is moved besides walking: whether a hit has knocked it into the air.
    /// </summary>
    public class MoveControllerBase : MonoBehaviour
    {
        public ActionControler MeController;

        /// <summary>
        /// True while the figure is up in the air.
        /// </summary>
        public bool IsFloating;

        public void Reset()
        {
            IsFloating = false;
        }
    }
}
