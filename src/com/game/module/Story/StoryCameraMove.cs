/*
 * Each frame, moves the map camera toward a story target: the follow object's position when one is
 * set, otherwise a fixed point. Assigning either target clears the lerp and stopped flags, so the
 * next Update calls the camera's Move with isLerp false. Once Move returns true, isLerp stays true
 * until a target is assigned again. Start fetches the camera from the map control singleton, which
 * Update needs.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class StoryCameraMove : MonoBehaviour
    {

        private Vector3 _TargetPos;

        public Vector3 TargetPos
        {
            get
            {
                return _TargetPos;
            }
            set
            {
                _TargetPos = value;
                // A new target restarts the move with both flags cleared.
                isLerp = false;
                stopped = false;
            }
        }

        public float MoveSpeed = 5.0f;

        private GameObject _FollowTarget;
        public GameObject FollowTarget
        {
            get
            {
                return _FollowTarget;
            }
            set
            {
                _FollowTarget = value;
                isLerp = false;
                stopped = false;
            }
        }

        bool isLerp = false;

        Transform selfTransform;

        bool stopped = false;
        public bool Stopped
        {
            get
            {
                return stopped;
            }
        }

        bool exceedBorder = false;
        public bool ExceedBorder
        {
            get
            {
                return exceedBorder;
            }
        }

        // Use this for initialization
        void Start()
        {
            selfTransform = gameObject.transform;
            myCamera = com.game.module.test.Singleton<com.game.module.map.MapControl>.Instance.MyCamera;
            // A zero or negative speed is replaced with 10.
            if (MoveSpeed <= 0.0f)
            {
                MoveSpeed = 10f;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (exceedBorder)
            {
                return;
            }
            Vector3 target;

            // A follow object takes priority over TargetPos.
            if (null == FollowTarget)
            {
                target = TargetPos;
            }
            else
            {
                target = FollowTarget.transform.position;
            }
            // Aims 0.2 units above the chosen point.
            target += Vector3.up * 0.2f;

            stopped = myCamera.Move(target, isLerp, false,StoryMode.isStoryJump);


            // The OR keeps isLerp true after one true result, until a setter resets it.
            isLerp |= stopped;
        }

        com.game.MyCamera myCamera;
    }
}
