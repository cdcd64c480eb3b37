/*
 * Shows one roulette log row as two NGUI labels, a player name and a reward line reading count
 * plus goods name, with bracketed color codes put in front of the text. Init must run before
 * either setInfo overload, because it finds the labels they write. The local-record overload tints
 * the local player's own rows differently and looks the goods name up in the equipment or item
 * table. The server-record overload takes the goods name and its color prefix from
 * GoodsConst.GetNameColor.
 */
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using Debug = UnityEngine.Debug;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.module.TurnPlate;

namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogItem : SimpleView
    {
        /// <summary>
        /// Keeps the record last passed to the local overload of setInfo; the server-record
        /// overload does not touch it.
        /// </summary>
        private RouletteRewardLogVO vo;

        private UILabel lab_name;
        private UILabel lab_reward;

        protected override void Init()
        {
            lab_name = this.FindInChild<UILabel>("name");
            lab_reward = this.FindInChild<UILabel>("reward");
            // A white base color leaves the bracketed color codes in the text to set the visible
            // tint.
            lab_name.color = Color.white;
            lab_reward.color = Color.white;
        }

        public void setInfo(RouletteRewardLogVO vo)
        {
            this.vo = vo;
            string color = "[ffffff]";
            // A row whose name equals the local player's name gets the darker tint on both labels.
            if (this.vo.playerName == MeVo.instance.Name)
            {
                color = "[5e4641]";
            }
            lab_name.text = color + this.vo.playerName;
            // Fallback text, kept when the goods id is not an equipment id and has no entry in the
            // item table.
            string nameStr = LanguageManager.GetWord("RouletteRewardLogItem_300");

            if (GoodsConst.IsEquip(vo.goodsID))
            {
                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(vo.goodsID);
                nameStr = equipVo.name;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(vo.goodsID);
                if (itemVo != null)
                {
                    nameStr = itemVo.name;
                }
            }
            // The whole reward line uses the row's single color: word 100, the count, word 200,
            // then the goods name.
            lab_reward.text = color + LanguageManager.GetWord("RouletteRewardLogItem_100") + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200") + nameStr;
        }

        internal void setInfo(PCustomDataType.PLuckyRouletteLog vo)
        {
            string color = "[4958c5]";
            if (vo.name == MeVo.instance.Name)
            {
                color = "[4958c5]";
            }
            lab_name.text = color + vo.name;

            string nameStr;
            string prefix;
            GoodsConst.GetNameColor(vo.goodsId, out nameStr, out prefix);

            // The count phrase is wrapped in a fixed color and closed with [-]. The goods name
            // gets the prefix returned by GetNameColor and is closed the same way, so the two
            // parts are tinted separately.
            lab_reward.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("RouletteRewardLogItem_100") + vo.num + LanguageManager.GetWord("RouletteRewardLogItem_200")) + string.Format(prefix + "{0}[-]", nameStr);
        }
    }

    /// <summary>
    /// Plain record for a log row built on the client: who got the reward, which goods and how
    /// many.
    /// </summary>
    public class RouletteRewardLogVO
    {
        public string playerName;
        public uint goodsID;
        public uint num;

    }

}
