/*
 * Tests run in the shared "Game" collection, so all act on the one started program the fixture
 * builds, with its loaded config, Main, Lua environment and server clock. Incoming messages go
 * through the fixture's Receive, which hands a framed cmd to Main. Time advances only through
 * Player.Run.
 */
using System;
using System.IO;
using Proto;
using XLua;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Hotfix;
using Assets.Scripts.com.game.utils;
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
		Assert.Equal("Main City", BaseDataMgr.instance.GetMapVo(10000).name);
		// An id with no row gives null instead of throwing, for a generic lookup and for GetMapVo
		// alike.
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
		// The result 6 equals 1 + 3 + 2, so the C# call must return 3 for 'abc'.
		MyXLua.luaenv.DoString("function add3(a, b) return a + CS.Assets.Scripts.com.game.module.Hotfix.MyXLua.ReadStringLen('abc') + b end");
		Func<int, int, int> add3 = MyXLua.luaenv.Global.Get<Func<int, int, int>>("add3");
		Assert.Equal(6, add3(1, 2));
	}

	[Fact]
	public void AMessageDescribedByAPatchIsReadByDataUtilAndHandedToItsLuaHandler()
	{
		MyXLua.luaenv.DoString("GlobalFun.msgHandlers['200_1'] = { function(msg) patched = msg end }");
		MemoryStream body = new MemoryStream();
		// The short 2 is the item count for the patch's items list, and two Items (uint id, ushort
		// count) follow.
		body.writeUInt(7); body.writeString("hero"); proto_util.writeShort(body, 2);
		body.writeUInt(11); body.writeUShort(3);
		body.writeUInt(12); body.writeUShort(4);

		// 200*256+1 is sent high byte first as 200, 1, which Main matches to the patch key
		// '200_1'.
		GameFixture.Receive(200 * 256 + 1, body);

		LuaTable msg = MyXLua.luaenv.Global.Get<LuaTable>("patched");
		Assert.Equal(7u, Convert.ToUInt32(msg.Get<object>("id")));
		Assert.Equal("hero", msg.Get<string>("name"));
		LuaTable items = msg.Get<LuaTable>("items");
		// Lua lists are 1-based, so index 2 is the second item written (id 12, count 4).
		Assert.Equal(12u, Convert.ToUInt32(items.Get<int, LuaTable>(2).Get<object>("id")));
		Assert.Equal(4, Convert.ToInt32(items.Get<int, LuaTable>(2).Get<object>("count")));
	}

	[Fact]
	public void AMessageDescribedByAPatchIsSentByDataUtilWithItsNumberListAndItsOwnTypeFromALuaTable()
	{
		LuaTable table = (LuaTable)MyXLua.luaenv.DoString("return { counts = { 3, 4 }, item = { id = 9, count = 2 } }")[0];
		MemoryStream sent = DataUtil.WriteSendMsg("200_2", table);
		// The bytes are the cmd 200, 2, then the list length 2 and the ushorts 3 and 4, then Item
		// id 9 as four bytes and count 2, all high byte first.
		Assert.Equal(new byte[] { 200, 2, 0, 2, 0, 3, 0, 4, 0, 0, 0, 9, 0, 2 }, sent.ToArray());
	}

	[Fact]
	public void TheServerClockTicksEachSecondAndSettingItAgainStopsTheOldTick()
	{
		ServerTime.Instance.Timestamp = 100;
		Player.Run(65);
		Assert.Equal(102, ServerTime.Instance.Timestamp);
		// This second set must cancel the tick started at 100, so the 35 runs that follow add only
		// 1.
		ServerTime.Instance.Timestamp = 200;
		Player.Run(35);
		Assert.Equal(201, ServerTime.Instance.Timestamp);
	}

	[Fact]
	public void ANameLabelAddedAgainWhileItsColourCyclesGetsItsOwnColourBackWhenRemoved()
	{
		UILabel label = new UnityEngine.GameObject("name").AddComponent<UILabel>();
		label.color = UnityEngine.Color.white;
		LabelColorAutoChangeUtils cycle = Singleton<LabelColorAutoChangeUtils>.Instance;
		cycle.Add(label);
		Player.Run(35);
		// A second Add during the cycle must not take the cycled colour as the label's own, so
		// Remove still restores white.
		cycle.Add(label);
		cycle.Remove(label);
		Assert.Equal(UnityEngine.Color.white, label.color);
	}
}
