/*
 * Shows a details panel for one entry: its name, level, fight point, type icon and description, a
 * rotatable 3D model, five equipment slots, four skill slots with press tips and a toggleable
 * property panel. Init looks up the widgets once. HandleAfterOpenView then fills the lingbao
 * panel, starts the model load, and fills equipment and skills, in that order. Each of these steps
 * reads the trump, trumpVo and trumpModelVo fields, so those must hold data before the view opens.
 * The model is delivered through the onTrumpModelLoadBack callback, which places it, and Destroy
 * disposes it.
 */
namespace Com.Game.Module.Trump
{
    using Com.Game.Module.Manager;
    using com.game.Public.UICommon;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using com.elrinia.bases.display;
    using com.elrinia.bases.display.character;
    using System.Collections.Generic;
    using UnityEngine;


    public class TrumpChatShowView : BaseView<TrumpChatShowView>
    {
        #region Override

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpChatTipsview.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        #region private

        private UILabel trumpName;

        private UILabel trumpLvl;

        private UILabel trumpFighting;

        private UILabel lingbaoName;

        private UILabel lingbaoLvl;

        private UILabel lingbaoDesc;

        private UILabel lingbaoFighting;

        private UISprite trumpIcon;

        private UISprite lingbaoIcon;

        private UISprite itemIcon;

        private UISprite itemPzk;

        private GameObject property;

        private GameObject modelContainer;

        private GameObject zizhiTips;

        private GameObject lingbao;

        private GameObject fabao;

        private SpinWithMouse spin;

        private PCustomDataType.PTrump trump;

        private TrumpVo trumpModelVo;

        private SysTrumpVo trumpVo;

        /// <summary>
        /// True while the property panel is shown. ShowProperty flips it together with the panel's
        /// active state.
        /// </summary>
        private bool PisShow = false;

        private PetDisplay petDisplay;

        #endregion


        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Init()
        {
            // The fabao and lingbao groups have parallel layouts, each with its own labels, icons
            // and close button.
            trumpLvl = this.FindInChild<UILabel>("fabao/centre/lvl/lvl_txt");
            trumpFighting = this.FindInChild<UILabel>("fabao/centre/fighting/fighting_txt");
            trumpIcon = this.FindInChild<UISprite>("fabao/top/icon");
            trumpName = this.FindInChild<UILabel>("fabao/top/name");
            itemIcon = this.FindInChild<UISprite>("fabao/head/icon");
            itemPzk = this.FindInChild<UISprite>("fabao/head/pzk");

            lingbaoIcon = this.FindInChild<UISprite>("lingbao/top/icon");
            lingbaoName = this.FindInChild<UILabel>("lingbao/top/name");
            lingbaoDesc = this.FindInChild<UILabel>("lingbao/top/desc");
            lingbaoLvl = this.FindInChild<UILabel>("lingbao/centre/lvl/lvl_txt");
            lingbaoFighting = this.FindInChild<UILabel>("lingbao/centre/fighting/fighting_txt");

            zizhiTips = FindChild("zizhiTips");
            property = FindChild("property");
            // The property panel starts hidden, which matches PisShow starting as false.
            property.SetActive(false);

            spin = FindInChild<SpinWithMouse>("lingbao/show/modelbg");
            modelContainer = FindChild("lingbao/show/modelContianer");

            lingbao = FindChild("lingbao");
            fabao = FindChild("fabao");

            FindInChild<Button>("fabao/btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            FindInChild<Button>("lingbao/btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            FindInChild<Button>("bottom/btn_show").onClick = ShowProperty;

            GameObject tipContainer = FindChild("tipstalent");
            // Tips shown by onPetSkillPress use this container, which is put on the TopUI layer.
            TrumpSkillTips.Instance.init(tipContainer);
            NGUITools.SetLayer(tipContainer, LayerMask.NameToLayer("TopUI"));
        }

        protected override void HandleAfterOpenView()
        {
            ShowTrumpAndLingbao( );
            showEquip();
            showPetSkill();
        }

        void ShowTrumpAndLingbao()
        {
            lingbao.SetActive(true);
            fabao.SetActive(false);

            ShowLingbao();

            loadTrumpModel(trumpModelVo);
        }

        void ShowTrumpMsg()
        {
            // Fills the fabao group from the same fields as ShowLingbao, adding the head icon and
            // a quality frame.
            trumpLvl.text = trump.level.ToString();
            trumpFighting.text = trump.fightPoint.ToString();
            trumpIcon.spriteName = UIUtils.GetAttTypeImageName(trumpVo.type);
            trumpName.text = TrumpLogic.GetPetName(trumpModelVo.pTrump.evolution, trumpModelVo.Name, trumpModelVo.SysTrump.title);
            CheckItemIcon(itemIcon, trumpVo.icon.ToString());

            itemPzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            // This frame is chosen from pTrump.quality, while ChooseTrumpItem picks its frame from
            // SysTrump.title.
            itemPzk.spriteName = TrumpLogic.GetTrumpColorBorder(trumpModelVo.pTrump.quality);

            int i;
            for (i = 1; i <= 7; i++)
            {
                FindChild("fabao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        /// <summary>
        ///  创建法宝的图标
        /// </summary>
        /// <param name="itemSprite">UISprite。</param>
        /// <param name="urlName">INT型物品图片地址</param>
        private void CheckItemIcon(UISprite itemSprite, string urlName)
        {
            // The sprite is pointed at the CommonIcon atlas first. If that atlas is missing or
            // lacks urlName, the fixed fallback name is used instead.
            UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            itemSprite.atlas = atlas;

            if (atlas == null || atlas.GetSprite(urlName) == null)
            {
                urlName = "100000";
            }
            itemSprite.spriteName = urlName;
        }

        void ShowLingbao()
        {

            lingbaoLvl.text = trump.level.ToString();
            lingbaoFighting.text = trump.fightPoint.ToString();
            lingbaoIcon.spriteName = UIUtils.GetAttTypeImageName(trumpVo.type);
            lingbaoName.text = TrumpLogic.GetPetName(trumpModelVo.pTrump.evolution, trumpModelVo.Name, trumpModelVo.SysTrump.title);
            lingbaoDesc.text = TrumpLogic.GetPetTypeDesc(trumpVo.type);
            int i = 1;
            for (i = 1; i <= 7; i++)
            {
                FindChild("lingbao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        private void ShowProperty(GameObject obj)
        {
            if (PisShow)
            {
                // Each show builds a new TrumpPropertyView and refills it from trumpModelVo, while
                // hiding only deactivates the panel.
                property.SetActive(false);
                PisShow = false;
            }
            else
            {
                TrumpPropertyView trumpPropertyView = new TrumpPropertyView();
                trumpPropertyView.initView(property, zizhiTips);
                trumpPropertyView.SetPetProperty(trumpModelVo);
                property.SetActive(true);
                PisShow = true;
            }
        }

        private void showEquip()
        {

            // Slots are numbered 1 to 5 under bottom/zhuanbei. An id above 0 fills its slot and
            // hides the slot's Label, while 0 clears the slot and shows the Label.
            uint[] equip = new uint[5];
            for (int i = 0; i < equip.Length; i++)
            {
                GameObject container = FindChild("bottom/zhuanbei/" + (i + 1));
                // AddMissingComponent reuses an ItemContainer that is already present, so
                // reopening does not stack components.
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(container).initContainer();
                UILabel Title = NGUITools.FindInChild<UILabel>(container, "Label");
                if (equip[i] > 0)
                {
                    itemContainer.setGoods(equip[i]);
                    itemContainer.updateGoodsSprite();
                    NGUITools.SetActive(Title, false);
                }
                else
                {
                    itemContainer.Clear();
                    NGUITools.SetActive(Title, true);
                }
            }
        }


        private void showPetSkill()
        {
            List<GameObject> skillList = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                skillList.Add(FindChild("bottom/jineng/" + i));
 
                // Assigning onPress replaces any earlier handler, so reopening does not stack
                // handlers. The delegate reads the trumpModelVo field at press time, not when the
                // delegate is created.
                this.FindInChild<Button>("bottom/jineng/" + i).onPress = delegate(GameObject go, bool value)
  
                {
                    onPetSkillPress(go, value, trumpModelVo);  
                };
            }

            List<TrumpNormalSkillVo> skills = trumpModelVo.normalSkillList;
            for (int i = 0; i < skillList.Count; i++)
            {
                UISprite skillIcon = NGUITools.FindInChild<UISprite>(skillList[i], "icon");
                skillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                UILabel skillLvl = NGUITools.FindInChild<UILabel>(skillList[i], "Label");
                // Slot 0 always shows the talent skill icon with its label hidden. Slot i from 1
                // up shows normal skill i - 1 only when that skill exists and is open. With two
                // normal skills, slot 3 fails i <= Count, so it gets an empty icon and its label
                // is shown.
                if (i == 0)
                {
                    SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(trumpModelVo.talentSkill);

                    skillIcon.spriteName = vo.icon.ToString();
                    NGUITools.SetActive(skillLvl, false);
                }
                else if (i <= skills.Count && skills[i - 1].isOpen)
                {
                    skillIcon.spriteName = skills[i - 1].skillInfo.icon.ToString();
                    NGUITools.SetActive(skillLvl, false);
                }
                else
                {
                    skillIcon.spriteName = string.Empty;
                    NGUITools.SetActive(skillLvl, true);
                }
            }
        }

        void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (value)
            {
                // Button "1" maps to slot 0, the talent skill. Buttons "2" to "4" map to normal
                // skill slot - 1.
                int slot = int.Parse(go.name) - 1;
                if (slot >= 1)
                {
                    if (slot <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[slot - 1].isOpen)
                    {
                        // The tip moves right 45 units per slot. For example, slot 2 gives x = -60
                        // + 90 = 30.
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[slot - 1], slot, -60 + (slot * 45), -100);
                    }
                }
                else
                {
                    // Here slot is 0, so the talent tip's x is -60.
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + (slot * 55), -100);
                }
            }
            else
            {
                // Releasing any skill button closes the tip, even on a slot that showed none.
                TrumpSkillTips.Instance.CloseView();
            }


        }

        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            // The previous display is disposed first, because petDisplay must be null for
            // onTrumpModelLoadBack to accept the new one.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            // The callback is set on the vo before CreatePet, so a display delivered during that
            // call still reaches it.
            trumpModelVo.ModelLoadCallBack = this.onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
 
            // Only a display delivered while petDisplay is null is kept and placed. Later
            // deliveries are ignored.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }
        private void setModel()
        {
            // The spin control turns the model's first child rather than GoBase itself.
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3;
            TrumpVo petInfo = (TrumpVo)petDisplay.GetVo();
            // The model is moved under modelContainer at its origin, turned to the show angle,
            // scaled by model_radio2 on every axis and put on the Mode layer.
            petDisplay.GoBase.transform.parent = modelContainer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, petInfo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(petInfo.SysTrump.model_radio2, petInfo.SysTrump.model_radio2, petInfo.SysTrump.model_radio2);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            // With its collider off, the model no longer takes raycast hits.
            petDisplay.BoxCollider.enabled = false;

        }

        public override void Destroy()
        {
            // Disposing and clearing petDisplay releases the model that setModel parented under
            // this view.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }

        #endregion
    }
}
