using com.elrinia.bases.display.character;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// A standing figure in town built from a PlayerVo (the tournament's champion): given an id, its
    /// place (x, y, z in hundredths), the angle it faces and its object name.
    /// </summary>
    public class KingWarGo
    {
        public PlayerDisplay Display { get; private set; }

        public KingWarGo(PlayerVo vo, int id, int x, int y, int z, int angle, string name)
        {
            vo.Id = (ulong)id;
            vo.X = x / 100f;
            vo.Y = z / 100f;
            Display = DisplayCreater.CreatePlayer(vo);
            Display.GoBase.name = name;
            Display.GoBase.transform.position = new Vector3(x / 100f, y / 100f, z / 100f);
            Display.GoBase.transform.eulerAngles = new Vector3(0, angle, 0);
        }
    }
}
