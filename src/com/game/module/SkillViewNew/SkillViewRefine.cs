/*
 * Shows the player's refine skills as a list and fills the detail panel for the selected one.
 * ResetSkillList reads the skill ids held on MeVo and builds one list item per nonzero id. Each
 * item's click is routed to OnSelectSkillHandler, and the detail arrives in UpdateSkillInfo as a
 * SysSkillRefineVo. UpdateSkillInfo writes current-level rows into gr_currAttr and next-level rows
 * into gr_nextAttr. It then hands off to base-class refreshes. OnUpgradeClick sends the upgrade
 * request for the selected item before running the base handler.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.SkillViewNew
{
    public class SkillViewRefine : SkillBaseView
    {
        public override SkillViewType skillViewType
        {
            get
            {
                return SkillViewType.Refine;
            }
        }

        public override void ResetSkillList()
        {
            // The id list is sorted ascending. A zero id is skipped without using a slot, so [0,
            // 305, 0, 120] becomes [0, 0, 120, 305], and 120 and 305 fill pool slots 0 and 1.
            var skillArr = MeVo.instance.refineSkills;
            skillArr.Sort();
            int skillSlot = 0;
            for (int i = 0; i < skillArr.Count; i++)
            {
                if (skillArr[i] == 0) continue;
                var skillVo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(skillArr[i]);
                var skillItem = gr_skillList.GetPoolItem<SkillViewListItem>(skillSlot++);
                skillItem.SetRefineInfo(skillViewType, skillVo);
                // CanUpgrade is ORed with each item's flag, so it ends true if it was already true
                // or if any listed skill can be upgraded.
                CanUpgrade = CanUpgrade || skillItem.CanUpGrade;
                skillItem.OnClick = OnSelectSkillHandler;
            }
        }

        protected override void UpdateSkillInfo(object skillObj)
        {
            var skillVo = skillObj as SysSkillRefineVo;
            var baseSkillVo = Singleton<SkillMode>.Instance.GetSkillByGroup(skillVo.skill_group);

            // A type 1 refine skill needs its base skill, found by skill_group, because the damage
            // and fixed-value rows read baseSkillVo. Without it the method logs an error and
            // returns before touching any label.
            if (skillVo.type == 1 && baseSkillVo == null)
            {
                Debug.LogError("数据错误：找不到修炼技能对应的基础技能");
                return;
            }

            // A null nextVo means the skill has no further level. It selects the max-level branch
            // below and hides lab_needLvl.
            var nextVo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(skillVo.next);
            lab_skillName.text = string.Format("Lv.{0} {1}", skillVo.skill_lvl, skillVo.name);
            lab_skillDesc.text = skillVo.desc;

            // This is the NGUI colour-markup template used for every row. {0} is the caption and
            // {1} is the value.
            var plusWord = "[8b7560]{0}：[-][5e4641]{1}[-]";
            // All pooled labels in both groups are hidden before this skill's rows are fetched by
            // index.
            gr_currAttr.SetItemListActive(false);
            gr_nextAttr.SetItemListActive(false);

            int arrNum = 0;
            var lable = gr_currAttr.GetPoolItem<UILabel>(arrNum++);
            lable.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_100"), skillVo.skill_lvl);
            var plusStr = string.Empty;
            if (skillVo.type == 1)
            {
                var damage = gr_currAttr.GetPoolItem<UILabel>(arrNum++);
                var etcLabVo = gr_currAttr.GetPoolItem<UILabel>(arrNum++);
                // data_per is stored in hundredths of a percent and is divided as a float. For
                // example, 250 shows as 2.5%, and a positive value is appended in green after the
                // base skill's percent.
                var per = (float)skillVo.data_per / 100;
                var baseper = baseSkillVo.data_per / 100f;
                if (per > 0) plusStr = ColorConst.GreenText(" +" + per + "%");
                damage.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_200"), baseper + "%" + plusStr);
                // For skill_group 231 the damage row is replaced with a different caption and
                // shows only the refine percent, not base plus bonus.
                if (skillVo.skill_group == 231)
                {
                    damage.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_300"), per + "%");
                }
                // plusStr is cleared so the percent bonus does not carry into the fixed-value row.
                // That row shows the base skill's data_fixed plus a green bonus when data_fixed is
                // positive.
                plusStr = string.Empty;
                if (skillVo.data_fixed > 0)
                {
                    plusStr = ColorConst.GreenText(" +" + skillVo.data_fixed);
                }
                etcLabVo.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_400"), baseSkillVo.data_fixed + plusStr);
            }
            else
            {
                // For non-type-1 skills, att is read as a property id at index 0 and a value at
                // index 1. The id is turned into a display name through PlayerConst.
                var driectAtt = skillVo.att;
                if (driectAtt != null && driectAtt.Length > 0)
                {
                    lable = gr_currAttr.GetPoolItem<UILabel>(arrNum++);
                    lable.text = string.Format(plusWord, (PlayerConst.getPropertyNameById((PropertyConst)(int)driectAtt[0])), driectAtt[1]);
                }
            }

            if (nextVo != null)
            {
                int nextNum = 0;
                var iLable = gr_nextAttr.GetPoolItem<UILabel>(nextNum++);
                iLable.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_500"), nextVo.skill_lvl);
                if (skillVo.type == 1)
                {
                    var damage = gr_nextAttr.GetPoolItem<UILabel>(nextNum++);
                    var etcLabVo = gr_nextAttr.GetPoolItem<UILabel>(nextNum++);
                    var per = (float)nextVo.data_per / 100;
                    plusStr = string.Empty;
                    // The next-level percent bonus uses the brown value colour instead of green.
                    if (per > 0) plusStr = "[5e4641] +" + per + "%";
                    var baseper = baseSkillVo.data_per / 100f;
                    damage.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_600"), baseper + "%" + plusStr);
                    if (nextVo.skill_group == 231)
                    {
                        damage.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_700"), plusStr);
                    }
                    plusStr = string.Empty;
                    if (nextVo.data_fixed > 0)
                    {
                        plusStr = ColorConst.GreenText(" +" + nextVo.data_fixed);
                    }
                    etcLabVo.text = string.Format(plusWord, LanguageManager.GetWord("SkillViewRefine_800"), baseSkillVo.data_fixed + plusStr);
                }
                else
                {
                    var driectAtt = nextVo.att;
                    if (driectAtt != null && driectAtt.Length > 0)
                    {
                        lable = gr_nextAttr.GetPoolItem<UILabel>(arrNum++);
                        lable.text = string.Format(plusWord, (PlayerConst.getPropertyNameById((PropertyConst)driectAtt[0])), driectAtt[1]);
                    }
                }

                // The required-level row switches to a white caption and red value when nextVo.lvl
                // is above the player's level.
                string fristLine = plusWord;
                if (nextVo.lvl > MeVo.instance.Level)
                    fristLine = "[ffffff]{0}：[-][ff0000]{1}[-]";
                lab_needLvl.text = string.Format(fristLine, LanguageManager.GetWord("SkillViewRefine_900"), nextVo.lvl);
            }
            else
            {
                // At max level the next group shows a single text row in slot 0, and the cost
                // background is hidden.
                gr_nextAttr.SetItemListActive(false);
                var desc = gr_nextAttr.GetPoolItem<UILabel>(0);
                desc.text = LanguageManager.GetWord("SkillViewRefine_1000");
                costBG.SetActive(false);
            }
            // Both grids are laid out again after their rows change. Then the base view's
            // refine-point and button-state refreshes run.
            gr_currAttr.Reposition();
            gr_nextAttr.Reposition();
            RefinePointUpdate();
            
            NGUITools.SetActive(lab_needLvl, nextVo != null);
            btnStateUpdate();
        }

        public override void OnUpgradeClick()
        {
            var skillVo = selectItemView.skillVO as SysSkillRefineVo;
            // The selected item's refine id is sent with false as the second argument before the
            // base click handling runs.
            Singleton<SkillControl>.Instance.UpgradeRefineSkill(skillVo.id, false);
            base.OnUpgradeClick();
        }
    }
}
