/*
 * Shows one floor of a layered challenge, using the info message held by ShenMoDianMode: the
 * defender's name, HP, model and pets, the first killer, the reward for this floor and the next,
 * and the remaining attempts. After opening, the view asks ShenMoDianControl for info and shows
 * any rewards from a finished fight. It redraws when the mode raises code 1001 (a new floor) or
 * 1002 (a changed attempt count). The arrow buttons ask for the floor next to the one shown, and
 * the challenge button leaves for the fight scene. A RoleDisplay for the defender is created for
 * each new floor and disposed when the floor changes or the view is cleared.
 */
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.login.rolecreate;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.ShenMoDian
{
    public class ShenMoDianView : BaseView<ShenMoDianView>
    {
        public override string url
        {
            get { return "UI/ShenMoDian/ShenMoDianView.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override int panelID
        {
            get { return 121; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public UILabel lab_attk_name;
        public UILabel lab_defName;
        public ItemAsynCreater curr_reward;
        public UILabel lab_passCount;
        public Button btn_pk;
        public ItemAsynCreater next_reward;
        public GameObject modelContianer;
        public UISlider bar_hp;
        public UILabel lab_floor;
        public Button btn_close;

        public Button btn_addNum;

        public UILabel lab_hurtAdd;
        public UILabel lab_firstKill;
        public UILabel lab_challengeNum;
        public UISprite sp_head;
        GameObject reborn, noReborn;

        GameObject killed;

        Button btn_left;
        Button btn_right;
        /// <summary>
        /// Four pet slots, filled in Init from two groups of two. CreatePetList writes trumps into
        /// them by position.
        /// </summary>
        public List<GameObject> petList;

        RoleDisplay role;
        SpinWithMouse spin;

        /// <summary>
        /// Reward row of the floor shown; InitReward sets it, and the next floor's row is looked up
        /// as its id + 1.
        /// </summary>
        SysChallengeGodReward rewardVO;

        public ShenMoDianView()
        {
            petList = new List<GameObject>();
        }
        protected override void Init()
        {
            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            this.lab_attk_name = this.FindInChild<UILabel>("lab_attk_name");
            this.lab_defName = this.FindInChild<UILabel>("lab_defName");
            this.curr_reward = this.FindChild("curr_reward").AddMissingComponent<ItemAsynCreater>();
            this.curr_reward.itemTemplete = this.FindChild("curr_reward/item");
            this.lab_passCount = this.FindInChild<UILabel>("lab_passCount");
            this.btn_pk = this.FindInChild<Button>("btn_ok");
            this.next_reward = this.FindChild("next_reward").AddMissingComponent<ItemAsynCreater>();
            this.next_reward.itemTemplete = this.FindChild("next_reward/item");
            this.modelContianer = this.FindChild("modelContianer");
            this.spin = this.modelContianer.GetComponent<SpinWithMouse>();
            this.bar_hp = this.FindInChild<UISlider>("bar_hp");
            this.lab_floor = this.FindInChild<UILabel>("lab_floor");
            this.btn_close = this.FindInChild<Button>("btn_close");
            this.reborn = this.FindChild("reborn");
            this.noReborn = this.FindChild("noReborn");
            this.btn_addNum = this.FindInChild<Button>("btn_addNum");

            this.lab_hurtAdd = this.FindInChild<UILabel>("lab_hurtAdd");
            this.lab_firstKill = this.FindInChild<UILabel>("lab_firstKill");
            this.lab_challengeNum = this.FindInChild<UILabel>("lab_challengeNum");
            this.sp_head = this.FindInChild<UISprite>("sp_head");
            this.killed = this.FindChild("killed");
            this.btn_left = this.FindInChild<Button>("arrowBtn/left");
            this.btn_right = this.FindInChild<Button>("arrowBtn/right");
            // A view opened again is a new layout: the pets of the one destroyed go.
            petList.Clear();
            // Every slot must have a "trump" child with a TrumpContainer, because SetPetInfo reads
            // that component without checking for it.
            petList.Add(FindChild("pet/group1/item1"));
            petList.Add(FindChild("pet/group1/item2"));
            petList.Add(FindChild("pet/group2/item1"));
            petList.Add(FindChild("pet/group2/item2"));
            for (int i = 0; i < petList.Count; i++)
            {
                petList[i].FindChild("trump").AddMissingComponent<TrumpContainer>().initContainer();
            }
         
            this.btn_close.onClick = (e) =>
            {
                this.CloseView();
            };
            this.btn_pk.onClick = OnChallenge;
            btn_addNum.onClick = OnAddNumClick;
            btn_left.onClick = OnBtnLeftClick;
            btn_right.onClick = OnBtnRightClick;
            // Clicking the first killer's head opens that player's info, handled by
            // OnShowKillerInfo.
            sp_head.GetComponent<UIWidgetContainer>().onClick = OnShowKillerInfo;
        }



        protected override void HandleAfterOpenView()
        {
            // Requests floor info with 0. The reply arrives later through DataUpdated with code
            // 1001.
            Singleton<ShenMoDianControl>.Instance.ReqInfo(0);
            ChallengeGodResultMsg_64_2 msg = Singleton<ShenMoDianMode>.Instance.ResultMsg;
            // Rewards kept from the last fight are queued into the shared new-items alert, then
            // shown together by addComplete.
            if (msg != null && msg.reward.Count > 0)
            {
                foreach (var item in msg.reward)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(item.id, item.count, item.bind);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }

            // Cleared so the same rewards are not shown again the next time the view opens.
            Singleton<ShenMoDianMode>.Instance.ResultMsg = null;

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ShenMoDianMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShenMoDianMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // 1001 redraws the whole floor, including the attempt count. 1002 redraws only the
                // attempt count and the add button.
                case 1001:
                    SetInfo();
                    UpdateArrowBtn();
                    break;
                case 1002:
                    UpdateBuyNum();
                    break;
            }
        }

        void OnShowKillerInfo(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (msg != null && msg.firstKiller.Count > 0)
            {
                // Clicking your own head does nothing. For anyone else, their info view opens and
                // this view closes.
                if (msg.firstKiller[0].id == MeVo.instance.Id)
                {
                    return;
                }
                Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(msg.firstKiller[0].id);
                this.CloseView();
            }
        }

        void OnBtnLeftClick(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (msg != null)
            {
                // Asks for the floor next to the one on screen, not the player's current floor.
                // UpdateArrowBtn hides an arrow at either end, so the request stays within the
                // floors it allows.
                Singleton<ShenMoDianControl>.Instance.ReqInfo(msg.layer - 1);
            }
        }

        void OnBtnRightClick(GameObject go)
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (msg != null)
            {
                Singleton<ShenMoDianControl>.Instance.ReqInfo(msg.layer + 1);
            }
        }

        void UpdateArrowBtn()
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;
            if (msg != null)
            {
                // Left shows from floor 2 up and right shows up to floor 49. On floor 1 only right
                // is shown, and on floor 50 only left.
                btn_left.SetActive(msg.layer > 1);
                btn_right.SetActive(msg.layer < 50);
            }
        }

        /// <summary>
        /// Set by SetInfo for the floor shown and read by SetPetInfo to hide the pet HP bars on
        /// cleared floors.
        /// </summary>
        bool isPass = false;
        void SetInfo()
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;

            // buffAdd is sent in hundredths of a percent, so 250 shows as 2.5%.
            this.lab_hurtAdd.text = LanguageManager.GetWord("ShenMoDianView_100") + "[9CFF00]" + (msg.buffAdd / 100f) + "%";
            this.lab_passCount.text = LanguageManager.GetWord("ShenMoDianView_200") + "[9CFF00]" + msg.passNum;
            this.lab_floor.text = LanguageManager.GetWord("ShenMoDianView_300") + msg.layer + LanguageManager.GetWord("ShenMoDianView_400");
            // A floor below the player's current one counts as passed and shows the killed mark.
            // The challenge button appears only on the current floor, curLayer.
            isPass = msg.layer < msg.curLayer;
            this.btn_pk.SetActive(msg.layer == msg.curLayer);
            killed.SetActive(isPass);
            // The attempt count is redrawn here too, so a 1001 update covers it without a separate
            // 1002.
            UpdateBuyNum();
            if (msg.defendRole.Count > 0)
            {
                PChallengeGodRole role = msg.defendRole[0];
                string name = role.robot.name;
                if (string.IsNullOrEmpty(name))
                {
                    // A defender with no name gets one made from its sex and user id, and it is
                    // shown as "[server]name".
                    name = Singleton<RoleRandomNameMode>.Instance.getRandomName(role.robot.sex, role.robot.userid);
                }
                this.lab_defName.text = string.Format("[{0}]{1}", role.serverId, name);
                // HP shows only from the current floor up. For example, 300 of 1200 HP fills the
                // bar to 0.25.
                bar_hp.SetActive(msg.layer >= msg.curLayer);
                bar_hp.value = (float)role.robot.attr.hpCur / role.robot.attr.hpFull;

                // isPass is already set by this point, so the pets' HP bars follow the floor's
                // passed state.
                CreatePetList(role.robot.trumpList);
                // The previous defender model is disposed before the new one is made, so changing
                // floors does not pile up models. OnModelLoadComplete places the new model once it
                // loads.
                if (this.role != null)
                {
                    this.role.Dispose();
                    this.role = null;
                }
                this.role = new RoleDisplay();
                this.role.CreateRole(role.robot.job, role.robot.weapon, role.robot.weaponStar, role.robot.fashion, 0, role.robot.wing, 0, new Com.Game.Module.Role.ModelControl(OnModelLoadComplete), 1, false, false);
                btn_pk.isEnabled = true;
            }
            else
            {
                // With no defender, the HP bar is hidden, a localized placeholder name is shown
                // and challenging is turned off.
                bar_hp.SetActive(false);
                lab_defName.text = LanguageManager.GetWord("ShenMoDianView_500"); 
                btn_pk.isEnabled = false;
            }
            if (msg.firstKiller.Count > 0)
            {
                PFirstKiller PFirstKiller = msg.firstKiller[0];
                this.lab_attk_name.text = PFirstKiller.name;
                // The first killer's level is drawn into the reborn or noReborn group. The else
                // branch hides both groups and the head when there is no killer.
                Singleton<RoleRebornControl>.Instance.setLvView(PFirstKiller.lvl, reborn, noReborn, "[5e4641]");
                NGUITools.SetActive(this.sp_head, true);
                this.sp_head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                this.sp_head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(PFirstKiller.job);
            }
            else
            {
                NGUITools.SetActive(this.sp_head, false);
                reborn.SetActive(false);
                noReborn.SetActive(false);
                this.lab_attk_name.text = LanguageManager.GetWord("ShenMoDianView_600");
            }
            InitReward(msg.layer);
        }

        void UpdateBuyNum()
        {
            ChallengeGodInfoMsg_64_1 msg = Singleton<ShenMoDianMode>.Instance.infoMsg;
            // Shows remaining over maximum, so count 2 of countMax 5 reads "3/5". The add button
            // stays visible only while countMax is below 10.
            lab_challengeNum.text = LanguageManager.GetWord("ShenMoDianView_700") + (msg.countMax - msg.count) + "/" + msg.countMax;
            btn_addNum.SetActive(msg.countMax < 10);
        }


        void OnChallenge(GameObject go)
        {
            Singleton<ExperienceView>.Instance.CloseView();
            // Closes ExperienceView and switches to scene 62000 for the fight itself.
            Singleton<MapMode>.Instance.changeScene(62000u, false, 0f, 0f, 0u, null);
        }

        void OnAddNumClick(GameObject go)
        {
            if (Singleton<ShenMoDianMode>.Instance.infoMsg == null)
            {
                return;
            }
            // The purchase is refused with a localized error only when there is no reward row for
            // the floor after curLayer and the floor shown is already passed. In every other case
            // the purchase goes through ShenMoDianMode.
            if (BaseDataMgr.instance.GetDataById<SysChallengeGodReward>(Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer + 1) == null &&
               Singleton<ShenMoDianMode>.Instance.infoMsg.layer < Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ShenMoDianView_800"));
                return;
            }
            Singleton<ShenMoDianMode>.Instance.BuyNum();
        }
        void CreatePetList(List<PTrumpSetInfo> trumps)
        {
            // Trumps beyond the four pet slots are skipped, and slots with no trump keep what they
            // showed before.
            for (int i = 0; i < trumps.Count; i++)
            {
                PTrumpSetInfo _data = trumps[i];
                // index follows the loop, so each trump is written to the pet slot at its own
                // position.
                int index = i;
                if (petList.Count > index)
                {
                    SetPetInfo(petList[index], _data);
                }
            }
        }

        void SetPetInfo(GameObject item, PTrumpSetInfo trump)
        {
            TrumpContainer tpContain = item.FindChild("trump").GetComponent<TrumpContainer>();
            TrumpVo trumpVo = null;
            tpContain.setTrumpVO(trumpVo);
            tpContain.setTipsData(trumpVo);
            UISlider slider = item.FindInChild<UISlider>("sld_hp");
            // The slot's HP slider is hidden on passed floors and shown otherwise.
            slider.SetActive(!isPass);
        }
        void InitReward(int layer)
        {
            rewardVO = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)layer);
            if (rewardVO == null)
            {
                // For a floor with no reward row, the reward items already on screen are left
                // unchanged.
                return;
            }

            SysChallengeGodReward next = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)rewardVO.id + 1);
            // Every item from the last draw is hidden first, so a floor with fewer rewards shows
            // no leftover items.
            foreach (var item in curr_reward.itemList)
            {
                item.SetActive(false);
            }

            foreach (var item in next_reward.itemList)
            {
                item.SetActive(false);
            }
            // Each row of goods_reward is read as [goods id, count]. Existing items are reused by
            // index, and new ones are added only when the row count is larger.
            int[][] arrayStringToInt2 = StringUtils.GetArrayStringToInt2(rewardVO.goods_reward);
            for (int i = 0; i < arrayStringToInt2.Length; i++)
            {
                int[] reward = arrayStringToInt2[i];
                ItemContainer currItem = null;
                if (curr_reward.itemList.Count > i)
                {
                    currItem = curr_reward.itemList[i].GetComponent<ItemContainer>();
                    currItem.SetActive(true);
                }
                else
                {
                    currItem = curr_reward.Add<ItemContainer>();
                    currItem.initContainer();
                }
                currItem.setGoods((uint)reward[0]);
                currItem.setItemCount((uint)reward[1]);
                currItem.updateGoodsSprite();
            }
            curr_reward.Reposition();
            // With no row for the next floor, next_reward stays hidden after the earlier reset.
            if (next != null)
            {
                int[][] arrayStringToInt3 = StringUtils.GetArrayStringToInt2(next.goods_reward);
                for (int j = 0; j < arrayStringToInt3.Length; j++)
                {
                    int[] reward = arrayStringToInt3[j];
                    ItemContainer nextItem = null;
                    if (next_reward.itemList.Count > j)
                    {
                        nextItem = next_reward.itemList[j].GetComponent<ItemContainer>();
                        nextItem.SetActive(true);
                    }
                    else
                    {
                        nextItem = next_reward.Add<ItemContainer>();
                        nextItem.initContainer();
                    }
                    nextItem.setGoods((uint)reward[0]);
                    nextItem.setItemCount((uint)reward[1]);
                    nextItem.updateGoodsSprite();
                }
                next_reward.Reposition();
            }
        }

        void OnModelLoadComplete(GameObject go)
        {
            // The loaded model is attached under the container, moved to its origin and turned 180
            // degrees about the vertical axis. The mouse spin then rotates this model.
            go.transform.parent = modelContianer.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            // The model's clothing collider is turned off.
            role.GoCloth.GetComponent<BoxCollider>().enabled = false;
            spin.target = go.transform;
        }


        public override void Clear()
        {
            // The defender model is disposed on close so that it does not outlive the view.
            if (this.role != null)
            {
                this.role.Dispose();
                this.role = null;
            }
            base.Clear();
        }

    }
}
