/*
 * Shows the pending login reward. It reads the reward id from ActivityMode, looks up its
 * SysLoginGiftVo, and lays the panel out either around a rotatable 3D role model or around a
 * single item icon. The view refuses to open, and closes itself, whenever the reward id is 0.
 * Claiming goes through ActivityMode.GetLoginReward, and the panel redraws when ActivityMode
 * raises dataUpdated with code 18 while the handler is registered. loadRoleMode builds the
 * RoleDisplay and LoadRoleCallBack places it, so vo must be set before either runs.
 */
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Activity;

namespace com.game.module.Activity
{
    class LoginGiftView : BaseView<LoginGiftView>
    {
        public override string url
        {
            get
            {
                return "UI/GoodsSend/GoodsSendView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject goItemReward;
        private GameObject goModelContainer;

        private Button btnGet;

        private ItemContainer itemReward;
        private ItemContainer itemGift;

        private UILabel labelTips;
        private UILabel labelDesc;
        private UILabel labelItemName;

        private SysLoginGiftVo vo;

        /// <summary>
        /// These hold the original x positions of the claim button and the description label, saved
        /// in Init; the model layout restores them and the item layout moves both to x 0.
        /// </summary>
        private float posXBtn;
        private float posXLabelDesc;

        private SpinWithMouse modelSpin;
        /// <summary>
        /// Holds at most one display: loadRoleMode disposes the old one before creating a new one,
        /// and Clear disposes the last one.
        /// </summary>
        RoleDisplay RoleModel = null;

        //1.翅膀 2.时装 3.坐骑	4.宠物
        enum ModelType {
            Wing = 1, //翅膀
            Fashion = 2, //时装
            Mount = 3, //坐骑
            Pet = 4, //宠物
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        protected override void Init()
        {
            goItemReward = FindChild("itemReward");
            goModelContainer = FindChild("modelContainer");
            btnGet = FindInChild<Button>("btn_equip");
            btnGet.onClick = onBtnGet;

            // This is read in Init, before updateReward has moved anything, so the designed
            // position is the one kept.
            posXBtn = btnGet.transform.localPosition.x;
                
            // AddMissingComponent reuses an ItemContainer already on the child or adds one;
            // itemReward is the plain item slot and itemGift the icon shown beside the model.
            itemReward = NGUITools.AddMissingComponent<ItemContainer>(FindChild("itemReward/item")).initContainer();
            itemGift = NGUITools.AddMissingComponent<ItemContainer>(FindChild("reward")).initContainer();

            labelTips = FindInChild<UILabel>("tips");
            labelTips.fontSize = 18;
            labelDesc = FindInChild<UILabel>("desc");
            labelItemName = FindInChild<UILabel>("itemReward/itemName");

            modelSpin = FindInChild<SpinWithMouse>("roleBg");

            posXLabelDesc = labelDesc.transform.localPosition.x;

            FindInChild<UILabel>("title").text = LanguageManager.GetWord("LoginGiftView_100");
            FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };
        }

        private void onBtnGet(GameObject go)
        {
            // This only sends the request; the button and panel change later, when ActivityMode
            // reports code 18 and updateReward runs again.
            Singleton<ActivityMode>.Instance.GetLoginReward();
        }

        public override void RegisterUpdateHandler()
        {
            // This must be paired with CancelUpdateHandler; subscribing twice without removing
            // would run updateReward twice per notification.
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            updateReward();
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other senders and codes are ignored, so only ActivityMode's code 18 redraws the
            // panel.
            if (sender == Singleton<ActivityMode>.Instance && code == 18)
            {
                updateReward();
            }
        }

        private void updateReward()
        {
            uint rewardId = Singleton<ActivityMode>.Instance.LoginRewardId;
            // A reward id of 0 closes the view rather than drawing an empty panel.
            if (rewardId == 0)
            {
                CloseView();
                return;
            }

            vo = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(rewardId);
            // An id missing from the table leaves the previous contents on screen.
            if (vo == null) { return; }

            labelTips.text = string.Format(LanguageManager.GetWord("LoginGiftView_200"), vo.id);

            // When there is more than one reward row, the rows are per job: job 1 uses
            // vo.reward[0] and job 2 uses vo.reward[1]. A single row is shared by every job.
            // reward[0] is passed as the goods id and reward[1] as the count.
            uint[] reward = vo.reward.Length > 1 ? vo.reward[MeVo.instance.job - 1] : vo.reward[0];

            // The reward becomes claimable once LoginDay reaches its id. With id 3 and LoginDay 5
            // the button is enabled; with id 7 and LoginDay 5 it is disabled and the description
            // is formatted with 7 - 5 = 2.
            if (vo.id <= Singleton<ActivityMode>.Instance.LoginDay)
            {
                labelDesc.text = string.Empty;
                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_300");
                btnGet.isEnabled = true;
            }
            else
            {
                labelDesc.text = string.Format(ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("LoginGiftView_400")), (vo.id - Singleton<ActivityMode>.Instance.LoginDay));
                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_500");
                btnGet.isEnabled = false;
            }

            // A non-empty model list selects the model layout; otherwise the single-item layout is
            // used.
            if (vo.model.Length > 0)
            {
                loadRoleMode();
                // Mounts are applied after the role is created, because loadRoleMode keeps the
                // player's own wing and fashion for this type.
                if (vo.model_type == (uint)ModelType.Mount)
                {
                    RoleModel.ChangeMount(vo.model[0], MountMode.GetGradeFromStar(vo.model[0], 0));
                }

                itemGift.SetActive(true);

                // This restores the positions saved in Init, since the item layout may have moved
                // them to 0.
                Tools.SetLocalPos(btnGet.transform, posXBtn);
                Tools.SetLocalPos(labelDesc.transform, posXLabelDesc);

                goItemReward.SetActive(false);
                itemGift.setGoods(reward[0], 0, true);
                itemGift.setItemCount(reward[1]);
                itemGift.updateGoodsSprite();

                modelSpin.gameObject.SetActive(true);
                goModelContainer.SetActive(true);
            }
            else
            {
                goItemReward.SetActive(true);
                itemGift.SetActive(false);
                modelSpin.gameObject.SetActive(false);
                goModelContainer.SetActive(false);

                // With no model shown, the button and the description are centered at x 0.
                Tools.SetLocalPos(btnGet.transform, 0f);
                Tools.SetLocalPos(labelDesc.transform, 0f);

                itemReward.setGoods(reward[0], 0, true);
                itemReward.setItemCount(reward[1]);
                itemReward.updateGoodsSprite();

                string name;
                string color;
                // The name and color are looked up from the goods id and combined into the label
                // text.
                GoodsConst.GetNameColor(reward[0], out name, out color);
                labelItemName.text = ColorUtils.GetColorText(color, name);
            }
        }

        public override void OpenView()
        {
            // Opening is skipped while no reward is pending, so the panel never appears empty.
            if (Singleton<ActivityMode>.Instance.LoginRewardId == 0)
            {
                return;
            }
            
            base.OpenView();
        }

        void loadRoleMode()
        {
            // The earlier display is disposed so that each refresh keeps only one model.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }

            RoleModel = new RoleDisplay();

            // This starts from what the player is wearing; only the slot that matches the reward's
            // model type is replaced.
            uint fashionId = MeVo.instance.fashionId;
            uint wingId = MeVo.instance.WingId;
            ModelType modelType = (ModelType)(int)vo.model_type;

            //1.翅膀 2.时装 3.坐骑	4.宠物
            if (modelType == ModelType.Wing)
            {
                // Wings use the first model entry for every job.
                wingId = vo.model[0];
            }
            else if (modelType == ModelType.Fashion)
            {
                // Fashion entries are per job, so job 2 uses vo.model[1].
                fashionId = vo.model[MeVo.instance.job - 1];
            }

            // LoadRoleCallBack is passed in to attach and pose the created model.
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, fashionId, 0, wingId, 0, LoadRoleCallBack, 1, false, false);
        }

        void LoadRoleCallBack(GameObject go)
        {
            // This returns when the view's gameObject no longer exists, so a model that finishes
            // loading after the view is gone is not attached.
            if (gameObject == null) { return; }

            if (RoleModel != null && RoleModel.GoBase != null)
            {
                modelSpin.target = RoleModel.GoBase.transform;
                modelSpin.speed = 3;
                // The model is parented under goModelContainer, reset to the local origin, turned
                // 180 degrees about Y and moved to the "Mode" layer; modelSpin targets it at speed
                // 3.
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));

                // This plays the idel_city action immediately and disables the collider on the
                // body object.
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel_city");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                // For mounts, every child of GoCloth is hidden and the model is turned to 230
                // degrees instead of 180.
                if (vo.model_type == (uint)ModelType.Mount)
                {
                    for (uint i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    {
                        RoleModel.GoCloth.transform.GetChild((int)i).gameObject.SetActive(false);
                    }
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                }
            }
        }

        public override void Clear()
        {
            // The role model is disposed here as well as on each reload in loadRoleMode.
            base.Clear();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }
    }
}
