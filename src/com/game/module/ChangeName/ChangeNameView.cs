/*
 * Shows a name-entry dialog shared by the role and pet rename flows. The caller passes a callback,
 * a type and an optional cost through OpenView. On opening, the type picks the title and the
 * length limit, and the cost decides whether the money label shows. Typing strips spaces and line
 * feeds. The OK button checks the name, then hands it to the callback.
 */
using com.game.consts;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.debug;
using UnityEngine;

namespace com.game.module.ChangeName
{
    internal class ChangeNameView : BaseView<ChangeNameView>
    {
        UILabel title1;
        UILabel title2;

        UIInput input;
        Button btn_ok;
        UILabel lab_Money;

        int showMoney;

        ChangeNameCallBack callback;

        ChangeNameType type;

        #region 覆盖父类方法
        public override string url
        {
            get { return "UI/ChangeName/ChangeNameView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            { 
                return false;
            }
        }
        #endregion

        #region 初始化UI
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

            title1 = FindInChild<UILabel>("title1");
            title2 = FindInChild<UILabel>("title2");

            input = FindInChild<UIInput>("input");
            input.onChange.Add(new EventDelegate(delegate() 
            {
                LimitSpecialChar();
            }));

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            lab_Money = FindInChild<UILabel>("money");

        }

        /// <summary>
        /// Removes every space and line feed on each edit. Other whitespace, such as tabs, is left
        /// in place.
        /// </summary>
        private void LimitSpecialChar()
        {
            string temp = input.value;
            temp = temp.Replace(" ", string.Empty);
            temp = temp.Replace("\n", string.Empty);

            input.value = temp;
        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // The money label is hidden when showMoney is 0, as in the role flow, which passes no
            // cost.
            NGUITools.SetActive(lab_Money,showMoney > 0);
            lab_Money.text = showMoney + "";

            // The character limit is 7 for a role name and 5 for a pet name, and the second title
            // shows the same number.
            int length = 7;

            if (type == ChangeNameType.pet)
            {
                length = 5;
                title1.text = LanguageManager.GetWord("ChangeNameControl_400");
            }
            else
            {
                title1.text = LanguageManager.GetWord("ChangeNameView_200");
            }
            input.characterLimit = length;
            title2.text = string.Format(LanguageManager.GetWord("ChangeNameView_300"), length);
        }

        /// <summary>
        /// An empty name, or one the chat filter matches, is stopped with a message. Otherwise the
        /// raw input goes to the stored callback, and nothing happens if no callback is set.
        /// </summary>
        private void OnOk(GameObject obj)
        {
            if (StringUtils.isEmpty(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
            }
            else if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.ContainsFilterName(input.value)) 
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                if (callback != null)
                {
                    callback(input.value);
                }
            }
        }

        //外界调用
        public void OpenView(ChangeNameCallBack callback, ChangeNameType _type, int showMoney = 0)
        {
            // These fields are set before OpenView() so that HandleAfterOpenView reads this
            // opening's type, cost and callback.
            this.callback = callback;
            this.type = _type;
            this.showMoney = showMoney;
            OpenView();
        }
    }
}
