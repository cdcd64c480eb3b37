/*
 * Shows a before-and-after comparison for one equipped item after an upgrade. setViweData takes a
 * copy of the item at a given equip position and records the upgrade type. When the view opens,
 * HandleAfterOpenView looks up the live item by the copy's id and fills paired labels and item
 * slots with old and new fight value, name or quality bonus, icon and main stat. setViweData has
 * to run before the view opens, because HandleAfterOpenView reads that copy. Init makes the mask
 * close the view and starts an asynchronous effect load, and the load's callback attaches the
 * particles.
 */
namespace Assets.Scripts.com.game.module.Alchemy
{
    using Assets.Scripts.com.game.consts;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.Public.UICommon;
    using global::com.game.manager;
    using global::com.game.module.effect;
    using global::com.game.module.test;
    using global::com.game.sound;
    using global::com.game.utils;
    using global::com.game.vo;
    using Proto;
    using System;
    using System.IO;
    using UnityEngine;

    internal class EquipmentUpAlert : BaseView<EquipmentUpAlert>
    {
        /// <summary>
        /// Built in setViweData as a separate object, so later changes to the equipped item are not
        /// seen through it; its id is used to find the live item.
        /// </summary>
        private PCustomDataType.PGoods equipmentOld;
        private UISprite bg;
        /// <summary>
        /// Strengthen shows both item names; any other value shows the quality bonus percentage
        /// instead.
        /// </summary>
        private EquipmentUpType viewType;

        private UIWidgetContainer mask;
        private UILabel txtName1;



        private UILabel txtName2;

        /// <summary>
        /// Runs when the effect requested in Init has loaded, and does nothing if the view object
        /// is gone by then. Each particle system's start size and start speed are scaled by 1.2, so
        /// a start size of 10 becomes 12, and the whole effect is put on the TopUI layer.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject obj)
        {
            if (base.gameObject != null)
            {
                GameObject effect = NGUITools.AddChild(base.gameObject, obj);
                CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
                effect.transform.localPosition = new Vector3(-12.5f, 200f);
                ParticleSystem[] componentsInChildren = effect.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    componentsInChildren[i].startSize= (componentsInChildren[i].startSize * 1.2f);
                    componentsInChildren[i].startSpeed= (componentsInChildren[i].startSpeed * 1.2f);
                }
                NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Checks attack, defense and HP in that order and, for each one that is non-zero in the
        /// item data, appends the value from GoodsConst.getEquipAdditionProperty for this slot. If
        /// all three are zero the result is empty.
        /// </summary>
        private string getEquipmentAttrValue(SysEquipVo info, PCustomDataType.PEquipPos equipPos)
        {
            string valueText = string.Empty;
            if (info.att_p_max != 0)
            {
                int equipAdditionProperty = GoodsConst.getEquipAdditionProperty(info.att_p_max, info, equipPos);
                valueText = equipAdditionProperty.ToString();
            }
            if (info.def_p != 0)
            {
                int defValue = GoodsConst.getEquipAdditionProperty(info.def_p, info, equipPos);
                valueText = valueText + defValue;
            }
            if (info.hp != 0)
            {
                int hpValue = GoodsConst.getEquipAdditionProperty(info.hp, info, equipPos);
                valueText = valueText + hpValue;
            }
            return valueText;
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3001", 0f, false);
#pragma warning disable CS0618 // Type or member is obsolete
            NGUITools.SetLayer(this.mask.gameObject, LayerMask.NameToLayer("Viewport"));
#pragma warning restore CS0618 // Type or member is obsolete
            // When the alchemy screen shows the money bar, the mask's panel depth is set one above
            // the bar's panel, so depth 5 gives 6.
            if (Singleton<AlchemyView>.Instance.IsShowMoney && (Singleton<global::com.game.module.main.MoneyView>.Instance.gameObject != null))
            {
                this.mask.GetComponent<UIPanel>().depth =  Singleton<global::com.game.module.main.MoneyView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            // The copy supplies the old values, and looking the item up again by the same id gives
            // its current, upgraded state.
            PCustomDataType.PGoods equipById = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipById(this.equipmentOld.id);
            SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.equipmentOld.goodsId);
            SysEquipVo newEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipById.goodsId);
            // Only the first equip entry of each item is read, so both lists must be non-empty.
            NGUITools.FindInChild<UILabel>(base.gameObject, "info/fightValue/label1").text = LanguageManager.GetWord("EquipmentUpAlert_100") + this.equipmentOld.equip[0].fightPoint;
            NGUITools.FindInChild<UILabel>(base.gameObject, "info/fightValue/label2").text = equipById.equip[0].fightPoint.ToString();
            this.txtName1.color = GoodsConst.ConvertColor(dataById.color, false);
            this.txtName2.color = GoodsConst.ConvertColor(newEquipVo.color, false);
            if (this.viewType == EquipmentUpType.Strengthen)
            {
                this.txtName1.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
                this.txtName2.text = ColorUtils.GetEquipColor(newEquipVo.color, newEquipVo.name);
            }
            else
            {
                // Shows the color's effect value minus 100 as a percentage, so an effect of 120
                // reads 20%.
                this.txtName1.text = ColorUtils.GetEquipColor(dataById.color, (BaseDataMgr.instance.getColorVo((uint) dataById.color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_200"));
                this.txtName2.text = ColorUtils.GetEquipColor(newEquipVo.color, (BaseDataMgr.instance.getColorVo((uint) newEquipVo.color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_300"));
            }
            ItemContainer oldContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "info/1")).initContainer();
            oldContainer.setTipsActive(false);
            oldContainer.setGoods((uint) dataById.id, 0, true);
            oldContainer.updateGoodsSprite(true);
            oldContainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(dataById.color);
            oldContainer.setItemCount(0, false, false, null);
            ItemContainer newContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "info/2")).initContainer();
            newContainer.setTipsActive(false);
            newContainer.setGoods((uint) newEquipVo.id, 0, true);
            newContainer.updateGoodsSprite(true);
            newContainer.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(newEquipVo.color);
            newContainer.setItemCount(0, false, false, null);
            // The stat name comes from the old item's first stren_type and labels both rows. Both
            // values are computed against the old item's slot position.
            int strenType = (int) dataById.stren_type[0];
            string propertyNameById = PlayerConst.getPropertyNameById((PropertyConst)strenType, false);
            PCustomDataType.PEquipPos equipPos = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetEquipPos(this.equipmentOld.pos);
            NGUITools.FindInChild<UILabel>(gameObject, "info/attrValue/label1").text = propertyNameById + "：" + this.getEquipmentAttrValue(dataById, equipPos);
            NGUITools.FindInChild<UILabel>(base.gameObject, "info/attrValue/label2").text = this.getEquipmentAttrValue(newEquipVo, equipPos);
            // Turning the root off and on makes Unity run disable and enable on the filled
            // hierarchy again.
            base.gameObject.SetActive(false);
            base.gameObject.SetActive(true);
        }

        protected override void Init()
        {
            this.bg = base.FindInChild<UISprite>("info/background");
            this.mask = base.FindInChild<UIWidgetContainer>("mask");
            this.mask.onClick = delegate (GameObject go)
            {
                this.CloseView();
            };
            // Loads asynchronously, so the callback may attach the effect after
            // HandleAfterOpenView has already run.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(this.BgEffectCreatedCallback), null, true, true, false, false, true);

            this.txtName1 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label1");
            this.txtName2 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label2");
        }

        public void setViweData(byte pos, EquipmentUpType type)
        {
            PCustomDataType.PGoods equipByPos = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipByPos(pos, MeVo.instance.EquipSet);
            this.viewType = type;
            // Writing the item to a stream and reading it back into a new PGoods gives an
            // independent copy as of this call.
            MemoryStream b = new MemoryStream();
            equipByPos.write(b);
            // Rewinds the stream so read starts at the bytes just written.
            b.Position = 0L;
            this.equipmentOld = new PCustomDataType.PGoods();
            this.equipmentOld.read(b);
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
