using System;
using UnityEngine;

namespace com.game.module.Love
{
    /// <summary>
    /// The lovers' celebration: holds the two models side by side for a few seconds, then removes
    /// itself and calls EffectFinish.
    /// </summary>
    public class LoverSuccEffect : MonoBehaviour
    {
        private const float DURATION = 5f;
        private const float GAP = 0.6f;

        public Action EffectFinish;
        private float endTime;

        void Start()
        {
            endTime = Time.time + DURATION;
        }

        public void SetTargetA(Transform target)
        {
            target.parent = transform;
            target.localPosition = new Vector3(-GAP, 0, 0);
        }

        public void SetTargetB(Transform target)
        {
            target.parent = transform;
            target.localPosition = new Vector3(GAP, 0, 0);
        }

        void Update()
        {
            if (Time.time < endTime)
                return;
            if (EffectFinish != null)
                EffectFinish();
            Destroy(gameObject);
        }
    }
}
