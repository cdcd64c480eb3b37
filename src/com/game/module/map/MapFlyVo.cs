/*
 * Plain holder for a map id, npc id, the values tx and ty, and a panel id that defaults to 0; the
 * constructor takes npcId before mapId.
 */
using UnityEngine;
/// <summary>
/// Date:2016/3/30
/// Description:
/// </summary>
namespace com.game.module.map
{
    public class MapFlyVo
    {
        public uint mapId;
        public uint npcId;
        public ushort tx;
        public ushort ty;
        public uint panelID;

        public MapFlyVo(uint npcId, uint mapId, ushort tx, ushort ty,uint panelId=0)
        {
            this.npcId = npcId;
            this.mapId = mapId;
            this.tx = tx;
            this.ty = ty;
            this.panelID = panelId;
        }
    }
}
