/*
 * A battle panel driven by the current map's embrave setting, made of a button and a countdown
 * label. TryOpen opens the panel only when that setting parses to a non-empty int array. Clicking
 * the button builds a confirmation message from the array's entries. Opening the panel hides both
 * widgets. Update advances the countdown only while the label is active in the hierarchy, at most
 * once per second.
 */
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using UnityEngine;

namespace com.game.module.battle
{
    public class GuWuVO
    {
        public uint hurtRate;
        public int time;
        public uint mapID;
    }

    public class GuWuBattleView : BaseView<GuWuBattleView>, BattleViewNode, IView
    {

        
        private Button btn_guwu;
		private UILabel lab_time;
        private GuWuVO vo;  

        private int guwuNum;               //鼓舞次数
        private int durationTime;          //持续时间
        private float lastTime;
		private static ClickCallback gyb;

        public GuWuBattleView()
        {
            // The countdown starts at 80. Each tick shows the current value and then decrements
            // it, so the label reads 80s down to 1s before the zero case.
            this.durationTime = 80;
        }

        protected override void Init()
        {
            btn_guwu = FindInChild<Button>("btn_guwu");
            btn_guwu.onClick = OnGuWuClick;
            lab_time = FindInChild<UILabel>("lab_time");

        }
        protected override void HandleAfterOpenView()
        {
            ShowView(false);
        }
        
        private void ShowView(bool val)
        {
            btn_guwu.SetActive(val);
            NGUITools.SetActive(lab_time, val);
        }
        private void OnGuWuClick(GameObject go)
        {
            // The same parse is used in TryOpen. The code below reads indices 0 through 3 of the
            // array.
            int[] ary = StringUtils.GetStringToInt(MapParser.Instance.MapVo.embrave);
            if (ary == null || ary.Length == 0) return;

            // The integer product is divided as a float. For example, ary[1]=50 and ary[3]=3 give
            // 150/100f = 1.5, and the message shows ary[1] as 0.5.
            float hurt = ary[1] * ary[3] / 100f;
            string message = LanguageManager.GetWord("GuWuBattleView_100") + ary[0] + LanguageManager.GetWord("GuWuBattleView_200") + ary[1]/100f + LanguageManager.GetWord("GuWuBattleView_800") + hurt + LanguageManager.GetWord("GuWuBattleView_900") + ary[2] + LanguageManager.GetWord("GuWuBattleView_400");
            ConfirmMgr.Instance.ShowCommonAlert(message, "OK_CANCEL", () => { }, LanguageManager.GetWord("GuWuBattleView_500"), null, LanguageManager.GetWord("GuWuBattleView_600"));
        }


        public override void Update()
        {
            // lastTime starts at 0, so the first tick comes once Time.time passes 1 second. After
            // durationTime drops to -1, this guard stops all further ticks.
            if (durationTime >= 0 && lab_time.gameObject.activeInHierarchy && Time.time - lastTime > 1)
            {
                lastTime = Time.time;
                lab_time.text = string.Format("{0}s", durationTime);
                // At zero, the button label is set to the localized word plus "0%" and the
                // countdown label is hidden. The decrement that follows takes durationTime to -1.
                if (durationTime == 0)
                {
                    btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + "0%";
                    NGUITools.SetActive(lab_time, false);
                }
                else
                {
                    NGUITools.SetActive(lab_time, true);
                }
                --durationTime;
            }
        }
        
        
        public override void RegisterUpdateHandler()
        {
            // The subscription is tied to register and cancel. CancelUpdateHandler removes the
            // same method group.
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }
        
        private void DataHandlerParm(object sender, int code, object param)
        {
           
        }
        public bool TryOpen(BattleView battle)
        {
            int[] ary  = StringUtils.GetStringToInt(MapParser.Instance.MapVo.embrave);
            // The view opens only for a non-empty parse result. A null or empty result closes it,
            // so it also closes when the map changes to one without this setting.
            if (ary != null && ary.Length > 0)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
