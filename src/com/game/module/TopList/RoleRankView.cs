/*
 * Shows one ranking list inside the top-list window: a scrollable column of rows on the right and,
 * on the left, a 3D model and details for the selected row. The outer window calls SetRank with a
 * ranking type and a server message. SetRank then fills the header, the rows and the player's own
 * position, and selects the first row when the type has changed. A row click or name click turns
 * the row's GameObject name back into an index into the stored message. That index is used to
 * rebuild the left panel or to open another player's info view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.TopList
{
    internal class RoleRankView : BaseView<RoleRankView>
    {
        #region 界面显示

        /// <summary>
        /// Pool of row objects cloned from the template; rows are reused across refreshes, and
        /// index i always matches entry i of the current message.
        /// </summary>
        private List<GameObject> rankInfoList;  //排行榜显示的信息

        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index of the highlighted row in RankMsg.info, used by the show button.
        /// </summary>
        private Int32 selectedPos;
        private readonly Int32 RankNum = 10;

        #region 屏幕左侧
        private GameObject left;            //屏幕左侧显示内容
        private GameObject role;            //模型
        private SpinWithMouse spin;         //灵敏调整
        #endregion

        #region 屏幕右侧
        private GameObject rightObj;        //屏幕右侧
        private GameObject itemMode;        //所有的条目模板
        private GameObject addMore;         //留到更多条目使用
        private UIGrid grid;
        private UIScrollView scrollView;
        #endregion

        #region 拨动切换排行信息
        /// <summary>
        /// Last entry whose model was built; compared by reference so reselecting the same entry
        /// skips rebuilding the model.
        /// </summary>
        private PRank currentPRank;     //记录当前显示的PRank
        #endregion

        #endregion

        #region 排行榜基本信息
        private UILabel name;
        private UILabel lv;
        private UILabel sprVip;
        private UILabel zhanli;
        private UILabel timeLabel;
        /// <summary>
        /// Ranking type currently displayed; a change triggers clearing rows and reselecting the
        /// first entry.
        /// </summary>
        private UInt16 type;
        #endregion

        /// <summary>
        /// Becomes true the first time a non-empty list is shown, so the scroll view is reset only
        /// once at that point.
        /// </summary>
        private bool init;              //是否第一次初始化

        private GameObject vipGo;       //vip图标
        private Button btnShow;         //查看按钮

        private Proto.RankInfoMsg_20_1 RankMsg;            //当前排行榜信息
        /// <summary>
        /// Set when the type changes and cleared only after a non-empty list auto-selects row 0; it
        /// survives null or empty messages for the new type.
        /// </summary>
        private bool isNew;

        public override ViewLayer layerType      //层级
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        protected override void Init()
        {
            // Type 0 means no type yet, so the first SetRank call with any other type counts as a
            // type change.
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();

            grid = FindInChild<UIGrid>("right/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/container");
            itemMode = FindChild("right/container/oncenter/0");
            // The template stays hidden; only its clones are shown.
            itemMode.SetActive(false);
            addMore = FindChild("right/container/oncenter/z");
            btnShow = FindInChild<Button>("left/btn_show");
            btnShow.onClick = ShowOnClick;
            // The "more" entry asks the outer window for the next page, which later comes back
            // through SetRank.
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;


            self = FindChild("right/self");
            left = FindChild("left");
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            name = FindInChild<UILabel>("left/rname");
            lv = FindInChild<UILabel>("left/lvl");
            vipGo = FindChild("left/btn_vip");
            sprVip = FindInChild<UILabel>("left/btn_vip/Label");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
        }

        /// <summary>
        /// 显示更多排行
        /// </summary>
        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// 设置表头显示描述
        /// </summary>
        /// <param name="type"></param>
        private void SetRankTitle(UInt16 type)
        {
            // Picks the column header text by ranking type; a type not listed here keeps whatever
            // header text was already set.
            if (type == 2)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_100");
            }
            else if (type == 1)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_200");
            }
            else if (type == 4)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_300");
            }
            else if (type == 5)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_400");
            }
            else if (type == 81)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_410");
            }
            else if (type == 82)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_411");
            }
            else if (type == 83)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_412");
            }
            else if (type == 84)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_700");
            }
            else if (type == 6)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_800");
            }
            else if (type == 7)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_900");
            }
            else if (type == 10)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1000");
            }
            else if (type == 8)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1100");
            }
            else if (type == 9)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1200");
            }
            else if (type == 11)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1300");
            }
            else if (type == 13)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1400");
            }
            else if (type == 12)
            {
                FindInChild<UILabel>("right/fenlei/zhanli").text = LanguageManager.GetWord("RoleRankView_1500");
            }
        }


        /// <summary>
        /// 设置排行榜信息
        /// </summary>
        /// <param name="type">排行榜类型</param>
        /// <param name="msg">排行消息</param>
        private void SetRankInfo(UInt16 type, Proto.RankInfoMsg_20_1 msg)
        {
            List<PRank> lstPRank = msg.info;
            // Rows are created lazily only when the message has more entries than the pool, so
            // later pages reuse and extend the same rows.
            for (int i = 0, count = lstPRank.Count; i < count; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // Row names carry their index as four digits (for example index 7 becomes
                    // "0007"); the click handlers parse this back with int.Parse, so the format
                    // must stay numeric.
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }

                setSingleRankInfo(type, rankInfoList[i], lstPRank[i], i);
            }

            // Rows left from a longer earlier list are not hidden here; only disableAllRankInfo,
            // called on a type change, hides them.
            grid.Reposition();
            setSelfRankInfo(msg);
            // Opening-period data shows no update time; otherwise the label shows the current
            // server time.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("RoleRankView_500"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
        }

        /// <summary>
        /// 设置自己的排行榜信息
        /// </summary>
        /// <param name="msg"></param>
        private void setSelfRankInfo(Proto.RankInfoMsg_20_1 msg)
        {
            // A position of 0 means the player is not ranked, so a localized "out of rank" text is
            // shown instead of a number.
            if (msg.pos != 0)
            {
                self.FindInChild<UILabel>("numvalue").text = msg.pos.ToString();
            }
            else
            {
                self.FindInChild<UILabel>("numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }

        /// <summary>
        /// 设置单个排行榜条目信息
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="rank"></param>
        /// <param name="index"></param>
        private void setSingleRankInfo(UInt16 type, GameObject obj, PRank rank, Int32 index)
        {
            var name = obj.FindInChild<UILabel>("name");
            name.text = rank.role[0].name;
            // Wraps the name in NGUI underline markup; the collider is then resized to the new
            // text so the clickable area matches the name.
            name.text = "[u]" + rank.role[0].name + "[-]";
            name.ResizeCollider();
            name.GetComponent<UIWidgetContainer>().onClick =onNameClick;

            // 战力
            UILabel label = obj.FindInChild<UILabel>("zhanli");
            // The value column depends on type: type 4 shows a stage name, type 1 a
            // reborn-adjusted level, type 6 a title through the dungeon tree entry, and every
            // other type shows the first data value formatted as a fight number.
            if (type == 4)
            {
                label.text = BaseDataMgr.instance.GetDataById<SysThroughVo>((UInt32)rank.data[0]).name;
            }
            else if (type == 1)
            {
                label.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetShowLv((Int32)rank.data[0]);
            }
            else if (type == 6)
            {
                SysDungeonTreeVo dungeonSys = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((UInt32)rank.data[0]);
                // If the dungeon tree entry is missing, the cell is blanked rather than keeping a
                // value from the row's previous use.
                if (dungeonSys != null)
                {
                    label.text = BaseDataMgr.instance.GetDataById<SysTitleVo>((UInt32)dungeonSys.get_title).name;
                }
                else
                {
                    label.text = string.Empty;
                }
            }

            //其他排行榜
            else
            {
                label.text = StringUtils.formatFight(rank.data[0]);
            }

            //vip部分
            var vip = obj.FindInChild<UISprite>("vip");
            vip.spriteName = UIUtils.GetVipSpriteName(rank.role[0].vip);
            // The VIP icon is hidden for type 4 and for players with VIP level 0.
            vip.SetActive(type != 4 && rank.role[0].vip > 0);

            //修正部分
            var rankLabel = obj.FindInChild<UILabel>("num");
            var bg = obj.FindInChild<UISprite>("background");


            var bgb = obj.FindInChild<UISprite>("bg");
            
            // The top three rows (index 0 to 2) use rank sprites 1 to 3 instead of a number; for
            // example index 2 passes 3 to GetRankSprite. Every other row shows index + 1 as text.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // The sprite is set only while the background is hidden and has no children,
                    // so an already shown top-three background is left as it is.
                    if (!bg.gameObject.activeSelf && bg.gameObject.gameObject.transform.childCount == 0)
                    {
                        bg.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        bg.SetActive(true);
                    }
                    rankLabel.SetActive(false);
                    break;
                default:
                    rankLabel.text = (index + 1).ToString();
                    rankLabel.SetActive(true);
                    bg.SetActive(false);
                    break;
            }
            obj.SetActive(true);
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                obj.FindInChild<UILabel>("vipLabel").SetActive(false);
            }
            // The player's own row gets its own background; other rows alternate two backgrounds
            // by even and odd index.
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                bgb.spriteName = "liebiaodi3";
            }
            else
            {
                bgb.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }


        /// <summary>
        /// 查看角色信息
        /// </summary>
        private void onNameClick(GameObject go)
        {
            // The label's parent is the row, whose name is its index in RankMsg.info.
            int tag = int.Parse(go.transform.parent.name);
            var rank = RankMsg.info[tag ];
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            // Opening the other player's info closes the whole top-list window.
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// 查看角色信息
        /// </summary>
        private void ShowOnClick(GameObject go)
        {
            var rank = RankMsg.info[selectedPos];
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        #region 左侧装扮信息相关

        /// <summary>
        /// 将所有的排行榜设置隐藏
        /// </summary>
        private void disableAllRankInfo()
        {
            // Resets the scroll before hiding rows, so a new type starts at the top.
            scrollView.ResetPosition();
            foreach (GameObject rankInfo in rankInfoList)
            {
                rankInfo.SetActive(false);
            }
        }

        /// <summary>
        /// 设置高亮显示条目
        /// </summary>
        /// <param name="pos">条目位置</param>
        private void SetSelectedPos(Int32 pos)
        {
            // The single highlight object is moved under the chosen row at local origin, so it
            // scrolls with that row.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        /// <summary>
        /// 根据角色VIP等级设置VIP图标背景和高亮
        /// </summary>
        /// <param name="rank"></param>
        private void UpdateVipSpriteByVIPLevel(PRank rank)
        {
            // The sprite suffix groups VIP levels in fives: levels 0 to 4 give 1, and level 7
            // gives 7/5+1 = 2, so 7 becomes "VIP_background2".
            vipGo.gameObject.FindChild("background").GetComponent<UISprite>().spriteName =
                "VIP_background" + (rank.role[0].vip / 5 + 1);
            vipGo.gameObject.FindChild("hightlight").GetComponent<UISprite>().spriteName =
                "VIP_hightlight" + (rank.role[0].vip / 5 + 1);
        }


        /// <summary>
        /// 设置高亮信息
        /// </summary>
        /// <param name="pos"></param>
        private void SetSelectedRoleInfo(Int32 pos)
        {
            PRank p = RankMsg.info[pos];

            // Looks for a config entry matching this ranking type and the entry's rank position
            // with a nonzero show type. Its show list is indexed by job - 1, so job 1 reads
            // show[0].
            List<SysListActivityVo> list = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>();
            SysListActivityVo tempSys = null;
            UInt32 tempWingID = 0;
            foreach (SysListActivityVo sys in list)
            {
                if (sys.type == RankMsg.type && sys.rank == p.pos && sys.show_type != 0)
                {
                    tempSys = sys;
                    tempWingID = tempSys.show[p.role[0].job - 1];
                    break;
                }
            }

            // The model and labels are rebuilt only when a different entry is selected.
            if (currentPRank != p)
            {
                RoleDisplay RoleModel = new RoleDisplay();

                // Without a matching config entry, the model uses the player's own fashion and
                // wing.
                if (tempSys == null)
                {
                    RoleModel.CreateRole(p.role[0].job, (Byte)p.role[0].weapon, p.role[0].weaponStar, p.role[0].fashion, 0,
                        p.role[0].wing, 0, (GameObject obj) =>
                        {
                            LoadRoleImage(RoleModel, obj);
                        });
                }
                else
                {
                    // Show type 1 puts the configured item in place of the fashion, and show type
                    // 5 puts it in place of the wing; other show types leave both as they are.
                    RoleModel.CreateRole(p.role[0].job, (Byte)p.role[0].weapon, p.role[0].weaponStar, tempSys.show_type == 1 ? tempWingID : p.role[0].fashion, 0,
                        tempSys.show_type == 5 ? tempWingID : p.role[0].wing, 0, (GameObject obj) =>
                        {
                            LoadRoleImage(RoleModel, obj);
                        });
                }
                name.text = p.role[0].name;
                zhanli.text = p.role[0].fightpoint.ToString();
                lv.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetShowLv(p.role[0].lvl);
                sprVip.text = UIUtils.GetVipSpriteName(p.role[0].vip);
                sprVip.transform.localPosition = new Vector3(11, 1, 0);
                sprVip.spacingX = -5;
                vipGo.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && p.role[0].vip > 0);
                UpdateVipSpriteByVIPLevel(p);
            }

            // Stored even when nothing was rebuilt, so the reference check stays current.
            currentPRank = p;
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="RoleModel"></param>
        /// <param name="obj"></param>
        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            // Runs as the model-creation callback and removes any model shown before.
            if (role != null)
            {
                GameObject.Destroy(role);
                role = null;
            }

            //IsClose为false, 但IsOpened不为真是会出现的情况
            if (!IsOpened)
            {
                // If the view is no longer open when loading finishes, the new model is disposed
                // instead of being attached.
                RoleModel.Dispose();
                return;
            }

            role = obj;
            role.transform.parent = FindChild("left/modelbg/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            // Turned 180 degrees about the vertical axis and enlarged by 1.2 inside the container;
            // the spin control rotates the model's first child.
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            role.transform.localScale *= 1.2f;
            spin.target = role.transform.GetChild(0);

            // Disabling the model's collider keeps it from taking clicks meant for the view.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
        }


        /// <summary>
        /// 显示角色信息 
        /// </summary>
        /// <param name="obj">条目模板</param>
        private void OnRoleRankInfoClick(GameObject obj)
        {
            // The row name parsed here is the four-digit index assigned in SetRankInfo.
            int tag = int.Parse(obj.name);
            SetSelectedPos(tag);
        }

        #endregion

        /// <summary>
        /// 设定当前排行榜信息
        /// </summary>
        /// <param name="type">排行榜类型</param>
        /// <param name="msg">设定消息</param>
        public void SetRank(UInt16 type, Proto.RankInfoMsg_20_1 msg)
        {
            // On a type change, rows are hidden now so leftovers from the previous type do not
            // stay visible behind a shorter list.
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }
            RankMsg = msg;

            this.type = type;
            // A null message means no data yet. The view hides the "more" entry, asks the outer
            // window to load a page and shows the waiting view until SetRank is called again.
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                // The "more" entry is offered only while pages remain, for example page 2 of 3
                // shows it and page 3 of 3 hides it.
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);

                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);

                SetRankTitle(type);
                SetRankInfo(type, RankMsg);

                // Row 0 is auto-selected only for a new type, so loading extra pages keeps the
                // current selection.
                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    //第一次排序，同时更新了当前排行榜选中值和当前排行榜信息，做了下面的操作
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    //没有玩家情况
                    spin.gameObject.SetActive(false);
                    // With an empty list, both panels and the highlight are hidden and the outer
                    // window's empty-state object is shown.
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);

                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            // In TW_CHECK mode the VIP text on the left is always hidden, whatever branch ran
            // above.
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                sprVip.SetActive(false);
            }
        }
    }
}
