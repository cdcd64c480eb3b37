using System;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Hotfix;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Xunit;

/// <summary>
/// What every screen rests on, as the started program has it: config rows from the data file,
/// a screen opened by its panel id, a call into Lua and back, and the server clock that vp_Timer
/// ticks (and cancels when the clock is set again).
/// </summary>
[Collection("Game")]
public class FoundationTests
{
	[Fact]
	public void ConfigRowsComeFromTheDataFileAndAnUnknownIdIsNull()
	{
		Assert.True(BaseDataMgr.instance.inited);
		Assert.Equal("主城", BaseDataMgr.instance.GetMapVo(10000).name);
		Assert.Null(BaseDataMgr.instance.GetDataById<SysItemVo>(1));
		Assert.Null(BaseDataMgr.instance.GetMapVo(1));
	}

	[Fact]
	public void APanelIdOpensItsScreenWithItsLayout()
	{
		UIGuideConst.openByUIGuideID(66);
		Assert.True(Singleton<RoleView>.Instance.IsOpened);
		Assert.NotNull(Singleton<RoleView>.Instance.gameObject);
		Singleton<RoleView>.Instance.CloseView();
	}

	[Fact]
	public void LuaCallsBackIntoTheGameThroughTheGeneratedBridge()
	{
		MyXLua.luaenv.DoString("function add3(a, b) return a + CS.Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadStringLen('abc') + b end");
		Func<int, int, int> add3 = MyXLua.luaenv.Global.Get<Func<int, int, int>>("add3");
		Assert.Equal(6, add3(1, 2));
	}

	[Fact]
	public void TheServerClockTicksEachSecondAndSettingItAgainStopsTheOldTick()
	{
		ServerTime.Instance.Timestamp = 100;
		Player.Run(65);
		Assert.Equal(102, ServerTime.Instance.Timestamp);
		ServerTime.Instance.Timestamp = 200;
		Player.Run(35);
		Assert.Equal(201, ServerTime.Instance.Timestamp);
	}
}
