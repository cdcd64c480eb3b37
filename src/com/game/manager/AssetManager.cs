using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.manager
{
    /// <summary>
    /// 加载资源回调
    /// </summary>
    /// <param name="objList">加载后的obj列表</param>
    [XLua.CSharpCallLua]
    public delegate void LoadAssetsFinish<T>(List<T> objList) where T : UnityEngine.Object;

    /// <summary>
    /// Takes no arguments. Callers only learn that the batch has ended, not what was loaded.
    /// </summary>
    public delegate void BatchLoadCallback();

    /// <summary>
    /// 场景跳转时回调
    /// </summary>
    /// <param name="param">当前要显示进度条</param>
    [XLua.CSharpCallLua]
    public delegate void LoadSceneCallBack(string param);

}
