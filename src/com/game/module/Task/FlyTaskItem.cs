/*
 * Unity component holding a TaskVo in a public field; Start and Update do nothing.
 */
using com.game.utils;
using UnityEngine;

namespace com.game.module.Task
{
    public class FlyTaskItem : MonoBehaviour
    {
        public TaskVo vo;

        void Start() 
        {
        }
        void Update() 
        {
        }

    }
}
