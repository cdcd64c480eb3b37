/*
 * Shows a 3D preview of a pet, fashion item, mount or equipment model that the player can turn.
 * OpenView(type, goodsId, isMoveUI) stores its arguments and opens the view. After the view opens,
 * the preview root is moved to one of two offsets and creatModel picks a builder by displayType.
 * Each builder creates Model only when none exists and passes LoadRoleCallBack. That callback
 * gives the loaded model to the spin control and places it through SetModelPosition. Closing the
 * view disposes Model and clears isMountModel, so the next opening builds a fresh model.
 */
using UnityEngine;
using com.game.module.test;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Trump;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Preview
{
    public class ModelPreview : BaseView<ModelPreview>
    {

        /// <summary>
        /// The one displayed model. Null means nothing is built, which the builders and
        /// HandleBeforeCloseView both check.
        /// </summary>
        private BaseDisplay Model;
        private SpinWithMouse modelSpin;
        private GameObject PreViewGo;
        private bool isMoveUI;
        private GoodsDisplayType displayType;
        private uint goodsId;
        /// <summary>
        /// Set only by creatMount. It tells SetModelPosition to hide the cloth object's children.
        /// </summary>
        private bool isMountModel = false;

        #region 重载函数 
        public override string url
        {
            get
            {
                return "UI/Preview/ModelPreview.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.PreViewGo = NGUITools.FindChild(gameObject, "model");
            // Spin control for the preview. Its target is set only once the model has loaded.
            this.modelSpin = NGUITools.FindInChild<SpinWithMouse>(this.PreViewGo, "rolebackgroundl");
            
        }

        #endregion

        #region 打开View

        public void OpenView(GoodsDisplayType type, uint goodsId, bool isMoveUI = false)
        {
            this.displayType = type;
            this.goodsId = goodsId;
            this.isMoveUI = isMoveUI;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // With isMoveUI the root sits at (-328, 48) instead of (-200, 0). Its z stays at -1000
            // in both cases.
            if (isMoveUI)
                this.PreViewGo.transform.localPosition = new UnityEngine.Vector3(-328, 48, -1000);
            else
                this.PreViewGo.transform.localPosition = new UnityEngine.Vector3(-200, 0, -1000);
            creatModel();
        }

        protected override void HandleBeforeCloseView()
        {
            if (Model != null)
            {
                Model.Dispose();
                Model = null;
                isMountModel = false;
            }
        }

        #endregion


        #region 创建模型
        /// <summary>
        /// 创建模型
        /// </summary>
        private void creatModel()
        {
            // Display types not listed here build nothing and leave Model null.
            switch (displayType)
            {
                case GoodsDisplayType.pet:
                    creatPet();
                    break;
                case GoodsDisplayType.fashion:
                    createRoleModel();
                    break;
                case GoodsDisplayType.Mount:
                    creatMount();
                    break;
                case GoodsDisplayType.equip:
                    CreateEquip();
                    break;
            }
        }

        /// <summary>
        /// 创建 角色/时装 模型
        /// </summary>
        private void createRoleModel()
        {
            if (Model == null)
            {
                Model = new Com.Game.Module.Role.RoleDisplay();
                uint weapon = MeVo.instance.WeaponId;

                uint clothClothe = MeVo.instance.fashionId;
                uint fashion = 0;
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(this.goodsId);
                // The wardrobe type decides which part goodsId replaces: 1 the weapon, 2 the
                // clothes, 3 the fashion. The other parts keep the player's current weapon and
                // fashionId, and fashion stays 0 unless type 3.
                if (vo.type == 2)
                {
                    //只有一个衣服模型 区分职业
                    if (vo.job == MeVo.instance.job)
                        clothClothe = this.goodsId;
                    else
                        clothClothe = (uint)(this.goodsId + (MeVo.instance.job - 1));
                }
                else if (vo.type == 1)
                {
                    weapon = this.goodsId;
                }
                else if (vo.type == 3)
                {
                    fashion = this.goodsId;
                }
                (Model as RoleDisplay).CreateRole(MeVo.instance.job, weapon, 0, clothClothe, 0, fashion, MeVo.instance.WingStar, LoadRoleCallBack);
            }
            else
            {
                // When a model already exists, only its facing is reset to 180 degrees about the Y
                // axis.
                this.Model.GoBase.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up);
            }
        }

        /// <summary>
        /// 创建装备
        /// </summary>
        private void CreateEquip()
        {
            if (Model == null)
            {
                var vo = new ShouHuVo();
                vo.shouHuID = (int)this.goodsId;
                vo.ModelLoadCallBack = LoadRoleCallBack;
                Model = DisplayCreater.CreateShouHu(vo);
            }
        }

        /// <summary>
        /// 创建坐骑
        /// </summary>
        private void creatMount()
        {
            if (Model == null)
            {
                // Set before the role is built, so SetModelPosition sees it when the load callback
                // runs.
                isMountModel = true;
                Model = new Com.Game.Module.Role.RoleDisplay();
                (Model as RoleDisplay).CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack);
                Model.ChangeMount(this.goodsId);
            }
            else
            {
                this.Model.GoBase.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up);
            }
        }

        /// <summary>
        /// 创建 宠物
        /// </summary>
        private void creatPet()
        {
            if (Model == null)
            {
                TrumpVo vo = TrumpLogic.CreateTrumpVo(this.goodsId, 1,0,0);
                vo.ModelLoadCallBack = LoadRoleCallBack;
                Model = PetDisplay.CreatePet(vo);
            }
            else
            {
                this.Model.GoBase.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up);
            }
        }
        #endregion

        /// <summary>
        /// Two overloads exist because builders report either a GameObject or a BaseDisplay; both
        /// do the same work. The null check on gameObject stops the work when the view was
        /// destroyed before loading finished.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (this.gameObject == null)
                return;
            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3f;
            SetModelPosition();
        }

        private void LoadRoleCallBack(BaseDisplay go)
        {
            if (this.gameObject == null)
                return;
            modelSpin.target = Model.GoBase.transform;
            modelSpin.speed = 3f;
            SetModelPosition();
        }

        /// <summary>
        /// 设置模型位置
        /// </summary>
        private void SetModelPosition()
        {
            // Nothing is placed unless both the model and its root object exist.
            if (Model != null && Model.GoBase != null)
            {
                // Parents the model under the preview root, so the offsets below are local to it.
                Model.GoBase.transform.parent = this.PreViewGo.transform;
                NGUITools.SetActive(Model.GoBase, true);
                if (displayType == GoodsDisplayType.equip)
                {
                    // Equipment sits higher than the other kinds, at y -30 instead of -104.
                    Model.GoBase.transform.localPosition = new UnityEngine.Vector3(0, -30, -300);
                }
                else
                {
                    Model.GoBase.transform.localPosition = new UnityEngine.Vector3(0, -104, -300);
                }
                Model.GoBase.transform.localRotation = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up);
                // Moves the whole model hierarchy onto the TopUI layer.
                NGUITools.SetLayer(Model.GoBase, UnityEngine.LayerMask.NameToLayer("TopUI"));
                Model.GoCloth.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                if (Model.GoMount != null)
                {
                    Model.GoMount.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                }

                // isMountModel is part of the loop condition, so the cloth children are hidden
                // only in mount previews and the loop does not run otherwise.
                for (int i = 0; i < Model.GoCloth.transform.childCount && isMountModel; i++)
                {
                    Model.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
}
