/*
 * Shows another player's profile in a panel: name, level, combat power, experience bar, VIP badge,
 * 14 equipment slots and a rotatable character model, all read from Singleton<RoleMode>.Instance's
 * otherAttr, otherList and otherEquipPos. Init finds the UI children, builds the slot containers
 * and resets them to empty. Opening the view re-parents it under OtherInfoView and calls
 * updatePanel. updatePanel clears any highlight, fills the texts and then the slots, and finally
 * creates the model or re-places the one it already has. Clicking a slot opens medal or equipment
 * tips for that item, closing clears the slot list and the selection, and Destroy disposes the
 * model.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.module.Tips;
using com.game.module.RoleReborn;
using System.Collections.Generic;
using System;
using com.game.consts;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net.interfaces;
using PCustomDataType;
using UnityEngine;
using com.game.sound;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色装备界面
    /// </summary>
    class OtherEquipList : BaseView<OtherEquipList>
    {
        #region view elements ====================================

        /// <summary>
        /// 角色姓名
        /// </summary>
        private UILabel lab_rname;

        /// <summary>
        /// 角色等级
        /// </summary>
        private UILabel labLvl;

        /// <summary>
        /// 战斗力
        /// </summary>
        private UILabel zhanLi;

        /// <summary>
        /// vip经验文字显示
        /// </summary>
        private UILabel lab_jy;

        /// <summary>
        /// vip经验进度条
        /// </summary>
        private UISlider sld_jy;
        private UISprite spVip;
        private UILabel vipLv;

        /// <summary>
        /// Root of the VIP badge; it is hidden unless the viewed player's vip is above zero, and
        /// always hidden in TW_CHECK mode.
        /// </summary>
        private GameObject vipGo;
        #endregion

        /// <summary>
        /// 装备列表
        /// </summary>
        private List<ItemContainer> equipList;

        /// <summary>
        /// 当前选中的装备项
        /// </summary>
        public ItemContainer currentSelectedItem;


        public override string url
        {
            get { return "UI/Role/EquipList.assetbundle"; }
        }

        #region UI Init

        private GameObject roleMode;

        /// <summary>
        /// Created in updatePanel only when null, reused on later updates, and released and set
        /// back to null by DestroyRole.
        /// </summary>
        public RoleDisplay RoleModel;

        /// <summary>
        /// Drag-to-rotate component on "rolebackgroundl"; once the model has loaded, its target is
        /// set to the model's first child.
        /// </summary>
        private SpinWithMouse modelSpin;

        /// <summary>
        /// Parent transform that SetModelPosition attaches the model's GoBase to.
        /// </summary>
        private GameObject roleBackground;

        public GameObject btns;


        /// <summary>
        /// Creating the list here means GetFirstEquip and GetEquipByPos have a list to read even
        /// before Init runs; Init then replaces it.
        /// </summary>
        public OtherEquipList()
        {
            equipList = new List<ItemContainer>();
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        protected override void Init()
        {
            btns = FindChild("Background/btns");
            btns.SetActive(false);
            roleBackground = FindChild("rolebackground");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(roleBackground, "rolebackgroundl");

            vipLv = FindInChild<UILabel>("Background/btn_vip/Label");
            vipGo = FindChild("Background/btn_vip");
            vipGo.SetActive(false);

            // The list must exist before GetLeftItemList below fills it.
            equipList = new List<ItemContainer>();
            zhanLi = FindInChild<UILabel>("Background/zl");
            lab_rname = FindInChild<UILabel>("Background/rname");
            labLvl = FindInChild<UILabel>("Background/lvl");
            sld_jy = FindInChild<UISlider>("Background/sld_jy");
            lab_jy = FindInChild<UILabel>("Background/sld_jy/label");
            roleMode = FindChild("Background/mode");

            GetLeftItemList();

            // The badge was already hidden above; ShowText checks this mode again because it can
            // show the badge later.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                vipGo.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Re-parents under OtherInfoView at a fixed offset and panel depth 30000. The local
            // scale is reset because in Unity, setting transform.parent keeps the world scale and
            // so can change the local scale.
            this.transform.parent = Singleton<OtherInfoView>.Instance.transform;
            this.transform.localPosition = new Vector3(-225, 16, 0);
            gameObject.GetComponent<UIPanel>().depth = 30000;


            this.transform.localScale = Vector3.one;
            // Runs only after the view is placed, so the model is created or positioned under a
            // view that is already in place.
            updatePanel();
        }

        protected override void HandleBeforeCloseView()
        {
            equipList.Clear();
            currentSelectedItem = null;
        }

        /// <summary>
        /// Setting the field to null after Dispose makes the next updatePanel build a new model
        /// instead of reusing a disposed one.
        /// </summary>
        public void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }


        /// <summary>
        /// Called once the model is created. It aims the spin component at GoBase's first child at
        /// speed 3 and scales GoBase by 1.2 when both GoBase and GoCloth exist. The scaling happens
        /// only here and not in SetModelPosition, so repeated panel updates do not enlarge the
        /// model again.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            modelSpin.target = RoleModel.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.localScale = RoleModel.GoBase.transform.localScale * 1.2f;
            }
            SetModelPosition();

        }

        /// <summary>
        /// Parents GoBase under roleBackground, shows it at local position (-5, -104, 0) and turns
        /// it 180 degrees about the vertical axis. It then passes fixed arguments to
        /// ActionMgr.CheckIsShowCityState and turns off the cloth's BoxCollider. It does nothing
        /// unless GoBase and GoCloth both exist.
        /// </summary>
        public void SetModelPosition()
        {
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;

                NGUITools.SetActive(RoleModel.GoBase, true);

                RoleModel.GoBase.transform.localPosition = new Vector3(-5f, -104, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            DestroyRole();
        }

        /// <summary>
        /// Leaves the panel untouched when the view is closed or no otherAttr has been received;
        /// every later step reads otherAttr[0].
        /// </summary>
        public void updatePanel()
        {

            if (!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null)
            {
                return;
            }
            // Passing null matches no container, so every slot highlight is switched off.
            SetSelectItem(null);

            ShowText();
            UpdateEquipInfo();

            PRoleAttr attr = Singleton<RoleMode>.Instance.otherAttr[0];

            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(attr.job, attr.weapon, attr.weaponStar, attr.fashion, attr.fashionStar, attr.wing, attr.wingAwakeLevel, LoadRoleCallBack, 1);
            }
            else
            {
                SetModelPosition();
            }
        }

        /// <summary>
        /// Maps job 1, 2 and 3 to the bust ids 100001 to 100003; any other job falls back to the id
        /// used for job 3.
        /// </summary>
        private string BustUrl(byte job)
        {
            switch (job)
            {
                case 1:
                    return UrlUtils.roleBustUrl("100001");
                case 2:
                    return UrlUtils.roleBustUrl("100002");
                case 3:
                    return UrlUtils.roleBustUrl("100003");
                default:
                    return UrlUtils.roleBustUrl("100003");
            }
        }

        #endregion

        #region Message + Handle

        /// <summary>
        /// 注册消息处理
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            
        }

      

        public override void CancelUpdateHandler()
        {
          
        }
        #endregion
        void UpdateInfoHander(object sender, int code)
        {
           
        }


        /// <summary>
        /// The sprite suffix is vip / 5 + 1 using integer division: vip 4 gives "VIP_background1",
        /// vip 7 gives 2 and vip 10 gives 3.
        /// </summary>
        private void UpdateVipSpriteByVIPLevel()
        {
            NGUITools.FindChild(vipGo.gameObject, "background").GetComponent<UISprite>().spriteName = "VIP_background" + (Singleton<RoleMode>.Instance.otherAttr[0].vip / 5 + 1);
            NGUITools.FindChild(vipGo.gameObject, "hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (Singleton<RoleMode>.Instance.otherAttr[0].vip / 5 + 1);
        }


        /// <summary>
        /// Fills the VIP badge, combat power, level, name and experience bar from otherAttr[0]. The
        /// level text comes from RoleRebornMode.GetShowLv rather than the raw level.
        /// </summary>
        public void ShowText()
        {
            if (Singleton<RoleMode>.Instance.otherAttr[0].vip > 0)
            {
                vipGo.SetActive(true);
                UpdateVipSpriteByVIPLevel();
                vipLv.text = Singleton<RoleMode>.Instance.otherAttr[0].vip.ToString();
            }
            else
            {
                vipGo.SetActive(false);
            }

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                vipGo.SetActive(false);
            }

            zhanLi.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint + "";
            labLvl.text = Singleton<RoleRebornMode>.Instance.GetShowLv(Singleton<RoleMode>.Instance.otherAttr[0].level);

            lab_rname.text = Singleton<RoleMode>.Instance.otherAttr[0].name;
            // The float cast prevents integer division; for example exp 250 and expFull 1000 give
            // 0.25 instead of 0.
            sld_jy.value = Singleton<RoleMode>.Instance.otherAttr[0].exp / (float)Singleton<RoleMode>.Instance.otherAttr[0].expFull;
            lab_jy.text = Singleton<RoleMode>.Instance.otherAttr[0].exp.ToString() + "/" + Singleton<RoleMode>.Instance.otherAttr[0].expFull.ToString();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

     

        #region Equip Clicked Events
        /// <summary>
        /// 初始化默认装备图标
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int count = 0;

            // Resets each active container to the empty equipment icon, hides the icon and quality
            // frame with alpha 0, disables the slot, clears its goods and hides its "jiantou"
            // arrow when one exists.
            foreach (ItemContainer e in equipList)
            {
                if (e == null)
                {
                    continue;
                }
                // Inactive slots are skipped and keep whatever state they had.
                if (!e.gameObject.activeSelf)
                {
                    continue;
                }
                ItemManager.Instance.InitItem(e, ItemManager.Instance.EMPTY_ICON, ItemType.Equip, true);
                UILabel stren = e.FindInChild<UILabel>("stren");
                stren.text = string.Empty;
                e.FindInChild<UISprite>("icon").alpha = 0;
                e.FindInChild<UISprite>("pzk").alpha = 0;
                e.isEnabled = false;
                e.background.color = Color.white;
                e.setTipsActive(false);
                e.setGoods(0, 0, true);
                ++count;

                UISprite jt = NGUITools.FindInChild<UISprite>(e.gameObject, "jiantou");
                if (jt != null)
                {
                    NGUITools.SetActive(jt, false);
                }
            }
        }




        /// <summary>
        /// 获取装备列表
        /// </summary>
        private void GetLeftItemList()
        {
            // Slot containers come from children named 1 to 14 under Background/left, so list
            // index i-1 holds child i. AddMissingComponent reuses an ItemContainer that already
            // exists on a child.
            equipList.Clear();
            for (int i = 1; i <= 14; i++)
            {
                var item = FindChild("Background/left/" + i).AddMissingComponent<ItemContainer>().initContainer();
                item.onClick = onEquipClicked;
                item.highLight = FindInChild<UISprite>("Background/left/" + i + "/hightlight");
                equipList.Add(item);
            }
            InitDefalutEquipItem();
        }

        /// <summary>
        /// 获取第一件装备
        /// </summary>
        public ItemContainer GetFirstEquip()
        {
            // Returns the container of child "1", or null when the list is empty.
            if (equipList != null && equipList.Count > 0)
            {
                return equipList[0];
            }
            return null;
        }

        /// <summary>
        /// pos is 1-based: pos 14 returns index 13, and any pos above the list count returns null.
        /// </summary>
        public ItemContainer GetEquipByPos(int pos)
        {
            if (equipList.Count < pos)
            {
                return null;
            }
            return equipList[pos - 1];
        }

        /// <summary>
        /// 穿着的装备点击事件
        /// </summary>
        private void onEquipClicked(GameObject go)
        {
            // Medals open MedalTips at the clicked slot's position. Other items open equipment
            // tips, and only items whose EquipVo.type is 1 also get a highlight.
            currentSelectedItem = go.GetComponent<ItemContainer>();

            if (GoodsConst.IsMedal(currentSelectedItem.GoodsId))
            {
                Singleton<MedalTips>.Instance.openViewByID(currentSelectedItem.GoodsId, PopupRule.A_AutoRule, go.transform.position.x, go.transform.position.y, true);
            }
            else
            {
                handleEquipClicked(currentSelectedItem);

                ItemContainer item = go.GetComponent<ItemContainer>();
                if (item.EquipVo.type == 1)
                {
                    SetSelectItem(currentSelectedItem);
                }
            }
        }

        /// <summary>
        /// 设置选中的装备容器项
        /// </summary>
        public void SetSelectItem(ItemContainer selectItem)
        {
            // Exactly one container (the one passed in) ends up highlighted; null switches all
            // highlights off.
            foreach (ItemContainer item in equipList)
            {
                if (item == selectItem)
                {
                    NGUITools.SetActive(item.highLight, true);
                }
                else
                {
                    NGUITools.SetActive(item.highLight, false);
                }
            }
        }

        /// <summary>
        ///处理装备项点击事件
        /// </summary>
        private void handleEquipClicked(ItemContainer item)
        {
            // Takes the first goods in otherList whose goodsId matches the slot. When none
            // matches, no tips open.
            PGoods goods = null;
            for (int i = 0; i < Singleton<RoleMode>.Instance.otherList.Count; i++)
            {
                if (Singleton<RoleMode>.Instance.otherList[i].goodsId == item.GoodsId)
                {
                    goods = Singleton<RoleMode>.Instance.otherList[i];
                    break;
                }
            }
            if (goods != null)
            {
                // The slot record is matched by the goods' pos and may be null; the tips open with
                // no buttons and with the viewed player's id.
                var pos = Singleton<RoleMode>.Instance.otherEquipPos.Find(p => p.pos == goods.pos);
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(goods, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, item.gameObject, Singleton<RoleMode>.Instance.otherAttr[0].id, false, pos, 0, true);
            }
        }

        //获取玩家身上装备的战力总值
        public double getEquipmentsTotalPower()
        {
            // Adds equip[0].fightPoint for each item whose equipment config pos is below 11. For
            // example, items at pos 3 worth 500 and pos 12 worth 300 give 500.
            double power = 0;

            List<PGoods> tList = Singleton<RoleMode>.Instance.otherList;

            foreach (PGoods vo in tList)
            {
                if (BaseDataMgr.instance.getEquipVo(vo.goodsId).pos < 11)
                {
                    power += vo.equip[0].fightPoint;
                }
            }

            return power;
        }

        /// <summary>
        /// 刷新装备信息
        /// </summary>
        private void UpdateEquipInfo()
        {
            // Fills a slot for each goods entry that has a SysEquipVo and skips entries without
            // one. Slots with no goods keep the empty state from InitDefalutEquipItem.
            List<PGoods> goodsList = Singleton<RoleMode>.Instance.otherList;
            List<PEquipPos> posList = Singleton<RoleMode>.Instance.otherEquipPos;

            SysEquipVo equipVo;
            foreach (PGoods goods in goodsList)
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                if (equipVo == null)
                {
                    continue;
                }
                PEquipPos pos = posList.Find(p => p.pos == goods.pos);
                // The slot is chosen from the config's pos through EquipVoPos2Index, while the
                // strengthen record is matched by the goods' own pos.
                ItemContainer itemContainer = equipList[GoodsConst.EquipVoPos2Index(equipVo.pos)];
                itemContainer.setTipsActive(false);
                itemContainer.setGoods(goods.goodsId, goods.id);
                itemContainer.setEquipEffect(pos);
                ItemManager.Instance.InitItem(itemContainer, goods.goodsId, ItemType.Equip, false);
                UILabel stren = itemContainer.FindInChild<UILabel>("stren");

                // A slot record with stren 5 shows "+5"; stren 0 or no matching record leaves the
                // label empty.
                stren.text = pos != null && pos.stren > 0 ? "+" + pos.stren : string.Empty;

                // Restores the alpha that InitDefalutEquipItem set to 0, then resizes both sprites
                // to their new images.
                itemContainer.FindInChild<UISprite>("icon").alpha = 1;
                itemContainer.FindInChild<UISprite>("pzk").alpha = 1;

                itemContainer.FindInChild<UISprite>("icon").MakePixelPerfect();
                itemContainer.FindInChild<UISprite>("pzk").MakePixelPerfect();

                itemContainer.isEnabled = true;
                itemContainer.setMaskColor(Color.white);

                //颜色边框
                itemContainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(equipVo.color);
            }
        }
        #endregion
    }
}
