/*
 * Shows a popup that compares a wing before and after an upgrade. The caller sets the old and new
 * wing ids through OpenTheView, or the old id and level through setViweData, before the view
 * opens. HandleAfterOpenView then looks both ids up in the equip table and fills the names, item
 * icons and level labels, using WingMode's current level for the new side. Init wires a mask click
 * to close the view and loads a background effect asynchronously; its callback enlarges the
 * particles and moves them to the TopUI layer.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Proto;
using PCustomDataType;
using com.game.utils;
using com.game.manager;
using com.game.consts;
using com.game.module.effect;
using com.game.sound;
using Com.Game.Utils;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingUpAlert : BaseView<WingUpAlert>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        private UISprite bg;
        private UIWidgetContainer mask;
        private UILabel txtName1;
        private UILabel txtName2;
        private int oldLv = 0;
        private uint oldWingId = 0;
        private uint newWingId = 0;

        public WingUpAlert()
        {

        }


        protected override void Init()
        {
            bg = FindInChild<UISprite>("info/background");
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = delegate (GameObject go)
            {
                CloseView();
            };
            // The load finishes later, so the callback has to check that the view still exists.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), new LoadAssetFinish<GameObject>(BgEffectCreatedCallback));

            txtName1 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label1");
            txtName2 = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label2");
        }

        private void BgEffectCreatedCallback(GameObject obj)
        {
            if (this.gameObject == null)
            {
                return;
            }

            GameObject effUi = NGUITools.AddChild(this.gameObject, obj);
            CommonEffectControler.DoGameObject(effUi, UrlUtils.GetUIEffectUrl("30017"));
            effUi.transform.localPosition = new Vector3(-12.5f, 130);

            var particles = effUi.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var item in particles)
            {
                // Size and speed are both scaled by 1.2, so a start size of 2 becomes 2.4.
                item.startSize = item.startSize * 1.2f;
                item.startSpeed = item.startSpeed * 1.2f;
            }

            NGUITools.SetLayer(effUi, LayerMask.NameToLayer("TopUI"));
        }

        public void setViweData(int lv)
        {
            oldLv = lv;
            // Takes the first growList entry as the old wing, so wingInfo must be set and hold at
            // least one wing.
            oldWingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// Plain OpenView keeps whatever ids were set before.
        /// </summary>
        public void OpenTheView(uint oldId, uint newId)
        {
            oldWingId = oldId;
            newWingId = newId;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017");
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));

            // Both ids must resolve to equip rows, or filling the name labels fails.
            SysEquipVo oldVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(oldWingId);
            SysEquipVo newVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(newWingId);
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;

            txtName1.text = ColorUtils.GetEquipColor(oldVo.color, oldVo.name);
            txtName2.text = ColorUtils.GetEquipColor(newVo.color, newVo.name);


            ItemContainer itemCont1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "info/1")).initContainer();
            itemCont1.setTipsActive(false);
            itemCont1.setGoods((uint)oldVo.id);
            itemCont1.updateGoodsSprite();
            itemCont1.setItemCount(0);
            ItemContainer itemCont2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "info/2")).initContainer();
            itemCont2.setTipsActive(false);
            itemCont2.setGoods((uint)newVo.id);
            itemCont2.updateGoodsSprite();
            itemCont2.setItemCount(0);
            NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label1").text = string.Format(LanguageManager.GetWord("WingUpAlert_100"), oldLv);
            NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label2").text = wingInfo.level.ToString();

            // Turning the object off and on re-runs OnEnable on the view and its children after
            // their contents change.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
