/*
 * Shows the first discounted gift package held by HundredGiftMode: up to six reward items, a
 * countdown to its end time, three lines of text, a title sprite and a buy button. Init caches the
 * child widgets and builds the item slots, so it must run before InitInfo, which fills them.
 * InitInfo runs when the view opens and again whenever the mode reports new gift data; the mode's
 * purchase-done code closes the view instead. Buying asks for confirmation, then shows the waiting
 * view and sends the request through HundredGiftControl, whose reply handler closes that waiting
 * view. Update rewrites the countdown label at most once every ten seconds.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.HundredGift;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.module.SystemData;

namespace Assets.Scripts.com.game.module.HundredGift
{
    class HundredGiftView : BaseView<HundredGiftView>
    {
        private UILabel lab_tiem;              // 倒计时标题label
        private UILabel lab_txt1;                  // 点评label1
        private UILabel lab_txt2;                  // 点评label2
        private UILabel lab_txt3;                  // 点评label3
        private UILabel lab_fight;                 // 战力label
        private GameObject m_ModelGo;          // 模型go
        private GameObject m_TimeGo;           // 倒计时go
        private UISprite sprTitle;             // 头衔sprite

        public List<ItemContainer> m_ItemList;    // 奖励物品
        private PCustomDataType.PHundredGift m_info;            // 礼包信息

        /// <summary>
        /// Time.time after which Update refreshes the countdown again; it starts at 0, so the first
        /// Update refreshes at once.
        /// </summary>
        private float losttime;                           // 每个10s更新下倒计时

        private uint fashionId;
        private uint wingId;
        private uint mountId;
        private uint petId;
        /// <summary>
        /// Passed as the second argument to RoleDisplay.CreateRole when loadWeaponModel builds the
        /// display model.
        /// </summary>
        private uint m_ItemID;                   //最终展示物品id

        override public string url { get { return "UI/HundredGift/HundredGiftView.assetbundle"; } }
        override public ViewLayer layerType { get { return ViewLayer.HighLayer; } }
        override public bool isDestroy { get { return true; } }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 372; }
        }
    
        protected override void Init()
        {
            base.Init();

            (this.FindInChild<Button>("btn_close")).onClick = delegate(GameObject o)
            {
                CloseView();
            };

            m_ModelGo = FindChild("model");
            m_TimeGo = FindChild("time");

            lab_tiem = this.FindInChild<UILabel>("time/labtime");
            lab_txt1 = this.FindInChild<UILabel>("labtxt1");
            lab_txt2 = this.FindInChild<UILabel>("labtxt2");
            lab_txt3 = this.FindInChild<UILabel>("labtxt3");
            lab_fight = this.FindInChild<UILabel>("labfight");
            // Cleared so no placeholder text shows before gift data arrives.
            lab_fight.text = string.Empty;
            sprTitle = this.FindInChild<UISprite>("sprtitle");
            // Cleared until InitInfo assigns the title sprite from config.
            sprTitle.spriteName = string.Empty;

            (this.FindInChild<Button>("btn_get")).onClick = delegate(GameObject o)
            {
                // The price shown in the prompt is read from m_info when the button is clicked, so
                // it reflects the most recent InitInfo.
                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("HundredGiftView_100"), m_info.price), string.Empty,
                delegate
                {
                    // The waiting view is opened before sending; HundredGiftControl.Fun_29_92
                    // closes it when the reply arrives, whether the purchase succeeded or failed.
                    Singleton<WaitingView>.Instance.OpenView();
                    Singleton<HundredGiftControl>.Instance.Send29_92(m_info.id);
                });
            };

            m_ItemList = new List<ItemContainer>();
            // The slot count is fixed at six; InitInfo stops at this count, so a seventh or later
            // reward is never shown.
            for(int i = 0; i < 6; i++)
            {
                ItemContainer _itemInfo = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/" + i)).initContainer();
                m_ItemList.Add(_itemInfo);
            }
        }

        #region 数据更新
        public void InitInfo()
        {
            // With no data, or an empty list, the method returns without touching any widget, so
            // the view keeps whatever it showed before.
            if (Singleton<HundredGiftMode>.Instance.m_GiftInfo == null || Singleton<HundredGiftMode>.Instance.m_GiftInfo.list.Count<= 0)
            {
                return;
            }
            // Only the first gift in the list is displayed; any further entries are ignored by
            // this view.
            m_info = Singleton<HundredGiftMode>.Instance.m_GiftInfo.list[0];

            for (int i = 0; i < Singleton<HundredGiftMode>.Instance.m_GiftInfo.list[0].reward.Count; i++)
            {
                // Guards against more rewards than slots, as built in Init.
                if (i >= m_ItemList.Count)
                {
                    break;
                }
                PCustomDataType.PGoodsSimple data = Singleton<HundredGiftMode>.Instance.m_GiftInfo.list[0].reward[i];
                
                m_ItemList[i].setGoods(data.id, 0, true);
                m_ItemList[i].SetBind(data.bind);
                m_ItemList[i].setItemCount(data.count, true);
                m_ItemList[i].updateGoodsSprite(true);
            }

            // The remaining time is endTime minus the server timestamp, in seconds; for example
            // endTime 1000 and timestamp 400 give 600, which GetTimeDdHhmmss2 formats. Once the
            // timestamp reaches endTime, the expired text is shown instead.
            if (ServerTime.Instance.Timestamp < (int)m_info.endTime)
            {
                lab_tiem.text = TimeUtil.GetTimeDdHhmmss2((int)m_info.endTime - ServerTime.Instance.Timestamp);
            }
            else
            {
                lab_tiem.text = LanguageManager.GetWord("HundredGiftView_200");
            }

            lab_txt1.text = m_info.words3;
            lab_txt2.text = m_info.words1;
            lab_txt3.text = m_info.words2;

            // The title sprite comes from the SysTitleVo config row with this id; its res_id is
            // used as the sprite name in the TitleIcon atlas.
            SysTitleVo _vo = BaseDataMgr.instance.GetDataById<SysTitleVo>(20800);
            sprTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            sprTitle.spriteName = _vo.res_id.ToString();
            sprTitle.MakePixelPerfect();

            // State 1 marks the gift as bought (HundredGiftMode.UpdateGiftsInfo(uint) sets it),
            // which switches the label and disables the button so it cannot be bought twice.
            this.FindInChild<Button>("btn_get").label.text = m_info.state == 1 ? LanguageManager.GetWord("HundredGiftView_300") : LanguageManager.GetWord("HundredGiftView_400");
            this.FindInChild<Button>("btn_get").isEnabled = m_info.state != 1;
        }

        /// <summary>
        /// losttime is moved forward before the null check, so even with no gift loaded the check
        /// runs at most once every ten seconds.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (Time.time > losttime)
            {
                losttime = Time.time + 10.0f;
                if (m_info == null)
                {
                    return;
                }
                if (ServerTime.Instance.Timestamp < (int)m_info.endTime)
                {
                    lab_tiem.text = TimeUtil.GetTimeDdHhmmss2((int)m_info.endTime - ServerTime.Instance.Timestamp);
                }
                else
                {
                    // After expiry this uses a different word key from the one InitInfo shows in
                    // the same case.
                    lab_tiem.text = LanguageManager.GetWord("HundredGiftView_500");
                }
            }
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// Fills the view each time it opens, using whatever data the mode already holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            InitInfo();
        }
        /// <summary>
        /// Paired with CancelUpdateHandler; both use the same method so the subscription can be
        /// removed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<HundredGiftMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HundredGiftMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code UPDATE_HUNDRED_GIFT_INFO means a fresh info message arrived, so the view is
        /// refilled; UPDATE_HUNDRED_GIFT is raised after a successful purchase and closes the view.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<HundredGiftMode>.Instance.UPDATE_HUNDRED_GIFT_INFO)
            {
                InitInfo();
            }
            else if (code == Singleton<HundredGiftMode>.Instance.UPDATE_HUNDRED_GIFT)
            {
                CloseView();
            }
        }

        RoleDisplay RoleModel;
        /// <summary>
        /// Creates the role display only when none exists or its base object is gone, so repeated
        /// calls do not stack models; placement happens later in LoadRoleCallBack.
        /// </summary>
        private void loadWeaponModel()
        {
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, m_ItemID, 0, 0, 0, 0, 0, LoadRoleCallBack, 1, false, false);
            }
        }
        /// <summary>
        /// Parents the loaded model under the model node and places it by the player's job; any job
        /// other than 1 to 3 keeps the defaults set at the top. The chosen scale is doubled, so job
        /// 2 ends at 500 on each axis and the default at 240. It then disables the cloth collider,
        /// moves the model to the Viewport layer, and under the cloth object keeps only the child
        /// named Bip001 active.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            Vector3 _pos = new Vector3(0, 90, -90);
            Quaternion _rotate = new Quaternion(11, 260, 320, 00);
            Vector3 _scale = new Vector3(120, 120, 120);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = m_ModelGo.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);

                switch (MeVo.instance.job)
                {
                    case 1:
                        _pos = new Vector3(82.8f, 96.8f, -137.5f);
                        _rotate = Quaternion.Euler(18, 204f, 332);
                        break;
                    case 2:
                        _pos = new Vector3(101.6f, -161.8f, -66);
                        _rotate = Quaternion.Euler(0, 180, 0);
                        _scale = new Vector3(250, 250, 250);
                        break;
                    case 3:
                        _pos = new Vector3(-50.4f, 46.7f, -103.9f);
                        _rotate = Quaternion.Euler(18, 45.8f, 320.4f);
                        _scale = new Vector3(150, 150, 150);
                        break;
                }
                RoleModel.GoBase.transform.localPosition = _pos;
                RoleModel.GoBase.transform.localRotation = _rotate;
                RoleModel.GoBase.transform.localScale = _scale * 2;
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Viewport"));

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    Transform t = RoleModel.GoCloth.transform.GetChild(i);
                    if (t.gameObject.name == "Bip001")
                    {
                        t.gameObject.SetActive(true);
                    }
                    else
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }
        }
        #endregion
    }
}
