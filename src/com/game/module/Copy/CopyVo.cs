/*
 * Plain data holders for the copy module: map points, server map progress, world and subworld
 * points, selections and star rewards. They have no behaviour. The only logic is in constructors
 * that start the collections empty, so callers can add entries without null checks.
 */
using com.game.data;
using PCustomDataType;
using System.Collections.Generic;

namespace Com.Game.Module.Copy
{
    // 副本当前玩家地图中的点vo (copy_point表)
    public class CopyVo
    {
        public uint mapId;//当前地图ID
        public uint unikey; //副本副本唯一key
        public string subIdlist; //子关卡列表，逗号分割
        public int parentId; //父节点

        public string name;//名称
        public int x; //x坐标,-1代表列表展示
        public int y; //y坐标,-1代表列表展示
        public string icon;//图标
        public string anim;//动画
        public string remark;//备注

        public int lvl; //等级	
        public int vigour; //消耗体力	
        public int goodsId1; //奖励物品ID1	
        public int goodsId2;//奖励物品ID2	
        public int goodsId3;//奖励物品ID3	
    }

    // 副本地图信息（服务器传来的已完成的地图信息）
    public class CopyMapInfo
    {
        public uint curGroupId;//当前区域id
        public uint curWorldId;//当前世界id
        public uint curSubworldId;//当前子世界id
        /// <summary>
        /// Created empty by the constructor. The key and the list entries are both uint ids.
        /// </summary>
        public Dictionary<uint, List<uint>> hasBoxDic;//当前关卡宝箱信息

        public CopyMapInfo()
        {
            hasBoxDic = new Dictionary<uint, List<uint>>();
        }
    }

    // 副本世界map 
    public class WorldMapInfo
    {
        /// <summary>
        /// Created empty by the constructor.
        /// </summary>
        public List<CopyVo> WorldPointInfoList; //这里是已经解锁的列表

        public WorldMapInfo()
        {
            WorldPointInfoList = new List<CopyVo>();
        }
    }

    // 子世界里的点对象
    public class SubworldPointVo
    {
        public uint subworldId;
        public int x;
        public int y;
        public bool hasBox; //是否有宝箱
        public bool unLock; //是否可进入
        public string name;
    }

    // 副本区域点对象
    public class CopyGroupPointVo
    {
        public uint MapId;
        public string icon;
        public int needVigour;
        public bool hasBox; //是否有宝箱
        public bool unLock; //是否可进入
        /// <summary>
        /// Created empty by the constructor.
        /// </summary>
        public List<uint> rewardGoodsIdList;

        public CopyGroupPointVo()
        {
            rewardGoodsIdList = new List<uint>();
        }
    }

    // 当前选中的世界
    public class SelectedWorldInfo
    {
        public uint worldId;
        public string name;
    }

    // 当前选中的子世界
    public class SelectedSubworldInfo
    {
        public uint subworldId; //当前子世界id
        public bool isFirst; //是否是第一次打开
        public bool isPassed; //是否已通关
    }

    public class StarRewardVo
    {
        public uint groupId; //章节id
        public uint mapId; //关卡id
        /// <summary>
        /// Stored as ushort, so it holds values 0 to 65535.
        /// </summary>
        public ushort grade;
        public bool IsGetReward;
    }

    public class SelectedCopyPoint
    {
        public uint mapId;
        public int copyType; //超链接
        public bool isFirst;
    }

    public class CopyPointVo
    {
        public uint id;
        public string icon;
        public string name;
    }
}
