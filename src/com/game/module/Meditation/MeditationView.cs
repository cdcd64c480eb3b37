/*
 * Shows accumulated meditation time, experience and spirit, and lets the player start or stop
 * meditating and claim the reward for free or for gold. OpenView asks MeditationControl for fresh
 * info before opening, and HandleAfterOpenView first paints the cached state from MeditationMode.
 * The handler registered on the mode repaints when UPDATE_STATE or UPDATE_INFO arrives. Two
 * layouts share the data: the big panel shows at start, the small one is hidden, and the small
 * panel's OK button switches back. Button actions only send requests; the screen changes when the
 * mode reports back.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.utils;
using Proto;
using com.game.Public.Confirm;
namespace com.game.module.Meditation
{
    class MeditationView : BaseView<MeditationView>
    {
        GameObject objBig;
        GameObject objSmall;
        UISlider slider;

        UILabel time1, time2;
        UILabel exp1, exp2;
        UILabel item1, item2;

        Button btnFree, btnGold, btnStop;


        public override string url
        {
            get
            {
                return "UI/Meditation/MeditationView.assetbundle";
            }
        }

        public override bool isDestroy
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
                return ViewLayer.LowLayer;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {

            objBig = FindChild("big");
            objBig.SetActive(true);

            objSmall = FindChild("small");
            objSmall.SetActive(false);

            FindInChild<Button>("big/btnClose").onClick = OnClose;
            FindInChild<Button>("small/btnOK").onClick = (obj) =>
            {
                objBig.SetActive(true);
                objSmall.SetActive(false);

            };


            slider = FindInChild<UISlider>("big/slider");

            time1 = FindInChild<UILabel>("big/slider/time");
            time2 = FindInChild<UILabel>("small/time");

            exp1 = FindInChild<UILabel>("big/exp");
            exp2 = FindInChild<UILabel>("small/exp");

            item1 = FindInChild<UILabel>("big/item");
            item2 = FindInChild<UILabel>("small/item");

            btnFree = FindInChild<Button>("big/btnFree");
            btnFree.onClick = OnFree;
            btnGold = FindInChild<Button>("big/btnGold");
            btnGold.onClick = OnGold;

            btnStop = FindInChild<Button>("big/btnStop");
            btnStop.onClick = OnStop;


        }



        protected override void HandleAfterOpenView()
        {
            SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
            SetInfo(Singleton<MeditationMode>.Instance.MeditationInfo);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MeditationMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MeditationMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }
        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            // UPDATE_STATE carries the bool and UPDATE_INFO carries the info message. The stop
            // label is refreshed on info too, because fullness may have changed.
            if (code == MeditationMode.UPDATE_STATE)
            {
                SetStopLab((bool)param);
            }
            else if (code == MeditationMode.UPDATE_INFO)
            {
                SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
                SetInfo((MeditationInfoMsg_83_1)param);
            }
        }

        void SetInfo(MeditationInfoMsg_83_1 info)
        {
            // Nothing is painted until the first info has arrived, so the labels keep their
            // earlier text.
            if (info == null) return;

            string strTime = null;
            time1.text = time2.text = strTime = TimeUtil.GetTimeHhmm2(info.time);
            // The slider fills against twelve hours, so a time of 21600 gives 0.5.
            slider.value = info.time / (60f * 60 * 12);

            // The experience labels show the amount after RoleMode's world-experience bonus, not
            // the raw info.exp.
            uint extexp = Singleton<RoleMode>.Instance.GetWorldExpAdd(info.exp);
            exp2.text = exp1.text = (strTime = extexp + "");
            item1.text = (item2.text = (strTime = info.spirit + ""));

            // The gold price is whole minutes rounded up to tens. For example, 3600 gives 60
            // minutes and (60+9)/10 = 6, 610 gives 1, and 660 gives 2. OnGold reads this label
            // back as the price.
            btnGold.label.text = (((info.time / 60) + 9) / 10).ToString();


        }

        void SetStopLab(bool isOnMeditation)
        {
            btnStop.label.text = isOnMeditation ? LanguageManager.GetWord("MeditationView_100") : LanguageManager.GetWord("MeditationView_200");
            // The button is disabled once time is full, whatever its label says.
            btnStop.isEnabled = !MeditationMode.IsFull;

        }

        void OnClose(GameObject obj)
        {
            CloseView();
        }
        void OnStop(GameObject obj)
        {
            if (Singleton<MeditationMode>.Instance.IsOnMeditation)
            {
                Singleton<MeditationControl>.Instance.CallStopMeditation();
            }
            else
            {
                Singleton<MeditationControl>.Instance.CallStartMeditation();
            }
        }
        void OnFree(GameObject obj)
        {
            // Type 1 is sent for the free claim and type 2 from OnGold.
            Singleton<MeditationControl>.Instance.GetReward(1);
        }
        void OnGold(GameObject obj)
        {
            // The price in the prompt is the gold button's label text, which is whatever SetInfo
            // last wrote. The reward request is sent only after OK.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MeditationView_300"), btnGold.label.text,
               string.Format("[c400e1]{0}[-]", LanguageManager.GetWord("MeditationView_400"))), "OK", () =>
               {
                   Singleton<MeditationControl>.Instance.GetReward(2);
               }, NGUIText.Alignment.Automatic);
        }

        public override void OpenView()
        {
            // Info is requested on every opening, meditating or not; till it comes the cached
            // MeditationInfo is shown.
            Singleton<MeditationControl>.Instance.GetMeditationInfo();
            base.OpenView();
        }
    }
}
