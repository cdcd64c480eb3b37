using com.elrinia.bases.display;
using com.game.module.hud;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>The name plate over a PvP figure: name and level, with its score and server when asked.</summary>
    public static class PkMoreName
    {
        public static void AddMoreName(BaseDisplay display, PkArenaCompetitorInfo info, bool showScore, bool showServer)
        {
            GameObject head = HudView.Instance.AddHeadInfo(display.GoBase.transform);
            UILabel label = head.AddComponent<UILabel>();
            label.text = info.RoleName + " Lv." + info.Level;
            if (showScore)
            {
                label.text += " " + info.KingWarScore;
            }
            if (showServer)
            {
                label.text += " S" + info.Serverid;
            }
        }
    }
}
