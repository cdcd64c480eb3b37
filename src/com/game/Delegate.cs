using UnityEngine;
using com.elrinia.bases.display;
using com.elrinia.bases.task;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
namespace com.game
{
    /// <summary>
    /// 地图加载完成回调
    /// </summary>
    public delegate void MapCallback(uint mapId);
}
