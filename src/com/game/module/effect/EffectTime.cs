namespace com.game.module.effect
{
    using UnityEngine;

    /// <summary>
    /// How long an effect object lives: it hides itself time seconds after it shows, unless it
    /// loops.
    /// </summary>
    public class EffectTime : MonoBehaviour
    {
        public float time = 1f;
        public bool loop;

        private float shownTime;

        private void OnEnable()
        {
            shownTime = Time.time;
        }

        private void Update()
        {
            if (!loop && Time.time - shownTime >= time)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
