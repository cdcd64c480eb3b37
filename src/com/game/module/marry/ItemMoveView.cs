/*
 * Plays a short fly-away animation for one item. The item id is stored, the view opens and shows
 * that item, and half a second later the icon shrinks and slides toward a fixed position before
 * the view closes itself. The close callback list is emptied before each close, so it holds one
 * delegate per run.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.marry
{
    public class ItemMoveView : BaseView<ItemMoveView>
    {

        public override string url
        {
            get { return "UI/Marry/ItemTween.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public uint itemid;
        public ItemContainer item;
        public GameObject itemObj;
        TweenScale tsc;
        TweenPosition tpo;
        TweenPlay tpl;
        List<EventDelegate> CallBackEve=new List<EventDelegate>();

        protected override void Init()
        {
            itemObj = FindChild("item");
            item = itemObj.AddMissingComponent<ItemContainer>().initContainer();
            tsc = itemObj.GetComponent<TweenScale>();
            tpo = itemObj.GetComponent<TweenPosition>();
            tpl = itemObj.GetComponent<TweenPlay>();
        }
        /// <summary>
        /// Sets itemid before OpenView because HandleAfterOpenView reads it to fill the container.
        /// </summary>
        public void OpenTheVIew(uint id)
        {
            itemid = id;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            item.setGoods(itemid, 0, true);
            item.updateGoodsSprite(true);
            vp_Timer.In(0.5f,()=> {
                SetTweenInfo2(tsc, tpo,tpl);
            });
        }
        /// <summary>
        /// Both tweens run once over 0.4 seconds, scaling from 1 to 0.02 while moving from the
        /// origin to (-245, 125); when TweenPlay finishes it fires the callback list, which closes
        /// the view.
        /// </summary>
        void SetTweenInfo2(TweenScale tsc, TweenPosition tpo,TweenPlay tpl)
        {
            EventDelegate eveas = new EventDelegate(() => {
                 CloseView();
            });
            CallBackEve.Add(eveas);

            tsc.from = new Vector3(1, 1, 1);
            tsc.to = new Vector3(0.02f, 0.02f,0.02f);
            tpo.from = new Vector3(0, 0, 0);
            tpo.to = new Vector3(-245, 125, 0);
            tsc.duration = 0.4f;
            tpo.duration = 0.4f;
            tpo.style = UITweener.Style.Once;
            tsc.style = UITweener.Style.Once;
            tpl.style = UITweener.Style.Once;
            tpl.PlayForward();
            tpl.onFinished = CallBackEve;
        }

        protected override void HandleBeforeCloseView()
        {
            CallBackEve.Clear();
        }
    }
}
