/*
 * Runs the mark panel for one trump: six hole slots, a summon or recycle area, and an upgrade
 * alert. OpenView(vo) stores the trump and, if the view is open, calls updateAll. When another
 * player's pet is shown, updateAll hides the wakan, summon and recycle parts and draws only the
 * holes; otherwise it redraws the wakan, holes and summon costs. Button handlers find the hole
 * index from the parent GameObject's name and send requests through TrumpMarkControl using
 * currentTrump.Id. The view redraws when TrumpMarkMode raises dataUpdated with UPDATE_WAKAN or
 * UPDATE_ALL.
 */
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game;
using com.net;
using com.game.module.test;
using com.game.utils;
using com.game.module.effect;
using PCustomDataType;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.Public.Confirm;

namespace Com.Game.Module.Trump
{
	class TrumpMarkView : BaseView<TrumpMarkView>
	{

		/// <summary>
		/// The trump whose marks are shown. It is set by OpenView(vo) and cleared to null by
		/// HandleBeforeCloseView, and every request handler reads its Id, so those handlers need
		/// the view to have been opened with a trump.
		/// </summary>
		public TrumpVo currentTrump;

        private GameObject summonGo;
        private GameObject recycleGo;
        private GameObject alertGo;
        private GameObject notSelfGo;

        private UILabel txtWakan;
        private GameObject[] holeGoList;
        private Button[] btnChanges;
        private GameObject useItemGo;
        private GameObject useDiamGo;

        private UILabel txtDesc;
        private UILabel txtItem;
        private UILabel txtDiam;
        private UILabel txtLeftCount;
        private ItemContainer ic;
        public Button btnSummon;
        public Button btn_summonTen;

        private UILabel txtMarkName;
        private UILabel txtAttrs;
        private UILabel txtRecycleWakan;
        private Button btnRecycle;

        /// <summary>
        /// Rebuilt to zero by updateHoleList and raised once per hole that the player's level has
        /// unlocked.
        /// </summary>
        private byte awaken = 0; // 觉醒数量
        /// <summary>
        /// Raised once per unlocked hole that holds a mark, so it is never larger than awaken.
        /// </summary>
        private byte embed=0; // 镶嵌数量

        /// <summary>
        /// One-based hole number (1 to 6) that the upgrade alert refers to. It is set from the
        /// clicked hole's name and read again when the alert's upgrade button is clicked.
        /// </summary>
        private byte upHoleIndex;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// The same id is also passed to RulesView when the "rule" widget is clicked.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Defers to TrumpOperationView, so this view treats the trump as another player's pet
        /// exactly when that view does.
        /// </summary>
        private bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

		/// <summary>
		/// Hole 1 must already exist under right/marks, because any missing hole is cloned from
		/// holeGoList[0]. If hole 1 is missing, the clone step reads a null entry.
		/// </summary>
		protected override void Init ()
		{
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject obj) => 
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            // 初始化孔
            holeGoList = new GameObject[6];
            btnChanges = new Button[6];
            for (int i = 0; i < holeGoList.Length; i++)
            {
                // Holes are found by the names "1" to "6". This naming matters, because the up and
                // change handlers parse the parent's name back into the hole index.
                GameObject tempGo = FindChild("right/marks/" + (i + 1));
                if (tempGo == null)
                {
                    // A missing hole is cloned from hole 1 under the same parent and renamed to
                    // its index. For example, with only holes 1 to 4 in the prefab, holes 5 and 6
                    // are created as copies named "5" and "6".
                    holeGoList[i] = NGUITools.AddChild(holeGoList[0].transform.parent.gameObject, holeGoList[0]);
                    holeGoList[i].name = (i + 1).ToString();
                } else {
                    holeGoList[i] = tempGo;
                }
                // All six holes share the same two handlers, which tell the holes apart only by
                // the parent object's name.
                NGUITools.FindInChild<Button>(holeGoList[i], "btn_up").onClick = onBtnUpClick;
                btnChanges[i] = NGUITools.FindInChild<Button>(holeGoList[i], "btn_change");
                btnChanges[i].onClick = onBtnReplaceClick;
                holeGoList[i].SetActive(true);
            }

            alertGo = FindChild("alert");
            alertGo.SetActive(false);
            NGUITools.FindInChild<Button>(alertGo, "btn_close").onClick = (GameObject go) => 
            { 
                alertGo.SetActive(false); 
            };

            txtWakan = FindInChild<UILabel>("left/linli");
            summonGo = FindChild("left/summon");
            recycleGo = FindChild("left/recycle");
            notSelfGo = FindChild("left/notSelf");

            useItemGo = NGUITools.FindChild(summonGo, "useItem");
            useDiamGo = NGUITools.FindChild(summonGo, "useDiam");
            txtDesc = NGUITools.FindInChild<UILabel>(summonGo, "desc");
            txtItem = NGUITools.FindInChild<UILabel>(useItemGo, "txtitem");
            txtDiam = NGUITools.FindInChild<UILabel>(useDiamGo, "num");
            txtLeftCount = NGUITools.FindInChild<UILabel>(useDiamGo, "desc");
            // The item slot gets an ItemContainer if it has none. showSummonMark later fills it
            // with the summon item's icon and bag count.
            ic = NGUITools.FindChild(useItemGo, "item").AddMissingComponent<ItemContainer>().initContainer();
            btnSummon = NGUITools.FindInChild<Button>(summonGo, "btn_summon");
            btnSummon.onClick = onBtnSummonClick;
            btn_summonTen = NGUITools.FindInChild<Button>(summonGo, "btn_summonTen");
            btn_summonTen.onClick = onBtnSummonTenClick;


            txtMarkName = NGUITools.FindInChild<UILabel>(recycleGo, "attName");
            txtAttrs = NGUITools.FindInChild<UILabel>(recycleGo, "attDesc");
            txtRecycleWakan = NGUITools.FindInChild<UILabel>(recycleGo, "num");
            btnRecycle = NGUITools.FindInChild<Button>(recycleGo, "btn_recycle");
            btnRecycle.onClick = onBtnRecycleClick;
        }

        protected override void HandleBeforeCloseView()
        {
            currentTrump = null;
        }

        /// <summary>
        /// Order matters here. updateHoleList resets and recounts awaken and embed, and only after
        /// that are they formatted into txtDesc. For another player's pet, the holes are redrawn
        /// but the description, wakan and summon cost are left as they were.
        /// </summary>
        private void updateAll()
        {
            NGUITools.SetActive(txtWakan, !IsOtherPet);
            summonGo.SetActive(!IsOtherPet);
            recycleGo.SetActive(!IsOtherPet);
            notSelfGo.SetActive(IsOtherPet);
            if (IsOtherPet) 
            {
                updateHoleList();
                return;
            }
            updateWakan();
            updateHoleList();
            txtDesc.text = string.Format(LanguageManager.GetWord("TrumpMarkView_200"),embed,awaken);
            showSummonMark();
        }

        /// <summary>
        /// Summon cost is chosen in priority order. A free summon shows the free text and the
        /// remaining count. Otherwise, if the bag holds at least one of goods 100065, that item and
        /// its count are shown. Otherwise the diamond price and remaining count are shown. The same
        /// goods id is used both for the bag count and for the item container.
        /// </summary>
        private void showSummonMark()
        {
            uint markId = 0;
            summonGo.SetActive(markId == 0);
            recycleGo.SetActive(markId != 0);
            if (markId == 0)
            {
                int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100065u);
                if (Singleton<TrumpMarkMode>.Instance.isMarkFree)
                {
                    useItemGo.SetActive(false);
                    useDiamGo.SetActive(true);
                    txtDiam.text = "[1aba00]" + LanguageManager.GetWord("TrumpMarkView_300");
                    txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_400"), Singleton<TrumpMarkMode>.Instance.remainTime);
                }
                else if (itemCount > 0)
                {
                    useItemGo.SetActive(true);
                    useDiamGo.SetActive(false);
                    ic.setGoods(100065u);
                    ic.updateGoodsSprite(true);
                    ic.setItemCount((uint)itemCount, true);
                }
                else
                {
                    useItemGo.SetActive(false);
                    useDiamGo.SetActive(true);
                    txtDiam.text = Singleton<TrumpMarkMode>.Instance.price.ToString();
                    txtLeftCount.text = string.Format(LanguageManager.GetWord("TrumpMarkView_500"),Singleton<TrumpMarkMode>.Instance.remainTime);
                }
            }
            else
            {
                // In this branch a nonzero mark id selects the recycle panel. It shows the mark's
                // coloured name, the attribute with its base value (attrs[0]), attrs[1], the level
                // limit, and the wakan returned from markVo.power.
                SysTrumpMarkVo markVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(markId);
                txtMarkName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(markVo);
                int[] attrs = StringUtils.GetStringToInt(markVo.value);
                txtAttrs.text = string.Format(LanguageManager.GetWord("TrumpMarkView_600"),string.Format("{0}+{1}",VoUtils.GetRoleAttr(markVo.attr),attrs[0]),attrs[1],markVo.lvl_limit);
                txtRecycleWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_700"), markVo.power);
            }
        }

        // 更新印记列表
        private void updateHoleList()
        {
            awaken = 0;
            embed = 0;
            for (int i = 0; i < holeGoList.Length; i++)
            {
                // Holes are passed one-based indexes, so array slot 0 is hole 1. This matches both
                // the GameObject names and the indexes sent to the server.
                setHole(holeGoList[i], btnChanges[i], getMarkByHoleIndex((byte)(i + 1)), (byte)(i + 1));
            }
        }

        // 设置孔
        private void setHole(GameObject go, Button btnChange, PTrumpMark pMarks = null, byte holeIndex = 1)
        {
            UILabel labelName = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel labelAttr = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel labelState = NGUITools.FindInChild<UILabel>(go, "status");
            Button btnUp = NGUITools.FindInChild<Button>(go, "btn_up");

            // The unlock check compares against the local player's level, MeVo.instance.Level,
            // even when another player's pet is shown. A locked hole hides its name, attribute and
            // both buttons, shows the required level in grey, and returns before the counters
            // change.
            if (Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex) > MeVo.instance.Level)
            {
                NGUITools.SetActive(labelName, false);
                NGUITools.SetActive(labelAttr, false);
                btnChange.SetActive(false);
                btnUp.SetActive(false);
                NGUITools.SetActive(labelState, true);
                labelState.text = string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("TrumpMarkView_800"), Singleton<TrumpMarkMode>.Instance.getMarkOpenLv(holeIndex)));
                return;
            }

            awaken++;
			if (pMarks!=null)
			{
				embed ++;
			}
			
            btnChange.SetActive(true);
            btnUp.SetActive(true);
            btnChange.isEnabled = !IsOtherPet;
            btnUp.isEnabled = !IsOtherPet;
            bool canChange = !IsOtherPet;
            btnChange.isEnabled = canChange;
            // On another player's pet, both buttons stay visible but disabled, so the holes can be
            // viewed without being changed.
            NGUITools.SetActive(labelState, pMarks == null);

            // An empty unlocked hole shows the green status text and turns the change button into
            // an add button with the AddS sprites. The upgrade button is hidden because there is
            // no mark to level up.
            if (pMarks == null)
            {
                NGUITools.SetActive(labelName, false);
                NGUITools.SetActive(labelAttr, false);
                NGUITools.SetActive(labelState, true);
                labelState.text = string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("TrumpMarkView_900"));
                btnChange.label.text = ColorConst.Color2Text(LanguageManager.GetWord("TrumpMarkView_1000"));
                btnChange.background.spriteName = "btn_AddS_1";
                btnChange.highLight.spriteName = "btn_AddS_2";
                btnUp.SetActive(false);
            }
            else
            {
                NGUITools.SetActive(labelName, true);
                NGUITools.SetActive(labelAttr, true);
                NGUITools.SetActive(labelState, false);
                btnChange.background.spriteName = "shuaxin1";
                btnChange.highLight.spriteName = "shuaxin2";
                btnChange.label.text = ColorConst.Color2Text(LanguageManager.GetWord("TrumpMarkView_1100"));

                SysTrumpMarkVo vo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMarks.markId);
                // The quality value is an index into ColorUtils.ColorStrings. The NGUI colour
                // prefix is closed by [-], so only the level suffix takes the quality colour.
                string levelFormat = ColorUtils.ColorStrings[vo.quality] + "{0}[-]";
                labelName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(vo) + string.Format(levelFormat, string.Format(" Lv.{0}/{1}", pMarks.lvl, vo.lvl_limit));

                int[] attrs = StringUtils.GetStringToInt(vo.value);
                string attrName = VoUtils.GetRoleAttr(vo.attr);
                // Attribute ids 37 and 36 use their own localized names instead of the name from
                // VoUtils.GetRoleAttr.
                if (vo.attr==37)
                {
                    attrName = LanguageManager.GetWord("TrumpMarkView_2000");
                }else if (vo.attr==36)
                {
                    attrName = LanguageManager.GetWord("TrumpMarkView_2100");
                } 
                // The value grows linearly: base attrs[0] plus attrs[1] for each level above 1.
                // For example, with parsed values [100, 20] at Lv.3 the label shows 100 + 20 × 2 =
                // 140.
                labelAttr.text = string.Format("{0}：{1}",attrName, (attrs[0] + attrs[1] * (pMarks.lvl - 1)));


            }
        }

        // 更新灵力
        private void updateWakan()
        { 
            txtWakan.text = string.Format(LanguageManager.GetWord("TrumpMarkView_1200"), Singleton<TrumpMarkMode>.Instance.wakan);
        }

        private void onBtnSummonClick(GameObject go)
        {
            if (IsOtherPet) return;
            // The request is sent first, and only then is the summon button passed to the waiting
            // view's DelayOpenView.
            Singleton<TrumpMarkControl>.Instance.request28((uint)currentTrump.Id);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnSummon });
        }

        private void onBtnSummonTenClick(GameObject go)
        { 
            if (IsOtherPet) return;
            // The ten-times summon first asks for confirmation under the key "MARK_TEN". Only the
            // OK callback sends request33 and hands btn_summonTen to the waiting view.
            ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_2200"), "MARK_TEN", ()=>{
                Singleton<TrumpMarkControl>.Instance.request33((uint)currentTrump.Id);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btn_summonTen });
            });
        }

        private void onBtnRecycleClick(GameObject go)
        {
            if (IsOtherPet) return;
            SysTrumpMarkVo markVo=null;
            // Marks of quality 3 or higher need a confirmation before recycling; lower qualities
            // are recycled straight away.
            if (markVo.quality>=3)
            {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TrumpMarkView_1300"),"Mark_Recycle", ()=>{
                        RecycleMark();
                    });
            }else
            {
                RecycleMark();
            }
        }

        /// <summary>
        /// Unlike summon, this opens the waiting view before the recycle request is sent.
        /// </summary>
        private void RecycleMark()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnRecycle });
            Singleton<TrumpMarkControl>.Instance.RecycleMark((uint)currentTrump.Id);
        }

        /// <summary>
        /// Rebuilds the upgrade alert for upHoleIndex each time it is called. At full level, the
        /// attribute block is replaced by the "full" block and the button is disabled.
        /// </summary>
        private void showUpAlert()
        {
            PTrumpMark pMark = getMarkByHoleIndex(upHoleIndex);
            alertGo.SetActive(true);
            UILabel labelName = NGUITools.FindInChild<UILabel>(alertGo, "name");
            UILabel txtAttr1 = NGUITools.FindInChild<UILabel>(alertGo, "attr/attr1");
            UILabel txtAttr2 = NGUITools.FindInChild<UILabel>(alertGo, "attr/attr2");
            UILabel labelConsume = NGUITools.FindInChild<UILabel>(alertGo, "attr/consume");
            UILabel full = NGUITools.FindInChild<UILabel>(alertGo, "full");
            GameObject attr = NGUITools.FindChild(alertGo, "attr");
            Button btnUp = NGUITools.FindInChild<Button>(alertGo, "btn_up");

            SysTrumpMarkVo markVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);

            bool isFullLv = pMark.lvl >= markVo.lvl_limit;
            attr.SetActive(!isFullLv);
            NGUITools.SetActive(full, isFullLv);
            btnUp.isEnabled = !isFullLv;

            labelName.text = Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(markVo);
            int[] attrs = StringUtils.GetStringToInt(markVo.value);
            UILabel temp = NGUITools.FindInChild<UILabel>(alertGo, "full/attr");
            // The current-level text is written to both the normal attr1 label and the label
            // inside the full block, so either block shows it.
            string attrText = string.Format("Lv.{0}\n", pMark.lvl) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(markVo.attr), (attrs[0] + attrs[1] * (pMark.lvl - 1)));
            txtAttr1.text = attrText;
            temp.text = attrText;
            // The next-level value uses lvl in place of lvl - 1, followed by the green gain. With
            // [100, 20] at Lv.3 this reads Lv.4 at 160 (+20).
            txtAttr2.text = string.Format("Lv.{0}\n", pMark.lvl + 1) + string.Format("{0}：{1}", VoUtils.GetRoleAttr(markVo.attr), (attrs[0] + attrs[1] * pMark.lvl)) + string.Format("[1aba00]{0}[-]", "(+"+attrs[1]+")");
            int upNeedWakan = Singleton<TrumpMarkMode>.Instance.getMarkUpNeedWakan(pMark);
            // The player's wakan is drawn in green when it covers upNeedWakan, and in red when it
            // does not.
            labelConsume.text = isFullLv ? 
                    string.Format("[FED600]{0}[-]", LanguageManager.GetWord("TrumpMarkView_1400")) :
                string.Format(LanguageManager.GetWord("TrumpMarkView_1500"), upNeedWakan) + "\n" +
                    string.Format(LanguageManager.GetWord("TrumpMarkView_1600"), string.Format(upNeedWakan <= Singleton<TrumpMarkMode>.Instance.wakan ? "[1aba00]{0}[-]" : "[ee0001]{0}[-]", Singleton<TrumpMarkMode>.Instance.wakan));

            // The handler is replaced on every rebuild. upNeedWakan and isFullLv are captured from
            // this rebuild, while upHoleIndex is read when the button is clicked. The wakan check
            // runs before the full-level check, so a maxed mark with too little wakan shows the
            // wakan error.
            btnUp.onClick = (GameObject go) =>
            {
                if (upNeedWakan > Singleton<TrumpMarkMode>.Instance.wakan)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1700"));
                    return;
                }
                if (isFullLv)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TrumpMarkView_1800"));
                    return;
                }
                Singleton<TrumpMarkControl>.Instance.UpMark((uint)currentTrump.Id, upHoleIndex);
            };
        }

        /// <summary>
        /// Callers treat a null result as an empty hole.
        /// </summary>
        private PTrumpMark getMarkByHoleIndex(byte pos)
        {
            PTrumpMark pMark = null;
            return pMark;
        }

        private void onBtnUpClick(GameObject go)
        {
            // The button's parent is the hole object, so a hole named "3" gives index 3. This
            // works only while holes keep their numeric names from Init.
            upHoleIndex = byte.Parse(go.transform.parent.name);
            showUpAlert();
        }

        private void onBtnReplaceClick(GameObject go)
        {
            byte holeIndex = byte.Parse(go.transform.parent.name);
            PTrumpMark pMark = getMarkByHoleIndex(holeIndex);
            // An empty hole is filled without confirmation. An occupied hole first asks the player
            // to confirm swapping the old mark's name for the new one.
            if (pMark == null)
            {
                ReplaceMark(holeIndex);
                return;
            }

            SysTrumpMarkVo newVo = null;
            SysTrumpMarkVo oldVo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);
            string alertDesc = string.Format(LanguageManager.GetWord("TrumpMarkView_1900"), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(oldVo), Singleton<TrumpMarkMode>.Instance.getMarkNameWithColor(newVo));
            ConfirmMgr.Instance.ShowOkCancelAlert(alertDesc, "OK_CANCEL", () =>
            {
                ReplaceMark(holeIndex);
            });
        }

        private void ReplaceMark(byte holeIndex)
        {
            Singleton<TrumpMarkControl>.Instance.ReplaceMark((uint)currentTrump.Id, holeIndex);
        }


        /// <summary>
        /// The handler is added to TrumpMarkMode.dataUpdated; CancelUpdateHandler removes it.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMarkMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            // A newly built delegate still removes the earlier subscription, because delegate
            // equality compares the target and the method.
            Singleton<TrumpMarkMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// Events from any other sender are ignored. UPDATE_WAKAN refreshes only the wakan label.
        /// UPDATE_ALL redraws everything, and rebuilds the upgrade alert if it is showing so its
        /// costs and levels stay current.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMarkMode>.Instance)
            {
                if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_WAKAN)
                {
                    updateWakan();
                }
                else if (code == Singleton<TrumpMarkMode>.Instance.UPDATE_ALL)
                {
                    updateAll();
                    if (alertGo.activeSelf) showUpAlert();
                }
            }

        }

        /// <summary>
        /// The base OpenView runs before currentTrump is assigned. updateAll then runs only if the
        /// view reports itself open, so the first draw happens here and not inside the base call.
        /// </summary>
        public void OpenView(TrumpVo vo)
        {
            OpenView();
            currentTrump = vo;
            if (IsOpened) updateAll();
        }

        /// <summary>
        /// Returns the change button of hole 1, or null before Init has filled holeGoList.
        /// </summary>
        public Button GetGuideHole()
        {
            Button btn = null;
            if (holeGoList != null && holeGoList.Length > 0)
            {
                btn = NGUITools.FindInChild<Button>(holeGoList[0], "btn_change");
            }
            return btn;
        }
	}
}
