/*
 * Edits on-hook automation settings held in SystemSettingMode: two sliders for HP and MP
 * thresholds, plus toggles for buying, picking by category, destroying by quality, revive and
 * change. Init finds every control, then InitValue copies the current settings into them before
 * attaching handlers, so each later change writes straight back to SystemSettingMode. The buy and
 * destroy handlers refuse to switch on below a VIP level unless the function mode is TW_CHECK. The
 * pick, revive and change toggles are written through with no check.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    public class OnhookSettingView : BaseView<OnhookSettingView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool IsShowMoney { get { return true; } }
        public override bool isDestroy { get { return false; } }

        private UISlider sli_HP;
        private UISlider sli_MP;

        /// <summary>
        /// These show the threshold as a percentage and are filled only by onChangeHP and
        /// onChangeMP.
        /// </summary>
        private UILabel lab_Item1HP;
        private UILabel lab_Item1MP;

        private UIToggle tog_autoBuyHp;
        private UIToggle tog_autoBuyMp;
        private UIToggle tog_autoPickWhite;
        private UIToggle tog_autoPickBlue;
        private UIToggle tog_autoPickGold;
        private UIToggle tog_autoPickEat;
        private UIToggle tog_autoPick;
        private UIToggle tog_autoPickOther;
        private UIToggle tog_autoDestroyWhite;
        private UIToggle tog_autoDestroyGreen;
        private UIToggle tog_autoDestroyBlue;
        private UIToggle tog_autoDestroyPurple;
        private UIToggle tog_autoRevive;
        private UIToggle tog_autoChange;

        /// <summary>
        /// These labels sit in item3 and item4 and are shown or hidden on each open by
        /// HandleAfterOpenView.
        /// </summary>
        public UILabel hh1;
        public UILabel hh2;
        protected override void Init()
        {
            sli_HP = this.FindInChild<UISlider>("scrollView/grids/item1/sliderhp");
            sli_MP = this.FindInChild<UISlider>("scrollView/grids/item1/slidermp");
            // Looked up inside the slider objects, so the sliders must be found first.
            lab_Item1HP = NGUITools.FindInChild<UILabel>(sli_HP.gameObject, "lab_name");
            lab_Item1MP = NGUITools.FindInChild<UILabel>(sli_MP.gameObject, "lab_name");

            tog_autoBuyHp = this.FindInChild<UIToggle>("scrollView/grids/item3/tog_autoBuyHp");
            tog_autoBuyMp = this.FindInChild<UIToggle>("scrollView/grids/item3/tog_autoBuyMp");
            tog_autoPickWhite = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPickWhite");
            tog_autoPickBlue = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPickBlue");
            tog_autoPickGold = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPickGold");
            tog_autoPickEat = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPickEat");
            tog_autoPick = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPick");
            tog_autoPickOther = this.FindInChild<UIToggle>("scrollView/grids/item2/tog_autoPickOther");

            hh1 = this.FindInChild<UILabel>("scrollView/grids/item3/hh");
            hh2 = this.FindInChild<UILabel>("scrollView/grids/item4/hh");
            tog_autoDestroyWhite = this.FindInChild<UIToggle>("scrollView/grids/item4/tog_autodestroyWhite");
            tog_autoDestroyGreen = this.FindInChild<UIToggle>("scrollView/grids/item4/tog_autodestroyGreen");
            tog_autoDestroyBlue = this.FindInChild<UIToggle>("scrollView/grids/item4/tog_autodestroyBlue");
            tog_autoDestroyPurple = this.FindInChild<UIToggle>("scrollView/grids/item4/tog_autodestroyPurple");
            tog_autoRevive = this.FindInChild<UIToggle>("scrollView/grids/item5/tab_autorevive");
            tog_autoChange = this.FindInChild<UIToggle>("scrollView/grids/item6/autoChange");
            // InitValue needs every field above already assigned.
            InitValue();
        }

        private void InitValue()
        {
            // The stored values are assigned before the onChange delegates are added, so these
            // assignments do not pass through the clamp and label code.
            sli_HP.value = Singleton<SystemSettingMode>.Instance.AutoEatHpPer;
            sli_MP.value = Singleton<SystemSettingMode>.Instance.AutoEatMpPer;
            sli_HP.onChange.Add(new EventDelegate(onChangeHP));
            sli_MP.onChange.Add(new EventDelegate(onChangeMP));

            //分解
            tog_autoDestroyWhite.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroyWhite;
            tog_autoDestroyGreen.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroyGreen;
            tog_autoDestroyBlue.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroyBlue;
            tog_autoDestroyPurple.value = Singleton<SystemSettingMode>.Instance.sysAutoDestroyPurple;
            // Handlers are attached only after the stored values are applied, so loading them does
            // not go through the VIP check.
            tog_autoDestroyWhite.onStateChange = onChangeDestroyWhite;
            tog_autoDestroyGreen.onStateChange = onChangeDestroyGreen;
            tog_autoDestroyBlue.onStateChange = onChangeDestroyBlue;
            tog_autoDestroyPurple.onStateChange = onChangeDestroyPurple;

            tog_autoBuyHp.value = Singleton<SystemSettingMode>.Instance.AutoBuyHp;
            tog_autoBuyMp.value = Singleton<SystemSettingMode>.Instance.AutoBuyMp;
            tog_autoBuyHp.onStateChange = onChangeAutoBuyHp;
            tog_autoBuyMp.onStateChange = onChangeAutoBuyMp;

            tog_autoRevive.value = Singleton<SystemSettingMode>.Instance.sysAutoRevive;
            tog_autoRevive.onStateChange = onChangeAutoRevive;

            //拾取设置
            tog_autoPickWhite.value = Singleton<SystemSettingMode>.Instance.sysAutoPickWhite;
            tog_autoPickBlue.value = Singleton<SystemSettingMode>.Instance.sysAutoPickBlue;
            tog_autoPickGold.value = Singleton<SystemSettingMode>.Instance.sysAutoPickGold;
            tog_autoPickEat.value = Singleton<SystemSettingMode>.Instance.sysAutoPickEat;
            tog_autoPick.value = Singleton<SystemSettingMode>.Instance.sysAutoPick;
            tog_autoPickOther.value = Singleton<SystemSettingMode>.Instance.sysAutoPickOther;
            tog_autoChange.value = Singleton<SystemSettingMode>.Instance.sysAutoChange;

            // These copy the new state into SystemSettingMode with no VIP or mode check.
            tog_autoPickWhite.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPickWhite = o;
            tog_autoPickBlue.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPickBlue = o;
            tog_autoPickGold.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPickGold = o;
            tog_autoPickEat.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPickEat = o;
            tog_autoPick.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPick = o;
            tog_autoPickOther.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoPickOther = o;
            tog_autoChange.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysAutoChange = o;
        }
        protected override void HandleAfterOpenView()
        {
            // Both labels are visible unless the function mode is TW_CHECK.
            NGUITools.SetActive(hh1, (!(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)));
            NGUITools.SetActive(hh2, (!(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)));
        }
        protected override void HandleBeforeCloseView() { }

        private void onChangeHP()
        {
            // Keeps the threshold between 0.01 and 0.99 before storing it. Dragging to the far
            // right (1.0) stores 0.99, and the label template receives the stored value times 100,
            // about 99.
            sli_HP.value = Mathf.Clamp(sli_HP.value, 0.01f, 0.99f);
            Singleton<SystemSettingMode>.Instance.AutoEatHpPer = sli_HP.value;
            lab_Item1HP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_100"), Singleton<SystemSettingMode>.Instance.AutoEatHpPer * 100);
        }

        private void onChangeMP()
        {
            // Same 0.01 to 0.99 clamp as onChangeHP, for the MP threshold and its own label.
            sli_MP.value = Mathf.Clamp(sli_MP.value, 0.01f, 0.99f);
            Singleton<SystemSettingMode>.Instance.AutoEatMpPer = sli_MP.value;
            lab_Item1MP.text = string.Format(LanguageManager.GetWord("OnhookSettingView_200"), Singleton<SystemSettingMode>.Instance.AutoEatMpPer * 100);
        }

        /// <summary>
        /// Switching on is refused when VIP is below 2, except in TW_CHECK mode: v is forced to
        /// false and a message is shown. Writing v back to both the setting and the toggle makes
        /// the toggle snap back off. At VIP 1 a tick leaves AutoBuyHp false; at VIP 2 it stays
        /// true. Switching off is never blocked.
        /// </summary>
        private void onChangeAutoBuyHp(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 2)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_300"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.AutoBuyHp = v;
            tog_autoBuyHp.value = v;
        }

        /// <summary>
        /// Same VIP-below-2 gate as onChangeAutoBuyHp, with its own message, for AutoBuyMp.
        /// </summary>
        private void onChangeAutoBuyMp(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 2)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_400"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.AutoBuyMp = v;
            tog_autoBuyMp.value = v;
        }

        /// <summary>
        /// Destroy toggles need VIP 4 or more outside TW_CHECK mode. At VIP 3 a tick is reverted to
        /// false with a message; unticking is never blocked.
        /// </summary>
        private void onChangeDestroyWhite(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_500"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroyWhite = v;
            tog_autoDestroyWhite.value = v;
        }

        /// <summary>
        /// Same VIP 4 gate and write-back as onChangeDestroyWhite.
        /// </summary>
        private void onChangeDestroyGreen(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_600"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroyGreen = v;
            tog_autoDestroyGreen.value = v;
        }
        /// <summary>
        /// Same VIP 4 gate and write-back as onChangeDestroyWhite.
        /// </summary>
        private void onChangeDestroyBlue(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_700"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroyBlue = v;
            tog_autoDestroyBlue.value = v;
        }

        /// <summary>
        /// Same VIP 4 gate and write-back as onChangeDestroyWhite.
        /// </summary>
        private void onChangeDestroyPurple(bool v)
        {
            if (v)
            {
                if (MeVo.instance.vip < 4)
                {
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
					{
                    v = false;
                    MessageManager.Show(LanguageManager.GetWord("OnhookSettingView_800"));
				}
                }
            }
            Singleton<SystemSettingMode>.Instance.sysAutoDestroyPurple = v;
            tog_autoDestroyPurple.value = v;
        }

        /// <summary>
        /// No VIP gate here, and the toggle is not written back.
        /// </summary>
        private void onChangeAutoRevive(bool v)
        {
            Singleton<SystemSettingMode>.Instance.sysAutoRevive = v;
        }
    }
}
