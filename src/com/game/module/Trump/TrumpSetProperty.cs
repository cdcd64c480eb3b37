/*
 * Shows a middle-layer popup that lists the attribute totals of a trump set. Callers must use
 * OpenView(set), which stores the set before the base open so that HandleAfterOpenView can read
 * it. That handler asks TrumpLogic for an attribute-to-value dictionary and writes one line per
 * positive entry into the single label found in Init.
 */
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;

namespace Com.Game.Module.Trump
{
    class TrumpSetProperty : BaseView<TrumpSetProperty>
    {

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpSetProperty.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool waiting { get { return true; } }
        public override bool isDestroy { get { return true; } }

        private UILabel attr;
        private PCustomDataType.PTrumpSet set;

        protected override void Init()
        {
            attr = FindInChild<UILabel>("attr/value");
            FindInChild<Button>("btn_close").onClick = (go) => { this.CloseView(); };
        }

        public void OpenView(PCustomDataType.PTrumpSet set)
        {
            this.set = set;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            //读取数据
            var dic = TrumpLogic.GetTrumpSetPropertyDic(this.set);
            string attrStr = string.Empty;
            foreach (var item in dic)
            {
                // Zero and negative values are skipped. For example, a dictionary with one key at
                // 120 and another at 0 gives a single line: the name from VoUtils.GetRoleAttr, a
                // full-width colon, 120, then a newline. An empty dictionary leaves the label
                // blank.
                if (item.Value > 0)
                {
                    attrStr += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)item.Key), item.Value);
                    attrStr += "\n";
                }
            }
            attr.text = attrStr;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

    }
}
