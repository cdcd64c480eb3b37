/*
 * Holds a list of animation clips that can be assigned to a GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils
{
    public class AnimationReference : MonoBehaviour
    {
        public List<AnimationClip> AnimationClips;
    }
}
