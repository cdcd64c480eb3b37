using System.Collections.Generic;
using System.IO;

namespace Proto
{
    /// <summary>
    /// 4_1 进入地图: the result, the map and its phase, and where the player stands on it
    /// (in hundredths of a unit, like the paths the client sends).
    /// </summary>
    public class MapEnterMsg_4_1 : BaseProto
    {
        public ushort code;
        public uint mapId;
        public uint phase;
        public ushort x;
        public ushort y;

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            mapId = proto_util.readUInt(msdata);
            phase = proto_util.readUInt(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1025;
        }
    }

    /// <summary>
    /// 4_8 地图怪物: the monsters standing on the current map, each its id on the map, its
    /// monster table id and its place (hundredths of a unit).
    /// </summary>
    public class MapMonsterListMsg_4_8 : BaseProto
    {
        public List<MapMonster> monsters = new List<MapMonster>();

        public class MapMonster
        {
            public uint id;
            public uint monsterId;
            public ushort x;
            public ushort y;
        }

        public void read(MemoryStream msdata)
        {
            int len = proto_util.readUShort(msdata);
            for (int i = 0; i < len; i++)
            {
                MapMonster monster = new MapMonster();
                monster.id = proto_util.readUInt(msdata);
                monster.monsterId = proto_util.readUInt(msdata);
                monster.x = proto_util.readUShort(msdata);
                monster.y = proto_util.readUShort(msdata);
                monsters.Add(monster);
            }
        }

        public static int getCode()
        {
            return 1032;
        }
    }

    /// <summary>
    /// 4_9 敌人位置: whether an enemy (or the monster asked for, 4_10) is on the map and the
    /// tile it stands on.
    /// </summary>
    public class MapEnemyLocalMsg_4_9 : BaseProto
    {
        public bool exist;
        public ushort x;
        public ushort y;

        public void read(MemoryStream msdata)
        {
            exist = proto_util.readBool(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
        }

        public static int getCode()
        {
            return 1033;
        }
    }
}
