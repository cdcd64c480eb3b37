/*
 * A pet skill button that shows one skill's cooldown from the pet's SkillController and reports
 * clicks with the pet id. UpdateCD stores petID, which OnClickHandler passes to the OnClick
 * callback set by the owner. UpdateIcon re-initialises the controller's total cooldown times,
 * which UpdateCD divides by.
 */
using System;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.login;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display;
using com.game.module.map;
using com.elrinia.bases.display.character;
using PCustomDataType;
using com.game.Public.Confirm;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.controler;
using com.game.Public.Message;

namespace com.game.module.battle
{
    public class PetSkillItem:SimpleView
    {
        public Button btn;
        private GameObject _skillTrumpCd;
        private UILabel _skillTrumpCdTimeLabel;

        public UISprite _skillTrumpIcon;
        /// <summary>
        /// Set by the owning view and called with petID on every click.
        /// </summary>
        public Action<uint>   OnClick;
        public uint petID;

        protected override void Init()
        {
            btn = this.FindInChild<Button>(null);
            btn.NotNotifyClickStatic = true;
            btn.onClick = OnClickHandler;
            _skillTrumpCd = this.FindChild("CD/CD_shade");
            _skillTrumpCdTimeLabel = this.FindInChild<UILabel>("CD/txt");
            _skillTrumpIcon = this.FindInChild<UISprite>("icon");
        }

        void OnClickHandler(GameObject go)
        {
            OnClick(petID);
        }

        /// <summary>
        /// Reads slot 3 of the controller's cooldown arrays. The shade fill is the ratio of
        /// remaining to total cooldown, forced to full when the cooldown is over but the skill's MP
        /// cost exceeds the player's current MP. With no controller or no cooldown data, the fill
        /// is 0 and the text is hidden.
        /// </summary>
        public void UpdateCD(PetDisplay petDisplay)
        {
            petID = (uint)petDisplay.GetVo().Id;
            var percent = 0.0f;

            if (petDisplay.Controller != null && petDisplay.Controller.SkillController.LeftCdTimes != null)
            {
                var leftCdTimes = petDisplay.Controller.SkillController.LeftCdTimes;
                var totalCdTimes = petDisplay.Controller.SkillController.TotalCdTimes;
                var costMps = petDisplay.Controller.SkillController.SkillMpCost;
                percent = leftCdTimes[3]/ totalCdTimes[3];
                if (percent == 0 && costMps[3] > MeVo.instance.CurMp)
                {
                    percent = 1;
                }

                if (leftCdTimes[3] > 0)
                {
                    _skillTrumpCdTimeLabel.SetActive(true);
                    // Shows the truncated remaining time plus one, so the label never reads 0
                    // while any cooldown is left.
                    _skillTrumpCdTimeLabel.text = ((int)(leftCdTimes[3] + 1)) + "";
                }
                else
                {
                    _skillTrumpCdTimeLabel.SetActive(false);
                }
            }
            else
            {
                _skillTrumpCdTimeLabel.SetActive(false);
            }
            _skillTrumpCd.GetComponent<UISprite>().fillAmount = percent;
        }

        public void UpdateIcon(PetDisplay petDisplay, UIAtlas _skillAtlas)
        {

            if (petDisplay.Controller!=null)
            {
                petDisplay.Controller.SkillController.InitTotalCdTime();
            }
        }
    }
}
