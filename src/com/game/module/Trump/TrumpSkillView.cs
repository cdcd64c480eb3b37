/*
 * Lets the player socket a skill book into the current trump. OpenView(trumpId) resolves the
 * TrumpVo before the base open, and each open resets the right side to an empty slot with a hint
 * text. The add button fills a choice panel with bag goods from a Fabao-type query, filtered by
 * the trump's level and attack type. It reuses existing grid rows and clones a template row for
 * extras. Picking a row stores its goods instance id and shows that book in the slot. The learn
 * button sends the trump id and book id to TrumpControl, and TrumpMode updates refresh the cached
 * trump.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.Public.Rules;

namespace Com.Game.Module.Trump
{
    class TrumpSkillView : BaseView<TrumpSkillView>
    {
        public TrumpVo currentTrumpVo;

        private Button btnAdd;
        private Button btnLearn;

        private UISprite spAdd;
        private ItemContainer addSkillItem;
        private UILabel txtDesc;    //镶嵌技能影响技能描述文字
        private UIPanel skillChoicePanel;
        private GameObject skillBookItemGo;
        private UIScrollView scrollView;
        private UIGrid grid;

        /// <summary>
        /// Goods instance id of the chosen book, parsed from the clicked row's name. It is 0 until
        /// a book is picked and is not reset when the view reopens.
        /// </summary>
        private uint curSelctbookId= 0;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get
            {
                return 128;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };
            // The rules window is keyed by this view's panelID, which is 128.
            FindInChild<Button>("right/btn_rules").onClick = (obj) => { RulesView.instance.ShowWindow(this.panelID, null); };
            skillChoicePanel = FindInChild<UIPanel>("ChoicePanel");
            scrollView = FindInChild<UIScrollView>("ChoicePanel/window/ScrollView");
            grid = FindInChild<UIGrid>("ChoicePanel/window/ScrollView/Grid");
            skillBookItemGo = FindChild("ChoicePanel/window/ScrollView/Grid/1");
            btnAdd = FindInChild<Button>("right/add");
            btnLearn = FindInChild<Button>("right/btn_learn");
            spAdd = FindInChild<UISprite>("right/add/add");
            // The slot icon is display-only: tips are turned off and its collider is disabled, so
            // it receives no touches.
            addSkillItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("right/add/skillicn")).initContainer();
            addSkillItem.setTipsActive(false);
            addSkillItem.GetComponent<BoxCollider>().enabled = false;
            txtDesc = FindInChild<UILabel>("right/desc2");
            // Clicking the mask only hides the choice panel and leaves the current selection as it
            // was.
            NGUITools.FindInChild<UIWidgetContainer>(skillChoicePanel.gameObject, "mask").onClick = (go) => { 
                skillChoicePanel.gameObject.SetActive(false); 
            };
            btnAdd.onClick = (obj) =>
            {
                showSkillChoice();
            };
            btnLearn.onClick = OnBtnLearnClick;
        }

        public void OpenView(uint trumpId)
        {
            currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            skillChoicePanel.gameObject.SetActive(false);
            NGUITools.SetActive(spAdd, true);
            addSkillItem.SetActive(false);
            txtDesc.text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("TrumpSkillView_1200"));
         }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Updates from other senders are ignored. The cached vo is replaced by the one
            // TrumpMode now holds for the same Id.
            if (sender == Singleton<TrumpMode>.Instance)
            {
                currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                // Only code 3 resets the slot and hint text; other codes just refresh
                // currentTrumpVo.
                if (code == 3)
                {
                    HandleAfterOpenView();
                }
            }
        }


        private void OnBtnPropertyClick(GameObject go)
        {
        }

        private void OnBtnLearnClick(GameObject go)
        {
            // The trump's long Id is narrowed with TrumpVo.long2int, and the book id is the goods
            // instance id set in onSkillBookClick.
            Singleton<TrumpControl>.Instance.SendLearnSkill(TrumpVo.long2int(currentTrumpVo.Id), curSelctbookId);
        }

        private void showSkillChoice()
        {
            skillChoicePanel.gameObject.SetActive(true);
            // Every existing row is hidden first, so rows left from a longer earlier list do not
            // stay visible.
            for (int j = 0; j < grid.transform.childCount; j++)
            {
                grid.transform.GetChild(j).gameObject.SetActive(false);
            }
            List<PCustomDataType.PGoods> datas = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Fabao, 3);
            int index = -1;
            for (int i = 0; i < datas.Count; i++)
            {
                var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(datas[i].goodsId);
                // The book's item row holds its skill id as a string in other; uint.Parse throws
                // if that text is not numeric.
                var skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(uint.Parse(sysItemVo.other));
                // Books whose required level is higher than the trump's level are not listed.
                if (currentTrumpVo.Level < sysItemVo.lvl)
                    continue;
                // Skill key 19 is hidden for physical trumps and key 18 for magical ones.
                if (currentTrumpVo.AttType == AttType.phy && skillVo.key == 19)
                    continue;
                if (currentTrumpVo.AttType == AttType.mag && skillVo.key == 18)
                    continue;

                // index counts only books that pass the filters, so rows stay packed. For example,
                // if the second of three books is filtered out, the third book fills child 1.
                index++;
                GameObject itemVo;
                // Existing children are reused first; the template row is cloned only when the
                // list is longer than the grid.
                if (grid.transform.childCount > index)
                {
                    itemVo = grid.transform.GetChild(index).gameObject;
                }
                else
                {
                    itemVo = NGUITools.AddChild(grid.gameObject, skillBookItemGo);
                }
                // The row name carries the goods instance id, which onSkillBookClick parses back.
                itemVo.name = datas[i].id.ToString();
                itemVo.SetActive(true);
                itemVo.GetComponent<Button>().onClick = onSkillBookClick;
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemVo, "ic")).initContainer();
                itemContainer.setGoods(datas[i].goodsId, datas[i].id, true);
                itemContainer.updateGoodsSprite(true);
                NGUITools.FindInChild<UILabel>(itemVo, "name").text = ColorUtils.GetGoodsColorName(sysItemVo);
            }
            // The grid is re-laid out before the scroll reset, so the scroll position is measured
            // on the new rows.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        private void onSkillBookClick(GameObject go)
        {
            skillChoicePanel.gameObject.SetActive(false);
            curSelctbookId = uint.Parse(go.name);
            var vo = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsById(curSelctbookId);
            vo.count = 1;
            var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.goodsId);
            addSkillItem.SetActive(true);
            addSkillItem.setGoods(vo.goodsId, curSelctbookId, true);
            addSkillItem.updateGoodsSprite(true);
            NGUITools.SetActive(spAdd, false);
            txtDesc.text = ColorUtils.GetGoodsColorName(sysItemVo);
          }
    }
}
