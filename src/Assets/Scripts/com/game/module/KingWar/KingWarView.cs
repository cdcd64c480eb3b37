/*
 * Shows the King War screen, which has a qualifying ranking side and a finals side, and switches
 * between them from the cached KingWarState. Init binds the widgets and calls requestData, which
 * reads the state from KingWarMode and sends the two requests for that phase. HandleAfterOpenView
 * then fills the panel from the data KingWarMode holds. DataUpdated redraws parts of the view when
 * KingWarMode reports a change, and reruns the whole refresh when the phase changes. Ranking rows
 * from both phases go through one shared path: setRank lays out the grid, and setRankItem fills
 * each row or the player's own row.
 */
using com.game;
using com.elrinia.bases.display.character;
using com.game.manager;
using com.game.module.hud;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using com.game.Public.Rules;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarView : BaseView<KingWarView>
    {
        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                // The same number is passed to RulesView in Init, so the rule window opens for
                // this panel.
                return 122;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        private GameObject rightGo1;    // 右边：第一二阶段
        private GameObject rightGo2;    // 右边：第三阶段
        UILabel txtRankTitle;
        UILabel txtMyRank;
        UILabel txtMyPhase;
        UILabel txtDesc;
        Button btnFight;
        Button btnCrossRank;
        UIScrollView scrollView;
        UIGrid grid;
        /// <summary>
        /// Hidden prefab that setRank clones when a grid row with the needed name does not exist
        /// yet.
        /// </summary>
        GameObject gridItemTemplate;
        GameObject noneGo;
        /// <summary>
        /// The player's own row, filled through the same setRankItem as the list rows. setRank
        /// shows it only when the list is not empty.
        /// </summary>
        GameObject myRankItemInfo;
        /// <summary>
        /// Sits inside the grid. setRank shows it only while more pages exist, and a click on it
        /// requests the next page.
        /// </summary>
        UIWidgetContainer moreLab;

        UILabel txtGradeScore;
        UILabel txtCurGrade;
        UILabel txtNextScore;
        UILabel txtWin;
        UILabel txtFail;
        UILabel txtRatio;
        UILabel txtMyRank2;
        Button btnViewAwards;
        GameObject towerGo;

        GameObject matchOk;
        UISprite enemyHead;
        UILabel enemyName;

        /// <summary>
        /// Cached copy of KingWarMode's state. It is refreshed only in requestData and on update
        /// code 1. isRankPhase and every branch on the phase read this copy, not the mode.
        /// </summary>
        KingWarState state;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            FindInChild<Button>("rule").onPress = (GameObject go, bool state) =>
            {
                RulesView.instance.ShowWindow(122, null);
            };

            rightGo1 = FindChild("right_1");
            rightGo2 = FindChild("right_2");
            rightGo1.SetActive(false);
            rightGo2.SetActive(false);

            matchOk = FindChild("matchOk");
            UISprite myHead = FindInChild<UISprite>("matchOk/headMy");
            enemyHead = FindInChild<UISprite>("matchOk/headEnemy");
            // Both heads share one atlas, so only the sprite name needs to change when an enemy is
            // matched.
            enemyHead.atlas = myHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            myHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            enemyName = FindInChild<UILabel>("matchOk/headEnemy/name");
            FindInChild<UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
            matchOk.SetActive(false);
            // The match popup is moved to the "Viewport" layer while still hidden. Update code 7
            // later shows it there.
            NGUITools.SetLayer(matchOk, LayerMask.NameToLayer("Viewport"));

            btnCrossRank = FindInChild<Button>("left/btn_rank");
            btnFight = FindInChild<Button>("left/btn_fight");
            btnViewAwards = FindInChild<Button>("right_1/btn_see_awards");

            scrollView = FindInChild<UIScrollView>("left/rank/ScrollView");
            grid = FindInChild<UIGrid>("left/rank/ScrollView/Grid");
            gridItemTemplate = FindChild("left/rank/ScrollView/Grid/001");
            // The template stays inactive, so the prototype row never appears as a ranking entry.
            gridItemTemplate.SetActive(false);
            myRankItemInfo = FindChild("left/rank/myinfo");
            noneGo = FindChild("left/rank/none");

            moreLab = grid.FindInChild<UIWidgetContainer>("more");
            moreLab.onClick = GetMoreRankItem;

            txtRankTitle = FindInChild<UILabel>("left/rank/bg/hh");
            txtMyRank = FindInChild<UILabel>("left/rank/mypm");
            txtMyPhase = FindInChild<UILabel>("left/rank/myjf");
            txtDesc = FindInChild<UILabel>("left/desc");

            txtGradeScore = FindInChild<UILabel>("right_1/txts/score");
            txtCurGrade = FindInChild<UILabel>("right_1/txts/duanwei");
            txtNextScore = FindInChild<UILabel>("right_1/txts/nextScore");
            txtWin = FindInChild<UILabel>("right_1/txts/win");
            txtFail = FindInChild<UILabel>("right_1/txts/fail");
            txtMyRank2 = FindInChild<UILabel>("right_1/txts/rank");
            // Cleared here because showMyPrimaryRankInfo writes this label only for phase 1. In
            // other phases it keeps its last text.
            txtMyRank2.text = string.Empty;
            txtRatio = FindInChild<UILabel>("right_1/txts/ratio");
            towerGo = FindChild("right_1/tower");

            // The shared KingWarPhaseUp singleton is bound to this view's child. This must happen
            // before HandleAfterOpenView or update code 11 open it.
            Singleton<KingWarPhaseUp>.Instance.gameObject = FindChild("PhaseUp");
            Singleton<KingWarPhaseUp>.Instance.gameObject.SetActive(false);

            btnCrossRank.onClick = onCrossRankClick;
            btnFight.onClick = onFightClick;
            btnViewAwards.onClick = onViewAwardsClick;

            // Called last, so that state is set and the requests are sent only after every widget
            // they update has been found.
            requestData();
        }

        /// <summary>
        /// Stores the current state first, because isRankPhase depends on it and chooses which pair
        /// of requests to send. Both ranking requests ask for page 1.
        /// </summary>
        private void requestData()
        {
            state = Singleton<KingWarMode>.Instance.state;
            if (isRankPhase)
            {
                Singleton<KingWarControl>.Instance.request2();
                Singleton<KingWarControl>.Instance.request3(1);
            }
            else
            {
                Singleton<KingWarControl>.Instance.request12();
                Singleton<KingWarControl>.Instance.request13(1);
            }
        }

        /// <summary>
        /// Refreshes the whole view from the cached state. DataUpdated calls it again on a phase
        /// change, so every step sets its widgets outright and does not assume a fresh view.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            rightGo1.SetActive(isRankPhase);
            rightGo2.SetActive(!isRankPhase);

            // The same button opens the cross-server rank window in the qualifying phase and the
            // finals awards window otherwise (see onCrossRankClick).
            btnCrossRank.label.text = isRankPhase ? LanguageManager.GetWord("KingWarView_100") : LanguageManager.GetWord("KingWarView_200");

            if (state == KingWarState.rankingEnd)
            {
                btnFight.label.text = LanguageManager.GetWord("KingWarView_300");
            }
            else if (state == KingWarState.finalsEnd)
            {
                btnFight.label.text = LanguageManager.GetWord("KingWarView_400");
            }
            else
            {
                btnFight.label.text = LanguageManager.GetWord("KingWarView_500");
            }

            // Only the none state disables the fight button. onFightClick also has no branch for
            // none.
            btnFight.isEnabled = state != KingWarState.none;

            // Each phase fills only its own side. The show methods also check isRankPhase
            // themselves, because DataUpdated calls them directly.
            if (isRankPhase)
            {
                showRank();
                showMyPrimaryRankInfo();
            }
            else
            {
                showFinalsRank();
                showFinalsInfo();
            }

            switch (state)
            {
                case KingWarState.none:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_600");
                    break;
                case KingWarState.ranking:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_700");
                    break;
                case KingWarState.rankingEnd:
                    txtDesc.text = string.Empty;
                    break;
                case KingWarState.finals:
                    txtDesc.text = LanguageManager.GetWord("KingWarView_800");
                    break;
                case KingWarState.finalsEnd:
                    txtDesc.text = string.Empty;
                    break;
            }

            // A non-null pending phase change opens the phase-up popup on each refresh.
            if (Singleton<KingWarMode>.Instance.PhaseChangeInfo != null)
            {
                Singleton<KingWarPhaseUp>.Instance.OpenView();
            }

        }

        /// <summary>
        /// True for none, ranking and rankingEnd. Every other state, finals and finalsEnd included,
        /// counts as the finals side.
        /// </summary>
        private bool isRankPhase
        {
            get
            {
                return state == KingWarState.none || state == KingWarState.ranking || state == KingWarState.rankingEnd;
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Paired with CancelUpdateHandler. Each subscribe must be removed, or the mode would keep
        /// calling DataUpdated on a closed view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Events from any other sender are ignored. Each code redraws only the part of the view
        /// that its data touches.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<KingWarMode>.Instance)
            {
                switch (code)
                {
                    case 1:    // 玩家阶段改变响应
                        // Any matching window is closed when a phase ends, and the qualifying
                        // match popup is also hidden. The full refresh then switches the panels
                        // and labels.
                        state = Singleton<KingWarMode>.Instance.state;

                        if (state == KingWarState.rankingEnd)
                        {
                            Singleton<MatchingView>.Instance.CloseView();
                            matchOk.SetActive(false);
                        }
                        else if (state == KingWarState.finalsEnd)
                        {
                            Singleton<MatchingView>.Instance.CloseView();
                        }

                        HandleAfterOpenView();
                        break;
                    case 2:
                        showMyPrimaryRankInfo();
                        break;
                    case 3:    // 排行榜信息响应
                        showRank();
                        showMyPrimaryRankInfo();
                        break;
                    case 5:
                        // The matching window gets a callback that sends request6. Code 6 closes
                        // the window again.
                        Singleton<MatchingView>.Instance.OpenView(() =>
                        {
                            Singleton<KingWarControl>.Instance.request6();
                        });
                        break;
                    case 6:
                        Singleton<MatchingView>.Instance.CloseView();
                        break;
                    case 7:
                        Singleton<MatchingView>.Instance.CloseView();
                        // On code 7 the matching window gives way to the popup that shows both
                        // players. The enemy's head and name come from KingWarMode.
                        matchOk.SetActive(true);
                        enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<KingWarMode>.Instance.EnemyJob);
                        enemyName.text = Singleton<KingWarMode>.Instance.EnemyName;
                        break;

                    case 11:
                        Singleton<KingWarPhaseUp>.Instance.OpenView();
                        break;

                    case 12:
                        showFinalsInfo();
                        break;
                    case 13:
                        showFinalsRank();
                        break;
                }

            }

        }

        public override void Update()
        {
        }

        /// <summary>
        /// Does nothing in the qualifying phase. Otherwise it fills the three finals slots under
        /// rightGo2, named "1" to "3". Slot i uses SysKingwarFinals record i+1, and the title
        /// record that record points to.
        /// </summary>
        private void showFinalsInfo()
        {
            if (isRankPhase) return;

            int n = 0;

            for (int i = 0; i < 3; i++)
            {
                GameObject go = NGUITools.FindChild(rightGo2, (i + 1).ToString());
                UILabel name = NGUITools.FindInChild<UILabel>(go, "name");
                UILabel attr = NGUITools.FindInChild<UILabel>(go, "titleAttr/attr");
                UILabel awards = NGUITools.FindInChild<UILabel>(go, "FWQAwards/desc");
                GameObject titleGo = NGUITools.FindChild(go, "title");

                SysKingwarFinals data1 = BaseDataMgr.instance.GetDataById<SysKingwarFinals>((uint)(i + 1));
                SysTitleVo data2 = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)data1.title);
                // Old title objects are destroyed before a new one is added. Without this, each
                // refresh would stack another title in the slot.
                n = titleGo.transform.childCount - 1;

                for (; n >= 0; n--)
                {
                    GameObject.Destroy(titleGo.transform.GetChild(n).gameObject);
                }

                GameObject cloneTitle = HudView.Instance.AddTitleUI(titleGo);
                cloneTitle.transform.localPosition = new Vector3(4, -15f, 0);
                PlayerDisplay.SetTitleInfo(cloneTitle, (uint)data2.id, 0);

                attr.text = string.Empty;
                int[][] attrRows = StringUtils.GetArrayStringToInt2(data2.attr);
                n = 0;
                // Every row of the title attribute table is read, one attribute per row.
                // Each row is read as [attribute id, percent flag, value]. Flag 0 prints the
                // raw value; any other flag divides by 100, so a value of 1250 shows as "12.5%".
                for (; n < attrRows.Length; n++)
                {
                    int[] ss = attrRows[n];
                    attr.text += VoUtils.GetRoleAttr(ss[0]);
                    if (ss[1] == 0)
                    {
                        attr.text += ss[2] + "\n";
                    }
                    else
                    {
                        attr.text += ss[2] / 100f + "%\n";
                    }
                }

                awards.text = string.Empty;
                // Each award row is read as [item id, count] and shown in the item's colour. For
                // example, item name "Gem" with count 5 shows as "GemX5".
                int[][] awardsInfos = data1.server_awards;
                for (n = 0; n < awardsInfos.Length; n++)
                {
                    SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)awardsInfos[n][0]);
                    awards.text += ColorUtils.GetEquipColor(item.color, item.name + "X" + awardsInfos[n][1]) + "\n";
                }
            }

            // The player's own finals row is built from FinalsRankInfo.myRank and FinalsInfo kill
            // and score. It is then drawn through the same setRankItem as the list rows.
            setRankItem(myRankItemInfo, new PCustomDataType.PKwFinalRank()
            {
                rank = Singleton<KingWarMode>.Instance.FinalsRankInfo.myRank,
                kill = Singleton<KingWarMode>.Instance.FinalsInfo.kill,
                score = Singleton<KingWarMode>.Instance.FinalsInfo.score,
                name = MeVo.instance.Name,
                roleId = MeVo.instance.Id,
                serverId = (ushort)MeVo.instance.serverId
            });
        }

        /// <summary>
        /// Does nothing outside the qualifying phase, or when phase is 0. In those cases the
        /// right-hand labels keep their previous text. Otherwise phase is also the id of the
        /// SysKingwarRank record whose name is shown as the current grade.
        /// </summary>
        private void showMyPrimaryRankInfo()
        {
            if (!isRankPhase) return;

            KingWarQualifyInfoMsg_65_2 info = Singleton<KingWarMode>.Instance.MyPrimaryInfo;
            if (info.phase == 0) return;
            SysKingwarRank data = BaseDataMgr.instance.GetDataById<SysKingwarRank>(info.phase);

            txtGradeScore.text = info.score.ToString();
            txtNextScore.text = info.diff.ToString();
            txtWin.text = info.win.ToString();
            txtFail.text = info.lose.ToString();

            // With no games played, a dash is shown instead of dividing by zero. Otherwise, for
            // example, 3 wins and 1 loss give 0.75, which P1 shows as 75.0 percent.
            if (info.win + info.lose == 0)
            {
                txtRatio.text = "--";
            }
            else
            {
                float ratio = info.win > 0 ? (float)info.win / (info.win + info.lose) : 0;
                txtRatio.text = string.Format("{0:P1}", ratio);
            }
            txtCurGrade.text = data.name;

            // Only phase 1 adds the cross-server rank line. It also lights the "king" sprite in
            // setTower.
            if (info.phase == 1)
            {
                txtMyRank2.text = LanguageManager.GetWord("KingWarView_900") + string.Format(LanguageManager.GetWord("KingWarView_1000"), info.crossRank);
            }


            setTower(towerGo, info.phase);

            setRankItem(myRankItemInfo, new PCustomDataType.PKwQualifyRank()
            {
                rank = Singleton<KingWarMode>.Instance.PrimaryRankInfo.myRank,
                score = Singleton<KingWarMode>.Instance.MyPrimaryInfo.score,
                name = MeVo.instance.Name,
                roldId = MeVo.instance.Id,
                vip = (byte)MeVo.instance.vip,
                phase = Singleton<KingWarMode>.Instance.MyPrimaryInfo.phase
            });
        }

        /// <summary>
        /// Greys every sprite in the tower, then lights the one tier for phase 1 to 6. Phase 1
        /// lights both "king" and its star. Any other phase leaves the whole tower grey.
        /// </summary>
        public void setTower(GameObject towerGo, byte phase)
        {
            UISprite[] sprites = towerGo.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in sprites)
            {
                s.color = Color.gray;
            }

            switch (phase)
            {
                case 1:
                    NGUITools.FindInChild<UISprite>(towerGo, "king").color = Color.white;
                    NGUITools.FindInChild<UISprite>(towerGo, "king/star").color = Color.white;
                    break;
                case 2:
                    NGUITools.FindInChild<UISprite>(towerGo, "S").color = Color.white;
                    break;
                case 3:
                    NGUITools.FindInChild<UISprite>(towerGo, "A").color = Color.white;
                    break;
                case 4:
                    NGUITools.FindInChild<UISprite>(towerGo, "B").color = Color.white;
                    break;
                case 5:
                    NGUITools.FindInChild<UISprite>(towerGo, "C").color = Color.white;
                    break;
                case 6:
                    NGUITools.FindInChild<UISprite>(towerGo, "D").color = Color.white;
                    break;
            }
        }

        /// <summary>
        /// Sets the qualifying column headers. Each entry is then cast to object, so that setRank
        /// and setRankItem can serve both rank message types.
        /// </summary>
        private void showRank()
        {
            FindInChild<UILabel>("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1100");
            FindInChild<UILabel>("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_1200");
            FindInChild<UILabel>("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_1300");
            FindInChild<UILabel>("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_1400");

            KingWarQualifyRankMsg_65_3 data1 = Singleton<KingWarMode>.Instance.PrimaryRankInfo;
            List<object> list = data1.list.ConvertAll<object>((i) => { return i; });
            setRank(list, data1.myRank, data1.page, data1.pageSum);
        }

        private void showFinalsRank()
        {
            FindInChild<UILabel>("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1500");
            // The second column header uses a different language key when GameConst.IsFantiVer is
            // true.
            if (GameConst.IsFantiVer())
            {
                FindInChild<UILabel>("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_2000");
            }
            else
            {
                FindInChild<UILabel>("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_1600");
            }
            
            FindInChild<UILabel>("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_1700");
            FindInChild<UILabel>("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_1800");

            KingWarFinalRankMsg_65_13 info = Singleton<KingWarMode>.Instance.FinalsRankInfo;
            List<object> list = info.list.ConvertAll<object>((i) => { return i; });
            setRank(list, info.myRank, info.page, info.pageSum);
        }

        /// <summary>
        /// Shared by both phases. It hides every grid child, shows the empty marker and the
        /// player's row based on the list size, and shows "more" only while page is below pageSum.
        /// </summary>
        private void setRank(List<object> list, ushort myRank, byte page, byte pageSum)
        {
            // A rank of 0 means the player has no place. A language word is shown instead of the
            // number.
            if (myRank <= 0)
            {
                txtMyRank.text = LanguageManager.GetWord("PVPDuelRankView_100");
            }
            else
            {
                txtMyRank.text = myRank.ToString();
            }

            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            noneGo.SetActive(list.Count <= 0);
            myRankItemInfo.SetActive(!noneGo.activeSelf);
            moreLab.SetActive(page < pageSum);

            for (int i = 0; i < list.Count; i++)
            {
                // Rows are found by a three-digit name and created from the template only when
                // missing. For example, entry 0 is "000" and entry 12 is "012", so rows are reused
                // across pages and refreshes.
                Transform itemTrans = grid.transform.Find(string.Format("{0:D3}", i));
                GameObject item;
                if (itemTrans == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    item.name = string.Format("{0:D3}", i);
                }
                else
                {
                    item = itemTrans.gameObject;
                }
                item.SetActive(true);

                setRankItem(item, list[i]);
            }

            // The grid is laid out again after rows are switched on or off, so no gaps remain.
            grid.Reposition();

            // Only the first page scrolls back to the top. Later pages keep the scroll position
            // where the "more" click was made.
            if (page == 1)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Fills one row from either a PKwQualifyRank or a PKwFinalRank. With null or any other
        /// type, the name and value labels are left empty and the rank text falls back to a
        /// language word.
        /// </summary>
        private void setRankItem(GameObject item, object data)
        {
            item.SetActive(true);

            string name = string.Empty;
            string val1 = string.Empty;
            string val2 = string.Empty;
            string top = LanguageManager.GetWord("KingWarView_1900");
            int rank = 0;

            if (data != null && data is PCustomDataType.PKwQualifyRank)
            {
                PCustomDataType.PKwQualifyRank info = data as PCustomDataType.PKwQualifyRank;
                if (info.rank > 0)
                {
                    top = info.rank.ToString();
                }
                name = info.name;
                // In the qualifying phase the first value column shows the phase name from
                // KingWarMode.PhaseNameDic, keyed by the entry's phase.
                val1 = Singleton<KingWarMode>.Instance.PhaseNameDic[info.phase];
                val2 = info.score.ToString();
                rank = info.rank;
            }
            else if (data != null && data is PCustomDataType.PKwFinalRank)
            {
                PCustomDataType.PKwFinalRank info = data as PCustomDataType.PKwFinalRank;
                if (info.rank > 0)
                {
                    top = info.rank.ToString();
                }
                // In the finals the entry's server index is added after the name, and the columns
                // become score and kill.
                name = info.name + string.Format("({0})", Singleton<RoleMode>.Instance.GetServerIndex(info.serverId));
                val1 = info.score.ToString();
                val2 = info.kill.ToString();
                rank = info.rank;
            }
            NGUITools.FindInChild<UILabel>(item, "top").text = top;
            NGUITools.FindInChild<UILabel>(item, "name").text = name;
            NGUITools.FindInChild<UILabel>(item, "txt1").text = val1;
            NGUITools.FindInChild<UILabel>(item, "txt2").text = val2;

            if (rank > 0)
            {
                // Rows with a rank alternate their background sprite: rank 4 uses "liebiaodi1" and
                // rank 5 uses "liebiaodi2". Rows without a rank keep their current sprite.
                NGUITools.FindInChild<UISprite>(item, "Sprite").spriteName = rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

        /// <summary>
        /// Asks for the page after the one stored in KingWarMode for the current phase. For
        /// example, stored page 3 requests page 4. The reply then redraws the list through code 3
        /// or 13.
        /// </summary>
        private void GetMoreRankItem(GameObject go)
        {
            if (isRankPhase)
            {
                Singleton<KingWarControl>.Instance.request3((byte)(Singleton<KingWarMode>.Instance.PrimaryRankInfo.page + 1));
            }
            else
            {
                Singleton<KingWarControl>.Instance.request13((byte)(Singleton<KingWarMode>.Instance.FinalsRankInfo.page + 1));
            }
        }

        private void onCrossRankClick(GameObject go)
        {
            if (isRankPhase)
            {
                Singleton<KingWarCrossRankView>.Instance.OpenView();
            }
            else
            {
                Singleton<KingWarAwardsShowView>.Instance.OpenView(KingWarAwardsShowView.ShowType.finals);
            }
        }

        /// <summary>
        /// Each state has its own action: request5 while ranking, request16 during finals, and the
        /// top-three view after either phase ends. The none state does nothing.
        /// </summary>
        private void onFightClick(GameObject go)
        {
            if (state == KingWarState.ranking)
            {
                Singleton<KingWarControl>.Instance.request5();
            }
            else if (state == KingWarState.rankingEnd)
            {
                Singleton<KingWarTop3View>.Instance.OpenView(KingWarTop3Type.rank);
            }
            else if (state == KingWarState.finals)
            {
                Singleton<KingWarControl>.Instance.request16();
            }
            else if (state == KingWarState.finalsEnd)
            {
                Singleton<KingWarTop3View>.Instance.OpenView(KingWarTop3Type.finals);
            }
        }

        /// <summary>
        /// Always opens the initial awards list. The button lives on right_1, so it is only visible
        /// in the qualifying phase.
        /// </summary>
        private void onViewAwardsClick(GameObject go)
        {
            Singleton<KingWarAwardsShowView>.Instance.OpenView(KingWarAwardsShowView.ShowType.initial);
        }
    }
}
