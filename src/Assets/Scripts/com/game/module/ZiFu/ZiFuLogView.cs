/*
 * Shows the ZiFu battle log in a window with a defense tab and an attack tab. Switching tabs asks
 * ZiFuControl for page 1 of that log. When ZiFuMode raises update code 4 (defense) or 5 (attack)
 * while the matching tab is on, the grid is rebuilt from the model's info list. Rows are pooled
 * objects named by their index, so a click maps back to an entry, and that entry's attacker is
 * shown in the role panel. The pet button opens the team setup view for the current tab.
 */
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.elrinia.bases.display.character;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    internal class ZiFuLogView : BaseView<ZiFuLogView>
    {
        private int INIT_CLIP_OFFSET_Y = -132;
        private UILabel txtTitle;
        private UIToggle togDefense;
        private UIToggle togAttack;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private GameObject noneGo;
        private GameObject rightGo;
        /// <summary>
        /// Row pool: index 0 is the template from the prefab, and clones are appended when a log
        /// has more entries. Surplus rows are only hidden, never removed.
        /// </summary>
        private List<GameObject> gridItemList = new List<GameObject>();
        private Button btnSetPet;
        private UILabel txtPetFightValue;
        private UILabel txtPetCount;
        private ZiFuRoleItemView roleItemView;

        public override string url => "UI/ZiFu/ZiFuLogView.assetbundle";

        public override bool IsShowMoney => true;

        public override ViewType viewType => ViewType.CityView;

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool isDestroy => true;

        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = delegate
            {
                CloseView();
            };
            togDefense = FindInChild<UIToggle>("window/menu/ckb_defense");
            togAttack = FindInChild<UIToggle>("window/menu/ckb_attack");
            txtTitle = FindInChild<UILabel>("window/bg/title");
            noneGo = FindChild("window/none");
            noneGo.SetActive(false);
            rightGo = FindChild("window/right");
            rightGo.SetActive(false);
            txtPetFightValue = FindInChild<UILabel>("window/petfightvalue");
            txtPetCount = FindInChild<UILabel>("window/petcount");
            btnSetPet = FindInChild<Button>("window/btn_set_pet");
            scrollView = FindInChild<UIScrollView>("window/right/ScrollView");
            grid = FindInChild<UIGrid>("window/right/ScrollView/Grid");
            scrollView.onDragFinished = delegate
            {
                if (isDefense &&
                    (Singleton<ZiFuMode>.Instance.zifuDefenseLog.page <
                     Singleton<ZiFuMode>.Instance.zifuDefenseLog.pageSum &&
                     (scrollView.panel.clipOffset.y - 23f <=
                      -((Singleton<ZiFuMode>.Instance.zifuDefenseLog.info.Count - 5) * grid.cellHeight))))
                {
                }
            };
            gridItemTemplate = FindChild("window/right/ScrollView/Grid/0");
            roleItemView = new ZiFuRoleItemView(FindChild("window/role"), ZifuRoleItemType.attackLog);
            roleItemView.gameObject.SetActive(false);
            gridItemList.Clear();
            // The template goes in first, so the first log entry reuses it instead of a clone.
            gridItemList.Add(gridItemTemplate);
            btnSetPet.onClick = onBtnSetPetClick;
            togDefense.onStateChange = onTogChange;
            togAttack.onStateChange = onTogChange;
            // Makes the defense tab the one selected when the window starts.
            togDefense.startsActive = true;
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Adds the same method that CancelUpdateHandler removes, so a register/cancel pair leaves
        /// no handler behind.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only events from ZiFuMode count, and each code refreshes only while its own tab is
            // on. The scroll position and first-row selection reset only when the stored page is
            // 1.
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_4)
                {
                    if (togDefense.value)
                    {
                        updateGrid(Singleton<ZiFuMode>.Instance.zifuDefenseLog.page == 1);
                    }
                }
                else if ((code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_5) && togAttack.value)
                {
                    updateGrid(Singleton<ZiFuMode>.Instance.zifuAttackLog.page == 1);
                }
            }
        }

        private void onTogChange(bool state)
        {
            // Toggles also report being switched off; only the tab being switched on acts, so one
            // tab change sends one request.
            if (!state)
            {
                return;
            }

            if (isDefense)
            {
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.defense, 1);
                Singleton<ZiFuControl>.Instance.sendDefenseTips();
            }
            else
            {
                Singleton<ZiFuControl>.Instance.requestLog(ZiFuLogType.attack, 1);
            }

            roleItemView.gameObject.SetActive(false);
            btnSetPet.label.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_100") : LanguageManager.GetWord("ZiFuLogView_200");
            txtTitle.text = isDefense ? LanguageManager.GetWord("ZiFuLogView_300") : LanguageManager.GetWord("ZiFuLogView_400");
            // Fills the grid at once from what the model already holds; DataUpdated fills it again
            // when the matching code arrives.
            updateGrid(true);
            updatePetInfo();
        }

        private void updatePetInfo()
        {
            uint petCount = 0;
            ulong fightValue = 0;
            // Each label is the tab's prefix followed by the value; the count uses the form n/4,
            // for example 0/4.
            this.txtPetFightValue.text = (this.isDefense ? LanguageManager.GetWord("ZiFuDefenseView_100") : LanguageManager.GetWord("ZiFuLogView_500")) + fightValue;
            this.txtPetCount.text = (this.isDefense ? LanguageManager.GetWord("ZiFuDefenseView_200") : LanguageManager.GetWord("ZiFuLogView_600")) + string.Format("{0}/4", petCount);
        }

        private void updateGrid(bool resetPosition = false)
        {
            List<PZifuLog> pzifuLogList = this.isDefense ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info : Singleton<ZiFuMode>.Instance.zifuAttackLog.info;
            this.rightGo.SetActive(pzifuLogList.Count > 0);
            this.noneGo.SetActive(pzifuLogList.Count <= 0);
            // With no entries the none panel shows, and the old rows stay as they were under the
            // hidden right panel.
            if (pzifuLogList.Count <= 0)
                return;
            foreach (GameObject gridItem in this.gridItemList)
                gridItem.SetActive(false);
            for (int index = 0; index < pzifuLogList.Count; ++index)
            {
                PZifuLog pzifuLog = pzifuLogList[index];
                GameObject itemGo;
                // Reuses a pooled row when one exists; otherwise it clones the template under the
                // grid and adds the clone to the pool.
                if (index < this.gridItemList.Count)
                {
                    itemGo = this.gridItemList[index];
                }
                else
                {
                    itemGo = NGUITools.AddChild(this.grid.gameObject, this.gridItemTemplate);
                    this.gridItemList.Add(itemGo);
                }

                // The index is kept as the row name so that onGridItemClick can parse it back to
                // the entry.
                itemGo.name = index.ToString();
                itemGo.SetActive(true);
                UILabel nameLabel = NGUITools.FindInChild<UILabel>(itemGo, "name");
                UILabel guildLabel = NGUITools.FindInChild<UILabel>(itemGo, "guild");
                UILabel timeLabel = NGUITools.FindInChild<UILabel>(itemGo, "time");
                UILabel resultLabel = NGUITools.FindInChild<UILabel>(itemGo, "result");
                UILabel lostLabel = NGUITools.FindInChild<UILabel>(itemGo, "lost");
                lostLabel.text = LanguageManager.GetWord("ZiFuDefenseView_300");
                // Types 1 and 2 count as failures and get the failure text and color markup; every
                // other type counts as a success.
                bool isFail = pzifuLog.type == 1 || pzifuLog.type == 2;
                nameLabel.text = pzifuLog.attackInfo.name;
                if (string.IsNullOrEmpty(pzifuLog.attackInfo.guildName))
                    guildLabel.text = string.Empty;
                else
                    guildLabel.text = string.Format("[2251FF]{0}[-]", string.Format(LanguageManager.GetWord("ZiFuDefenseView_400"), pzifuLog.attackInfo.guildName));
                string resultText = (this.isDefense ? LanguageManager.GetWord("ZiFuLogView_700") : LanguageManager.GetWord("ZiFuLogView_800")) + (isFail ? LanguageManager.GetWord("ZiFuLogView_900") : LanguageManager.GetWord("ZiFuLogView_1000"));
                resultLabel.text = string.Format(isFail ? "[ee0001]{0}[-]" : "[1aba00]{0}[-]", resultText);
                timeLabel.text = TimeUtil.GetElapesdTimeDesc(pzifuLog.time);
                // Types 0 and 1 show items on failure, and other types show them on success.
                // Traced: type 0 hides the items, type 1 shows them, type 2 hides them and type 3
                // shows them. The lost label shows whenever the items are hidden.
                bool showItems = pzifuLog.type < 2 ? isFail : !isFail;
                NGUITools.SetActive(lostLabel, !showItems);
                NGUITools.FindChild(itemGo, "items").SetActive(showItems);
                // There are three fixed slots named 1 to 3, so rewards past the third are not
                // shown. Slots without a reward are cleared so that icons from an earlier rebuild
                // don't remain.
                for (int slot = 0; slot < 3; ++slot)
                {
                    // AddMissingComponent attaches the container only the first time a row is
                    // used; later rebuilds reuse it.
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(itemGo, "items/" + (slot + 1))).initContainer();
                    if (slot < pzifuLog.robbedReward.Count)
                    {
                        itemContainer.setGoods(pzifuLog.robbedReward[slot].id, 0u, true);
                        itemContainer.SetBind(pzifuLog.robbedReward[slot].bind);
                        itemContainer.updateGoodsSprite(true);
                        itemContainer.setItemCount(pzifuLog.robbedReward[slot].count, true, false, null);
                    }
                    else
                        itemContainer.Clear();
                }

                // Assigning rather than adding keeps exactly one click handler per row across
                // rebuilds.
                NGUITools.FindInChild<Button>(itemGo, null).onClick = onGridItemClick;
            }

            // After a reset, the grid's first child is clicked if it is active, so the role panel
            // shows that entry.
            if (resetPosition)
            {
                this.scrollView.ResetPosition();
                if (this.grid.transform.childCount > 0 && this.grid.transform.GetChild(0).gameObject.activeSelf)
                    this.onGridItemClick(this.grid.transform.GetChild(0).gameObject);
            }

            // Lays out the active rows after the loop, since clones may just have been added.
            this.grid.Reposition();
        }

        private void onGridItemClick(GameObject go)
        {
            if (Singleton<ZiFuMode>.Instance.zifuDefenseLog.info == null)
            {
                return;
            }

            // The row name set in updateGrid is the entry index, and the tab that is on when the
            // click happens picks the list.
            var index = int.Parse(go.transform.name);
            showRoleInfo(isDefense
                ? Singleton<ZiFuMode>.Instance.zifuDefenseLog.info[index].attackInfo
                : Singleton<ZiFuMode>.Instance.zifuAttackLog.info[index].attackInfo);
        }

        private void setSelect(Transform parent)
        {
        }

        private void showRoleInfo(PZifuAttack data)
        {
            // The panel type follows the tab: attackLog when the attack tab is on, defenseLog
            // otherwise.
            roleItemView.updateView(data, !isDefense ? ZifuRoleItemType.attackLog : ZifuRoleItemType.defenseLog);
        }

        private void onBtnSetPetClick(GameObject go)
        {
            if (isDefense)
            {
                Singleton<ZiFuTeamSetView>.Instance.OpenView(ZiFuLogType.defense, 0);
            }
            else
            {
                Singleton<ZiFuTeamSetView>.Instance.OpenView(ZiFuLogType.attack, 0);
            }
        }

        private void choiceTrumpBack()
        {
            this.updatePetInfo();
        }

        private void choiceTrumpBack2()
        {
            this.updatePetInfo();
        }

        /// <summary>
        /// Attack mode is assumed whenever the defense toggle is off.
        /// </summary>
        private bool isDefense => togDefense.value;
    }
}
