/*
 * Shows one pet slot in the battle HUD: an icon button, an HP slider and a revive-countdown
 * overlay made of a fill shade and a number. Init finds these widgets and must run before any
 * other method, since each one touches them. setInfo binds a TrumpVo or clears the slot, and
 * UpdateHp tweens the slider. ShowPetDead and UpdatePetRelive drive the overlay, and HidePetDead
 * resets it once the pet has HP again. The select property greys the icon and switches its click
 * collider, and a click asks the pet's map display to return to its master. Each member first
 * checks its static XLua DelegateBridge and, when one is installed, runs that instead of its own
 * body.
 */
namespace com.game.module.battle
{
    using Com.Game.Module.Manager;
    using com.game.consts;
    using com.game.module.test;
    using com.game.ui;
    using com.game.vo;
    using com.elrinia.bases.display.character;
    using UnityEngine;
    using XLua.LuaDLL;
    using XLua;

    public class BattlePetItemView : SimpleView
    {
        private UISlider hp_bar;
        private UISprite spriteIcon;
        private Button trumpGO;
        private UISprite cd_shade;
        private UILabel cd_txt;
        /// <summary>
        /// The bound pet data; null marks an empty slot, and ChangePetMode, select and
        /// UpdatePetRelive all check it before use.
        /// </summary>
        public TrumpVo vo;
        /// <summary>
        /// Backing field of select; writing it directly skips the icon greying and collider switch
        /// that the setter performs.
        /// </summary>
        public bool _select;
        /// <summary>
        /// One bridge per member, null unless a Lua hotfix is installed for it, in which case the
        /// member forwards its call to the bridge.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_select;
        private static DelegateBridge __Hotfix0_set_select;
        private static DelegateBridge __Hotfix0_ChangePetMode;
        private static DelegateBridge __Hotfix0_HidePetDead;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_SetPetIconGray;
        private static DelegateBridge __Hotfix0_setInfo;
        private static DelegateBridge __Hotfix0_ShowPetDead;
        private static DelegateBridge __Hotfix0_UpdateHp;
        private static DelegateBridge __Hotfix0_UpdatePetRelive;

        public BattlePetItemView()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        private void ChangePetMode(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_ChangePetMode;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, go);
            }
            else
            {
                if (this.vo != null)
                {
                    // The pet's display is looked up by the slot's pet Id; with no bound pet or no
                    // display on the map the click does nothing.
                    PetDisplay petDisplay = AppMap.Instance.me.GetPetDisplay((uint) this.vo.Id);
                    if (petDisplay != null)
                    {
                        petDisplay.ReturnToMaster();
                    }
                }
            }
        }

        public void HidePetDead()
        {
            DelegateBridge bridge = __Hotfix0_HidePetDead;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                NGUITools.SetActive(this.cd_shade, false);
                NGUITools.SetActive(this.cd_txt, false);
                this.SetPetIconGray(false);
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.hp_bar = base.FindInChild<UISlider>("sld_hp");
                this.trumpGO = base.FindInChild<Button>("trump");
                // Clicking the pet icon calls ChangePetMode; it only reaches this handler while
                // select has the collider enabled.
                this.trumpGO.onClick = new UIWidgetContainer.VoidDelegate(this.ChangePetMode);
                this.spriteIcon = base.FindInChild<UISprite>("trump/icon");
                this.cd_shade = base.FindInChild<UISprite>("CD/CD_shade");
                // The revive shade and number start hidden and appear only through ShowPetDead or
                // UpdatePetRelive.
                NGUITools.SetActive(this.cd_shade, false);
                this.cd_txt = base.FindInChild<UILabel>("CD/txt");
                NGUITools.SetActive(this.cd_txt, false);
            }
        }

        public void SetPetIconGray(bool value)
        {
            DelegateBridge bridge = __Hotfix0_SetPetIconGray;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp46(this, value);
            }
            else
            {
                NGUITools.SetSpriteGray(this.spriteIcon, value);
            }
        }

        public void setInfo(TrumpVo trump)
        {
            DelegateBridge bridge = __Hotfix0_setInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, trump);
            }
            else
            {
                this.vo = trump;
                // The icon button is shown only while a pet is bound.
                this.trumpGO.SetActive(this.vo != null);
                if (this.vo == null)
                {
                    // Clearing select here greys the icon and disables its collider; with vo
                    // already null the grey state depends only on the selection.
                    this.select = false;
                    this.hp_bar.SetActive(false);
                    NGUITools.SetActive(this.spriteIcon, false);
                    this.HidePetDead();
                }
                else
                {
                    NGUITools.SetActive(this.spriteIcon, true);
                    // ItemManager fills the button's item display from the pet's trumpId and
                    // pTrump data.
                    Singleton<ItemManager>.Instance.InitItem(this.trumpGO.gameObject, this.vo.trumpId, ItemType.Trump, this.vo.pTrump, true);
                    this.hp_bar.SetActive(true);
                    // UpdateHp also removes any revive overlay when the bound pet still has HP.
                    this.UpdateHp(this.vo);
                }
            }
        }

        public void ShowPetDead(int count)
        {
            DelegateBridge bridge = __Hotfix0_ShowPetDead;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp39(this, count);
            }
            else
            {
                // The shade is filled completely, but it and the number are shown only for a
                // positive count; with count 0 the icon just turns grey.
                this.cd_shade.GetComponent<UISprite>().fillAmount = 1f;
                NGUITools.SetActive(this.cd_shade, count > 0);
                NGUITools.SetActive(this.cd_txt, count > 0);
                this.SetPetIconGray(true);
            }
        }

        public void UpdateHp(TrumpVo trumpVo)
        {
            DelegateBridge bridge = __Hotfix0_UpdateHp;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, trumpVo);
            }
            else
            {
                // The slider tweens over 0.5 seconds to CurHp / Hp, for example 300 / 1200 gives
                // 0.25.
                TweenSlider.Begin(this.hp_bar.gameObject, 0.5f, (trumpVo.CurHp) / ((float) trumpVo.Hp), UITweener.Style.Once);
                // A living pet clears the overlay and the grey icon, so only a pet at 0 HP keeps
                // the dead look.
                if (trumpVo.CurHp > 0)
                {
                    this.HidePetDead();
                }
            }
        }

        public void UpdatePetRelive(float percent, int count)
        {
            DelegateBridge bridge = __Hotfix0_UpdatePetRelive;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1373(this, percent, count);
            }
            else
            {
                NGUITools.SetActive(this.cd_shade, true);
                // percent sets the shade's fill directly; the overlay is shown first so the update
                // is visible even after HidePetDead had hidden it.
                this.cd_shade.GetComponent<UISprite>().fillAmount = percent;
                this.cd_txt.text = count.ToString();
                // If the pet already has HP again, the overlay just shown is hidden right away, so
                // a countdown tick cannot bring back the dead look.
                if ((this.vo != null) && this.vo.CurHp > 0)
                {
                    this.HidePetDead();
                }
            }
        }

        public bool select
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_select;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp38(this);
                }
                return this._select;
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_select;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp46(this, value);
                }
                else
                {
                    this._select = value;
                    // The icon is grey when the slot is not selected, or when it is selected but
                    // the pet's HP is 0; for example a selected pet with CurHp 50 shows in colour.
                    this.SetPetIconGray(!this._select || ((this.vo != null) && (this.vo.CurHp == 0L)));
                    // Only a selected slot takes clicks, so ChangePetMode cannot fire for an
                    // unselected one.
                    this.trumpGO.GetComponent<BoxCollider>().enabled = this._select;
                }
            }
        }
    }
}
