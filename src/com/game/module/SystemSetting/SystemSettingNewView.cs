/*
 * Hosts a settings window with three tabs, each toggle showing one sub-panel. Init finds the
 * toggles and title label, hands the child nodes onhook, window and push to the OnhookSettingView,
 * SystemSettingView and PushSettingView singletons, wires the toggles, and loads stored settings
 * through SystemSettingMode. Turning a toggle on sets the title text and opens its panel, and
 * turning it off closes that panel. Before the window closes, settings are saved back through
 * SystemSettingMode and each sub-panel is closed.
 */
using System;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.SystemSetting
{ 
    public class SystemSettingNewView : BaseView<SystemSettingNewView>
    {
        UIToggle tog_Onhook;
        UIToggle tog_Window;
        UIToggle tog_push;

        UILabel title;

        /// <summary>
        /// Asset bundle path the base view loads this window's prefab from.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/SystemSetting/SystemSettingNewView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
                
        
        public override bool IsShowMoney
        {
            get 
            {
                return true; 
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };
            tog_Onhook = FindInChild<UIToggle>("tab/tog_onhook");
            tog_Window = FindInChild<UIToggle>("tab/tog_window");
            tog_push = FindInChild<UIToggle>("tab/tog_push");

            title = FindInChild<UILabel>("diban/title_bg/label");

            // The singletons get these child nodes before the toggle handlers are attached, so
            // each sub-panel opens inside this window.
            Singleton<OnhookSettingView>.Instance.gameObject = FindChild("onhook");
            Singleton<SystemSettingView>.Instance.gameObject = FindChild("window");
            Singleton<PushSettingView>.Instance.gameObject = FindChild("push");

            tog_Onhook.onStateChange = onTogOnhook;
            tog_Window.onStateChange = onTogWindow;
            tog_push.onStateChange = onTogPush;

            // Any exception from reading the stored settings is caught and dropped, so Init still
            // completes.
            try
            {
                Singleton<SystemSettingMode>.Instance.ReadSystemSettingFromLocal();
            }
            catch (Exception) { }            
        }

        /// <summary>
        /// The title text is looked up by a language key, so it names whichever tab was switched
        /// on.
        /// </summary>
        void onTogPush( bool state)
        {
            if (state)
            {
                title.text = LanguageManager.GetWord("SystemSettingNewView_100");
                Singleton<PushSettingView>.Instance.OpenView();
            }
            else
            {
                Singleton<PushSettingView>.Instance.CloseView();                
            }
        }
        void onTogWindow( bool state)
        {
            if (state)
            {
                Singleton<SystemSettingView>.Instance.OpenView();
                title.text = LanguageManager.GetWord("SystemSettingNewView_200");
            }
            else
            {
                Singleton<SystemSettingView>.Instance.CloseView();
            }
        }
        void onTogOnhook( bool state)
        {
            if (state)
            {
                title.text = LanguageManager.GetWord("SystemSettingNewView_300");
                Singleton<OnhookSettingView>.Instance.OpenView();
            }
            else
            {
                Singleton<OnhookSettingView>.Instance.CloseView();
            }
        }


        protected override void HandleAfterOpenView()
        {            
        }

        /// <summary>
        /// Saves first, then closes all three sub-panels whichever tab was active.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SystemSettingMode>.Instance.SaveSystemSettingToLocal();
            Singleton<SystemSettingView>.Instance.CloseView();
            Singleton<OnhookSettingView>.Instance.CloseView();
            Singleton<PushSettingView>.Instance.CloseView();            
        }
    }
}
