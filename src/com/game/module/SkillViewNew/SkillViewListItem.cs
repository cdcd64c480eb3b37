/*
 * Drives one row of a skill list: Awake caches the child widgets and forwards clicks to the
 * OnClick action, passing the row itself. A sub-view fills the row with SetInfo for normal skills,
 * SetRefineInfo for refine skills or SetPetInfo for pets. The two skill setters store the VO, show
 * either the level label or a required-level notice, and set CanUpGrade. The pet setter sets
 * IsLock instead. The property setters keep the red point and lock sprites in step with their
 * flags, and SetHighLightState swaps the background for the highlight on the selected row.
 */
using UnityEngine;
using com.game.vo;
using System;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;

namespace com.game.module.SkillViewNew
{
    public class SkillViewListItem : MonoBehaviour
    {
        private UISprite spr_lock;

        private UISprite spr_hhhd;

        private UILabel lab_petName;

        private GameObject gr_nameContainer;

        private UISprite spr_icon;

        private UILabel lab_skillName;

        private UILabel lab_skillLV;

        private UILabel needLv;

        /// <summary>
        /// Set by the owning list; the click delegate passes this row so the listener knows which
        /// item was picked.
        /// </summary>
        public Action<SkillViewListItem> OnClick;

        public SkillViewType viewType;

        /// <summary>
        /// Holds a SysSkillBaseVo or a SysSkillRefineVo depending on which setter ran; SkillNewView
        /// type-checks it to find a preselected skill, and SetPetInfo leaves it unchanged.
        /// </summary>
        public object skillVO;

        public UIWidgetContainer btn;

        private UISprite background;

        private UISprite highlight;

        public TrumpVo petVO;

        private bool _CanUpGrade;

        private bool _IsLock;


        void Awake()
        {

            this.btn = GetComponent<UIWidgetContainer>();
            this.btn.onClick = delegate(GameObject e)
            {
                if (this.OnClick != null)
                {
                    this.OnClick(this);
                }
            };
            this.background = NGUITools.FindInChild<UISprite>(this.gameObject, "background");
            this.highlight = NGUITools.FindInChild<UISprite>(this.gameObject, "highlight");
            this.spr_lock = NGUITools.FindInChild<UISprite>(this.gameObject, "spr_lock");

            this.spr_hhhd = NGUITools.FindInChild<UISprite>(this.gameObject, "spr_hhhd");

            lab_petName = NGUITools.FindInChild<UILabel>(gameObject, "gr_nameContainer/lab_petName");
            gr_nameContainer = NGUITools.FindChild(gameObject, "gr_nameContainer");

            spr_icon = NGUITools.FindInChild<UISprite>(gameObject, "spr_icon");
            // Icons are sprites in the SkillIcon atlas, named after each VO's icon number by the
            // setters.
            spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");

            lab_skillName = NGUITools.FindInChild<UILabel>(gameObject, "gr_nameContainer/lab_skillName");
            lab_skillLV = NGUITools.FindInChild<UILabel>(gameObject, "gr_nameContainer/lab_skillLV");
            // needLv is found with transform.Find, so the row prefab must have a direct child with
            // this name.
            needLv = transform.Find("needLv").GetComponent<UILabel>();
        }



        /// <summary>
        /// 设置基础技能视图项
        /// </summary>
        /// <param name="viewType"></param>
        /// <param name="skillVO"></param>
        public void SetInfo(SkillViewType viewType, SysSkillBaseVo skillVO)
        {

            //更换Info
            if (this.skillVO != skillVO)
            {
                // Labels are rebuilt only when a different VO is passed; passing the same VO skips
                // this block but still recomputes the upgrade flag below, because level and gold
                // may have changed.
                this.skillVO = skillVO;
                ResetView();

                spr_icon.spriteName = skillVO.icon.ToString();

                lab_skillName.text = skillVO.name;

                // A skill above the player's level shows its required level plus a localized
                // suffix in place of the LV label; for example, lvl 30 at player level 25 shows
                // needLv.
                if (skillVO.lvl > MeVo.instance.Level)
                {
                    this.needLv.gameObject.SetActive(true);
                    NGUITools.SetActive(lab_skillLV, false); ;
                    needLv.text = skillVO.lvl.ToString() + LanguageManager.GetWord("SkillViewListItem_100");
                }
                else
                {
                    this.needLv.gameObject.SetActive(false);
                    NGUITools.SetActive(lab_skillLV, true);
                    lab_skillLV.text = "LV." + skillVO.skill_lvl;

                }

            }



            SysSkillBaseVo nextSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillVO.next);

            // The row is upgradable only if a next level exists, the player meets its level, and
            // gold covers this skill's beiley cost; for example, player level 40 against a next
            // lvl of 45 gives false whatever the gold.
            CanUpGrade = nextSkillVo != null && MeVo.instance.Level >= nextSkillVo.lvl && MeVo.instance.gold >= skillVO.beiley;

            // Normal skill rows always hide the lock.
            NGUITools.SetActive(spr_lock, false) ;
        }



        /// <summary>
        /// 设置宠物技能视图项
        /// </summary>
        /// <param name="viewType"></param>
        /// <param name="sysVo">宠物的模型数据</param>
        /// <param name="petVO">宠物数据</param>
        public void SetPetInfo(SkillViewType viewType, SysTrumpVo sysVo, TrumpVo petVO)
        {

            // ResetView hides the pet name and clears petVO, so it runs before both are set again.
            ResetView();
            this.petVO = petVO;
            lab_petName.text = sysVo.name;


            NGUITools.SetActive(lab_petName, true);

            // A null petVO marks the row as locked and greys the lock sprite.
            IsLock = (petVO == null);

            uint remainPoint = Singleton<SkillMode>.Instance.GetPetSkillPoint();
        }


        /// <summary>
        /// 设置修炼技能视图项
        /// </summary>
        /// <param name="viewType"></param>
        /// <param name="skillVO"></param>
        public void SetRefineInfo(SkillViewType viewType, SysSkillRefineVo skillVO)
        {
            // Unlike SetInfo, refine rows rebuild their labels on every call.
            this.skillVO = skillVO;
            ResetView();

            spr_icon.spriteName = skillVO.icon.ToString();

            lab_skillName.text = skillVO.name;



            if (skillVO.lvl > MeVo.instance.Level)
            {
                this.needLv.gameObject.SetActive(true);
                NGUITools.SetActive(lab_skillLV, false); 
                needLv.text = skillVO.lvl.ToString() + LanguageManager.GetWord("SkillViewListItem_200");
            }
            else
            {
                this.needLv.gameObject.SetActive(false);
                NGUITools.SetActive(lab_skillLV, true);
                lab_skillLV.text = "LV." + skillVO.skill_lvl;
            }

            NGUITools.SetActive(spr_lock, false);

            SysSkillRefineVo nextSkillVo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(skillVO.next);
            // Refine upgrades are gated on guild Devotion against this skill's refine_point
            // instead of gold.
            CanUpGrade = nextSkillVo != null && MeVo.instance.Level >= nextSkillVo.lvl && Singleton<GuildMode>.Instance.Devotion >= skillVO.refine_point;

        }



        /// <summary>
        /// 重置技能视图项（用于重复使用）
        /// </summary>
        private void ResetView()
        {
            // Clears only pet-specific state; the icon, labels and flags are overwritten by
            // whichever setter runs next.
            NGUITools.SetActive(this.lab_petName, false);
            this.petVO = null;
        }

        /// <summary>
        /// 是否能升级
        /// </summary>
        public bool CanUpGrade
        {
            get
            {
                return _CanUpGrade;
            }

            // Setting the flag also shows or hides the spr_hhhd red point, so callers never toggle
            // the sprite themselves.
            set
            {
                _CanUpGrade = value;
                NGUITools.SetActive(this.spr_hhhd, _CanUpGrade);
            }
        }


        /// <summary>
        /// 是否是锁住技能
        /// </summary>
        public bool IsLock
        {
            get
            {
                return _IsLock;
            }

            // Shows and greys the lock sprite together with the flag.
            set
            {
                _IsLock = value;
                NGUITools.SetActive(spr_lock, _IsLock);
                spr_lock.IsGray = _IsLock;
            }
        }

        /// <summary>
        /// Exactly one of background and highlight is visible: true shows the highlight and false
        /// shows the background.
        /// </summary>
        public void SetHighLightState(bool val)
        {
            NGUITools.SetActive(this.background, !val);
            NGUITools.SetActive(this.highlight, val);
        }

     

      
    }
}
