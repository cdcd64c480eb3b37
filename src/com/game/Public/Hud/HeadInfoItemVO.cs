/*
 * Holds the data for one head info item: its text, start position, direction, type, total show
 * time, label size, and crit and luck flags. The constructor copies each argument into the field
 * of the same name, and isLuckAtt defaults to false.
 */
using UnityEngine;

namespace com.game.Public.Hud
{
    public class HeadInfoItemVO
    {
        public HeadInfoItemVO(string value, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime, int labelSize, bool isCrit, bool isLuckAtt = false)
        {
            this.value = value;
            this.startPosition = startPosition;
            this.dir = dir;
            this.type = type;
            this.totalShowTime = totalShowTime;
            this.labelSize = labelSize;
            this.isCrit = isCrit;
            this.isLuckAtt = isLuckAtt;
        }

        public string value;

        public Vector3 startPosition;

        public int dir;

        public HeadInfoItemType type;

        public float totalShowTime;

        public int labelSize;

        public bool isCrit;

        public bool isLuckAtt;
    }
}
