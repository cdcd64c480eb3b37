/*
 * Runs the closet screen that shows the player's character model, the equipped wings, fashion and
 * weapon slots, and a bottom panel for the wardrobe item picked in ClosetView. OnRegiest
 * subscribes to ClosetMode events, builds the model and fills the slots and role info. UPDATE_1
 * redraws the slots from MeVo. UPDATE_2 redraws them with one changed piece and then refreshes the
 * panel through OnWardrobeSelect. That method sets the operate button's label from the item's
 * state, and onOperateClick picks its action by comparing that label text, so the two methods must
 * stay in step over the btnOperateLable indices.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using System;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Closet
{
    class ClosetChangeView : SimpleView
    {
        /// <summary>
        /// Wardrobe type codes. They are compared with SysWardrobeVo.type in CheckChange and with
        /// the type byte carried by UPDATE_2 in showEquiped.
        /// </summary>
        private const byte WARDROBE_TYPE_WEAPON = 1;
        private const byte WARDROBE_TYPE_FASHION = 2;
        private const byte WARDROBE_TYPE_WINGS = 3;

        private UILabel vipLevel;
        private UILabel roleName;
        private UILabel roleLv;
        private GameObject vipGo;

        private SpinWithMouse modelSpin;
        public RoleDisplay RoleModel;
        private GameObject modelContianer;

        private GameObject wingItemGo;
        private GameObject weaponItemGo;
        private GameObject fashionItemGo;

        private GameObject tipsGo;

        private Button btnOperate;
        /// <summary>
        /// Index order matters: OnWardrobeSelect writes these by position and onOperateClick
        /// matches them back by position (0 use, 1 take off, 2 activate, 3 extend, 4 renew, 5 quick
        /// get). Two equal localized words would make the first matching branch win.
        /// </summary>
        private string[] btnOperateLable =
        {
                                            LanguageManager.GetWord("ClosetChangeView_700"), //请使用
                                            LanguageManager.GetWord("ClosetChangeView_800"), //卸      下
                                            LanguageManager.GetWord("ClosetChangeView_900"), //激  活
                                            LanguageManager.GetWord("ClosetChangeView_1000"),//延  时
                                            LanguageManager.GetWord("ClosetChangeView_1100"),//续  费      
                                            LanguageManager.GetWord("ClosetChangeView_1200"),//快速获取
                                        };

        protected override void Init()
        {
            vipGo = FindChild("btn_vip");

            vipLevel = NGUITools.FindInChild<UILabel>(vipGo, "Label");
            roleName = FindInChild<UILabel>("rname");
            roleLv = FindInChild<UILabel>("lvl");

            // The suit button is hidden, though its click handler below is still attached.
            FindInChild<Button>("btn_taozhuang").SetActive(false);

            FindInChild<Button>("btn_taozhuang").onClick = delegate(GameObject go)
            {
                Singleton<ClosetSuitView>.Instance.OpenView();
            };
            FindInChild<Button>("btn_property").onClick = delegate(GameObject go)
            {
                Singleton<ClosetPropertyTips>.Instance.OpenView();
            };

            modelContianer = FindChild("modelContianer");

            // The spin component sits on the model container and gets its target only once the
            // role model finishes loading.
            modelSpin = this.FindInChild<SpinWithMouse>("modelContianer");
            weaponItemGo = FindChild("equipts/1");
            weaponItemGo.SetActive(false);//武器暂时不开
            fashionItemGo = FindChild("equipts/2");
            wingItemGo = FindChild("equipts/3");

            // Only the wings and fashion slots get a position caption; the weapon slot is hidden
            // above.
            NGUITools.FindInChild<UILabel>(wingItemGo, "pos").text = GoodsConst.GetEquipPosName((int)EquipPositionEnum.Wardrobe_WINGS); ;
            NGUITools.FindInChild<UILabel>(fashionItemGo, "pos").text = GoodsConst.GetEquipPosName((int)EquipPositionEnum.Wardrobe_FASHION);

            Button weaponEffect2Button = weaponItemGo.GetComponent<Button>();
            Button fashionEffect2Button = fashionItemGo.GetComponent<Button>();
            // The chained assignment gives all three slots one shared handler.
            wingItemGo.GetComponent<Button>().onClick = weaponEffect2Button.onClick = fashionEffect2Button.onClick = delegate(GameObject go)
            {
                // showEquiped writes an item id into each slot's GameObject name, and this handler
                // reads it back, so a slot named "0" (empty) is ignored. uint.Parse throws if a
                // name is not numeric.
                uint wardrobeId = uint.Parse(go.name);
                if(wardrobeId > 0 )
                {
                    Singleton<ClosetView>.Instance.SetCurSelectId(wardrobeId, false);
                }
            };

            tipsGo = FindChild("bottom");
            tipsGo.SetActive(false);
            btnOperate = FindInChild<Button>("bottom/btn");

            btnOperate.onClick = onOperateClick;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                vipGo.SetActive(false);
            }
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnRemove keeps the handlers from piling up when
        /// the view is opened several times.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParams;

            //设置角色的显示
            loadRoleMode();
            //显示装备的模型
            showEquiped();

            UpdateRoleInfo();
        }

        protected override void OnRemove()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParams;
        }

        private void DataUpdated(object sender, int code)
        {
            // Events from other senders or with other codes are ignored.
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_1)
            {
                showEquiped();
            }
        }

        private void DataUpdatedWithParams(object sender, int code, object param)
        {
            if (sender == Singleton<ClosetMode>.Instance && code == Singleton<ClosetMode>.Instance.UPDATE_2)
            {
                // UPDATE_2 carries an object[] of {uint id, byte type, bool on}. The unboxing
                // casts need exactly those types, so a boxed int in place of the byte would throw.
                object[] data = (object[])param;
                uint id = (uint)data[0];
                byte type = (byte)data[1];
                bool on = (bool)data[2];
                showEquiped(id, type, on);
                // Refreshes the panel for the current selection, since equipping or removing
                // changes which button label applies.
                OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
            }
        }

        private void UpdateVipSpriteByVIPLevel()
        {
            // Sprite sets change every five VIP levels: vip 0–4 uses suffix 1, and vip 7 gives
            // 7/5+1 = 2, so "VIP_background2".
            NGUITools.FindChild(vipGo.gameObject, "background").GetComponent<UISprite>().spriteName = "VIP_background" + (MeVo.instance.vip / 5 + 1);
            NGUITools.FindChild(vipGo.gameObject, "hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (MeVo.instance.vip / 5 + 1);
        }

        /// <summary>
        /// 更新右上角的角色信息
        /// </summary>
        private void UpdateRoleInfo()
        {
            roleName.text = MeVo.instance.Name;
            roleLv.text = Singleton<RoleRebornMode>.Instance.GetShowLv(MeVo.instance.Level);
            // The badge appears only for vip above 0, and never in TW_CHECK mode even then.
            if (MeVo.instance.vip > 0)
            {
                if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                {
                    vipGo.SetActive(true);
                }
                else
                {
                    vipGo.SetActive(false);
                }

                UpdateVipSpriteByVIPLevel();
                // Negative spacing tightens the digits of the VIP number.
                vipLevel.spacingX = -5;
                vipLevel.text = MeVo.instance.vip + "";
            }
            else
            {
                vipGo.SetActive(false);
            }
        }

        /// <summary>
        /// With the defaults, type 0 matches no case, so every slot shows what MeVo has equipped. A
        /// fashion or wings type replaces that one slot with id, or with 0 when on is false. For
        /// example, (501, 2, false) clears the fashion slot to the empty icon. Type 1 (weapon)
        /// falls to default, so the weapon slot always comes from MeVo.
        /// </summary>
        private void showEquiped(uint id = 0, byte type = 0, bool on = true)
        {
            uint fashionId = MeVo.instance.fashionId;
            uint wingId = MeVo.instance.WingId;
            uint weaponId = MeVo.instance.WeaponId;

            switch (type)
            {
                case WARDROBE_TYPE_FASHION:
                    fashionId = on ? id : 0u;//更换
                    break;
                case WARDROBE_TYPE_WINGS:
                    wingId = on ? id : 0u;
                    break;
                default:
                    break;
            }

            // A wing id that IsWardrobe rejects, including 0, draws the empty icon and names the
            // slot "0", so a click on it is ignored.
            if (GoodsConst.IsWardrobe(wingId))
            {
                Singleton<ItemManager>.Instance.InitItem(wingItemGo, wingId <= 0 ? Singleton<ItemManager>.Instance.EMPTY_ICON : wingId, ItemType.Wardrobe);
                UISprite wingIconUITexture = NGUITools.FindInChild<UISprite>(wingItemGo, "icon");
                UISprite effect2_backgroundSprite = NGUITools.FindInChild<UISprite>(wingItemGo, "effect2_background");
                // The effect background is shown only when InitItem left a non-empty icon sprite
                // name.
                NGUITools.SetActive(effect2_backgroundSprite, wingIconUITexture.spriteName == string.Empty ? false : true);
                // The name comes from MeVo.instance.WingId, not from the local wingId that may
                // have been overridden above.
                wingItemGo.name = "" + MeVo.instance.WingId;
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(wingItemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe);
                UISprite wingIconUITexture = NGUITools.FindInChild<UISprite>(wingItemGo, "icon");
                UISprite effect2_backgroundSprite = NGUITools.FindInChild<UISprite>(wingItemGo, "effect2_background");
                NGUITools.SetActive(effect2_backgroundSprite, wingIconUITexture.spriteName == string.Empty ? false : true);
                wingItemGo.name = 0 + "";
            }
            //更换了新的时装 更新
            Singleton<ItemManager>.Instance.InitItem(fashionItemGo, fashionId <= 0 ? Singleton<ItemManager>.Instance.EMPTY_ICON : fashionId, ItemType.Wardrobe);
            UISprite fIconUITexture = NGUITools.FindInChild<UISprite>(fashionItemGo, "icon");
            UISprite f_effect2_backgroundSprite = NGUITools.FindInChild<UISprite>(fashionItemGo, "effect2_background");

            NGUITools.SetActive(f_effect2_backgroundSprite, fIconUITexture.spriteName == string.Empty ? false : true);

            fashionItemGo.name = "" + fashionId;

            if (GoodsConst.IsWardrobe(weaponId))
            {
                Singleton<ItemManager>.Instance.InitItem(weaponItemGo, weaponId, ItemType.Wardrobe);
                UISprite weaponIconUITexture = NGUITools.FindInChild<UISprite>(weaponItemGo, "icon");
                UISprite effect2_backgroundSprite = NGUITools.FindInChild<UISprite>(weaponItemGo, "effect2_background");
                NGUITools.SetActive(effect2_backgroundSprite, weaponIconUITexture.spriteName == string.Empty ? false : true);
                weaponItemGo.name = "" + weaponId;
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(weaponItemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe);
                UISprite weaponIconUITexture = NGUITools.FindInChild<UISprite>(weaponItemGo, "icon");
                UISprite effect2_backgroundSprite = NGUITools.FindInChild<UISprite>(weaponItemGo, "effect2_background");
                NGUITools.SetActive(effect2_backgroundSprite, weaponIconUITexture.spriteName == string.Empty ? false : true);
                weaponItemGo.name = "" + 0;
            }
        }

        public void OnWardrobeSelect(uint id)
        {
            // data is the player's own record and is null when the item isn't owned. wardrobe is
            // the static config row.
            PCustomDataType.PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            // Without a config row the panel is hidden and CheckChange is skipped.
            if (wardrobe == null)
            {
                tipsGo.SetActive(false);
                return;
            }
            else
            {
                tipsGo.SetActive(true);
                Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(tipsGo, "item"), id, ItemType.Wardrobe);
                UILabel equipname = NGUITools.FindInChild<UILabel>(tipsGo, "equipname");
                UILabel attrLabel = NGUITools.FindInChild<UILabel>(tipsGo, "attr");
                UILabel coverTime = NGUITools.FindInChild<UILabel>(tipsGo, "time");
                // The bracketed hex codes are NGUI colour tags, closed by [-].
                equipname.text = string.Format("[5e4641]{0}[-]", wardrobe.name);
                coverTime.text = "[8b7560]" + LanguageManager.GetWord("ClosetChangeView_1300") + "[-]" + string.Format("[5e4641]{0}[-]", Singleton<ClosetMode>.Instance.GetClosetTimeDesc(id));//有效时间
                uint value = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);
                // Only the first attribute type in att names the stat, paired with ClosetMode's
                // base value.
                attrLabel.text = "[8b7560]" + VoUtils.GetRoleAttr((int)wardrobe.att[0]) + "：[-]" + string.Format("[5e4641]{0}[-]", value);

                // Label choice. Owned and expired: renew (4) when the cost item is in the bag,
                // otherwise extend (3). Owned and valid: take off (1) if equipped, otherwise use
                // (0). Not owned: activate (2) if CanActive, otherwise quick get (5).
                if (data != null)
                {
                    if (Singleton<ClosetMode>.Instance.IsOutDate(data))
                    {
                        //比较道具是否足够
                        uint cost_goods_id = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(cost_goods_id) > 0)
                        {
                            btnOperate.label.text = btnOperateLable[4];
                        }
                        else
                        {
                            btnOperate.label.text = btnOperateLable[3];
                        }
                    }
                    else
                    {
                        btnOperate.label.text = data.isEquip ? btnOperateLable[1] : btnOperateLable[0];
                    }
                }
                else
                {
                    if (Singleton<ClosetMode>.Instance.CanActive(id))
                    {
                        btnOperate.label.text = btnOperateLable[2];
                    }
                    else
                    {
                        btnOperate.label.text = btnOperateLable[5];
                    }
                }
            }
            CheckChange(id);
        }

        /// <summary>
        /// 所有操作按钮的回调
        /// </summary>
        /// <param name="go"></param>
        private void onOperateClick(GameObject go)
        {
            // data is null for unowned items. Only labels 0, 1 and 3 read it, and OnWardrobeSelect
            // sets those only when data exists.
            PCustomDataType.PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(Singleton<ClosetView>.Instance.curSelectId);
            string btnLabelText = go.GetComponent<Button>().label.text;
            if (btnLabelText == btnOperateLable[0])//使用
            {
                Singleton<ClosetControl>.Instance.request2(data.id);
            }
            else if (btnLabelText == btnOperateLable[1])//卸下
            {
                Singleton<ClosetControl>.Instance.request3(data.id);
            }
            else if (btnLabelText == btnOperateLable[2] || btnLabelText == btnOperateLable[4])
            {
                uint cost_goods_id = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                if (cost_goods_id > 0)
                {
                    PCustomDataType.PGoods p_goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(cost_goods_id);
                    if (p_goods != null)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(p_goods.id, string.Empty);
                    }
                }
            }
            else if (btnLabelText == btnOperateLable[3])//时长不足
            {
                //弹框提醒消耗钻石延长时间
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(data.id);
                // The prompt text is formatted with the item's name and its renew value, and
                // request4 is sent only when the player confirms.
                string mess = string.Format(LanguageManager.GetWord("ClosetChangeView_1400"), vo.name, vo.renew);
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(mess, "OK_CANCEL", delegate()
                {
                    Singleton<ClosetControl>.Instance.request4(data.id);
                }, NGUIText.Alignment.Automatic);
            }
            else if (btnLabelText == btnOperateLable[5])//快速获取
            {
                uint cost_goods_id = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                // A guide-product row for the cost item opens the "how to get" view. Otherwise a
                // hint is chosen by which localized keyword appears in the item's name, with a
                // generic message as fallback.
                if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(cost_goods_id) != null)
                {//有快速获取到
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(cost_goods_id, true);
                }
                else
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cost_goods_id);
                    if (itemVo.name.IndexOf(LanguageManager.GetWord("ClosetChangeView_1600")) != -1)
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_1700"));
                    }
                    else if (itemVo.name.IndexOf(LanguageManager.GetWord("ClosetChangeView_1800")) != -1)
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_1900"));
                    }
                    else if (itemVo.name.IndexOf(LanguageManager.GetWord("ClosetChangeView_2000")) != -1)
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_2100"));
                    }
                    else
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_1500"));
                    }
                }
            }
        }

        /// <summary>
        /// Previews the selected item on the model. A weapon or wings swaps that part on the
        /// existing model. Any other type disposes the model, and a new one is built below.
        /// </summary>
        private void CheckChange(uint id)
        {
            if (RoleModel != null)
            {
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
                if (vo.type == WARDROBE_TYPE_WEAPON)
                {
                    RoleModel.ChangeWeapon(id, 0);
                }
                else if (vo.type == WARDROBE_TYPE_WINGS)
                {
                    RoleModel.ChangeWing(id, 0);
                }
                else
                {
                    RoleModel.Dispose();
                    RoleModel = null;
                }
            }
            // Also reached when no model existed yet. CreateRole is called only for the fashion
            // type, so the preview shows the selected outfit with the player's equipped weapon,
            // wings and stars from MeVo.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
                if (vo.type == WARDROBE_TYPE_FASHION)
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, id, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack, 1);
                }
            }
        }

        /// <summary>
        /// Builds the model only when none exists, so a model kept from earlier is reused until
        /// destoryModel clears it.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack, 1);
            }
        }

        /// <summary>
        /// CreateRole's completion callback. When the view is null, nothing is attached to the spin
        /// target or container.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (view == null)
            {
                return;
            }

            modelSpin.target = RoleModel.GoBase.transform;
            // The spin speed is fixed at 3 for mouse dragging.
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Attaches the loaded model under the container, moves it to the "Mode" layer, centres it
        /// and turns it 180° about the vertical axis.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                // Puts the model in its "show" action at once and turns off the clothing's
                // BoxCollider.
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("show");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Public reset: after this, the next loadRoleMode or CheckChange builds a fresh model.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
    }
}
