using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// The effects on a guard's or escort's model (its child objects' particles), shown or hidden
    /// together with the figure.
    /// </summary>
    public class GuardEffectControler : MonoBehaviour
    {
        public void SetVisible(bool value)
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.gameObject.SetActive(value);
            }
        }
    }
}
