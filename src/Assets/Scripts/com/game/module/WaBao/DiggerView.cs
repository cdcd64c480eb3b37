/*
 * Runs a lottery-style spin over an 18-slot reward grid: a highlight steps from slot to slot,
 * first speeding up, then slowing to land on the slot index that the DiggerModle singleton holds
 * in pos, after which the view closes itself. The reward list from the same model fills the slots
 * when the view opens and again whenever the model raises update code 1. Update drives the spin
 * from per-frame timing. About 1.3 s after the spin starts, checkCurPos chooses either a direct
 * slowdown or one extra lap, and setSpeed then sets each step's delay from the remaining count L.
 * Every close, whether by button or by timer, sends the model's Request67_4.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.display.character;
using Com.Game.Module.Manager;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerView : BaseView<DiggerView>
    {
		private UIGrid grid;
		private UIScrollView scrollView;
        private List<ItemContainer> goodsList = new List<ItemContainer>();
		private GameObject item;
        private bool isPlaying = false;
        private Button btn_OK;
        private List<PDiggerTreasure> listReward;
        /// <summary>
        /// Seconds between two highlight steps, so a smaller value means a faster spin; Update
        /// clamps it to 0.01–0.30 after every step.
        /// </summary>
        private float speed = 0.12f;
        /// <summary>
        /// Frame time accumulated since the last step; a step fires once it exceeds speed.
        /// </summary>
        private float timer = 0;
        /// <summary>
        /// Time.time when the spin started, captured on the first playing frame; the stop decision
        /// waits until 1.3 s have passed since then.
        /// </summary>
        private float timeSum = 0.0f;
        /// <summary>
        /// Slot that the next step lights; it wraps from 17 back to 0.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// isStop marks the final slowdown that ends on the target; isStop2 marks the extra lap
        /// taken when the target was too close, and hands over to isStop once the pointer reaches
        /// the target.
        /// </summary>
        private bool isStop = false;
        private bool isStop2 = false;
        /// <summary>
        /// Ensures checkCurPos is consulted only once per spin.
        /// </summary>
        private bool isAuto = false;
        /// <summary>
        /// Roughly the steps still to go before landing; checkCurPos sets it and setSpeed counts it
        /// down.
        /// </summary>
        private int L = 0;
        /// <summary>
        /// Last delay produced by setSpeed's ramp; it is kept between calls and returned whenever
        /// no fixed delay applies.
        /// </summary>
        private float tempSpeed = 0.20f;
        public override string url
        {
            get
            {
                return "UI/Wabao/DiggerView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
                this.CloseView();
            };

			this.grid = this.FindInChild<UIGrid>("content/grid");
			this.scrollView = this.FindInChild<UIScrollView>("content");
			this.item = FindChild("content/grid/item1");
			// The template stays hidden and is only cloned, so the 18 clones are the slots,
			// indexed by goodsList in order.
			item.name = "0000";
            var cmp = NGUITools.AddMissingComponent<ItemContainer>(item);
            cmp.initContainer();
			this.item.SetActive(false);

			// This slot count must match the 18 used in checkCurPos, and the model's reward list
			// must hold at least this many entries, because updateItemIcon reads one entry per
			// slot.
			for (int i = 0; 18 > i; i++)
			{
				GameObject itemObj = NGUITools.AddChild(this.grid.gameObject, this.item);
				itemObj.transform.localScale = new Vector3(0.85f,0.85f,1);
				itemObj.name = string.Format("{0:D4}", this.goodsList.Count);
				ItemContainer com = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
				com = itemObj.GetComponent<ItemContainer>();
                // This highlight frame is what Update switches on and off to show the moving
                // pointer.
                com.highLight.spriteName = "frame_item_O";   
                com.highLight.SetDimensions(74, 74);
				this.goodsList.Add(com);
				itemObj.SetActive(true);
			}

			this.grid.Reposition();
			this.scrollView.ResetPosition(); 

            btn_OK = this.FindInChild<Button>("btn_get");                    
            btn_OK.onClick = btnOkclick;
        }

        protected override void HandleAfterOpenView()
        {
            // The spin starts as soon as the view opens; no user action is needed to start it.
            isPlaying = true;
            updateItemIcon();
            
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DiggerModle>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                updateItemIcon();
            }
        }

        public override void Update()
        {
            if (isPlaying)
            {

                // timeSum doubles as a "not started" flag: zero means this is the first playing
                // frame, so the start time is captured here.
                if(timeSum==0)
                {
                    timeSum = Time.time;
                }
                // The stop mode is chosen once, 1.3 s in, from the distance to the target. If the
                // target is more than 10 slots ahead, the pointer slows down directly. If it is
                // nearer or equal, the pointer takes an extra 18-step lap first.
                if(Time.time-timeSum>1.3f && isAuto==false)
                {                                                  
                    if (checkCurPos())
                    {
                        isStop = true;
                    }
                    else
                    {
                        isStop2 = true;
                    }
                    isAuto = true; 
                }
                // Steps are driven by accumulated frame time, so at most one slot advances per
                // frame even when speed is shorter than a frame.
                if (timer > speed)
                {
                    timer = 0;               
                    // In the final slowdown the spin ends when the slot about to be lit is the
                    // target: that slot is still lit below, and the view closes 0.8 s later.
                    if (isStop == true)
                    {
                        speed = setSpeed(speed);

                        if (index == Singleton<DiggerModle>.Instance.pos)
                        {
                            isPlaying = false;
                            vp_Timer.CancelAll("CloseView");
                            vp_Timer.In(0.8f, () =>
                                {
                                    CloseView();
                                });                           
                        }                                           
                    }
                    else
                    {
                        // On the extra lap, the first time the pointer reaches the target it
                        // switches to the final slowdown, so it passes the target once and lands
                        // on it on the next visit.
                        if (isStop2 == true )
                        {
                            speed = setSpeed(speed);
                            if (index == Singleton<DiggerModle>.Instance.pos)
                            {                               
                                isStop = true;
                            }                     
                        }
                        else
                        {
                            // Before the stop decision, each step shortens the delay: from 0.12 it
                            // goes to 0.095, 0.07, 0.045 and 0.02, then clamps at 0.01.
                            speed -= 0.025f;          
                        }                    
                    }

                    if (speed <= 0.01f)
                    {
                        speed = 0.01f;
                    }
                    if (speed >= 0.30f)
                    {
                        speed = 0.30f;
                    }

                    // Turns off the previous slot's highlight, wrapping to the last slot when
                    // index is 0, then lights the current slot.
                    if (index == 0)
                    {
                        NGUITools.SetActive(goodsList[goodsList.Count-1].highLight, false);
                    }
                    else
                    {
                        NGUITools.SetActive(goodsList[index -1].highLight, false);
                    }
                    NGUITools.SetActive(goodsList[index].highLight,true);                        
                    index++;
                    if (index == goodsList.Count)
                    {
                        index = 0;
                    }
                }                
                timer += Time.deltaTime;
            }        
        }

        //点击确定
        private void btnOkclick(GameObject go)
        {
            btn_OK.isEnabled = false;
            CloseView();
        }

        //检查指针当前的位置，决定是快速移动结束，还是慢悠悠的动结束
        private bool checkCurPos()
        {
            // Measures the forward distance from index to the target on the 18-slot ring and
            // stores it in L. For example, index 15 and pos 2 give L = 18 - 15 + 2 = 5. A distance
            // over 10 returns true; otherwise a full lap is added (5 becomes 23) and false is
            // returned.
            int pos = Singleton<DiggerModle>.Instance.pos;
            if (pos > index)
            {
                L = pos - index;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L += 18;
                    return false;
                }
            }
            else if(pos<index)
            {
                L = 18 - index + pos;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L += 18;
                    return false;
                }
            }
            else
            {
                // When pos equals index, false is returned without touching L, so the extra lap
                // runs with whatever L already held (0 on a fresh view).
                return false;
            }  
        }

        /// <summary>
        /// Called once per step in both stop modes. It decrements L, never below 1 once L is above
        /// 1, and maps the remaining count to a delay: 14 or more keeps top speed 0.01, 5 to 13
        /// ramps the delay up, 2 to 4 gives 0.18, and 1 or 0 gives 0.2.
        /// </summary>
        private float setSpeed(float curSpeed)
        {            
           if (L > 1)
           {
               L--;
           }           
          
              
            if (L>=14)
            {
                return 0.01f;
            }    
             if (L > 4)
            {
                // Ramp example: starting from 0.01, the delay grows to about 0.02, 0.03, 0.05,
                // 0.07 and so on, and once it passes 0.15 it is set to 0.15.
                if (curSpeed <= 0.02f)
                {
                    tempSpeed = curSpeed + 0.010f;
                }
                else if (curSpeed <= 0.15f)
                {
                    tempSpeed = curSpeed + 0.02f;
                }
                else
                {
                    tempSpeed = 0.15f;
                }
        
            }
            else 
            {
                switch (L)
                {
                    case 4:
                    case 3:
                    case 2:
                        return 0.18f;
                    case 1:
                    case 0:
                        return 0.2f;
                }
            }  
           return tempSpeed;  
        }

        private void updateItemIcon()
        {
            // Reads listReward by slot index, so the list must hold at least one entry per slot.
            listReward = Singleton<DiggerModle>.Instance.listDiggerResult;
            for (int i = 0; i < goodsList.Count; i++)
            {
                var icon = goodsList[i];
                Singleton<ItemManager>.Instance.InitItem(icon, listReward[i].id, GoodsConst.IsEquip(listReward[i].id) ? ItemType.Equip : ItemType.Prop, true);
                // Types 4, 5 and 6 show fixed goods ids instead of the reward id. Types 2 and 3
                // keep GoodsId as InitItem left it. Any other type shows the reward id itself.
                switch(listReward[i].type)
                {
                    case 2:
                    case 3:
                        break;
                    case 4:                       
                        icon.GoodsId = 900016;
                        break;
                    case 5:                       
                        icon.GoodsId = 900018;
                        break;
                    case 6:                       
                        icon.GoodsId = 900017;
                        break;
                    default:
                        icon.GoodsId = listReward[i].id;
                        break;
                }
                // The equip/prop test and the name colour use the reward id, but the name is read
                // from the record of the displayed GoodsId. The item branch leaves the label alone
                // when no item record exists.
                if (GoodsConst.IsEquip(listReward[i].id))
                {
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(icon.GoodsId);
                    UILabel name = NGUITools.FindInChild<UILabel>(icon.gameObject, "name");
                    name.color = GoodsConst.GetColor(listReward[i].id);
                    name.text = vo.name;
                }
                else
                {
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(icon.GoodsId);
                    if (vo != null)
                    {
                        UILabel name = NGUITools.FindInChild<UILabel>(icon.gameObject, "name");
                        name.color = GoodsConst.GetColor(listReward[i].id);
                        name.text = vo.name;
                    }
                }

                icon.setTipsActive(true);
                icon.setGoods(icon.GoodsId, 0, true);
                icon.updateGoodsSprite(true);
                icon.setItemCount(listReward[i].num, true);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Every close sends this model request, whether it comes from the OK button, the close
            // button or the end of the spin.
            Singleton<DiggerModle>.Instance.Request67_4();
        }
    }
}
