namespace com.game.module.effect
{
    using com.elrinia.bases.controller;
    using UnityEngine;

    /// <summary>
    /// One effect to show: its asset, where (a position, or following a target object, with an
    /// offset and turn), whether it goes by itself when done, and the callbacks for when it is
    /// made and when it ends. SkillController names the skill caster it belongs to.
    /// </summary>
    public class Effect
    {
        public delegate void EffectCreateCallback(GameObject effectObj);

        public delegate void EffectCallback();

        public string Id;
        public string URL;
        public Vector3 BasePosition;
        public Vector3 Offset;
        public Vector3 EulerAngles;
        public GameObject Target;
        public bool NeedRotationForMain;
        public bool NeedCache;
        public bool AutoDestroy;
        public float DelayTime;

        /// <summary>
        /// Seconds an effect that goes by itself stays.
        /// </summary>
        public float LifeTime = 1f;

        public SkillController SkillController;
        public EffectCreateCallback CreatedCallback;
        public EffectCallback PlayedCallback;

        /// <summary>
        /// The effect object once it is made.
        /// </summary>
        public GameObject GameObject;
    }
}
