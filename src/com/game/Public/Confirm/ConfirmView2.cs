/*
 * Shows a confirm dialog with a "do not remind again" checkbox, built from its own cached prefab.
 * Pressing OK with the box ticked adds the current cmd to a shared list. Any later open of that
 * cmd skips the dialog and runs okClickedCallback directly. The prefab loads once into a static
 * field, and each view is then instantiated from it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module;

//==============================
//用途：加防沉迷系统提示，添加了不再提示的选框
//==============================
namespace com.game.Public.Confirm
{
    public class ConfirmView2 : ConfirmView
    {
        #region 属性
        //首次请求界面的图片
        protected static UnityEngine.GameObject viewPrefab2;
        protected static string url2 { get { return "UI/Confirm/ConfirmView2.assetbundle"; } }

        public UIToggle CheckBox
        {
            get { return checkBox; }
            set { checkBox = value; }
        }

        private UIToggle checkBox;
        private UILabel notTips;

        #endregion 属性
        #region enum定义 和 内部类
        public static bool defultCkbValue = false; //默认不选中
        /// <summary>
        /// Static, so a ticked command stays suppressed for every ConfirmView2 instance; nothing
        /// here removes entries.
        /// </summary>
        private static List<string> NotTipsList = new List<string>(); //记录选中不再提示的命令
        #endregion enum定义 和 内部类
        #region 构造函数

        public ConfirmView2()
            : base()
        {
        }

        #endregion 构造函数

        #region 我的方法

        #region override

        protected override void Init()
        {
            checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "tanchuang1/notTips/ckb_danxuan_gou");
            notTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/notTips/label");

            base.Init();
        }

        protected override void UpdateInfo()
        {
            base.UpdateInfo();

            notTips.text = LanguageManager.GetWord("ConfirmView2_100");
            // Reset on each refresh so an earlier tick never shows as preselected.
            checkBox.value = defultCkbValue;
            base.UpdateInfo();
        }

        //调用关闭
        protected override void OkOnClick(GameObject go)
        {
            // Only the OK path records the command, so closing any other way leaves it promptable.
            if (checkBox.value == true)
            {
                NotTipsList.Add(cmd);
            }
            base.OkOnClick(go);
        }

        protected override void OpenView()
        {
            // For example, after OK with the box ticked for cmd "X", opening "X" again calls the
            // callback as if OK were pressed; with no callback, nothing happens at all.
            if (NotTipsList.IndexOf(cmd) != -1)
            {
                if (null != okClickedCallback)
                {
                    okClickedCallback();
                }

                return;
            }

            base.OpenView();
        }

        protected override void LoadViewCallBack(GameObject prefab)
        {
            // Only the first arriving prefab creates a view.
            if (null == viewPrefab2)
            {
                viewPrefab2 = prefab;

                CreateView();
            }

            SetToLayerTopUI();
        }

        //!!!要记住,当使用新的资源文件的时候，一定要重写这部分
        protected override void CreateView()
        {
            // The instance is created under ViewTree.go before Init, which looks up its children.
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab2);
            gameObject.SetActive(true);

            Init();
            UpdateInfo();
            AdjustButtons();
        }

        protected override void LoadView()
        {
            if (null == viewPrefab2)
            {
                // Asynchronous; CreateView runs later from LoadViewCallBack.
                AssetManager.Instance.LoadAsset<GameObject>(url2, new LoadAssetFinish<GameObject>(LoadViewCallBack), null, true, true, true, false, true);
            }
            else
            {
                CreateView();
            }
        }

        //预留的关闭界面
        public override void CloseView()
        {
            base.CloseView();
        }

        #endregion override

        #endregion 我的方法
    }
}
