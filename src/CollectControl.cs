/*
 * Handles the three collection replies from the server and turns them into CollectMode events and
 * on-screen feedback. Each handler reads its message from the packet stream, then raises
 * EVENT_COLLECTSTART or EVENT_COLLECTSTOP, which CollectView uses for its progress display and its
 * collectId. The start reply also opens CollectView when it is closed, and the end reply reports
 * rewards through messages or the new-items alert.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.elrinia.bases.display.character;
using com.game.module.map;
using com.net;
using com.net.interfaces;
using Proto;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.GuildSiege;
using Com.Game.Module.Role;
using com.net.debug;
using UnityEngine;
using com.elrinia.bases.display.controler;
using com.game.module.SurviveDungeon;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectControl : BaseControl<CollectControl>
{
    protected override void NetListener()
    {
        AppNet.main.addCMD(15873u, Fun_62_1);
        AppNet.main.addCMD(15874u, Fun_62_2);
        AppNet.main.addCMD(15875u, Fun_62_3);
    }

    void Fun_62_1(INetData data)
    {
        CollectStartMsg_62_1 msg = new CollectStartMsg_62_1();
        msg.read(data.GetMemoryStream());
        // A non-zero code is a refusal: the stop event is raised first so the view hides its
        // progress and clears collectId, then the error is shown and nothing starts.
        if (msg.code != 0)
        {
            Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, msg.id);
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // 采集开始就切换战立动作
        if (2 == msg.type)
        {
            // When the reply's type is 2 the target is looked up as a monster by the string form
            // of its id; the null checks skip this when the monster is gone or its controller is
            // not an ActionControler.
            MonsterDisplay monster = AppMap.Instance.GetMonster(msg.id.ToString());
            if (monster != null)
            {
                ActionControler actionController = monster.Controller as ActionControler;
                if (actionController != null)
                {
                    actionController.StopWalk(true);
                }
            }
        }


        if (false == Singleton<CollectView>.Instance.IsOpened)
        {
            Singleton<CollectView>.Instance.OpenView();
        }
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTART, msg.id);
    }

    void Fun_62_2(INetData data)
    {
        CollectEndMsg_62_2 msg = new CollectEndMsg_62_2();
        msg.read(data.GetMemoryStream());
        // The stop event is raised before the code check, so the progress display is hidden and
        // collectId cleared whether the end succeeded or failed.
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, msg.id);
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        if (MapParser.Instance.IsGuildSiege)
        {
            com.game.module.test.Singleton<GuildSiegePopView>.Instance.OpenView();
        }
        
        // With no goods one message is chosen: reply type 1 with a trap config of type 11 gives
        // CollectControl_300, otherwise a trap config with text gives that text plus
        // CollectControl_400, else CollectControl_100.
        if (msg.goods.Count == 0)
        {
            SysTrapVo elem = BaseDataMgr.instance.GetDataById<SysTrapVo>(msg.elemId);
            if (msg.type == 1 && elem != null && elem.type == 11)
            {
                MessageManager.Show(LanguageManager.GetWord("CollectControl_300"), MessageManager.ShowType.NORMAL);
            }
            else if (elem != null && !string.IsNullOrEmpty(elem.text))
            {
                MessageManager.Show(elem.text + LanguageManager.GetWord("CollectControl_400"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("CollectControl_100"), MessageManager.ShowType.NORMAL);
            }
            return;
        }
        else
        {
            TrapDisplay trap = AppMap.Instance.GetTrapDisplay(msg.id);
            // Only the first entry of msg.other is used: its id builds the GuildMTaskCollection_
            // word key and its count fills the second format argument.
            if (trap != null && msg.other.Count > 0)
            {
                TrapVo trapVo = trap.GetMeVoByType<TrapVo>();
                if (10 == trapVo.SysTrapVo.type)//军团采集物资
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("CollectControl_200"),
                        LanguageManager.GetWord("GuildMTaskCollection_" + msg.other[0].id), msg.other[0].count), MessageManager.ShowType.NORMAL);
                    Singleton<CommonNewItemsAlertView>.Instance.SetCountDownClose(2);
                }
            }
            //生存副本内用消息提示
            if (Singleton<SurviveDungeonMode>.Instance.IsInDungeon())
            {
                string msgStr = LanguageManager.GetWord("CollectControl_500");

                // For goods A×3 and B×5 the line is the CollectControl_500 text, then A×3 and B×5
                // each in its item colour, joined by the full-width comma with none after the
                // last.
                for (int i = 0; i < msg.goods.Count; i++)
                {
                    string nameWord;
                    string nameColor;
                    GoodsConst.GetNameColor(msg.goods[i].id, out nameWord, out nameColor);
                    uint count = msg.goods[i].count;
                    // 经验值成长时间加成
                    if (msg.goods[i].id == 900000)
                    {
                        // Only goods id 900000 has its shown count passed through GetWorldExpAdd;
                        // other counts are shown as received.
                        count = Singleton<RoleMode>.Instance.GetWorldExpAdd(count);
                    }
                    msgStr += ColorUtils.GetColorText(nameColor, nameWord + "×" + count);
                    msgStr += (i == msg.goods.Count - 1) ? string.Empty : "，";
                }
                MessageManager.Show(msgStr, MessageManager.ShowType.NORMAL);
            }
            else
            {
                for (int i = 0; i < msg.goods.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.goods[i].id, msg.goods[i].count, msg.goods[i].bind);
                }
                // addComplete(0) is called once, after every item has been queued with its bind
                // flag.
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }
        // Reached only when code is 0 and goods is non-empty, since the other paths return
        // earlier.
        StatisLog.SendNewbieStep(10310);
    }

    void Fun_62_3(INetData data)
    {
        CollectQuitMsg_62_3 msg = new CollectQuitMsg_62_3();
        msg.read(data.GetMemoryStream());
        // The message body is read but not used; the 0 sent with the stop event is harmless
        // because CollectView's stop branch never reads the parameter.
        Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, 0);
    }
}
