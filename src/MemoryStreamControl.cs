/*
 * Routes server replies for command group 126 into MemoryStreamMode and sends two requests of that
 * group. NetListener binds each command id to a handler. Each handler reads the payload into its
 * message type and passes the result to the mode. The 126_1 handler can lead the mode to call
 * Send_126_2 back on this class, which requests the pass state.
 */
using System.IO;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class MemoryStreamControl : BaseControl<MemoryStreamControl >
{

    protected override void NetListener()
    {
        AppNet.main.addCMD(32257u, Fun_126_1);                                    // s 2 c         请求相关信息
        AppNet.main.addCMD(32258u, Fun_126_2);                                    // s 2 c         请求通关:1-通关，0-未通关
        AppNet.main.addCMD(32259u, Fun_126_3);                                    // s 2 c         小目标
        AppNet.main.addCMD(32260u, Fun_126_4);
    }

	void Fun_126_1(INetData receiveData)
	{
        var vo = new BattleFieldStateMsg_126_1();
        vo.read(receiveData.GetMemoryStream());

        Singleton<MemoryStreamMode>.Instance.UpdateInfo(vo);
	}
	void Fun_126_2(INetData receiveData)
	{
        var vo = new BattleFieldInfoMsg_126_2();
        vo.read(receiveData.GetMemoryStream());

        Singleton<MemoryStreamMode>.Instance.UpdatePass(vo.pass);
	}
    public void Send_126_2()
    {
        MemoryStream buffer = Module_126.write_126_2();
        AppNet.gameNet.send(buffer);
    }
	void Fun_126_3(INetData receiveData)
	{
        var vo = new BattleFieldTaskInfoMsg_126_3();
        vo.read(receiveData.GetMemoryStream());

        Singleton<MemoryStreamMode>.Instance.UpdateTipsInfo(vo);
	}
	void Fun_126_4(INetData receiveData)
	{
        // The waiting view is closed before the payload is parsed, so it closes whatever code
        // comes back.
        Singleton<WaitingView>.Instance.CloseView();
        var vo = new BattleFieldEnterMsg_126_4();
        vo.read(receiveData.GetMemoryStream());

        // A nonzero code is shown as an error; zero raises nothing here.
        if(vo.code!=0)
        {
            com.game.Public.Message.ErrorCodeManager.ShowError(vo.code);
        }
	}
    public void Send_126_4()
    {
        MemoryStream buffer = Module_126.write_126_4();
        AppNet.gameNet.send(buffer);
    }
}
