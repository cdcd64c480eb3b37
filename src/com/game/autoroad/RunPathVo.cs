/*
 * Holds one waypoint of an automatic route: a map id, a position and an optional target. The
 * target's type code decides which map lookup finds its display object. Clone copies every field
 * into a new instance.
 */
using com.elrinia.bases.display;

namespace com.game.autoroad
{
    public class RunPathVo
    {
        public const string TYPE_NPC = "n";
        public const string TYPE_T = "t";
        public const string TYPE_TZ_NPC = "tznpc";
        public uint MapId;
        public float x;
        public float y;
        public string targetID;
        public string type;
        public int cut;

        /// <summary>
        /// With the defaults, targetID and type are empty, so the waypoint is only a position and
        /// GetDisplay returns null for it.
        /// </summary>
        public RunPathVo(uint mapId, float x, float y, string targetID = "", string type = "", int cut = 1)
        {
            this.MapId = mapId;
            this.x = x;
            this.y = y;
            this.targetID = targetID;
            this.type = type;
            this.cut = cut;
        }

        public BaseDisplay GetDisplay()
        {
            if (string.IsNullOrEmpty(targetID))
            {
                return null;
            }
            
            if (type == TYPE_NPC)
            {
                return AppMap.Instance.GetNpc (targetID);
            }
            if (type == TYPE_T)
            {
                // Trap targets are stored as text but looked up by number, so ulong.Parse throws
                // on a non-numeric id instead of returning null.
                return AppMap.Instance.GetTrapDisplay (ulong.Parse(targetID));
            }
            if (type == TYPE_TZ_NPC)
            {
                return AppMap.Instance.GetServerNpc (targetID);
            }
            // A non-empty target whose type matches none of the three codes also gives null.
            return null;
        }

        public bool IsTZNpc()
        {
            return type == TYPE_TZ_NPC;
        }

        public RunPathVo Clone()
        {
            return new RunPathVo(MapId, x, y, targetID, type, cut);
        }
    }
}
