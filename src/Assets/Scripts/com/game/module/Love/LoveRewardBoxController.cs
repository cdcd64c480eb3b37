/*
 * Handles the love box network traffic: four reply commands are bound to handlers, and three
 * public methods send the matching requests. The info reply replaces the box data held by
 * LoveRewardBoxMode. The buy and claim replies set state flags on that data and then call
 * updateBoxReward. The activation notice only opens a tip view. A reply with a nonzero code shows
 * an error and leaves the box data unchanged.
 */
using com.game;
using com.net.interfaces;
using com.game.module.test;
using Proto;
using System.IO;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;

//情缘宝箱 控制器 

namespace Assets.Scripts.com.game.module.Love
{
public class LoveRewardBoxController : BaseControl<LoveRewardBoxController>
{
    protected override void NetListener()
    {
        // Each command number is bound to exactly one handler below.
        AppNet.main.addCMD(19736u, Fun_77_24);
        AppNet.main.addCMD(19737u, Fun_77_25);
        AppNet.main.addCMD(19738u, Fun_77_26);
        AppNet.main.addCMD(19739u, Fun_77_27);
    }

    private void Fun_77_24(INetData receiveData)
    {
        LoveBoxInfoMsg_77_24 msg = new LoveBoxInfoMsg_77_24();

        msg.read(receiveData.GetMemoryStream());

        Singleton<LoveRewardBoxMode>.Instance.updateBoxInfo(msg);

    }
    
    private void Fun_77_25(INetData receiveData)
    {
        LoveBoxBuyMsg_77_25 msg = new LoveBoxBuyMsg_77_25();

        msg.read(receiveData.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        string s = LanguageManager.GetWord("LoveRewardBoxController_100");//购买成功
        MessageManager.Show(s);

        // The buy flag is set locally from the reply rather than by a new info request, and
        // updateBoxReward then notifies listeners and recalculates the highlight flag.
        Singleton<LoveRewardBoxMode>.Instance.BoxInfo.buyState = 1;
        Singleton<LoveRewardBoxMode>.Instance.updateBoxReward();




    }
    
    private void Fun_77_26(INetData receiveData)
    {
        LoveGetBoxRewardMsg_77_26 msg = new LoveGetBoxRewardMsg_77_26();

        msg.read(receiveData.GetMemoryStream());

        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        // Both claim branches read their amounts from config row 1.
        SysLoveBox data = BaseDataMgr.instance.GetDataById<SysLoveBox>(1);

        // Type 1 claims the diamond amount and sets diamState. Any other type claims the goods
        // list and sets rewardState.
        if (msg.type == 1)// 1 领取元宝
        {
            Singleton<LoveRewardBoxMode>.Instance.BoxInfo.diamState = 1;

            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900002u, data.diam, 1);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }
        else
        {
            Singleton<LoveRewardBoxMode>.Instance.BoxInfo.rewardState = 1;

            // The goods row is picked by job minus one, so job 1 uses row 0. Each entry is a pair
            // in which [0] is passed as the item id and [1] as the count.
            for (int i = 0; i < data.goods[MeVo.instance.job - 1].Length; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(data.goods[MeVo.instance.job - 1][i][0], data.goods[MeVo.instance.job - 1][i][1]);
            }

            Singleton<CommonNewItemsAlertView>.Instance.addComplete();

        }
        Singleton<LoveRewardBoxMode>.Instance.updateBoxReward();
        

    }
    
    private void Fun_77_27(INetData receiveData)
    {
        LoveNotifyBoxActiveMsg_77_27 msg = new LoveNotifyBoxActiveMsg_77_27();

        msg.read(receiveData.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }

        string tips = LanguageManager.GetWord("LoveRewardBoxController_200");
        // The tip text comes from a language key, and the popup opens as the reward box type.
        Singleton<LoveTipsView>.Instance.openView(LoveTipsView.LoveTipsType.rewardBox, tips, 0);

    }

    /// <summary>
    /// Each request only sends a packet, and its result arrives later through the matching handler
    /// above.
    /// </summary>
    public void GetLoveBoxInfo()
    {
        MemoryStream stream = Module_77.write_77_24();
        AppNet.gameNet.send(stream);

    }

    public void  BuyLoveBox()
    {
        MemoryStream stream = Module_77.write_77_25();
        AppNet.gameNet.send(stream);
    }



    public void GetLoveBoxReward(byte type)
    {
        // The type is passed on unchanged, and the claim handler treats 1 as the diamond claim.
        MemoryStream stream = Module_77.write_77_26(type);
        AppNet.gameNet.send(stream);
    }
}
}
