/*
 * Rebirth window for one trump: it shows progress toward the reborn cost in item 0x186ff, the two
 * rebirth skills, and a choice panel for upgrading one of them. OpenView fetches the trump before
 * the base open, so HandleAfterOpenView can read it. The transfer button sends a rebirth request
 * when the bag holds enough items, and otherwise opens the get-item guide. On TrumpMode updates
 * with code 11 or 3, the window re-reads the trump and refreshes the button and the choice panel
 * for the last skill clicked.
 */
namespace Com.Game.Module.Trump
{
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Role;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;

    internal class TrumpRebirthView : BaseView<TrumpRebirthView>
    {
        public TrumpVo currentTrumpVo;
        private UIPanel skillChoicePanel;
        private GameObject demand;
        /// <summary>
        /// Set to 1 or 2 by the skill click handlers and 0 until then; DataUpdated treats any value
        /// other than 1 as skill 2.
        /// </summary>
        private byte CurrentSkill;

        protected override void Init()
        {
            base.FindInChild<Button>("btn_close").onClick = obj => this.CloseView();
            this.skillChoicePanel = base.FindInChild<UIPanel>("ChoicePanel");
            this.demand = NGUITools.FindChild(this.skillChoicePanel.gameObject, "demand");
            base.FindInChild<Button>("body/zhuansheng/demand/Sprite/add").onClick = new UIWidgetContainer.VoidDelegate(this.OnAddUpgradeItemClick);
            // The add button in the body and the one in the choice panel open the same guide.
            NGUITools.FindInChild<Button>(this.demand, "Sprite/Sprite/add").onClick = new UIWidgetContainer.VoidDelegate(this.OnAddUpgradeItemClick);
            NGUITools.FindInChild<Button>(this.skillChoicePanel.gameObject, "btn_close").onClick = delegate (GameObject obj) {
                NGUITools.SetActive(this.skillChoicePanel, false);
            };
            base.FindInChild<Button>("body/zhuansheng/btn_trans").onClick = delegate (GameObject obj) {
                // Compares the bag count of item 0x186ff with reborn_cost; a shortfall opens the
                // guide instead of sending.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x186ff, -1) >= this.currentTrumpVo.SysTrump.reborn_cost)
                {
                    Singleton<TrumpControl>.Instance.SendRebirth(TrumpVo.long2int(this.currentTrumpVo.Id));
                }
                else
                {
                    this.OnAddUpgradeItemClick(null);
                }
            };
        }

        private void OnAddUpgradeItemClick(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(0x186ff, true);
        }

        public void OpenView(uint trumpId)
        {
            // The lookup happens before base.OpenView so the open handlers see the right trump.
            this.currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        private void SetRebirthButton()
        {
            GameObject go = this.FindChild("body/zhuansheng");
            go.SetActive(true);
            int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x186ff, -1);
            // The float cast avoids integer division: 30 items against a cost of 120 give 0.25
            // rather than 0, and counts above the cost give more than 1.
            NGUITools.FindInChild<UISlider>(go, "stone").value = (stoneCount) / ((float) this.currentTrumpVo.SysTrump.reborn_cost);
            NGUITools.FindInChild<UILabel>(go, "stone/num").text = $"{stoneCount}/{this.currentTrumpVo.SysTrump.reborn_cost}";
            // A next of 0 hides that skill's add marker; this method only hides it.
            if (this.currentTrumpVo.transkillList[0].skillInfo.next == 0)
            {
                this.FindChild("body/skill1/add").SetActive(false);
            }
            if (this.currentTrumpVo.transkillList[1].skillInfo.next == 0)
            {
                this.FindChild("body/skill2/add").SetActive(false);
            }
        }

        /// <summary>
        /// type is 1 or 2; it chooses the panel title and is sent with the upgrade request.
        /// </summary>
        private void SetSkillChoicePanel(SysSkillBaseVo skillvo, byte type)
        {
            NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill1").text = $"[0ea4cf]{LanguageManager.GetWord("TrumpRebirthView_100") + skillvo.skill_lvl}[-]";
            NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill1/skilltxt").text = $"[7A93B1]{skillvo.desc}[-]";
            if (type == 1)
            {
                NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_200");
            }
            else
            {
                NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_300");
            }
            // A next of 0 hides the demand block and the next-level label.
            if (skillvo.next == 0)
            {
                this.demand.SetActive(false);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill2"), false);
            }
            else
            {
                this.demand.SetActive(true);
                SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint) skillvo.next);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill2"), true);
                NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill2").text = $"[0ea4cf]{LanguageManager.GetWord("TrumpRebirthView_400") + sysSkillBaseVo.skill_lvl}[-]";
                NGUITools.FindInChild<UILabel>(this.skillChoicePanel.gameObject, "text/skill2/skilltxt").text = $"[7A93B1]{sysSkillBaseVo.desc}[-]";
                int sunStoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(0x186ff, -1);
                // Same ratio as the rebirth slider, here against the skill's need_value.
                NGUITools.FindInChild<UISlider>(this.demand, "stone").value = (sunStoneNum) / ((float) skillvo.need_value);
                NGUITools.FindInChild<UILabel>(this.demand, "stone/num").text = $"{sunStoneNum}/{skillvo.need_value}";
                // The handler captures sunStoneNum as counted now, and each call replaces onClick,
                // so only the latest count and type apply.
                NGUITools.FindInChild<Button>(this.demand, "btn_skillup").onClick = delegate (GameObject obj) {
                    if (sunStoneNum < skillvo.need_value)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(0x186ff, true);
                    }
                    else
                    {
                        Singleton<TrumpControl>.Instance.SendUpgradeRebirthSkill(TrumpVo.long2int(this.currentTrumpVo.pTrump.id), type);
                    }
                };
            }
        }

        protected override void HandleAfterOpenView()
        {
            UIWidgetContainer container = base.FindInChild<UIWidgetContainer>("body/skill1");
            // The handlers are reassigned on every open, which replaces rather than stacks them.
            container.onClick = delegate (GameObject obj) {
                this.CurrentSkill = 1;
                this.SetSkillChoicePanel(this.currentTrumpVo.transkillList[0].skillInfo, 1);
                NGUITools.SetActive(this.skillChoicePanel, true);
            };
            TrumpLogic.setSkillItem(this.currentTrumpVo.transkillList[0].skillInfo, container.gameObject, false, false);
            container = base.FindInChild<UIWidgetContainer>("body/skill2");
            container.onClick = delegate (GameObject obj) {
                this.CurrentSkill = 2;
                this.SetSkillChoicePanel(this.currentTrumpVo.transkillList[1].skillInfo, 2);
                NGUITools.SetActive(this.skillChoicePanel, true);
            };
            TrumpLogic.setSkillItem(this.currentTrumpVo.transkillList[1].skillInfo, container.gameObject, false, false);
            this.SetRebirthButton();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates from any other sender are ignored.
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The vo is re-fetched on every TrumpMode update, but the UI is refreshed only for
                // codes 11 and 3.
                this.currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint) this.currentTrumpVo.Id);
                if ((code == 11) || (code == 3))
                {
                    this.SetRebirthButton();
                    if (this.CurrentSkill == 1)
                    {
                        this.SetSkillChoicePanel(this.currentTrumpVo.transkillList[0].skillInfo, 1);
                    }
                    else
                    {
                        this.SetSkillChoicePanel(this.currentTrumpVo.transkillList[1].skillInfo, 2);
                    }
                }
            }
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;

        public override int panelID =>
            0xe1;
    }
}
