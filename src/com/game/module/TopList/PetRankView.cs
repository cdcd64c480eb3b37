/*
 * Shows a pet leaderboard page. SetRank takes a rank type and a rank message. It fills a grid of
 * rows cloned from a hidden template, shows the local player's own position, and selects the first
 * row when the type changes. Selecting a row moves the highlight under it. If the entry differs
 * from the one shown, it also fills the left panel and starts an asynchronous pet model load, and
 * any model that returns from an older request is disposed. Row object names hold four-digit
 * indices that map clicks back into RankMsg.info, so SetRank must have stored a message before
 * rows, names or the show button are clicked.
 */
using System;
using PCustomDataType;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.TopList{
    class PetRankView : BaseView<PetRankView>
    {
        /// <summary>
        /// Row objects, reused across updates; list position, object name and entry index in
        /// RankMsg.info are the same number.
        /// </summary>
        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index into RankMsg.info of the highlighted row, read by ShowProperty.
        /// </summary>
        private int selectedPos;
        private readonly int RankNum;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;
        private GameObject itemMode;
        private GameObject addMore;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Entry currently shown in the left panel; compared by reference so that selecting the
        /// same entry again does not reload the model.
        /// </summary>
        private PRank currentPRank;
        private UILabel zhanli;
        private UILabel timeLabel;
        /// <summary>
        /// Last rank type shown; a different type passed to SetRank hides all rows and forces
        /// reselection of the first row.
        /// </summary>
        private ushort type;
        /// <summary>
        /// Makes the scroll reset in SetRank happen only once, on the first non-empty message.
        /// </summary>
        private Boolean init;
        private GameObject property;
        private GameObject zizhiTips;
        
        /// <summary>
        /// Latest message from SetRank; null means data is still being requested.
        /// </summary>
        private Proto.RankInfoMsg_20_1 RankMsg;
        private PetDisplay petDisplay;
        /// <summary>
        /// Most recent model request; load callbacks for any other vo dispose their display instead
        /// of showing it.
        /// </summary>
        private TrumpVo loadingTrumpVo;
        /// <summary>
        /// Set on a type change and cleared only after a row is auto-selected, so an empty message
        /// keeps it pending for the next non-empty one.
        /// </summary>
        private Boolean isNew;
        public PetRankView()
        {
            RankNum = 10;
        }

        public override ViewLayer layerType
        {
            get {return ViewLayer.NoneLayer;}
        }
        protected override void Init()
        {
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();
            grid = FindInChild<UIGrid>("right/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/container");
            itemMode = FindChild("right/container/oncenter/0");
            // The template stays hidden; clones are activated one by one in setSingleRankInfo.
            itemMode.SetActive(false);
            addMore = FindChild("right/container/oncenter/z");
            // The trailing "z" entry requests the next page through TopListView.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = FindChild("right/self");
            left = FindChild("left");
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
            zizhiTips = FindChild("property/zizhiTips");
            property = FindChild("property");
            property.SetActive(false);
            FindInChild<Button>("left/btn_show").onClick = ShowProperty;

            // Prepares the shared skill tips panel and puts it and its children on the TopUI
            // layer.
            var go = FindChild("tipstalent");
            TrumpSkillTips.Instance.init(go);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }

        private void ShowProperty(GameObject obj)
        {
            // Uses the first trump and first role of the selected entry; this needs RankMsg set
            // and selectedPos inside its info list.
            var vo = TrumpLogic.CreateTrumpVo(RankMsg.info[selectedPos].trump[0], RankMsg.info[selectedPos].role[0].userid);
            Singleton<TrumpOperationView>.Instance.ShowOtherPet(vo);
            Singleton<TopListView>.Instance.CloseView();
        }

        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }
        private void SetRankInfo(ushort type, Proto.RankInfoMsg_20_1 msg)
        {
            List<PRank> rank = msg.info;
            Int32 index, count;
            // index holds the entry count and count walks from 0 to that count minus one.
            for (index = rank.Count, count = 0; count < index; count++)
            {
                // New rows are cloned only when there are more entries than rows, so extra pages
                // append rows and earlier rows are refilled in place.
                if (count >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // The index is zero-padded to four digits, for example 7 becomes "0007", and
                    // int.Parse in the click handlers turns it back into 7.
                    rankInfoList[count].name = string.Format("{0:d4}", count);
                    rankInfoList[count].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[count], rank[count], count);
            }
            // Repositions after the rows were activated so the grid lays out every visible row.
            grid.Reposition();
            setSelfRankInfo(msg);
            // Opening-server data gets no timestamp line; other lists show the current server time
            // in a localized format.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("PetRankView_300"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
        }
        private void setSelfRankInfo(Proto.RankInfoMsg_20_1 msg)
        {
            // A position of 0 means the player is not ranked, and the out-of-rank word is shown;
            // otherwise the number is shown, for example 15.
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                    NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }
        private void setSingleRankInfo(GameObject obj, PRank rank, Int32 index)
        {
            // Only the first trump and the first role of an entry are shown.
            PTrump pTrump = rank.trump[0];
            SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pTrump.trumpId);
            UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
            // The name is wrapped in NGUI underline markup, and the collider is resized so the
            // clickable area matches the new text.
            name.text = "[u]" + rank.role[0].name + "[-]";
            name.ResizeCollider();
            name.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            UILabel petName = NGUITools.FindInChild<UILabel>(obj, "petName");
            // A custom pet name takes precedence; an empty one falls back to the configured name.
            petName.text = TrumpLogic.GetPetName(pTrump.evolution, string.IsNullOrEmpty(pTrump.name) ? vo.name : pTrump.name, vo.title);
            UILabel zhanli = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            zhanli.text = pTrump.fightPoint.ToString();
            UILabel rankLabel = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite backGround = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite bg = NGUITools.FindInChild<UISprite>(obj, "bg");
            // Rows 0 to 2 show a medal sprite for ranks 1 to 3 and hide the number; later rows
            // show index plus one, so index 4 displays "5".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // The medal sprite is set only while the background is inactive and has no
                    // children, so an already visible medal is left as it is.
                    if (!backGround.gameObject.activeSelf && backGround.gameObject.gameObject.transform.childCount == 0)
                    {
                        backGround.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(backGround, true);
                    }
                    NGUITools.SetActive(rankLabel, false);
                    break;
                default:
                    rankLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(rankLabel, true);
                    NGUITools.SetActive(backGround, false);
                    break;
            }
            obj.SetActive(true);
            // The player's own row gets its own background; other rows alternate two backgrounds
            // by even or odd index.
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                bg.spriteName = "liebiaodi3";
            }
            else
            {
                bg.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }
        private void onNameClick(GameObject go)
        {
            // The name label's parent is the row, whose name is the entry index.
            int index = int.Parse(go.transform.parent.name);
            PRank rank = RankMsg.info[index];
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        private void disableAllRankInfo()
        {
            // Rows are hidden but kept, so a later SetRank refills them rather than cloning again.
            scrollView.ResetPosition();
            foreach (GameObject i in rankInfoList)
            {
                i.SetActive(false);
            }
        }
        private void SetSelectedPos(int pos)
        {
            // Parenting the highlight to the row makes it scroll with that row, and zero local
            // position places it at the row's origin.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }
        private void SetSelectedRoleInfo(int pos)
        {
            PRank rank = RankMsg.info[pos];
            // The left panel and the model are rebuilt only when the entry object changes;
            // currentPRank is updated either way.
            if (currentPRank != rank)
            {
                PTrump pTrump = rank.trump[0];
                uint trumpId = pTrump.trumpId;
                SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);

                FindInChild<UISprite>("left/top/icon").spriteName = UIUtils.GetAttTypeImageName(vo.type);
                FindInChild<UILabel>("left/top/lvl").text = Singleton<TrumpMode>.Instance.GetTrumplevel(pTrump);
                FindInChild<UILabel>("left/rname").text = string.IsNullOrEmpty(pTrump.name) ? vo.name : pTrump.name;

                // Builds the display vo from the trump data alone, unlike ShowProperty, which also
                // passes the owner's user id.
                var trumpVo = TrumpLogic.CreateTrumpVo(pTrump);
                loadTrumpModel(trumpVo);
            }
            currentPRank = rank;
        }
        private void showPetSkill(TrumpVo trump)
        {
            List<GameObject> go = new List<GameObject>();
            // Slot objects are named "1" to "4"; the press handler captures this trump so tips
            // describe the pet being shown.
            for (int i = 1; i <= 4; i++)
            {
                go.Add(FindChild("left/jineng/" + i));
                FindInChild<Button>("left/jineng/" + i).onPress = (GameObject gos, bool value) => { onPetSkillPress(gos, value, trump); };
            }

            var petSkillList = trump.normalSkillList;
            for (int i = 0; i < go.Count; i++)
            {
                UISprite image = NGUITools.FindInChild<UISprite>(go[i], "icon");
                image.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                UILabel label = NGUITools.FindInChild<UILabel>(go[i], "Label");
                // Slot 0 shows the talent skill; slots 1 to 3 show normal skills 0 to 2 when they
                // exist and are open, and otherwise show an empty icon with the label visible.
                if (i == 0)
                {
                    var talet = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                    image.spriteName = talet.icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    if (i <= petSkillList.Count && petSkillList[i - 1].isOpen)
                    {
                        image.spriteName = petSkillList[i - 1].skillInfo.icon.ToString();
                        NGUITools.SetActive(label, false);
                    }
                    else
                    {
                        image.spriteName = string.Empty;
                        NGUITools.SetActive(label, true);
                    }
                }
            }
        }

        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (null == trumpModelVo)
            {
                return;
            }
            if (value)
            {
                // The slot name minus one gives 0 to 3, the same numbering as the loop in
                // showPetSkill; for example, slot "3" gives index 2.
                int index = int.Parse(go.name) - 1;
                if (index >= 1)
                {
                    // Closed or missing normal skills show no tip on press, but release still
                    // closes the tips.
                    if (index <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[index - 1].isOpen)
                    {
                        // The x offset grows by 45 per slot, so index 2 gives -60 + 90 = 30, with
                        // y fixed at -100.
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[index - 1], index, -60 + index * 45, -100);
                    }
                }
                else
                {
                    // Only index 0 reaches this branch, so the offset is -60.
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + index * 55, -100);
                }

            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }

        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            // The old model is disposed first so that only one pet is displayed at a time.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            // Recording the request here lets the callback tell whether a newer selection started
            // while this model was loading.
            loadingTrumpVo = trumpModelVo;
            trumpModelVo.ModelLoadCallBack = display =>
            {
                if (trumpModelVo == loadingTrumpVo)
                {
                    onTrumpModelLoadBack(display);
                }
                else
                {
                    ((PetDisplay)display).Dispose();
                }
            };
            // The model arrives later through ModelLoadCallBack, not as the return value.
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Takes the display only when no model is held; loadTrumpModel clears petDisplay, so
            // the newest matching callback fills it.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }
        private void setModel()
        {
            // Mouse dragging rotates the model's first child at speed 3.
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3f;
            TrumpVo trump = (TrumpVo)petDisplay.GetVo();
            petDisplay.GoBase.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            // The yaw comes from the pet's configured show angle.
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trump.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            // Uniform scale from the pet config's model_radio2 value.
            petDisplay.GoBase.transform.localScale = new Vector3(trump.SysTrump.model_radio2, trump.SysTrump.model_radio2, trump.SysTrump.model_radio2);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            // The collider is turned off so the model does not take clicks meant for the UI.
            petDisplay.BoxCollider.enabled = false;
        }
        private void OnRoleRankInfoClick(GameObject obj)
        {
            // The row name is its four-digit index, parsed back into the position in RankMsg.info.
            int pos = int.Parse(obj.name);
            SetSelectedPos(pos);
        }
        public void SetRank(ushort type, Proto.RankInfoMsg_20_1 msg)
        {
            // A different type hides all rows and marks the next non-empty message for first-row
            // selection.
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            RankMsg = msg;
            this.type = type;
            // With no data yet, the page is requested through TopListView and a waiting view is
            // opened.
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                // The load-more entry appears only while pages remain; for example, page 1 of 3
                // shows it and page 3 of 3 hides it.
                addMore.SetActive((RankMsg.page < RankMsg.pageSum));
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                SetRankInfo(type, RankMsg);
                // An empty list hides both panels and the highlight, and shows TopListView's
                // empty-state object.
                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    if (init == false)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
        }
    }
}
