/*
 * Runs two rename flows, one for the local player's character and one for a pet. Each flow sends a
 * check request first and a change request second. The open methods show ChangeNameView with a
 * callback that stores the typed name in curName and sends the check. The check handler (Fun_3_8
 * or Fun_38_26) asks for confirmation and, on OK, sends the change built from curName. The change
 * handler (Fun_3_7 or Fun_38_25) applies the new name to the map display. Every handler first
 * closes the waiting view and stops after showing the error when the code is nonzero.
 */
using Com.Game.Module.Trump;
using static com.game.AppNet;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.elrinia.bases.debug;
using com.game.module.test;
using com.elrinia.bases.display.character;
using System.IO;
using UnityEngine;
using com.game.consts;
using com.game.module.main;
using Proto;

namespace com.game.module.ChangeName
{
    internal class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        /// <summary>
        /// Holds the name from the last submission, set before each check request. The confirm
        /// callbacks read it again, so a newer submission replaces the name that will be sent.
        /// </summary>
        private string curName;
        /// <summary>
        /// Cost shown in the pet confirm prompt, stored by OpenChangePetNameView.
        /// </summary>
        private int money;
        /// <summary>
        /// Pet id sent with the pet change request. Only OpenChangePetNameView sets it.
        /// </summary>
        private uint id;

        #region 覆盖父类方法
        /// <summary>
        /// Registers the four response handlers with the network dispatcher. Without this, no reply
        /// to the requests sent here reaches this class.
        /// </summary>
        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(775u, Fun_3_7);
            com.game.AppNet.main.addCMD(776u, Fun_3_8);
            com.game.AppNet.main.addCMD(9753u, Fun_38_25);
            com.game.AppNet.main.addCMD(9754u, Fun_38_26);
        }
        #endregion

        /// <summary>
        /// Applies a confirmed pet rename. It closes the dialog if open and writes the new name
        /// onto the pet found by its id as a string. A null pet still goes to ResetPetName, whose
        /// own check stops it.
        /// </summary>
        private void Fun_38_25(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            TrumpChangeNameMsg_38_25 msg = new TrumpChangeNameMsg_38_25();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            //关闭视图
            if (Singleton<ChangeNameView>.Instance.IsOpened)
            {
                Singleton<ChangeNameView>.Instance.CloseView();
            }
  
            PetDisplay pet = AppMap.Instance.GetPet(msg.id + "");
            if (pet != null)
            {
                pet.GetVo().Name = msg.name;
            }
            ResetPetName(pet);
        }

        /// <summary>
        /// Rebuilds the two-line label over a pet: a name line from TrumpLogic.GetPetName, then the
        /// master's name in sub tags. For level 3 and the name Rex, the text passed in is "Lv.3
        /// Rex". The master line gets one colour markup when the master is the local player and
        /// another otherwise. Does nothing unless the pet, its controller and its name object all
        /// exist.
        /// </summary>
        private void ResetPetName(PetDisplay pet)
        {
            if(pet != null && pet.Controller != null && pet.Controller.GoName != null)
            {
                TrumpVo vo = pet.GetMeVoByType<TrumpVo>();
                string nameLine = TrumpLogic.GetPetName(vo.pTrump.evolution, "Lv." + vo.pTrump.level + " " + pet.GetVo().Name, vo.SysTrump.title) + "\n";
                string masterLine = "[sub][" + vo.MasterVo.Name + "][/sub]";
                if (vo.MasterVo.Id == MeVo.instance.Id)
                {
                    masterLine = string.Format("[1aba00]{0}[-]", masterLine);
                }
                else
                {
                    masterLine = string.Format("[FFFFFF]{0}[-]", masterLine);
                }
                NGUITools.FindInChild<UILabel>(pet.Controller.GoName, "label").text = nameLine + masterLine;
            }
            
        }

        private void Fun_38_26(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            TrumpCheckChnameMsg_38_26 msg = new TrumpCheckChnameMsg_38_26();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The prompt shows the stored money. The confirmed request reuses this.id and
            // this.curName, so both must still hold the values from the submission being checked.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_100"), 
                money), "OK_CANCEL", delegate()
            {
                Singleton<WaitingView>.Instance.OpenView();

                MemoryStream request = Module_38.write_38_25(this.id, this.curName);
                gameNet.send(request);
            });
        }

        private void Fun_3_7(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            RoleChangeNameMsg_3_7 msg = new RoleChangeNameMsg_3_7();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            PlayerDisplay player = null;
            // The local player comes from AppMap.me and always gets the success message. Anyone
            // else is looked up by id, and a player not on the map gets no display update.
            if(msg.id == MeVo.instance.Id)
            {
                player = AppMap.Instance.me;

                MessageManager.Show(LanguageManager.GetWord("ChangeNameControl_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                player = AppMap.Instance.GetPlayer(msg.id + "");
            }

            if (player != null)
            {
                player.GetVo().Name = msg.newName;
                if (player.Controller != null && player.Controller.GoName != null)
                {
                    player.ResetName(msg.newName);
                    if(msg.id == MeVo.instance.Id)
                    {
                        Singleton<com.game.module.main.MainTopLeftView>.Instance.SetName();
                        MeVo.instance.DataUpdate(12);
                    }
                }

                // Pet labels include the master's name, so every pet of the renamed player is
                // rebuilt.
                if(player.PetList != null && player.PetList.Count > 0)
                {
                    foreach(PetDisplay pet in player.PetList)
                    {
                        ResetPetName(pet);
                    }
                }
            }

            //关闭视图
            if (Singleton<ChangeNameView>.Instance.IsOpened)
            {
                Singleton<ChangeNameView>.Instance.CloseView();
            }
        }

        private void Fun_3_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();

            RoleCheckChnameMsg_3_8 msg = new RoleCheckChnameMsg_3_8();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Shows the pending name in colour markup. OK sends curName in the change request,
            // whose reply Fun_3_7 handles.
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("ChangeNameControl_300"),
                string.Format("[0ea4cf]{0}[-]", curName)), "OK_CANCEL", delegate()
            {
                Singleton<WaitingView>.Instance.OpenView();

                MemoryStream request = Module_3.write_3_7(curName);
                gameNet.send(request);
            });

        }

        #region 开始到调用点
        //主角改名
        public void OpenChangeMeNameView()
        {
            Singleton<ChangeNameView>.Instance.OpenView(delegate(string st) 
            {
                curName = st;
                Singleton<WaitingView>.Instance.OpenView();

                MemoryStream msg = Module_3.write_3_8(st);
                gameNet.send(msg);
            }, ChangeNameType.role);
        }

        /// <summary>
        /// The fields feed Fun_38_26, while the dialog callback uses the captured arguments. The
        /// check request is sent only when isDiamEnough returns true for money. The delegate passed
        /// to it closes the name, trump list and trump views.
        /// </summary>
        public void OpenChangePetNameView(uint id, int money)
        {
            this.id = id;
            this.money = money;

            Singleton<ChangeNameView>.Instance.OpenView(delegate(string st)
            {
                if (GoodsConst.isDiamEnough(money, delegate()
                {
                    Singleton<ChangeNameView>.Instance.CloseView();

                    Singleton<TrumpListView>.Instance.CloseView();
                    Singleton<TrumpView>.Instance.CloseView();

                }, StoreShopConst.MoneyType.Diam_Bind_First))
                {
                    curName = st;
                    Singleton<WaitingView>.Instance.OpenView();

                    MemoryStream msg = Module_38.write_38_26(id, st);
                    gameNet.send(msg);
                }
            }, ChangeNameType.pet, money);
        }
        #endregion
    }
}
