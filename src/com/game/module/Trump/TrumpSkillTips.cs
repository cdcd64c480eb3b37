/*
 * Drives one shared skill-tip panel held by another view. init must receive the panel GameObject
 * before any Show call, and every Show method returns silently while that object is null,
 * including after clear. The Show variants differ only in how they get a SysSkillBaseVo and a
 * skill id. Most of them pass the work to ShowLearnSkillTips, which hides the details button,
 * wraps the name and description in fixed color tags and activates the panel. ShowTalentSkillTips
 * keeps the details button visible and colors the name from the skill's color field. The details
 * button uses whichever skillId was stored last.
 */
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSkillTips
    {
        /// <summary>
        /// Created on the first Instance access and then reused, so the panel reference outlives
        /// any single view until clear is called.
        /// </summary>
        private static TrumpSkillTips _instance;
        public static TrumpSkillTips Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new TrumpSkillTips();
                }
                return _instance;
            }
        }

        public GameObject skillGo;
        private UILabel txtName;
        private UILabel txtDesc;
        private UILabel txtOpenCondition;
        private Button btnDetails;
        private Button btnClose;
        /// <summary>
        /// Id that the details button passes to the guide opener; it is overwritten by every Show
        /// call that gets past the null check.
        /// </summary>
        private uint skillId;

        public void init(GameObject _skillGo)
        {
            this.skillGo = _skillGo;
            if (skillGo == null) {
                return;
            }
            // The panel starts hidden; only a Show call makes it visible again.
            skillGo.SetActive(false);
            // txt1 and txt3 are used later without null checks, so the prefab must contain them;
            // open_condition and both buttons are optional.
            txtName = NGUITools.FindInChild<UILabel>(skillGo, "txt1");
            txtName.color = Color.white;
            txtDesc = NGUITools.FindInChild<UILabel>(skillGo, "txt3");
            txtOpenCondition = NGUITools.FindInChild<UILabel>(skillGo, "open_condition");
            if (txtOpenCondition != null)
            {
                txtOpenCondition.text = string.Empty;
            }
            btnDetails = NGUITools.FindInChild<Button>(skillGo, "btn_details");
            btnClose = NGUITools.FindInChild<Button>(skillGo, "btn_close");
            if(btnClose != null)
            {
                btnClose.onClick = (GameObject obj) =>
                {
                    skillGo.SetActive(false);
                };
            }
            if(btnDetails != null)
            {
                btnDetails.SetActive(true);
                // Opens guide entry 164 with the current skillId, then closes TrumpView and
                // TrumpOperationView.
                btnDetails.onClick = go => {
                    UIGuideConst.openByUIGuideID(164, skillId);
                    Singleton<TrumpView>.Instance.CloseView();
                    Singleton<TrumpOperationView>.Instance.CloseView();
                };
            }
        }

        public void ShowLearnSkillTips(SysSkillBaseVo skillVo, int x =0, int y=0)
        {
            if (skillGo == null)
            {
                return;
            }
            this.skillId = (uint)skillVo.id;
            // As in init, btnDetails may be missing from the prefab, so it is null-checked.
            if (this.btnDetails != null)
            {
                this.btnDetails.SetActive(false);
            }
            // NGUI color markup: [rrggbb] starts a color and [-] ends it.
            this.txtName.text = "[5e4641]" + skillVo.name + "[-]";
            this.txtDesc.text = "[8b7560]" + skillVo.desc + "[-]";
            if (this.txtOpenCondition != null)
            {
                this.txtOpenCondition.text = string.Empty;
            }
            skillGo.SetActive(true);
        }

        public void ShowNormalSkill2Tips(SysSkillBaseVo skillVo, int index, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            this.skillId = (uint)skillVo.id;
            // ShowLearnSkillTips assigns skillId again from skillVo.id, so that value is the one
            // that remains.
            ShowLearnSkillTips(skillVo, x, y);
        }

        public void ShowNormalSkill3Tips(uint id, int index = 0, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            this.skillId = id;
            // The looked-up row is dereferenced inside ShowLearnSkillTips, so this id must exist
            // in the skill config.
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
            ShowLearnSkillTips(skillVo, x, y);
         }

        public void ShowNormalSkillTips(TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            // The skillId that remains is skillVo.skillInfo.id, because ShowLearnSkillTips assigns
            // it again.
            this.skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);
        }

        public void ShowRebirthSkillTips(TrumpNormalSkillVo skillVo, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            this.skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);
        }

        public void ShowTalentSkillTips(TrumpVo trumpVo, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            // Talent tips bypass ShowLearnSkillTips, so the details button stays enabled and
            // skillId comes straight from the trump's talentSkill.
            this.skillId = trumpVo.talentSkill;
            skillGo.SetActive(true);
            if (this.btnDetails != null)
            {
                this.btnDetails.SetActive(true);
            }
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(trumpVo.talentSkill);
            this.txtName.text = ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
            var word = LanguageManager.GetWord("TrumpSkillView_1000");
            this.txtDesc.text = skillVo.desc;
            if (this.txtOpenCondition != null)
            {
                this.txtOpenCondition.text = string.Empty;
            }
            skillGo.SetActive(true);
        }

        public void ShowTransSkillTip(TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }
            this.skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);
        }

        public void CloseView()
        {
            if (skillGo == null)
            {
                return;
            }
            skillGo.SetActive(false);
        }

        /// <summary>
        /// Drops only the panel reference. Later Show and CloseView calls do nothing until init is
        /// called again, and the handlers already set on the buttons stay in place.
        /// </summary>
        public void clear()
        {
            skillGo = null;
        }
    }
}
