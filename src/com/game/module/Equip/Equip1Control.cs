/*
 * Sends equipment requests to the server and handles the replies: automatic and manual salvaging,
 * equipping, and unequipping. Three reply commands are routed to private handlers. Auto-salvage
 * works in stages. AutoEquipDestory checks the battle mode and the quality settings, then
 * debounces with a timer. EquipDestory picks matching bag equipment and sends one salvage request.
 * Fun_14_5 then handles the reply. The shared isAutoEquipDestory flag tells that handler whether
 * the request was automatic, so it can skip the manual-salvage UI. Equip and unequip replies
 * refresh red-dot tips or show a message.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;
using System.IO;
using PCustomDataType;
using com.game;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.battle;
using com.game.module.DungeonEnter;
using Com.Game.Module.FiveRefine;
using com.game.manager;
using com.net.debug;
using com.net.interfaces;
using com.game.sound;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.SystemSetting;
using com.game.vo;
using com.game.utils;
using Proto;
using com.game.module.Constellation;

namespace Com.Game.Module.Equip
{
    public class Equip1Control : BaseControl<Equip1Control>
    {
        /// <summary>
        /// Debounce deadline for auto-salvage. A scheduled check only runs when the current time
        /// has passed this value.
        /// </summary>
        private float f_AutoEquipDestoryTime = 0;
        /// <summary>
        /// Set just before an automatic salvage request is sent, and reset after any salvage reply.
        /// </summary>
        private bool isAutoEquipDestory = false;

        protected override void NetListener()
        {
            AppNet.main.addCMD(3589u, Fun_14_5);
            AppNet.main.addCMD(1286u, Fun_5_6);
            AppNet.main.addCMD(1287u, Fun_5_7);
        }

        public void AutoEquipDestory()
        {
            // Acts only in half-auto battle mode, and only if at least one quality (white, green,
            // blue or purple) is set to auto-salvage. Otherwise it returns before scheduling
            // anything.
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                //白
                if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyWhite)
                {
                    //donothing
                }
                //绿
                else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyGreen)
                {
                    //donothing
                }
                //蓝
                else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyBlue)
                {
                    //donothing
                }
                //紫
                else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyPurple)
                {
                    //donothing
                }
                else
                {
                    return;
                }
                // Each call pushes the deadline to now plus 1 second and schedules a check 2
                // seconds later, so a burst of calls leads to one salvage. Example: a call at t=10
                // sets the deadline to 11 with a check at 12. Another call at t=11.5 sets the
                // deadline to 12.5. The check at 12 fails, since 12 < 12.5, and the check at 13.5
                // salvages.
                f_AutoEquipDestoryTime = Time.time + 1f;
                vp_Timer.In(2, delegate()
                {
                    if (Time.time > f_AutoEquipDestoryTime)
                    {
                        EquipDestory();
                        // Moving the deadline to MaxValue stops any other pending check from
                        // salvaging again until the next call sets a new deadline.
                        f_AutoEquipDestoryTime = float.MaxValue;
                    }
                });
            }
        }

        public void EquipDestory()
        {
            List<PGoods> pgoodsList = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            List<PGoods> destroyList = new List<PGoods>();
            // Equipment with an empty destroy list is never chosen. Otherwise a piece is chosen
            // when its color (1 to 4) matches an enabled quality setting.
            for (int i = pgoodsList.Count - 1; i >= 0; i--)
            {
                SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoodsList[i].goodsId);
                //强化材料不能被分解
                if (equip.destroy.Length > 0 )
                {
                    if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyWhite && equip.color == 1)
                    {
                        destroyList.Add(pgoodsList[i]);
                    }
                    else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyGreen && equip.color == 2)
                    {
                        destroyList.Add(pgoodsList[i]);
                    }
                    else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyBlue && equip.color == 3)
                    {
                        destroyList.Add(pgoodsList[i]);
                    }
                    else if (Singleton<SystemSettingMode>.Instance.sysAutoDestroyPurple && equip.color == 4)
                    {
                        destroyList.Add(pgoodsList[i]);
                    }
                }
            }
            List<PKeyValue> pkeyVal = new List<PKeyValue>();
            foreach (PGoods g in destroyList)
            {
                PKeyValue pk = new PKeyValue();
                // The key is the bag item's own id, not its template goodsId, and the value is the
                // full stack count.
                pk.key = g.id;
                pk.val = g.count;
                pkeyVal.Add(pk);
            }
            // No request is sent when nothing matches, and the flag then stays unchanged.
            if (pkeyVal.Count > 0)
            {
                isAutoEquipDestory = true;
                EquipDestroy(pkeyVal);
            }
        }

        public void EquipDestroy(List<PKeyValue> list)
        {
            // Sends the chosen item ids and counts in one salvage request. Manual callers use this
            // directly, which leaves isAutoEquipDestory false.
            MemoryStream msg = Module_14.write_14_5(list);
            AppNet.gameNet.send(msg);
        }

        private void Fun_14_5(INetData data)
        {
            Proto.SmeltDestroyMsg_14_5 msg = new Proto.SmeltDestroyMsg_14_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On a manual salvage, a pending callback from the salvage view takes priority: it
                // is invoked once, cleared, and the view is closed. With no callback, the
                // equipment mode is refreshed and the returned goods are shown in the new-items
                // alert.
                if(!isAutoEquipDestory)
                {
                    if(Singleton<EquipDestroyView>.Instance.updateCallback != null)
                    {
                        Singleton<EquipDestroyView>.Instance.updateCallback();
                        Singleton<EquipDestroyView>.Instance.updateCallback = null;
                        Singleton<EquipDestroyView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<Equip1Mode>.Instance.UpdateEquipDestroy();
                        Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.goods);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                    }
                }
                StatisLog.SendNewbieStep(10410);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

            // These run after every reply, success or error. The flag is reset here so the next
            // reply is treated as manual unless EquipDestory sets it again.
            Singleton<ConstellationMode>.Instance.isUpdateShowTips = true;
            Singleton<ConstellationMode>.Instance.IsShowArrow = true;
            isAutoEquipDestory = false;
            
        }

        /// <summary>
        /// repos and set are passed to the request as given, and set defaults to 1.
        /// </summary>
        public void requestTakeOnEquip(uint id, byte repos, byte set = 1)
        {
            MemoryStream ms = Proto.Module_5.write_5_6(id, repos, set);
            AppNet.gameNet.send(ms);
        }

        private void Fun_5_6(INetData data)
        {
            GoodsPutonMsg_5_6 msg = new GoodsPutonMsg_5_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // On success, red-dot tips and the simple bag are refreshed, so they show the
                // newly worn item.
                Singleton<GoodsMode>.Instance.CheckCanChangeEquipRedTips();
                Singleton<ConstellationMode>.Instance.SetRedTips();
                Singleton<ConstellationMode>.Instance.ReloadSimpleBag();
            }
        }


        public void requestTakeOffEquip(uint id, byte set)
        {
            MemoryStream ms = Proto.Module_5.write_5_7(id, set);
            AppNet.gameNet.send(ms);
        }

        private void Fun_5_7(INetData data)
        {
            GoodsTakeoffMsg_5_7 msg = new GoodsTakeoffMsg_5_7();

            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // On success, a fixed localized message is shown and no other state is refreshed.
                MessageManager.Show(LanguageManager.GetWord("ClosetControl_100"));
            }
        }
    }
}
