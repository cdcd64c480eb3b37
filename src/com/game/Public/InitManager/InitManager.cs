/*
 * Runs one-time startup on a coroutine begun in Start, waiting one frame before each step: model
 * effect setup first, then HOTween initialization, then adding an FPS component to this
 * GameObject.
 */
using System.Collections;
using UnityEngine;
using XLua;
using com.game.module.test;
using com.game.manager;
using Holoville.HOTween;



namespace com.game.Public.InitManager
{
    public class InitManager : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            StartCoroutine(Init());
        }


        // Update is called once per frame
        void Update()
        {
        }

        private IEnumerator Init()
        {
            yield return 0;
            ModelEffectManager.Init();

            yield return 0;
            HOTween.Init(true, true, true);

            yield return 0;
            //Log 方法之不同 系统方法增加一个组件
            this.gameObject.AddComponent<com.game.utils.FPS>();
        }
    }
}
