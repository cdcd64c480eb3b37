using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.game;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.login;
using com.game.module.main;
using com.game.module.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.start;
using com.net;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start path as a person walks it: the login screen with the server from the server list, the
/// login request, the intro and role creation for an account with no role, entering the game, the
/// main screen's menus; then the rules they rest on (error replies, an empty account, the server
/// list's choices, a function below its level).
/// Main runs once for all tests (GameFixture); each test talks to a server stand-in of its own.
/// </summary>
[Collection("Game")]
public class StartTests : IDisposable
{
	readonly GameFixture fixture;
	readonly List<Server> servers = new List<Server>();

	public StartTests(GameFixture fixture)
	{
		this.fixture = fixture;
		AppNet.gameNet = fixture.Socket;
		AppNet.gameNet.close();
		Singleton<CartoonView>.Instance.CloseView();
		Singleton<RoleCreateView>.Instance.CloseView();
		Singleton<LoginView>.Instance.OpenView();
		Player.Run(1);
	}

	public void Dispose()
	{
		AppNet.gameNet.close();
		foreach (Server server in servers)
		{
			server.Stop();
		}
	}

	static void WaitUntil(Func<bool> done, int frames = 300)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Player.Run(1);
		}
		Assert.True(done());
	}

	static GameObject LoginObject(string path)
	{
		return Singleton<LoginView>.Instance.gameObject.transform.Find(path).gameObject;
	}

	Server StartServer(string replies)
	{
		Server server = new Server();
		server.Start(replies, 0);
		servers.Add(server);
		return server;
	}

	static ServerInfo Local(Server server)
	{
		return new ServerInfo { Id = 1, ShowId = 1, Name = "Local", IP = "127.0.0.1", Port = server.Port };
	}

	static Request WaitForRequest(Server server, string cmd)
	{
		WaitUntil(() => server.Log.Any(r => r.Cmd == cmd));
		return server.Log.Last(r => r.Cmd == cmd);
	}

	static byte[] Str(string s)
	{
		byte[] text = Encoding.UTF8.GetBytes(s);
		return new byte[] { (byte)(text.Length >> 8), (byte)text.Length }.Concat(text).ToArray();
	}

	static string ShownMessage()
	{
		Transform message = ViewTree.GetLayer(ViewLayer.TopUILabyer).transform.Find("Message");
		return message != null && message.gameObject.activeSelf ? message.GetComponent<UILabel>().text : null;
	}

	[Fact]
	public void NewAccountLogsInCreatesItsRoleAndEntersTheGame()
	{
		Server server = fixture.ListServer;
		// The player picks Local from the server button's list (the default is the recommended Second).
		Player.Click(LoginObject("server"));
		Player.Run(1);
		Player.Click(Singleton<SelectServerView>.Instance.gameObject.transform.Find("ServerListScrollView/severList/0").gameObject);
		Assert.Equal("Local", LoginObject("server/name").GetComponent<UILabel>().text);

		LoginObject("account").GetComponent<UIInput>().value = "tester";
		Player.Click(LoginObject("btn_login"));
		Request login = WaitForRequest(server, "1_1");
		Assert.Equal(Str("tester").Concat(new byte[] { 0, 0, 0, 1 }).ToArray(), login.Payload);

		// No role yet: the intro plays, and a click past its two pictures opens role creation.
		WaitUntil(() => Singleton<CartoonView>.Instance.IsOpened);
		Assert.False(Singleton<LoginView>.Instance.IsOpened);
		GameObject cartoon = Singleton<CartoonView>.Instance.gameObject;
		Player.Click(cartoon.transform.Find("bg").gameObject);
		Player.Click(cartoon.transform.Find("bg").gameObject);
		WaitUntil(() => Singleton<RoleCreateView>.Instance.IsOpened);

		Transform create = Singleton<RoleCreateView>.Instance.gameObject.transform;
		Player.Click(create.Find("job/2").gameObject);
		Assert.Equal(LanguageManager.GetWord("RoleCreateJobInfo_500"), create.Find("jobInfo/title").GetComponent<UILabel>().text);
		Player.Click(create.Find("sex/2").gameObject);
		create.Find("name").GetComponent<UIInput>().value = "Hero";
		Player.Click(create.Find("btn_create").gameObject);
		Request createRole = WaitForRequest(server, "1_2");
		Assert.Equal(Str("Hero").Concat(new byte[] { 2, 2 }).ToArray(), createRole.Payload);

		Request enter = WaitForRequest(server, "1_3");
		Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0x03, 0xE9 }, enter.Payload);
		WaitUntil(() => Singleton<LoginMode>.Instance.LogInNum == 3);
		Assert.True(Singleton<LoginMode>.Instance.PaymentOpened);
		Assert.Equal("extra", Singleton<LoginMode>.Instance.PayExtentInfo);
		Assert.Equal((ulong)1001, com.game.vo.MeVo.instance.Id);
		Assert.Equal("Hero", com.game.vo.MeVo.instance.Name);
		Assert.False(Singleton<RoleCreateView>.Instance.IsOpened);

		// The server's config push and the heartbeat that syncs the clock.
		WaitUntil(() => Singleton<LoginMode>.Instance.commonAuthKey == "auth-key");
		Assert.Equal((ushort)7, Singleton<LoginMode>.Instance.ServerUpdateVersion);
		Assert.True(GameConfig.IsDisplayClose(9, com.game.consts.DisplayCloseType.Mount));
		WaitForRequest(server, "1_4");
		WaitUntil(() => ServerTime.Instance.Timestamp >= 1700000000);
		Assert.True(Singleton<LoginControl>.Instance.getLastDelayTime() >= 0f);
	}

	[Fact]
	public void AccountWithARoleEntersTheGameWithIt()
	{
		Server server = StartServer("[1_1]\n1_1 u16 0 u32 0 list:1 u64 77 str \"Old\" u8 3 u8 1 u16 40\n[1_3]\n1_3 u16 0 u16 9 bool false str \"\"\n");
		Singleton<LoginControl>.Instance.Login("veteran", Local(server));
		Request enter = WaitForRequest(server, "1_3");
		Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 77 }, enter.Payload);
		Assert.False(Singleton<CartoonView>.Instance.IsOpened);
		Assert.Equal(40, com.game.vo.MeVo.instance.Level);
		WaitUntil(() => Singleton<LoginMode>.Instance.LogInNum == 9);
		Assert.False(Singleton<LoginView>.Instance.IsOpened);
	}

	[Fact]
	public void ErrorRepliesShowTheirWordsAndGoNoFurther()
	{
		// A refused login stays on the login screen.
		Server refused = StartServer("[1_1]\n1_1 u16 1 u32 0 list:0\n");
		Singleton<LoginControl>.Instance.Login("tester", Local(refused));
		WaitForRequest(refused, "1_1");
		WaitUntil(() => ShownMessage() == "Operation failed");
		Assert.True(Singleton<LoginView>.Instance.IsOpened);
		Assert.False(Singleton<CartoonView>.Instance.IsOpened);

		// A taken name keeps the role creation open and enters nothing.
		Server taken = StartServer("[1_1]\n1_1 u16 0 u32 0 list:0\n[1_2]\n1_2 u16 7 u64 0 str \"\" u8 0 u8 0 u16 0\n");
		Singleton<LoginControl>.Instance.Login("tester", Local(taken));
		WaitUntil(() => Singleton<CartoonView>.Instance.IsOpened);
		Singleton<RoleCreateView>.Instance.OpenView(false, null);
		Singleton<LoginControl>.Instance.CreateRole("Taken", 1, 1);
		WaitForRequest(taken, "1_2");
		WaitUntil(() => ShownMessage() == "That name is already taken");
		Player.Run(10);
		Assert.DoesNotContain(taken.Log, r => r.Cmd == "1_3");
		Assert.True(Singleton<RoleCreateView>.Instance.IsOpened);
	}

	[Fact]
	public void LoginNeedsAnAccountAndAServerThatAnswers()
	{
		int before = fixture.ListServer.Log.Count;
		LoginObject("account").GetComponent<UIInput>().value = "  ";
		Player.Click(LoginObject("btn_login"));
		Player.Run(5);
		Assert.Equal(LanguageManager.GetWord("LoginView_100"), ShownMessage());
		Assert.Equal(before, fixture.ListServer.Log.Count);

		Server gone = StartServer("");
		ServerInfo info = Local(gone);
		gone.Stop();
		Singleton<LoginControl>.Instance.Login("tester", info);
		Assert.False(AppNet.gameNet.connected());
		Assert.Equal(LanguageManager.GetWord("LoginControl_100"), ShownMessage());
	}

	[Fact]
	public void ServerListChoosesTheLastServerElseTheRecommendedOneAndToldWhenMissing()
	{
		SelectServerMode mode = Singleton<SelectServerMode>.Instance;
		Assert.Equal(new List<int> { 1, 2 }, mode.serverIdList);
		Assert.Equal("Second", mode.GetRecomServer().Name);
		Assert.Equal("Second", mode.GetDefaultServer().Name);
		Assert.Null(mode.GetNewServer());
		Assert.Equal("Local", mode.GetServerInfoByShowId(1).Name);

		// The login screen keeps the server chosen last time (saved at login) over the default.
		PlayerPrefs.SetInt("LoginServerId", 1);
		Singleton<LoginView>.Instance.Info = null;
		mode.DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
		Assert.Equal("Local", Singleton<LoginView>.Instance.Info.Name);

		// An empty list leaves nothing to choose.
		XMLNode empty = XMLParser.Parse("<serverList><product></product></serverList>");
		mode.SetServerListInfo(empty.GetNodeList("serverList>0>product>0>server"));
		Assert.Null(mode.GetDefaultServer());
		Assert.Equal(string.Empty, LoginObject("server/name").GetComponent<UILabel>().text);

		// A list that cannot be fetched is told on the login screen.
		string domain = ClientUpdate.domain;
		ClientUpdate.domain = new Uri(Path.Combine(fixture.Dir, "missing")).AbsoluteUri;
		AppNet.main.GetComponent<ServerListInfo>().GetServerInfo(true);
		WaitUntil(() => LoginObject("tips").GetComponent<UILabel>().text == LanguageManager.GetWord("ServerListInfo_200"));

		// The list is fetched again as at start.
		ClientUpdate.domain = domain;
		AppNet.main.GetComponent<ServerListInfo>().GetServerInfo(true);
		WaitUntil(() => Singleton<LoginView>.Instance.Info != null);

		// The server button lists both servers, opened again as the first time, and closes.
		for (int i = 0; i < 2; i++)
		{
			Player.Click(LoginObject("server"));
			Player.Run(1);
			Transform list = Singleton<SelectServerView>.Instance.gameObject.transform;
			Assert.Equal("Local", list.Find("ServerListScrollView/severList/0/name").GetComponent<UILabel>().text);
			Assert.Equal("Second", list.Find("ServerListScrollView/severList/1/name").GetComponent<UILabel>().text);
			Player.Click(list.Find("btn_close").gameObject);
			Assert.False(Singleton<SelectServerView>.Instance.IsOpened);
		}

		// The tabs are one group: in a list of two tabs, each tab clicked turns the other off and
		// lists its own server.
		string tabs = Path.Combine(fixture.Dir, "tabs");
		Directory.CreateDirectory(Path.Combine(tabs, "server_list"));
		File.WriteAllText(Path.Combine(tabs, "server_list", "server_list_test.xml"),
			File.ReadAllText(Path.Combine(fixture.Dir, "server_list", "server_list_test.xml"))
				.Replace("<tab name=\"1-10\" min=\"1\" max=\"10\"/>", "<tab name=\"1\" min=\"1\" max=\"1\"/><tab name=\"2\" min=\"2\" max=\"2\"/>"));
		ClientUpdate.domain = new Uri(tabs).AbsoluteUri;
		AppNet.main.GetComponent<ServerListInfo>().GetServerInfo(true);
		WaitUntil(() => ServerListInfo.TabInfoList.Count == 2);
		Player.Click(LoginObject("server"));
		Player.Run(1);
		Transform view = Singleton<SelectServerView>.Instance.gameObject.transform;
		Player.Click(view.Find("left/Grid/00000").gameObject);
		Player.Click(view.Find("left/Grid/00001").gameObject);
		Player.Run(1);
		Assert.False(view.Find("left/Grid/00000").GetComponent<UIToggle>().value);
		Assert.Equal("Second", view.Find("ServerListScrollView/severList/0/name").GetComponent<UILabel>().text);
		Player.Click(view.Find("left/Grid/00000").gameObject);
		Player.Run(1);
		Assert.False(view.Find("left/Grid/00001").GetComponent<UIToggle>().value);
		Assert.Equal("Local", view.Find("ServerListScrollView/severList/0/name").GetComponent<UILabel>().text);
		Player.Click(view.Find("btn_close").gameObject);
		ClientUpdate.domain = domain;
		AppNet.main.GetComponent<ServerListInfo>().GetServerInfo(true);
		WaitUntil(() => ServerListInfo.TabInfoList.Count == 1);
	}

	[Fact]
	public void MainScreenMenusOpenAndAFunctionBelowItsLevelStaysShut()
	{
		// The main screen shows a logged-in role.
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(2);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;

		// The head opens the role menu; moving closes it again.
		Assert.False(main.Find("topleft/juese").gameObject.activeSelf);
		Player.Click(main.Find("topleft/head").gameObject);
		Assert.True(main.Find("topleft/juese").gameObject.activeSelf);
		Singleton<MainView>.Instance.CloseRoleMenu();
		Assert.False(main.Find("topleft/juese").gameObject.activeSelf);

		// The left panel's task and team tabs are one group: each click turns the other off and shows its own pane.
		Player.Click(main.Find("left/panel/btnTeam").gameObject);
		Assert.False(main.Find("left/panel/btnTask").GetComponent<UIToggle>().value);
		Assert.True(main.Find("left/panel/team").gameObject.activeSelf);
		Assert.False(main.Find("left/panel/task").gameObject.activeSelf);
		Player.Click(main.Find("left/panel/btnTask").gameObject);
		Assert.False(main.Find("left/panel/btnTeam").GetComponent<UIToggle>().value);
		Assert.True(main.Find("left/panel/task").gameObject.activeSelf);
		Assert.False(main.Find("left/panel/team").gameObject.activeSelf);

		// The guild opens at level 10 (the guide limit row 7): below it the icon only tells so.
		com.game.vo.MeVo.instance.Level = 1;
		com.game.Public.Message.MessageManager.Show("before");
		Player.Click(main.Find("bottomright/icons/7").gameObject);
		Assert.NotEqual("before", ShownMessage());

		// The switch folds the function icons away and out (a battle entered before leaves them folded).
		bool folded = Singleton<MainBottomRightView>.Instance.IsHideIcon;
		Player.Click(main.Find("bottomright/btn_switch").gameObject);
		Assert.Equal(!folded, Singleton<MainBottomRightView>.Instance.IsHideIcon);
		Player.Click(main.Find("bottomright/btn_switch").gameObject);
		Assert.Equal(folded, Singleton<MainBottomRightView>.Instance.IsHideIcon);

		Player.Click(main.Find("topright/btn_beibao").gameObject);
		Player.Click(main.Find("topright/icons/btn_more").gameObject);
		Assert.True(main.Find("topright/icons/popMenu").gameObject.activeSelf);
		Player.Click(main.Find("topright/icons/btn_activity").gameObject);
		Assert.True(Singleton<MainActivityListView>.Instance.IsOpened);
		Singleton<MainView>.Instance.CloseView();
		Assert.False(Singleton<MainActivityListView>.Instance.IsOpened);
	}

	[Fact]
	public void TheRolesAttributesAndExpReachTheRoleAndTheExpBar()
	{
		// 1_6 the attributes on entering the game: 25 values (HP full first), HP and MP now, fight points.
		MemoryStream attr = new MemoryStream();
		for (int i = 0; i < 25; i++)
		{
			Proto.proto_util.writeUInt(attr, i == 0 ? 1000u : 0u);
		}
		Proto.proto_util.writeULong(attr, 800);
		Proto.proto_util.writeUInt(attr, 300);
		Proto.proto_util.writeULong(attr, 1200);
		GameFixture.Receive(262, attr);
		Assert.Equal((ulong)800, com.game.vo.MeVo.instance.CurHp);
		Assert.Equal((ulong)1000, com.game.vo.MeVo.instance.Hp);

		// 3_11 level and exp: the main screen's exp bar shows them (it looks once a second).
		MemoryStream exp = new MemoryStream();
		Proto.proto_util.writeUShort(exp, 1);
		Proto.proto_util.writeULong(exp, 20);
		Proto.proto_util.writeULong(exp, 100);
		GameFixture.Receive(779, exp);
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(35);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;
		Assert.Equal(0.2f, main.Find("exp").GetComponent<UISlider>().value, 3);
		Assert.Equal("EXP:20/100", main.Find("exp/Label").GetComponent<UILabel>().text);
		// a level-up while it is open shows on its head at once
		foreach (ushort level in new ushort[] { 2, 1 })
		{
			exp = new MemoryStream();
			Proto.proto_util.writeUShort(exp, level);
			Proto.proto_util.writeULong(exp, 20);
			Proto.proto_util.writeULong(exp, 100);
			GameFixture.Receive(779, exp);
			Assert.Equal(level.ToString(), main.Find("topleft/head/level").GetComponent<UILabel>().text);
		}
		Singleton<MainView>.Instance.CloseView();
	}

	[Fact]
	public void TheRolesMoneyReachesTheRoleAndTheMoneyBar()
	{
		Singleton<MoneyView>.Instance.OpenView();
		// 3_1 the role's money: gold, diamonds, bound diamonds
		MemoryStream money = new MemoryStream();
		Proto.proto_util.writeUInt(money, 12345);
		Proto.proto_util.writeUInt(money, 60);
		Proto.proto_util.writeUInt(money, 7);
		GameFixture.Receive(769, money);
		Assert.Equal(12345u, com.game.vo.MeVo.instance.GetMoneyByType(com.game.consts.StoreShopConst.MoneyType.Gold));
		Transform bar = Singleton<MoneyView>.Instance.gameObject.transform;
		Assert.Equal("12345", bar.Find("huangjin/value").GetComponent<UILabel>().text);
		Assert.Equal("60", bar.Find("lingshi/value").GetComponent<UILabel>().text);
		Singleton<MoneyView>.Instance.CloseView();
	}

	[Fact]
	public void ThePingCornerShowsTheServerClockAndALostConnectionAsTheLowestSignal()
	{
		MemoryStream beat = new MemoryStream();
		Proto.proto_util.writeUInt(beat, 1700000000);
		GameFixture.Receive(260, beat);
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		// past the full signal shown for 6 s after entering, at the 3 s refresh
		Player.Run(250);
		Transform ping = Singleton<MainView>.Instance.gameObject.transform.Find("ping");
		Assert.Equal(com.game.utils.TimeUtil.GetTimeHhmm((uint)ServerTime.Instance.Timestamp), ping.Find("Time").GetComponent<UILabel>().text);

		// the socket is closed (as the constructor leaves it): the lowest signal, the last bar alone
		Assert.False(AppNet.main.connected);
		Assert.True(ping.Find("sign/item4").gameObject.activeSelf);
		Assert.False(ping.Find("sign/item1").gameObject.activeSelf);
		Assert.False(ping.Find("sign/item3").gameObject.activeSelf);
		Singleton<MainView>.Instance.CloseView();
	}

	/// <summary>5_21: the kind, then items (id, count, bound).</summary>
	static MemoryStream Reward(byte kind, uint count)
	{
		MemoryStream reward = new MemoryStream();
		Proto.proto_util.writeUByte(reward, kind);
		Proto.proto_util.writeUShort(reward, 1);
		Proto.proto_util.writeUInt(reward, 100001);
		Proto.proto_util.writeUInt(reward, count);
		Proto.proto_util.writeUByte(reward, 0);
		return reward;
	}

	[Fact]
	public void ARewardPopUpListsTheItemsGotAndAPlainRewardIsOnlyTold()
	{
		com.game.module.map.MapMode map = Singleton<com.game.module.map.MapMode>.Instance;
		bool changing = map.IsChangingScene;
		CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
		Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.CloseView();
		alert.CloseView();
		alert.resetGoods();
		try
		{
			// while a scene is being entered the goods are dropped, not shown over it
			map.IsChangingScene = true;
			GameFixture.Receive(1301, Reward(0, 2));
			Player.Run(2);
			Assert.False(alert.IsOpened);

			// kind 0: the pop-up with 2 pills; a tap (taken from 0.2 s after it shows) closes it
			map.IsChangingScene = false;
			GameFixture.Receive(1301, Reward(0, 2));
			WaitUntil(() => alert.IsOpened);
			Assert.Equal("3006", com.game.sound.SoundMgr.Instance.lastPlayed);
			Assert.Equal("Healing Pill", alert.gameObject.transform.Find("grid/1/item_name_1").GetComponent<UILabel>().text);
			Assert.Equal("2", alert.gameObject.transform.Find("grid/1/num").GetComponent<UILabel>().text);
			Player.Run(10);
			Player.Click(alert.gameObject.transform.Find("mask").gameObject);
			WaitUntil(() => !alert.IsOpened);

			// kind 3: only told in a line
			GameFixture.Receive(1301, Reward(3, 5));
			Player.Run(2);
			Assert.False(alert.IsOpened);
			Assert.EndsWith("Healing Pill×5", ShownMessage());
		}
		finally
		{
			map.IsChangingScene = changing;
		}
	}

	[Fact]
	public void TheMainScreensGlobalBuffsListAndTheFunctionMenuOpensTheSettings()
	{
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(2);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;

		// the server's buffs (3_2) bring a server-wide blessing (type 11, one hour) into the row
		GameFixture.Receive(3, 2, ms =>
		{
			Proto.proto_util.writeShort(ms, 1);
			Proto.proto_util.writeUInt(ms, 100110);
			Proto.proto_util.writeUByte(ms, 1);
			Proto.proto_util.writeUByte(ms, 2);
			Proto.proto_util.writeUInt(ms, 3600);
			Proto.proto_util.writeUByte(ms, 1);
			Proto.proto_util.writeUByte(ms, 0);
			Proto.proto_util.writeUInt(ms, 0);
		});
		Player.Run(2);
		Transform grid = main.Find("globalbuff/grid");
		Assert.Contains(grid.GetComponentsInChildren<UISprite>(), s => s.spriteName == "100110");

		// a buff icon opens the list of the server-wide buffs: the blessing's, the blood moon's from its row
		Player.Click(main.Find("globalbuff/grid/buffIcon").gameObject);
		Transform list = main.Find("globalbuff/list");
		Assert.True(list.gameObject.activeSelf);
		Assert.Contains(list.GetComponentsInChildren<UILabel>(), l => l.text == "[35b1ff]Blood Moon[-]");
		Assert.Contains(list.GetComponentsInChildren<UILabel>(), l => l.text == "[35b1ff]Strengthen Blessing[-]");
		Player.Click(list.Find("btn_close").gameObject);
		Assert.False(list.gameObject.activeSelf);

		// an empty buff list takes the blessing away again
		GameFixture.Receive(3, 2, ms => Proto.proto_util.writeShort(ms, 0));
		Player.Run(2);
		Assert.DoesNotContain(grid.GetComponentsInChildren<UISprite>(), s => s.spriteName == "100110");

		// the function menu unfolds; its settings button opens the settings
		Player.Click(main.Find("topright/gongneng").gameObject);
		Assert.True(main.Find("topright/gongneng/function/nodes").gameObject.activeSelf);
		Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
		Player.Run(2);
		Assert.True(Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance.IsOpened);
		Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance.CloseView();
		Singleton<MainView>.Instance.CloseView();
	}
	[Fact]
	public void TheSettingsOpenOnTheSystemTabAskTheMapsLinesAndSendTheFriendLimitOnlyWhenChanged()
	{
		SentFrames sent = new SentFrames();
		AppNet.gameNet = sent;
		var love = Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance;
		var settings = Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance;
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(2);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;
		Player.Click(main.Find("topright/gongneng").gameObject);
		Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
		Player.Run(2);

		// the window opens on its system tab, which asks the map's lines (4_32); the reply fills the mode
		Transform view = settings.gameObject.transform;
		Assert.Equal("System", GameFixture.Text(view, "diban/title_bg/label"));
		Assert.False(view.Find("onhook").gameObject.activeSelf);
		Assert.Contains(sent.frames, f => f.SequenceEqual(new byte[] { 4, 32 }));
		GameFixture.Receive(4, 32, ms => { Proto.proto_util.writeUInt(ms, 2); Proto.proto_util.writeShort(ms, 3); Proto.proto_util.writeUInt(ms, 1); Proto.proto_util.writeUInt(ms, 2); Proto.proto_util.writeUInt(ms, 3); });
		var mode = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance;
		Assert.Equal(2, mode.getListNum(mode.My_instance));

		// closing unchanged sends nothing; the friends-only toggle changed is sent on closing (76_10)
		sent.frames.Clear();
		settings.CloseView();
		Assert.DoesNotContain(sent.frames, f => f[0] == 76);
		Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
		Player.Run(2);
		Player.Click(settings.gameObject.transform.Find("window/window/ckbFriLimit").gameObject);
		settings.CloseView();
		Assert.Contains(sent.frames, f => f.SequenceEqual(new byte[] { 76, 10, 1 }));

		// a refusal keeps the old setting; the reply of the new one shows on the next opening
		GameFixture.Receive(76, 10, ms => { Proto.proto_util.writeUShort(ms, 1); Proto.proto_util.writeUByte(ms, 1); });
		Assert.False(love.IsFriLimit);
		GameFixture.Receive(76, 10, ms => { Proto.proto_util.writeUShort(ms, 0); Proto.proto_util.writeUByte(ms, 1); });
		Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
		Player.Run(2);
		Assert.True(settings.gameObject.transform.Find("window/window/ckbFriLimit").GetComponent<UIToggle>().value);

		love.IsFriLimit = false;
		settings.CloseView();
		Singleton<MainView>.Instance.CloseView();
		AppNet.gameNet = fixture.Socket;
	}
	[Fact]
	public void TheMusicSwitchSilencesTheMusicAndTurnedBackOnTakesTheSlidersVolume()
	{
		var settings = Singleton<Com.Game.Module.SystemSetting.SystemSettingNewView>.Instance;
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(2);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;
		Player.Click(main.Find("topright/gongneng").gameObject);
		Player.Click(main.Find("topright/gongneng/function/nodes/grid/btn_setting").gameObject);
		Player.Run(2);

		Transform music = settings.gameObject.transform.Find("window/window/chkMusic");
		Assert.True(music.GetComponent<UIToggle>().value);
		Player.Click(music.gameObject);
		Assert.Equal(0f, com.game.sound.SoundMgr.Instance.SceneVolumn);
		music.Find("musicValue").GetComponent<UISlider>().value = 0.5f;
		Assert.Equal(0f, com.game.sound.SoundMgr.Instance.SceneVolumn);
		Player.Click(music.gameObject);
		Assert.Equal(0.5f, com.game.sound.SoundMgr.Instance.SceneVolumn);

		com.game.sound.SoundMgr.Instance.SceneVolumn = 1f;
		settings.CloseView();
		Singleton<MainView>.Instance.CloseView();
	}

	[Fact]
	public void HandingInTheTaskThatOpensAFunctionFliesItsIconToItsButton()
	{
		SentFrames sent = new SentFrames();
		AppNet.gameNet = sent;
		// a role at level 1 (3_11), the idle button's level (guide limit 289)
		GameFixture.Receive(3, 11, ms => { Proto.proto_util.writeUShort(ms, 1); Proto.proto_util.writeULong(ms, 0); Proto.proto_util.writeULong(ms, 100); });
		// the first main task under way (6_1), none handed in: the idle button (guide limit 289: task 100001) is shut
		var tasks = Singleton<com.game.module.Task.TaskModel>.Instance;
		var done = new Dictionary<int, uint>(tasks.DoneDic);
		tasks.DoneDic.Remove(1);
		GameFixture.Receive(6, 1, ms => { Proto.proto_util.writeUShort(ms, 0); Proto.proto_util.writeUInt(ms, 100001); Proto.proto_util.writeUShort(ms, 0); Proto.proto_util.writeUShort(ms, 0); });
		com.game.Public.LocalVar.LocalVarManager.SetBool("WelcomeView", true);
		com.game.vo.MeVo.instance.job = 1;
		Singleton<LoginView>.Instance.CloseView();
		// the main screen opens as the role enters the city (4_1)
		GameFixture.EnterMap(10000);
		Player.Run(2);
		Singleton<MainView>.Instance.skillView.ResetFunOpenState();
		Assets.Scripts.com.game.module.main.FunOpenMgr.Instance.IsInited = false;
		Assert.False(Assets.Scripts.com.game.module.main.FunOpenMgr.Instance.IsRunning);
		Player.Run(30);
		Transform main = Singleton<MainView>.Instance.gameObject.transform;
		GameObject hook = main.Find("skill/container/btn_hook").gameObject;
		Assert.False(hook.activeSelf);

		// handing it in (6_4) opens the function: its icon and title show mid-screen, then fly to the button
		GameFixture.Receive(6, 4, ms => { Proto.proto_util.writeUShort(ms, 0); Proto.proto_util.writeUInt(ms, 100001); Proto.proto_util.writeUInt(ms, 100002); Proto.proto_util.writeUShort(ms, 0); });
		for (int i = 0; i < 60 && !main.Find("funFly").gameObject.activeSelf; i++)
		{
			Player.Run(1);
		}
		Assert.Equal("icon_hook", main.Find("funFly/icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("Auto-hunt", GameFixture.Text(main, "funFly/name"));
		Assert.False(hook.activeSelf);
		for (int i = 0; i < 120 && !hook.activeSelf; i++)
		{
			Player.Run(1);
		}
		Assert.True(hook.activeSelf);
		Assert.False(main.Find("funFly").gameObject.activeSelf);

		tasks.DoneDic.Clear();
		foreach (var pair in done)
		{
			tasks.DoneDic.Add(pair.Key, pair.Value);
		}
		Singleton<MainView>.Instance.CloseView();
		AppNet.gameNet = fixture.Socket;
	}
}
