/*
 * Holds the collection event codes and links the scene, CollectView and the server: CollectIn and
 * CollectOut only raise events that CollectView handles, while CollectStart, CollectEnd and
 * CollectQuit each send one request whose reply CollectControl turns back into events.
 */
using System.IO;
using com.game;
using com.game.utils;
using com.game.Public.Message;
using com.game.data;
using com.game.vo;
using com.game.module.map;
using com.game.manager;
using com.game.module.test;
using Proto;
using com.elrinia.bases.display.vo;
using UnityEngine;
using com.net;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectMode : BaseMode<CollectMode>
{
    public const byte EVENT_COLLECTSTART = 38;
    public const byte EVENT_COLLECTSTOP = 39;
    public const byte EVENT_COLLECTIN_TRAP = 40;
    public const byte EVENT_COLLECTOUT = 41;
    public const byte EVENT_COLLECTIN_MONSTER = 42;

    /// <summary>
    /// Reads CollectView's collectId, so it reports true from a local start until a stop or the
    /// view's protection timeout clears the id.
    /// </summary>
    public bool IsCollecting()
    {
        return !(Singleton<CollectView>.Instance.collectId == 0);
    }

    /// <summary>
    /// 采集进入
    /// </summary>
    public void CollectIn(DisplayVo vo, CollectType type)
    {
        // 仅进出
        switch (type)
        {
            // Any type other than Trap or Monster raises nothing.
            case CollectType.Trap:
                DataUpdateWithParam(EVENT_COLLECTIN_TRAP, vo);
                break;
            case CollectType.Monster:
                DataUpdateWithParam(EVENT_COLLECTIN_MONSTER, vo);
                break;
        }
    }

    /// <summary>
    /// 采集退出
    /// </summary>
    public void CollectOut(uint id)
    {
        DataUpdateWithParam(EVENT_COLLECTOUT, id);
    }

    public void CollectOut()
    {
        // Passes the view's current id, so CollectView.CollectStop always finds it matching.
        DataUpdateWithParam(EVENT_COLLECTOUT, Singleton<CollectView>.Instance.collectId);
    }

    /// <summary>
    /// 采集开始
    /// </summary>
    public void CollectStart(uint id, CollectType type)
    {
        // The type is sent as a byte together with the target id.
        MemoryStream msg = Module_62.write_62_1((byte)type, id);
        com.game.AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 采集结束
    /// </summary>
    public void CollectEnd()
    {
        MemoryStream msg = Module_62.write_62_2();
        com.game.AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 采集中断
    /// </summary>
    public void CollectQuit()
    {
        MemoryStream msg = Module_62.write_62_3();
        com.game.AppNet.gameNet.send(msg);
    }
}
