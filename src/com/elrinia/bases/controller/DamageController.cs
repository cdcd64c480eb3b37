/*
 * Empty component whose Start and Update hooks do nothing.
 */
namespace com.elrinia.bases.controller
{
    using UnityEngine;

    public class DamageController : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
