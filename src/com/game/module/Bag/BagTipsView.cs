/*
 * Shows a bag tip dialog in one of two modes, chosen by the opening call. OpenView(tips, len,
 * times) sets the countdown mode, where Update recalculates every frame the remaining cooldown and
 * a time figure computed for len extra slots. The go button in this mode sends a request carrying
 * len to the server. OpenViewTip sets the unlock-hint mode, where the go button opens guide 1 and
 * moves the bag to the page of the last slot. Both modes share one set of labels, which
 * HandleAfterOpenView shows or hides according to istip.
 */
using System.Collections;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Bag
{
	public class BagTipsView : BaseView<BagTipsView>
	{
        private UILabel label;
        private UILabel time;
        private UILabel tip;
        private UILabel norocktip; 
        private UILabel gobuttonlabel;
        /// <summary>
        /// The number of slots the countdown figures are computed for; it is also sent in the
        /// go-button request.
        /// </summary>
        private byte len;
        private string tips;
        private string times;
        /// <summary>
        /// Set before every OpenView call and read in Init's button handler, HandleAfterOpenView
        /// and Update to pick the mode.
        /// </summary>
        private bool istip =false;
		public override string url
		{
			get { return "UI/Bag/BagTipsView.assetbundle"; }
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

        public void OpenViewTip()
        {
            istip = true;
            OpenView();
        }

	    public void OpenView(string tips, byte len, string times = null)
	    {
	        istip = false;
	        this.times = times;
	        this.tips = tips;
	        this.len = len;
	        OpenView();
	    }

		protected override void Init()
		{		    
            
            time= FindInChild<UILabel>("container/time");
            tip = FindInChild<UILabel>("container/tip");     
            Button btn_go = FindInChild<Button>("container/btn_go");
		    // The view is closed before the mode branch runs, so both the server request and the
		    // page jump happen with this dialog already closed.
		    btn_go.onClick = o =>
		    {		       
                CloseView();
                //一键整理         
                if (!istip)
                {
                    //引导删CD
                    if (GoodsView.Instance._effectGo != null)
                    {
                        GameObject.Destroy(GoodsView.Instance._effectGo);
                    }

                    GoodsMode.Instance.isbagitem = false;
                    // Clearing isbagitem first and then sending message 5_16 with arguments 1 and
                    // len.
                    System.IO.MemoryStream stream = Module_5.write_5_16(1, len);
                    AppNet.gameNet.send(stream);
               
                }
                else
                {
                    NoRockTipView();
                }

            };
            Button btn_close = FindInChild<Button>("container/btn_close");
            Button btn_close2 = FindInChild<Button>("container/btn_close2");
            UIWidgetContainer.VoidDelegate func = o =>
			{		        
                CloseView();
			};
            btn_close2.onClick = func;
			btn_close.onClick = func;
            norocktip = FindInChild<UILabel>("container/norocktip");
            gobuttonlabel = FindInChild<UILabel>("container/btn_go/label");
		}

		protected override void HandleAfterOpenView()
		{
            // This line fills the time label once; in countdown mode, Update overwrites it with
            // the remaining-time text from the first frame onward.
            if (times != null)
            {
                time.text = ColorConst.Color9Text(LanguageManager.GetWord("BagTipsView_100")) + ColorConst.GreenText(times);
            }
            else
            {
                time.text = null;
            }
            tip.text = ColorConst.Color9Text(tips);
            if (!istip)
            {
                NGUITools.SetActive(time, true);
                NGUITools.SetActive(tip, true);
                NGUITools.SetActive(norocktip, false);
                gobuttonlabel.text = LanguageManager.GetWord("BagTipsView_200");
            }
            else
            {
                NGUITools.SetActive(time, false);
                NGUITools.SetActive(tip, false);
                string nf = LanguageManager.GetWord("GoodsMode_Grid_Unlock");
                norocktip.text = ColorConst.Color9Text(nf);
                NGUITools.SetActive(norocktip, true);
                gobuttonlabel.text = LanguageManager.GetWord("BagTipsView_300");
            }

			base.HandleAfterOpenView();

            // Moved onto the TopUI layer after the base handler runs, so the whole hierarchy draws
            // in that layer.
            NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
        }

        public override void Update()
        {
            if (!istip)
            {
                UpdateInfo();
            }
        }


        private void UpdateInfo()
        {
            // Remaining cooldown in seconds, taken as bagCd minus the current server timestamp.
            int times = (int)GoodsMode.Instance.bagCd - ServerTime.Instance.Timestamp;

            bool isopen = false;
            if (times >= 0)
            {
                isopen = true;

                time.text = ColorConst.Color9Text(LanguageManager.GetWord("BagTipsView_400")) + ColorConst.GreenText(TimeUtil.GetTimeHhmmss2(times));

         
                //计算时间
                int l;//未升级格子整理时间
                int e;//升级格子时间
                int f = 2;//升级格子，整理时间要增加几格

                l = 0;
                // The remaining time is counted in 600-second units rounded up and capped at 30;
                // for example, 1250 s gives 1250/600 = 2 with a remainder, so e = 3.
                e = times % 600 != 0 ? times / 600 + 1 : times / 600;//未升级格子整理时间
                if (e >= 30)
                {
                    e = 30;
                }
                int capitem = len + GoodsMode.Instance.capacity;
                // Adds a capped term per bag row from capacity+2 through capacity+len; for
                // example, capacity 50 and len 5 visits rows 52 to 55, four rows, each capped at
                // 30.
                for (int i = GoodsMode.Instance.capacity + f; i <= capitem; i++)
                {
                    SysBag sysBag = BaseDataMgr.instance.GetDataById<SysBag>((uint)i);

                    l = (int)System.Math.Ceiling(sysBag.time / 10 * 1.0 + 1);

                    if (l >= 30)
                    {
                        l = 30;
                    }
                    e += l;
                }

                var result = LanguageManager.GetWord("GoodsControl_500") + ColorConst.GreenText(e.ToString()) + 
                    LanguageManager.GetWord("GoodsControl_600") + ColorConst.GreenText(len.ToString()) + LanguageManager.GetWord("GoodsControl_700");

                tip.text = ColorConst.Color9Text(result);
            }
           

            // Because isopen requires times >= 0, this closes the view only on a frame where the
            // remaining time is exactly zero.
            if (times <= 0 && isopen)
            {
                CloseView();
            }
        }

        private void NoRockTipView()
        {
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(1);
            int page = 1;
            // Works out the page holding the last owned slot at 25 slots per page; capacity 50
            // gives page 2, and 51 gives page 3.
            if (GoodsMode.Instance.capacity % 25 == 0)
            {
                page = GoodsMode.Instance.capacity / 25;
            }
            else
            {
                page = GoodsMode.Instance.capacity / 25 + 1;
            }

            // The page change is deferred through a timer and then a coroutine, so the guide has
            // time to start opening the bag.
            vp_Timer.In(0.1f,
                   () =>
                   {
                       CoroutineManager.StartCoroutine(ChangepageIE(page));
                   });
        }
        //需要因为背包是UI动画，需要停几秒钟等界面加载完成
        IEnumerator ChangepageIE(int page)
        {
            // Polls until the bag view reports it is open, then waits a little longer before
            // passing page minus one to ChangePage.
            while (!GoodsView.Instance.IsOpened)
            {
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(0.05f);
            GoodsView.Instance.ChangePage(page - 1);
        }

	}
}
