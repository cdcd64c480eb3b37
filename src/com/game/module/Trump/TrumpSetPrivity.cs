/*
 * Shows a trump set's current assist level next to the next one. OpenView stores the set and opens
 * the view. HandleAfterOpenView then asks TrumpMode for the assist row matching the set and shows
 * it in item1, and shows in item2 the row whose id is that row's lvl plus one, or id 1 when
 * nothing matched. SetData hides the condition and attribute rows when given null, and fills the
 * level, unlock condition and attribute texts when given a row.
 */
namespace Com.Game.Module.Trump
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using UnityEngine;

    internal class TrumpSetPrivity : BaseView<TrumpSetPrivity>
    {
        private UILabel attr;
        /// <summary>
        /// Stored by OpenView and read in HandleAfterOpenView, so the view must be opened through
        /// OpenView(set).
        /// </summary>
        private PCustomDataType.PTrumpSet set;

        protected override void Init()
        {
            this.attr = base.FindInChild<UILabel>("attr/value");
            base.FindInChild<Button>("btn_close").onClick = go => this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            SysTrumpAssistVo trumpAssistVoByCondition = Singleton<TrumpMode>.Instance.GetTrumpAssistVoByCondition(this.set);
            // No match passes isNull true, so item1 shows level 0; a match passes the row itself.
            if (trumpAssistVoByCondition == null)
            {
                this.SetData(this.FindChild("item1"), trumpAssistVoByCondition, true);
            }
            else
            {
                this.SetData(this.FindChild("item1"), trumpAssistVoByCondition, false);
            }
            // With no match the next row is id 1, and a match at lvl 3 gives id 4; if this yields
            // null, item2 receives null with isNull false.
            trumpAssistVoByCondition = BaseDataMgr.instance.GetDataById<SysTrumpAssistVo>((uint) ((trumpAssistVoByCondition == null) ? 1 : (((int) trumpAssistVoByCondition.lvl) + 1)));
            this.SetData(this.FindChild("item2"), trumpAssistVoByCondition, false);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        public void OpenView(PCustomDataType.PTrumpSet set)
        {
            this.set = set;
            base.OpenView();
        }

        private void SetData(GameObject go, SysTrumpAssistVo vo, bool isNull = false)
        {
            UILabel component = NGUITools.FindInChild<UILabel>(go, "level/value");
            GameObject conditionGo = NGUITools.FindChild(go, "condition");
            GameObject petAttrGo = NGUITools.FindChild(go, "attr1");
            GameObject roleAttrGo = NGUITools.FindChild(go, "attr2");
            conditionGo.SetActive(vo != null);
            petAttrGo.SetActive(vo != null);
            roleAttrGo.SetActive(vo != null);
            // Three cases: null without isNull shows only the TrumpSetPrivity_100 text, null with
            // isNull shows level 0 with placeholder texts, and a row fills every label.
            if ((vo == null) && !isNull)
            {
                component.text = LanguageManager.GetWord("TrumpSetPrivity_100");
            }
            else
            {
                UILabel conditionLabel = NGUITools.FindInChild<UILabel>(conditionGo, "value");
                UILabel petAttrLabel = NGUITools.FindInChild<UILabel>(petAttrGo, "value");
                UILabel roleAttrLabel = NGUITools.FindInChild<UILabel>(roleAttrGo, "value");
                if (isNull)
                {
                    component.text = string.Format(LanguageManager.GetWord("TrumpSetPrivity_200"), 0);
                    // The chained assignment gives all three labels the same TrumpSetPrivity_300
                    // text.
                    conditionLabel.text = (roleAttrLabel.text = (petAttrLabel.text = LanguageManager.GetWord("TrumpSetPrivity_300")));
                }
                else
                {
                    // unlock must hold at least two entries, and they fill the two format slots.
                    conditionLabel.text = string.Format(LanguageManager.GetWord("TrumpSetPrivity_400"), vo.unlock[0], vo.unlock[1]);
                    component.text = string.Format(LanguageManager.GetWord("TrumpSetPrivity_500"), vo.lvl.ToString());
                    string attrText = string.Empty;
                    // One line for each pet_attr entry via VoUtils.GetAttrStr, each ending with a
                    // newline; role_attr below follows the same pattern.
                    foreach (uint[] petAttr in vo.pet_attr)
                    {
                        attrText = attrText + VoUtils.GetAttrStr(petAttr, false) + "\n";
                    }
                    petAttrLabel.text = attrText;
                    attrText = string.Empty;
                    foreach (uint[] roleAttr in vo.role_attr)
                    {
                        attrText = attrText + VoUtils.GetAttrStr(roleAttr, false) + "\n";
                    }
                    roleAttrLabel.text = attrText;
                }
            }
        }

        public override string url =>
            "UI/Trump/TrumpSetPrivity.assetbundle";

        public override com.game.module.test.ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool waiting =>
            true;

        public override bool isDestroy =>
            true;
    }
}
