/*
 * Receives the server replies of the digging feature and turns each into UI feedback or model
 * updates. NetListener binds each of seven command codes to one Fun_67_* handler. Each handler
 * reads its message from the reply stream, then either shows an error through ErrorCodeManager
 * when the code is nonzero or passes the data on. Digging info, dig results, reward claims and box
 * counts go to the DiggerModle singleton, while box and tree rewards are queued on the new-items
 * alert and then released with addComplete. The tree reply also spawns a UI effect that a timer
 * removes four seconds later.
 */
using UnityEngine;
using com.game;
using Proto;
using com.game.Public.Message;
using com.net.interfaces;
using com.game.Public.Confirm;
using com.game.module.effect;
using com.game.module.test;
using CommonNewItemsAlert = Com.Game.Module.CommonNewItemsAlert;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerControl : BaseControl<DiggerControl>
    {


        public DiggerControl()
        {

        }


        protected override void NetListener()
        {
            // Each reply code is bound to exactly one handler, and a handler can only run after
            // this registration has happened.
            AppNet.main.addCMD(17153u, this.Fun_67_1);
            AppNet.main.addCMD(17154u, this.Fun_67_2);
            AppNet.main.addCMD(17155u, this.Fun_67_3);
            AppNet.main.addCMD(17156u, this.Fun_67_4);
            AppNet.main.addCMD(17157u, this.Fun_67_5);
            AppNet.main.addCMD(17158u, this.Fun_67_6);
            AppNet.main.addCMD(17159u, this.Fun_67_7);
        }

        //打开领取秘境宝箱的界面
        private void Fun_67_7(INetData receiveData)
        {
            DiggerJoinMysteryRewardMsg_67_7 msg = new DiggerJoinMysteryRewardMsg_67_7();
            msg.read(receiveData.GetMemoryStream());
            // When the counter has reached the cap, nothing is granted and the alert shows the
            // cap. Otherwise the reward list is queued and the remaining count is shown, e.g.
            // times 2 and maxTimes 5 show 3.
            if (msg.times >= msg.maxTimes)
            {
                ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("DiggerControl_200"), msg.maxTimes), "OK", null);
            }
            else
            {
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward, 1);
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                MessageManager.Show(string.Format(LanguageManager.GetWord("DiggerControl_300"), msg.maxTimes - msg.times));
            }
        }

        private void Fun_67_6(INetData receiveData)
        {
            DiggerOpenBoxMsg_67_6 msg = new DiggerOpenBoxMsg_67_6();
            msg.read(receiveData.GetMemoryStream());
            // Code 0 means success: every reward is queued on the alert first, and addComplete
            // runs once after the loop so all items appear together.
            if (msg.code == 0)
            {
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_67_5(INetData receiveData)
        {
            DiggerOpenBoxTimesMsg_67_5 msg = new DiggerOpenBoxTimesMsg_67_5();
            msg.read(receiveData.GetMemoryStream());
            // Only stores the counts on the model; nothing is displayed here.
            Singleton<DiggerModle>.Instance.UpdateBoxTimes(msg.times, msg.doubleLimitTimes);
        }

        public void Fun_67_1(INetData data)
        {
            DiggerInfoMsg_67_1 msg = new DiggerInfoMsg_67_1();
            msg.read(data.GetMemoryStream());
            // The model stores the dig positions and starts auto-walking if nextWaBao queued a
            // follow-up dig.
            Singleton<DiggerModle>.Instance.GetDiggerInfo(msg);
        }

        public void Fun_67_2(INetData data)
        {
            DiggerDoMsg_67_2 msg = new DiggerDoMsg_67_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The model builds and shuffles the prize list and opens the digging view.
                Singleton<DiggerModle>.Instance.GetListDiggerResult(msg);
            }
        }

        public void Fun_67_3(INetData data)
        {
            DiggerShakeTreeMsg_67_3 msg = new DiggerShakeTreeMsg_67_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The effect is created under the key 30014, and the timer below removes it by
                // that key after 4 seconds.
                EffectMgr.Instance.CreateUIEffect("30014", Vector3.zero, null, true, EffectCreatedCallback, false, false, false, false, true, false);
                for (int i = 0; i < msg.reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].id, msg.reward[i].count, msg.reward[i].bind);
                }
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                vp_Timer.In(4.0f, destroyEffect);
            }
        }

        /// <summary>
        /// 领取矿坑奖励
        /// </summary>
        /// <param name="data"></param>
        public void Fun_67_4(INetData data)
        {
            DiggerGetRewardMsg_67_4 msg = new DiggerGetRewardMsg_67_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // getRewardAfter uses the reward fields stored by the last successful dig result,
                // so this reply only makes sense after a Fun_67_2 success.
                Singleton<DiggerModle>.Instance.getRewardAfter();
            }
        }

        public void EffectCreatedCallback(GameObject effectObj)
        {
            // Keeps the effect's x, lifts it to y 0.3 and sets z to 0, then moves it to the TopUI
            // layer so it draws above other UI.
            effectObj.transform.localPosition = new Vector3(effectObj.transform.localPosition.x, 0.3f, 0);
            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
        }
        public void destroyEffect()
        {
            // Uses the same key as the effect created in Fun_67_3.
            EffectMgr.Instance.RemoveEffect("30014");
        }
    }
}
