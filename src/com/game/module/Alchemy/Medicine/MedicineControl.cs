/*
 * Wires the client to four server commands for the medicine feature. The four public methods each
 * build a request with a Module_39 writer and send it over AppNet.gameNet. Handlers registered in
 * NetListener decode each reply from its memory stream and pass the result to the MedicineMode
 * singleton, which holds the state and notifies views. The upgrade, one-key and purify replies
 * close the WaitingView first. A non-zero code is shown through ErrorCodeManager, and the model is
 * then left unchanged.
 */
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;
using XLua;

namespace com.game.module.Alchemy.Medicine
{
    [Hotfix]
    class MedicineControl : BaseControl<MedicineControl>

    {
        private int requestNum;

        /// <summary>
        /// Each command id is bound to the handler that decodes its reply type.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(9985u, this.Fun_39_1);
            AppNet.main.addCMD(9986u, this.Fun_39_2);
            AppNet.main.addCMD(9987u, this.Fun_39_3);
            AppNet.main.addCMD(9988u, this.Fun_39_4);
        }
        /// <summary>
        /// Takes no arguments; the reply arrives in Fun_39_1 and replaces the whole medicine list.
        /// </summary>
        public void medicineList()
        {
            var ms = Module_39.write_39_1();
            AppNet.gameNet.send(ms);
        }
        public void medicineUpgrade(byte type)
        {
            var ms = Module_39.write_39_2(type);
            AppNet.gameNet.send(ms);
        }
        public void medicineOnekeyUpgrade()
        {
            var ms = Module_39.write_39_3();
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// The purify reply is handled by Fun_39_4, which also reports the purification experience
        /// gained.
        /// </summary>
        public void medicinePurify(byte medicineType, byte times, bool isAutoBuy)
        {
            var ms = Module_39.write_39_4(medicineType, times, isAutoBuy);
            AppNet.gameNet.send(ms);
        }
        #region private methord
        
        private void Fun_39_1(INetData data)
        {
            var result = new MedicineInfoMsg_39_1();
            result.read(data.GetMemoryStream());
            // The model replaces its list with the one in the message, sorts it and raises
            // UPDATE_MEDICINE_LIST.
            Singleton<MedicineMode>.Instance.UpdateMedicineList(result);
        }
        private void Fun_39_2(INetData data)
        {
            var result = new MedicineUpgradeMsg_39_2();
            result.read(data.GetMemoryStream());
            // The waiting view is closed before the code check, so it also closes when the server
            // reports an error.
            Singleton<WaitingView>.Instance.CloseView();
            if (result.code != 0)
            {
                ErrorCodeManager.ShowError(result.code);
                return;
            }
            // The single upgraded entry is wrapped in a list so that it goes through the same
            // UpgradeMedicine path as the one-key reply.
            var list = new List<PMedicine> { result.medicine };
            Singleton<MedicineMode>.Instance.UpgradeMedicine(result.fightPoint, list);

        }
        private void Fun_39_3(INetData data)
        {
            var result = new MedicineOneKeyUpgradeMsg_39_3();
            result.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<MedicineMode>.Instance.UpgradeMedicine(result.fightPoint, result.list);
        }
        private void Fun_39_4(INetData data)
        {
            MedicinePurifyMsg_39_4 msg = new MedicinePurifyMsg_39_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The gain must be measured before UpgradeMedicine replaces the stored entry, because
            // the old purifyExp is lost afterwards; only the first entry of the reply is compared.
            // For example, a stored purifyExp of 30 and a returned 50 send 20 with
            // UPDATE_MEDICINE_PUR.
            var info = Singleton<MedicineMode>.Instance.medicineInfos.Find(o => o.type == msg.list[0].type);
            if (info != null)
            {
                var addExp = msg.list[0].purifyExp - Singleton<MedicineMode>.Instance.medicineInfos.Find(o => o.type == msg.list[0].type).purifyExp;
                Singleton<MedicineMode>.Instance.DataUpdateWithParam(Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_PUR, addExp);
            }
            // UpgradeMedicine raises UPDATE_MEDICINE after a short delay, while the plain
            // UPDATE_MEDICINE_PUR notice on the next line fires at once.
            Singleton<MedicineMode>.Instance.UpgradeMedicine(msg.fightPoint, msg.list);
            Singleton<MedicineMode>.Instance.DataUpdate(Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_PUR);
        }
        #endregion
        
    }
}
