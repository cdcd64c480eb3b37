using PCustomDataType;
using UnityEngine;

namespace com.game.module.PVPLd.view
{
    /// <summary>One row of the melee ranking (and the player's own row): place, name, score, kills.</summary>
    public class PVPLuanDouRankItem : MonoBehaviour
    {
        public void SetInfo(PPvpLdRank info)
        {
            NGUITools.FindInChild<UILabel>(gameObject, "pos").text = info.pos > 0 ? info.pos.ToString() : "-";
            NGUITools.FindInChild<UILabel>(gameObject, "name").text = info.name;
            NGUITools.FindInChild<UILabel>(gameObject, "score").text = info.score.ToString();
            NGUITools.FindInChild<UILabel>(gameObject, "kill").text = info.kill.ToString();
        }
    }
}
