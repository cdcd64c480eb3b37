/*
 * Connects the mount feature between the game server and the MountMode singleton. NetListener
 * registers one reader per incoming mount command. Each reader decodes the packet from its memory
 * stream, shows an error on a nonzero code, and otherwise passes the decoded fields into
 * MountMode. The public request methods work the other way: each builds a packet with Module_66
 * and sends it on AppNet.gameNet. setEffect and MountWorknew share _bodyEffect, which is created
 * once, attached to the player, then re-shown and hidden again on a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.manager;
using com.game.consts;
using UnityEngine;
using com.game.utils;
using XLua;
using com.game.module.effect;


[Hotfix(HotfixFlag.Stateless)]
public class MountControl : BaseControl<MountControl>
{
    /// <summary>
    /// Effect instance parented to the player's controller object. It stays null until the first
    /// creation callback succeeds, and later setEffect calls reuse it.
    /// </summary>
    private GameObject _bodyEffect;

    /// <summary>
    /// Seconds the effect stays visible before MountWorknew hides it. It starts at 0 and is set to
    /// 1.9 the first time the effect is shown.
    /// </summary>
    private float effectTime;

    public MountControl()
    {
    }

    /// <summary>
    /// Binds each command id to its reader, then asks the server for the add-rate list at once, so
    /// MountMode.ListAddRate can be filled for the evolve reader.
    /// </summary>
    protected override void NetListener()
    {
        AppNet.main.addCMD(16897u, Fun_66_1);
        AppNet.main.addCMD(16898u, Fun_66_2);
        AppNet.main.addCMD(16899u, Fun_66_3);
        AppNet.main.addCMD(16900u, Fun_66_4);
        AppNet.main.addCMD(16901u, Fun_66_5);
        AppNet.main.addCMD(16902u, Fun_66_6);
        AppNet.main.addCMD(16903u, Fun_66_7);
        AppNet.main.addCMD(16904u, Fun_66_8);
        AppNet.main.addCMD(16905u, Fun_66_9);
        AppNet.main.addCMD(16906u, Fun_66_10);
        AppNet.main.addCMD(16907u, Fun_66_11);

        this.getRateAddList();
    }

    /// <summary>
    /// Stores the last ridden mount and grade in the same origin fields that MountRide writes
    /// before it sends a ride request.
    /// </summary>
    private void Fun_66_11(INetData receiveData)
    {
        MountLastRideMsg_66_11 msg = new MountLastRideMsg_66_11();
        msg.read(receiveData.GetMemoryStream());

        Singleton<MountMode>.Instance.OrgMountGrade = msg.grade;
        Singleton<MountMode>.Instance.OrgMountID = msg.mountId;
    }

    private void Fun_66_10(INetData receiveData)
    {
        MountTransMsg_66_10 msg = new MountTransMsg_66_10();
        msg.read(receiveData.GetMemoryStream());

        // Only a zero code applies the new rebirth level and talent; any other code just shows its
        // error.
        if (msg.code == 0)
        {
            Singleton<MountMode>.Instance.UpdateReborn(msg.id, msg.transLvl, msg.talent);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    private void Fun_66_9(INetData receiveData)
    {
        MountEvolveAddRateMsg_66_9 msg = new MountEvolveAddRateMsg_66_9();
        msg.read(receiveData.GetMemoryStream());

        // Replaces the whole rate list through MountMode, whereas the evolve reply patches a
        // single entry.
        Singleton<MountMode>.Instance.UpdateAddRate(msg.list);
    }

    private void Fun_66_1(INetData data)
    {
        MountInfoMsg_66_1 msg = new MountInfoMsg_66_1();
        msg.read(data.GetMemoryStream());

        Singleton<MountMode>.Instance.OnMountList(msg.list);
    }


    private void Fun_66_2(INetData data)
    {
        MountGetMsg_66_2 msg = new MountGetMsg_66_2();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // Only the first mount in the reply is passed on.
        Singleton<MountMode>.Instance.OnGetMount(msg.mount[0]);
    }

    private void Fun_66_3(INetData data)
    {
        MountRideMsg_66_3 msg = new MountRideMsg_66_3();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        Singleton<MountMode>.Instance.OnRide(msg.id, msg.grade, msg. oldId);
    }

    private void Fun_66_4(INetData data)
    {
        MountFeedMsg_66_4 msg = new MountFeedMsg_66_4();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // The success text is shown only after the new level and experience have been applied.
        Singleton<MountMode>.Instance.OnFeed(msg.id, msg.lvl, msg.exp);
        MessageManager.Show(LanguageManager.GetWord("MountControl_100"));
    }

    private void Fun_66_5(INetData data)
    {
        MountTrainMsg_66_5 msg = new MountTrainMsg_66_5();
        msg.read(data.GetMemoryStream());

        if (msg.code == 0)
        {
            // The training result replaces listTrain as a whole. DataUpdate(11) is raised only
            // after the list is set, so readers see the new values.
            Singleton<MountMode>.Instance.listTrain = msg.value;
            Singleton<MountMode>.Instance.DataUpdate(11);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    private void Fun_66_6(INetData data)
    {
        MountTrainSaveMsg_66_6 msg = new MountTrainSaveMsg_66_6();
        msg.read(data.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        Singleton<MountMode>.Instance.OnTrainSave(msg.id,msg.value);
    }

    private void Fun_66_7(INetData data)
    {
        MountEvolveMsg_66_7 msg = new MountEvolveMsg_66_7();
        msg.read(data.GetMemoryStream());

        // A failed evolve also stops the view's automatic evolution, so auto mode halts on the
        // first error.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            Singleton<SingleMountView>.Instance.StopAutoEvolution();
            return;
        }

        // Upserts the rate for this mount id. If the list holds {key 5, val 20} and the reply has
        // id 5 with addRate 35, that entry becomes 35. An id 7 instead appends {7, 35}. When the
        // list is null, the rate is skipped but the star is still updated.
        if (Singleton<MountMode>.Instance.ListAddRate != null)
        {
            PCustomDataType.PKeyValue kv = Singleton<MountMode>.Instance.ListAddRate.Find(o => o.key == msg.id);
            if (kv == null)
            {
                kv = new PCustomDataType.PKeyValue(){key = msg.id};
                Singleton<MountMode>.Instance.ListAddRate.Add(kv);
            }

            kv.val = msg.addRate;
        }
        

        Singleton<MountMode>.Instance.OnMountEvolve(msg.id, msg.star);
    }

    private void Fun_66_8(INetData data)
    {
        MountAttrUpdateMsg_66_8 msg = new MountAttrUpdateMsg_66_8();
        msg.read(data.GetMemoryStream());
        Singleton<MountMode>.Instance.OnAttrUpdate(msg.id, msg.fightPoint, msg.attr);
    }

    public void GetMountInfo()
    {
        // Marks the mount list as being refreshed before the request goes out, so the flag is
        // already set when the reply arrives.
        Singleton<MountMode>.Instance.isUpdateMountList = true;
        MemoryStream msg = Module_66.write_66_1(0);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 添加坐骑
    /// </summary>
    /// <param name="id"></param>
    public void GetMount(uint id)
    {
        MemoryStream msg = Module_66.write_66_2(id);
        AppNet.gameNet.send(msg);
    }

    /// <summary>
    /// 乘坐/下坐骑
    /// </summary>
    public void MountRide(uint id, byte grade)
    {
        // A grade of 0 skips every check below. A nonzero grade is refused with a message while
        // the player is changed into a body of trigger type 3. It is refused silently while a
        // fight spirit is present or outside a common map.
        if (grade != 0)
        {
            if (com.game.vo.MeVo.instance.ChangedBody == true)
            {
				if (com.game.vo.MeVo.instance.ChangedTriggerType == 3)
				{
					MessageManager.Show(LanguageManager.GetWord("MountControl_200"));
					return;
				}
            }


            if (com.game.vo.MeVo.instance.FightSpirit != null)
            {
                return;
            }
            
            if (!MapParser.Instance.IsCommonMap())
            {
                return;
            }
        }

        // The reset runs for both grade 0 and nonzero grades, once the checks have passed.
        Singleton<MountMode>.Instance.MountResetTime();

        // 对坐骑组是否合法校验
        PCustomDataType.PMount mount = Singleton<MountMode>.Instance.MountList.Find(o => o.mountId == id);
        if (mount != null)
        {
            // Clamps the requested grade to what the mount's stars allow: asking grade 5 for a
            // mount whose stars give 3 sends 3. An id that is not in MountList leaves the grade as
            // given.
            byte maxGrade = MountMode.GetGradeFromStar(mount.mountId, mount.star);
            if (grade > maxGrade) grade = maxGrade;
        }

        // A zero id or zero grade does not overwrite the stored origin values, so a grade 0
        // request keeps the last ride remembered.
        if (id != 0)
            Singleton<MountMode>.Instance.OrgMountID = id;

        if (grade != 0)
            Singleton<MountMode>.Instance.OrgMountGrade = grade;

        MemoryStream msg = Module_66.write_66_3(id, grade);
        AppNet.gameNet.send(msg);
    }

    public void request66_4(uint id, List<PCustomDataType.PKeyValue> listGoods)
    {
        MemoryStream msg = Module_66.write_66_4(id, listGoods);
        AppNet.gameNet.send(msg);
    }

    public void request66_5(uint id)
    {
        MemoryStream msg = Module_66.write_66_5(id);
        AppNet.gameNet.send(msg);
    }

    public void request66_6(uint id)
    {
        MemoryStream msg = Module_66.write_66_6(id);
        AppNet.gameNet.send(msg);
    }

    public void MountEvolv(uint id, bool autoBuy, bool isUseZqts, ushort luckyNum)
    {
        // Both flags go over the wire as bytes, 1 for true and 0 for false.
        MemoryStream msg = Module_66.write_66_7(id, (byte)(autoBuy ? 1 : 0), (byte)(isUseZqts ? 1 : 0), luckyNum);
        AppNet.gameNet.send(msg);
    }

    public void getRateAddList()
    {
        MemoryStream msg = Module_66.write_66_9();
        AppNet.gameNet.send(msg);
    }

    internal void Reborn(uint mountId)
    {
        MemoryStream msg = Module_66.write_66_10(mountId);
        AppNet.gameNet.send(msg);
    }

    // =========================FUNCTION============================
    public void setEffect()
    {
        // The first call creates the effect asynchronously; later calls only restart the existing
        // object.
        if (_bodyEffect == null)
        {
            EffectMgr.Instance.CreateMainEffect("65511", new Vector3(), false, null, true, 0f, 0f, (res) =>
            {
                // If the player's object is gone when loading finishes, the new effect is
                // destroyed instead of being kept.
                if (!com.game.AppMap.Instance.me.Controller.gameObject)
                {
                    UnityEngine.Object.Destroy(res);
                    return;
                }

                if (com.game.AppMap.Instance.me.Controller.gameObject == null)
                {
                    UnityEngine.Object.Destroy(res);
                    return;
                }


                _bodyEffect = res;

                _bodyEffect.transform.parent = com.game.AppMap.Instance.me.Controller.gameObject.transform;
                _bodyEffect.transform.localPosition = new Vector3();
                _bodyEffect.transform.localScale = new Vector3(1, 1, 1);
                _bodyEffect.transform.localRotation = Quaternion.identity;
                // After parenting, the nested clone's rotation is also reset to zero.
                _bodyEffect.transform.Find("65511(Clone)").localEulerAngles = new Vector3(0, 0, 0);

                // This is set only while still 0, and the else branch always sets 1.9, so the
                // duration is 1.9 seconds on both paths.
                if (effectTime == 0f)
                {
                    effectTime = 1.9f;
                }

                vp_Timer.In(effectTime, MountWorknew);
            });
        }
        else
        {
            // Turning the object off and then on restarts the effect on the same instance.
            _bodyEffect.SetActive(false);
            effectTime = 1.9f;
            _bodyEffect.SetActive(true);
            vp_Timer.In(effectTime, MountWorknew);
        }
    }

    public void MountWorknew()
    {
        // Cancels pending timers under this name, then hides the effect if it still exists. The
        // object is kept so that setEffect can reuse it.
        vp_Timer.CancelAll("MountWorknew");
        if (_bodyEffect)
        {
            _bodyEffect.SetActive(false);
        }
    }

    private void MountEffect()
    {
    }
}
