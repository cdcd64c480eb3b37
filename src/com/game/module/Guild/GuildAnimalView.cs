/*
 * Shows the guild animal's level, experience bar, three feed slots, an item-feed slot, its
 * attributes at the current and next level, and a player model carrying the animal's mount. On
 * open it asks GuildMode for the animal info and calls UpdateInfo, which fills every widget from
 * GuildMode.GuildAnimalInfo and the SysGuildAnimalVo row for its level. If that info is not there
 * yet, UpdateInfo asks the server again, shows the waiting view, and relies on the GuildMode
 * update event to call it again. The model loads asynchronously, so ShowMount runs both from the
 * load callback and from UpdateInfo, and acts only once both the model and animalConfig exist.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 宠物界面
    /// </summary>
    public class GuildAnimalView : BaseView<GuildAnimalView>
    {
        private UISlider expSlider;     //当前经验条

        private UILabel labExpPercent;  //经验百分比

        private UILabel labLevel;       //等级

        private GameObject modelPoint;  //模型所放

        /// <summary>
        /// Holds the three feed slot objects found as feed/1 to feed/3 in Init; UpdateInfo fills
        /// them by index 0 to 2.
        /// </summary>
        private List<GameObject> feedObjs;      //喂食

        /// <summary>
        /// Comes from GuildMode on every UpdateInfo; while it is null no widget is filled.
        /// </summary>
        private GuildAnimalMsg_31_63 animalInfo;        //家族动物信息

        private SysGuildAnimalVo animalConfig;          //家族对应配置

        /// <summary>
        /// 属性界面
        /// </summary>
        private GameObject Attr;

        private UILabel Times;

        private UILabel NowAttr;

        private UILabel NextAttr;

        #region 道具经验

        private Button btn_GoodsFeed;

        private UILabel GoodsCount;

        private UILabel AddCount;

        private UISprite hhhd;

        #endregion
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;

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

        public override string url
        {
            get
            {
                return "UI/Guild/GuildAnimalView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 215;
            }
        }

        /// <summary>
        /// Number of SysGuildAnimalVo config rows; UpdateAttrInfo treats a level equal to it as the
        /// top level.
        /// </summary>
        int Maxlvl;

        /// <summary>
        /// Total experience from all bag items of the feed item, set by SetGoodsInfo and shown in
        /// the item-feed confirmation.
        /// </summary>
        int AddExp;

        /// <summary>
        /// Bag count of the feed item as read by the last SetGoodsInfo call.
        /// </summary>
        int Count;

        /// <summary>
        /// Count times the item's value field; it is the figure shown on the item-feed slot.
        /// </summary>
        int Addp;

        /// <summary>
        /// Only looks up widgets, wires buttons and starts the model load; the widgets are filled
        /// later by UpdateInfo after the view opens.
        /// </summary>
        protected override void Init()
        {
            Attr = FindChild("Attr");
            FindInChild<Button>("rule").onClick = (go => { RulesView.instance.ShowWindow(this.panelID, null); });
            FindInChild<Button>("btn_close").onClick = (go => { CloseView(); });


            Times = FindInChild<UILabel>("Times");
            NowAttr = NGUITools.FindInChild<UILabel>(Attr, "Now");
            NextAttr = NGUITools.FindInChild<UILabel>(Attr, "Next");

            Attr = FindChild("Attr");
            expSlider = FindInChild<UISlider>("exp");
            labExpPercent = FindInChild<UILabel>("exp/label");
            labLevel = FindInChild<UILabel>("exp/propvalue");
            modelPoint = FindChild("bg");

            // The slot objects are looked up by their names 1, 2 and 3; FeedFun later parses these
            // same names back into the feed type.
            feedObjs = new List<GameObject>();
            for (int i = 1; i <= 3; i++)
            {
                GameObject feedObj = FindChild("feed/" + i);
                feedObjs.Add(feedObj);
            }

            // The fourth slot feeds with items from the bag instead of currency.
            btn_GoodsFeed = FindInChild<Button>("feed/4/btn_learn");
            btn_GoodsFeed.onClick = UseGoodsFeed;
            GoodsCount = FindInChild<UILabel>("feed/4/GoodsCount");
            AddCount = FindInChild<UILabel>("feed/4/contributeCount");

            hhhd = FindInChild<UISprite>("feed/4/hhhd");

            // The model is requested before any animal data is here, so its callback may run
            // before or after UpdateInfo.
            loadRoleModel();
            // With N rows in the config table, Maxlvl is N.
            Maxlvl = BaseDataMgr.instance.GetDataListByType<SysGuildAnimalVo>().Count;
        }

        /// <summary>
        /// The message is built from Count and AddExp as left by the last SetGoodsInfo; the request
        /// is sent only when the player confirms.
        /// </summary>
        private void UseGoodsFeed(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("GuildAnimalView_900") + Count + LanguageManager.GetWord("GuildAnimalView_1000") + AddExp + LanguageManager.GetWord("GuildAnimalView_1100"), "OK_CANCEL", ()=>
            {
                GuildMode.Instance.SendGoodsFeedAnimal();
            });
        }

        /// <summary>
        /// Works out what feeding all bag items of item 100625 would give and updates the item slot
        /// to match.
        /// </summary>
        private void SetGoodsInfo()
        {
            SysItemVo SysItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)100625);
            Count = GoodsMode.Instance.getGoodsCountInBag(100625);
            // The item's other and value fields are parsed as whole numbers and multiplied by the
            // bag count; with 3 items and other set to "20", AddExp is 60. A field that is not a
            // number makes int.Parse throw.
            AddExp = Count * int.Parse(SysItem.other);
            Addp = Count * int.Parse(SysItem.value);

            GoodsCount.text = Count.ToString();
            AddCount.text = Addp.ToString();

            // With no items in the bag the button is disabled, so UseGoodsFeed cannot offer a feed
            // of zero items.
            if (Count == 0)
            {
                btn_GoodsFeed.isEnabled = false;
            }
            else
            {
                btn_GoodsFeed.isEnabled = true;
            }

            //道具喂养红点显示
            NGUITools.SetActive(hhhd, GuildMode.Instance.isShowAnimalGoodsFeed);
        }


        /// <summary>
        /// Paired with CancelUpdateHandler, which removes the same delegate, so a closed view gets
        /// no more GuildMode events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += dataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= dataUpdate;
        }

        /// <summary>
        /// Both the animal info update and the item-feed update lead to a full redraw; other codes
        /// are ignored.
        /// </summary>
        private void dataUpdate(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_ANIMAL_INFO)
            {
                UpdateInfo();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_ANIMAL_GOODS_FEED)
            {
                UpdateInfo();

            }
        }

        /// <summary>
        /// Disposing and nulling the model makes loadRoleModel build a new one the next time Init
        /// runs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            if(RoleModel!=null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public RoleDisplay RoleModel;

        /// <summary>
        /// 加载人物模型
        /// </summary>
        private void loadRoleModel()
        {
            // A new model is built only when none exists or its base object is gone, so a live
            // model is not built twice.
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                // The model uses the player's own job; the call returns before loading ends and
                // LoadRoleCallBack finishes the setup.
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack);
            }
        }

        public void LoadRoleCallBack(GameObject go)
        {
            // If the view closed before the load ended, the loaded object is destroyed so it is
            // not left in the scene.
            if (!IsOpened && go != null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // The model is placed under the bg object at its origin.
                RoleModel.GoBase.transform.parent = modelPoint.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turns the model 160 degrees about the vertical axis.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(160, Vector3.up);

                // The cloth collider is disabled and every child of the cloth object is hidden
                // before ShowMount puts the mount on.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Runs the mount setup here in case UpdateInfo ran before the model had loaded.
                ShowMount();
            }
        }


        /// <summary>
        /// Requests fresh animal info, then draws from whatever GuildMode holds now; the reply
        /// arrives through dataUpdate.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GuildMode>.Instance.GetGuildAnimalInfo();
            base.HandleAfterOpenView();
            UpdateInfo();
        }

        //设置喂养次数
        private void SetTimes(int bless)
        {
            // Subtraction happens before string joining, so with bless 5 and NowFeedTime 2 the
            // label reads 3/5, the feeds left out of the total.
            Times.text = bless - GuildMode.Instance.NowFeedTime + "/" + bless;
        }
        private void UpdateAttrInfo()
        {
            SysGuildAnimalVo NowVo = null; ;
            SysGuildAnimalVo NetVo = null;

            // Equal to the config row count means there is no next row to fetch, so only the
            // current one is loaded; NetVo then stays null.
            if (animalInfo.lvl == Maxlvl)
            {
                NowVo = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>((uint)animalInfo.lvl);
            }
            else
            {
                NowVo = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>((uint)animalInfo.lvl);
                NetVo = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>((uint)(animalInfo.lvl + 1));
            }

            Dictionary<PropertyConst, int> NowDic = new Dictionary<PropertyConst, int>();

            string NowA = String.Empty;
            string NextA = String.Empty;

            if (NowVo == null)
            {
                return;
            }
            // Maps each current-level attribute to its value so the next-level rows can be shown
            // as differences from it.
            NowDic = GuildMode.Instance.GetAttrSetPropertyDic(NowVo.attr);


            for (int i = 0; i < NowVo.attr.Length; i++)
            {
                NowA = NowA + VoUtils.GetAttrStr2(NowVo.attr[i]) + "\n";
            }
            NowAttr.text = NowA;

            // Each next-level attribute row is read as property id, a format flag and a value;
            // only properties the current level also has are listed.
            if (NetVo != null)
            {
                NextAttr.color = ColorConst.GREEN_COLOR;
                uint[][] forecastArr = NetVo.attr;
                for (int j = 0; j < forecastArr.Length; j++)
                {
                    //于缓存属性进行筛选计算
                    if (NowDic.ContainsKey((PropertyConst)(int)forecastArr[j][0]))
                    {
                        // A flag of 1 shows the difference as a percentage; any other flag shows
                        // it as a plain number.
                        if (forecastArr[j][1] == 1)
                        {
                            NextA += "+" + VoUtils.GetAttrPercent(forecastArr[j][2] - (ulong)NowDic[(PropertyConst)(int)forecastArr[j][0]]) + "\n";
                        }
                        else
                        {
                            // With a current value of 100 and a next value of 150 the line reads
                            // +50.
                            NextA += "+" + (forecastArr[j][2] - (ulong)NowDic[(PropertyConst)(int)forecastArr[j][0]]) + "\n";
                        }
                    }
                    

                }
                NextAttr.text = NextA;
            }
            else
            {
                // At the top level the next-attribute label turns white and shows a fixed text
                // instead of differences.
                NextAttr.color = Color.white;
                NextAttr.text = LanguageManager.GetWord("GuildAnimalView_1200");

            }
             
        }

        /// <summary>
        /// updateInfo
        /// </summary>
        private void UpdateInfo()
        {
            // Runs on open and on each GuildMode update, so every widget is rebuilt from the
            // latest data.
            animalInfo = GuildMode.Instance.GuildAnimalInfo;
            // No data yet: the request is sent again and the waiting view covers the screen until
            // dataUpdate calls back here.
            if (animalInfo == null)
            {
                GuildMode.Instance.GetGuildAnimalInfo();
                Singleton<WaitingView>.Instance.OpenView();
                return;
            }

            //道具经验信息
            SetGoodsInfo();

            // Configs are keyed by level, so the row for the current level gives this level's
            // costs, contribution, experience cap, mount and scale.
            animalConfig = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(animalInfo.lvl);
            labLevel.text = string.Format("Lv.{0}", animalInfo.lvl);
            //升到下一级
            if (BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(animalInfo.lvl + 1) != null)
            {
                labExpPercent.text = string.Format("{0}/{1}", animalInfo.exp, animalConfig.exp);
            }
            else
            {
                labExpPercent.text = LanguageManager.GetWord("GuildAnimalView_100");
            }
            // The bar is the current experience over the level's cap; 300 of 1200 gives 0.25, and
            // it is still set at the top level where the label shows a fixed text.
            expSlider.value = ((float)animalInfo.exp * 1) / animalConfig.exp;
            // The first slot feeds at once, while the other two ask for confirmation first; each
            // slot reads its contribution and its cost type and amount from the config row at the
            // same index.
            UpdateFeedItem(0, feedObjs[0], LanguageManager.GetWord("GuildAnimalView_200"), animalConfig.contribut[0], 0, animalConfig.cost[0][0], animalConfig.cost[0][1], false);
            UpdateFeedItem(1, feedObjs[1], LanguageManager.GetWord("GuildAnimalView_300"), animalConfig.contribut[1], 0, animalConfig.cost[1][0], animalConfig.cost[1][1], true);
            UpdateFeedItem(2, feedObjs[2], LanguageManager.GetWord("GuildAnimalView_400"), animalConfig.contribut[2], 0, animalConfig.cost[2][0], animalConfig.cost[2][1], true);

            SysGuildAnimalVo NowAnimal = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(animalInfo.lvl);

            // The level's bless value is the feed limit shown in the times label.
            SetTimes((int)NowAnimal.bless);
            // Applies the mount for the new level in case the model is already loaded.
            ShowMount();

            UpdateAttrInfo();
        }

        private void ShowMount()
        {
            // Does nothing until both the model and a level config exist; whichever of the model
            // load and UpdateInfo comes last does the work.
            if (RoleModel != null && RoleModel.GoCloth != null && animalConfig != null)
            {
                // model_radio is read as a percentage, so 150 gives a scale of 1.5 on each axis.
                RoleModel.GoBase.transform.localScale = new Vector3(((float)animalConfig.model_radio / 100), (float)animalConfig.model_radio / 100, (float)animalConfig.model_radio / 100);
                RoleModel.ChangeMount(animalConfig.mount_id, (byte)animalConfig.mount_stage, 0, 0);
            }
        }

        /// <summary>
        /// 更新喂食item
        /// </summary>
        private void UpdateFeedItem(int index, GameObject item, string name, uint contri, uint gray, uint costType, uint costValue, bool isAlert = false)
        {
            NGUITools.FindInChild<UILabel>(item, "name").text = name;
            NGUITools.FindInChild<UILabel>(item, "contribute").text = string.Format(LanguageManager.GetWord("GuildAnimalView_500"), contri);
            NGUITools.FindInChild<UILabel>(item, "btn_learn/label").text = costValue.ToString();
            NGUITools.FindInChild<UISprite>(item, "btn_learn/icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)costType);
            Button button = NGUITools.FindInChild<Button>(item, "btn_learn");

            // The button is disabled once the times count in TimesInfo equals the level's bless;
            // if TimesInfo is null the button keeps its earlier state.
            var ani = BaseDataMgr.instance.GetDataById<SysGuildAnimalVo>(animalInfo.lvl);
            if (GuildMode.Instance.TimesInfo != null)
            {
                button.isEnabled = !(GuildMode.Instance.TimesInfo.times == ani.bless);
            }

            
            uint CostCount = 0;
            string CostIcon = String.Empty;
            // Cost type 10 and cost type 1 each choose a word shown after the amount in the
            // confirmation; any other type leaves it empty.
            if (ani.cost[index][0] == 10)
            {
                CostIcon = LanguageManager.GetWord("GuildAnimalView_1300");
            }
            else if (ani.cost[index][0] == 1)
            {
                CostIcon = LanguageManager.GetWord("GuildAnimalView_1400");
            }

            CostCount = ani.cost[index][1];


            // The handler is replaced on every refresh, so a click always uses the costs of the
            // latest level.
            button.onClick = (go) =>
            {
                if (isAlert)
                {
                    // When the cost word equals this text, the player's bound diamonds must cover
                    // the cost before the confirmation shows; if they do not, a message shows and
                    // nothing is sent.
                    if (CostIcon == LanguageManager.GetWord("GuildAnimalView_1500"))
                    {
                        if (MeVo.instance.bindingDiamond < CostCount)
                        {
                            MessageManager.Show(LanguageManager.GetWord("GuildAnimalView_1600"));
                            return;
                        }
                        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GuildAnimalView_1700") + CostCount + CostIcon + "\n",
                       "GuildFeed",
                       () =>
                       {
                           FeedFun(go);
                       });
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GuildAnimalView_1800") + CostCount + CostIcon + "\n",
                      "GuildFeed",
                      ()=>
                      {
                          FeedFun(go);
                      });
                    }

                }
                else
                {
                    FeedFun(go);
                }
            };
        }

        private void FeedFun(GameObject go)
        {
            // The button's parent is the slot object named 1, 2 or 3, so a click in feed/2 sends
            // type 2.
            byte type = byte.Parse(go.transform.parent.transform.name);

            GuildMode.Instance.FeedGuildAnimal(type);
            // The waiting view stays open until the reply leads to a redraw.
            Singleton<WaitingView>.Instance.OpenView(); 
        }


    }





}
