/*
 * Fills a trump's property panel with two localized titles, the description and a list of its
 * positive attributes. It also wires a tips button whose press state shows or hides a separate
 * aptitude tips object. PlayForward and PlayReverse only drive the panel's TweenPlay. initView
 * must run before any other call, because it sets gameObject and tweenPlay.
 */
namespace Com.Game.Module.Trump
{
    using Assets.Scripts.com.game.consts;
    using com.game.Public.core;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;

    internal class TrumpPropertyView
    {
        public GameObject gameObject;
        public GameObject ziZhiGo;
        private TweenPlay tweenPlay;
        public TrumpVo currentTrumpVo;

        public void initView(GameObject go, GameObject ziZhiTipsGo)
        {
            this.gameObject = go;
            this.ziZhiGo = ziZhiTipsGo;
            this.tweenPlay = NGUITools.FindInChild<TweenPlay>(this.gameObject, string.Empty);
            // onPress reports true on press and false on release, so the tips object is visible
            // only while the button is held.
            NGUITools.FindInChild<Button>(this.gameObject, "content/attr/zizhi/btn_tips").onPress = new UIWidgetContainer.BoolDelegate(this.onBtnZiZhiPress);
        }

        private void onBtnZiZhiPress(GameObject go, bool state)
        {
            this.ziZhiGo.SetActive(state);
        }

        public void PlayForward()
        {
            this.tweenPlay.PlayForward();
        }

        public void PlayReverse()
        {
            this.tweenPlay.PlayReverse();
        }

        public void SetPetProperty(TrumpVo trump)
        {
            NGUITools.FindInChild<UILabel>(this.gameObject, "content/title1").text = LanguageManager.GetWord("TrumpPropertyView_100");
            NGUITools.FindInChild<UILabel>(this.gameObject, "content/title2").text = LanguageManager.GetWord("TrumpPropertyView_200");
            NGUITools.FindInChild<UILabel>(this.gameObject, "content/txt1").text = trump.SysTrump.desc;
            string attrText = string.Empty;
            // Adds one line for each attribute whose value is above zero, skipping revenge and
            // combo; two such attributes with values 10 and 5 give "name：10\nname：5\n", ending
            // with a newline.
            foreach (PropertyConst key in trump.AllAtts.Keys)
            {
                if ((trump.AllAtts[key].Value > 0) && ((key != PropertyConst.revenge) && (key != PropertyConst.combo)))
                {
                    attrText = attrText + $"{VoUtils.GetRoleAttr((int) key)}：{trump.AllAtts[key].Value}";
                    attrText = attrText + "\n";
                }
            }
            NGUITools.FindInChild<UILabel>(this.gameObject, "content/attr/txt").text = attrText;
            // The aptitude label is emptied on every call.
            UILabel label2 = NGUITools.FindInChild<UILabel>(this.gameObject, "content/attr/zizhi");
            label2.text = string.Empty;
        }

        public void clear()
        {
            this.currentTrumpVo = null;
        }
    }
}
