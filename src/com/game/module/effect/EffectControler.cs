namespace com.game.module.effect
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Sits on an effect object: plays its particles once or in a loop, keeps each particle's
    /// base "size_speed" so the effect can be scaled, and removes the effect when cleared.
    /// </summary>
    public class EffectControler : MonoBehaviour
    {
        public Dictionary<ParticleSystem, string> Particles = new Dictionary<ParticleSystem, string>();

        private void Awake()
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                Particles[particle] = particle.startSize + "_" + particle.startSpeed;
            }
        }

        public void SetLoop(bool value)
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.loop = value;
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Play();
            }
        }

        /// <summary>
        /// Stops the effect and hides it; with destroy set the effect object goes.
        /// </summary>
        public void Clear(bool destroy)
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Stop();
            }
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
