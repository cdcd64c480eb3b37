/*
 * Drives one selectable convoy entry built on an existing GameObject. The constructor looks up its
 * child widgets, SetData fills the labels from a ConvoyVo and asks DisplayCreater for the elf
 * model, and LoadModelComplete attaches that model under the container child when it arrives.
 * SetData must follow construction, since it writes to the widgets found there and loadModel reads
 * Data.id.
 */
using UnityEngine;
using com.game.data;
using com.elrinia.bases.display.character;
using com.game.vo;
using System.Timers;
using com.elrinia.bases.display;
using com.game.module.test;
using Com.Game.Module.Manager;
namespace com.game.module.Convoy
{
    class ConvoyItem
    {
        #region Property
        public GameObject Go { get; private set; }

        public ConvoyVo Data { get; private set; }

        private UISprite spBg;

        private UISprite spIcon;

        private UILabel labelName;

        private UILabel labelFame;

        private UILabel labelGold;

        private GameObject container;

        private ElfDisplay elfDisplay;

        #endregion

        #region Method
        public ConvoyItem(GameObject go)
        {
            Go = go;

            initView();
        }

        private void initView()
        {
            spBg = Go.FindInChild<UISprite>();
            labelName = Go.FindInChild<UILabel>("name");

            labelFame = Go.FindInChild<UILabel>("fame");

            labelGold = Go.FindInChild<UILabel>("money");

            container = Go.FindChild("container");

            spIcon = Go.FindInChild<UISprite>("icon1");

        }

        internal void SetData(ConvoyVo vo)
        {
            Data = vo;

            labelName.text = vo.name;

			labelName.color = com.game.consts.GoodsConst.ConvertColor ((int)vo.color);

            labelFame.text = vo.fame.ToString();

            // The icon beside the gold label is the same fixed sprite from the CommonIcon atlas
            // for every entry, sized pixel-perfect and then scaled to 0.4.
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spIcon.spriteName = "900005";
            spIcon.MakePixelPerfect();
            spIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            labelGold.text = vo.gold.ToString();

            loadModel();
        }

        private void loadModel()
        {
            // Any model from an earlier SetData is disposed before a new one is requested.
            if (elfDisplay != null)
            {
                elfDisplay.Dispose();
            }
            DisplayCreater.CreateElf(new ElfVo() { ElfId = Data.id, ModelLoadCallBack = LoadModelComplete });
        }

        void LoadModelComplete(BaseDisplay obj)
        {
            // The model arrives through a callback, so if the item's GameObject is gone or
            // inactive by then, the model is disposed instead of attached.
            if (Go == null || !Go.activeSelf)
            {
                obj.Dispose();
                return;
            }

            elfDisplay = (ElfDisplay)obj;

            elfDisplay.GoBase.transform.parent = container.transform;
            elfDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            elfDisplay.GoBase.transform.localScale = new Vector3(100, 100, 100);
            elfDisplay.GoBase.SetLayer(LayerMask.NameToLayer("Mode"));
            elfDisplay.ChangeDire((int)com.game.CharacterAction.Direction.RIGHT_JUST);
            elfDisplay.setEffectVisible(true);
        }

        internal void SetSelect(bool select = true)
        {
            // diban07 marks the selected background and diban06 the unselected one, and select
            // defaults to true.
            spBg.spriteName = select ? "diban07" : "diban06";
        }
        #endregion
    }
}
