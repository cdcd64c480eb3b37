using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.manager;
namespace com.game.module.GiftSevenDay
{
    class BuyLabelItem
    {
        UILabel time;
        UILabel label;
        GameObject gameObj;

        public BuyLabelItem(GameObject obj)
        {
            this.gameObj = obj;
            time = NGUITools.FindInChild<UILabel>(obj, "time");
            // Cleared straight away so that an item with no data yet shows no time.
            time.text = string.Empty;
            label = NGUITools.FindInChild<UILabel>(obj, "label");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(PCustomDataType.PBuyLog temp)
        {
            string color = string.Empty;
            string nameColor = string.Empty;
            // GetNameColor supplies the name (of an item or equipment, empty if unknown) and the
            // markup colour prefix; the log line is buyer name, a fixed verb, then "<item>X<num>"
            // in that colour.
            GoodsConst.GetNameColor(temp.goodsId, out nameColor, out color);
            time.text = TimeUtil.GetTimeHhmm(temp.buyTime);
            label.text = string.Format("[4958c5]{0}[-]", temp.name)
                                        + string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("BuyLimitView_800"))
                                        + string.Format(color + "{0}[-]",
                                        nameColor + "X" + temp.num);
        }
    }
}
