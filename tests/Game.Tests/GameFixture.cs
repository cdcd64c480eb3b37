using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.game;
using com.game.module.login;
using com.game.module.map;
using com.game.module.test;
using com.game.start;
using com.game.vo;
using com.net;
using com.net.interfaces;
using GameServer;
using Proto;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>
/// The program as the player starts it, once for all tests: Main is created a single time, since
/// every control registers its handlers with the first Main. The server list it fetches holds two
/// servers, both at ListServer, a server stand-in for an account with no role yet. Its data folder
/// holds a downloaded hot-fix patch, ProtoDescribe, that describes two messages for DataUtil.
/// </summary>
public class GameFixture : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N"));
	public readonly Server ListServer = new Server();
	/// <summary>The game's own socket; a test that swaps in another puts this one back.</summary>
	public ISocket Socket;

	public GameFixture()
	{
		Directory.CreateDirectory(Path.Combine(Dir, "data", "LuaScripts"));
		File.WriteAllText(Path.Combine(Dir, "data", "LuaScripts", "ProtoDescribe.lua"), ProtoPatch);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Dir, "data"));
		EngineLoop.Reset();
		ListServer.Start(NewRoleReplies, 0);
		Directory.CreateDirectory(Path.Combine(Dir, "server_list"));
		File.WriteAllText(Path.Combine(Dir, "server_list", "server_list_test.xml"),
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<serverList><config><tab name=\"1-10\" min=\"1\" max=\"10\"/></config><product>"
			+ "<server id=\"1\" show_id=\"1\" name=\"Local\" ip=\"127.0.0.1\" port=\"" + ListServer.Port + "\" state=\"5\" state_desc=\"\" open_time=\"\"/>"
			+ "<server id=\"2\" show_id=\"2\" name=\"Second\" ip=\"127.0.0.1\" port=\"" + ListServer.Port + "\" state=\"2\" state_desc=\"\" open_time=\"\"/>"
			+ "</product></serverList>");
		ClientUpdate.domain = new Uri(Dir).AbsoluteUri;
		new GameObject("Main").AddComponent<Main>();
		Socket = AppNet.gameNet;
		WaitUntil(() => Singleton<LoginView>.Instance.Info != null);
	}

	public void Dispose()
	{
		ListServer.Stop();
		Directory.Delete(Dir, true);
	}

	/// <summary>
	/// An account with no role on the server: login, create the role, enter the game, heartbeat.
	/// </summary>
	const string NewRoleReplies = @"
[1_1]
1_1 u16 0 u32 0 list:0
[1_2]
1_2 u16 0 u64 1001 str ""Hero"" u8 2 u8 2 u16 1
[1_3]
1_3 u16 0 u16 3 bool true str ""extra""
1_5 list:2 u32 400 str ""auth-key"" u32 410 str ""7""
    list:1 u8 2 list:1 u32 9
    list:0 list:0
[1_4]
1_4 u32 1700000000
";

	/// <summary>
	/// A patch's message 200_1: an id, a name and a list of items, each an id and a count.
	/// </summary>
	const string ProtoPatch = @"
return {
	mod = { [200] = { ['200_1'] = { {}, { 'id:uint', 'name:string', 'items:List<Item>' } }, ['200_2'] = { { 'counts:List<ushort>', 'item:Item' }, {} } } },
	pType = { Item = { 'id:uint', 'count:ushort' } },
}
";

	/// <summary>
	/// A frame from the server as the socket hands it to Main: the cmd (module*256+sub, high byte
	/// first), then the body.
	/// </summary>
	public static void Receive(uint cmd, MemoryStream body)
	{
		byte[] bytes = body.ToArray();
		NetData data = new NetData(bytes.Length + 2);
		data.GetBuffer()[0] = (byte)(cmd >> 8);
		data.GetBuffer()[1] = (byte)cmd;
		Array.Copy(bytes, 0, data.GetBuffer(), 2, bytes.Length);
		typeof(Main).GetMethod("OnNetMsg", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppNet.main, new object[] { data });
	}

	/// <summary>
	/// The same, with the body's fields written by <paramref name="fields"/>.
	/// </summary>
	public static void Receive(byte module, byte sub, Action<MemoryStream> fields)
	{
		MemoryStream ms = new MemoryStream();
		fields(ms);
		Receive((uint)(module * 256 + sub), ms);
	}

	/// <summary>
	/// Entering a map (4_1) at (24, 20) with these monsters (4_8, wolves 30001 at (28, 22)),
	/// then waiting until the scene has changed.
	/// </summary>
	public static void EnterMap(uint mapId, params uint[] monsters)
	{
		// the figure is made from the job's model; a role has a job before it enters a map
		if (MeVo.instance.job == 0)
		{
			MeVo.instance.job = 1;
		}
		Receive(4, 1, ms => { proto_util.writeUShort(ms, 0); proto_util.writeUInt(ms, mapId); proto_util.writeUInt(ms, 1); proto_util.writeUShort(ms, 2400); proto_util.writeUShort(ms, 2000); });
		Receive(4, 8, ms =>
		{
			proto_util.writeShort(ms, (short)monsters.Length);
			foreach (uint id in monsters)
			{
				proto_util.writeUInt(ms, id);
				proto_util.writeUInt(ms, 30001);
				proto_util.writeUShort(ms, 2800);
				proto_util.writeUShort(ms, 2200);
			}
		});
		for (int i = 0; i < 300 && (Singleton<MapMode>.Instance.IsChangingScene || MapParser.Instance.MapId != mapId || AppMap.Instance.me == null); i++)
		{
			Player.Run(1);
		}
		Player.Run(2);
		Assert.Equal(mapId, MapParser.Instance.MapId);
	}

	/// <summary>The text of the label at that path under root.</summary>
	public static string Text(Transform root, string path)
	{
		return root.Find(path).GetComponent<UILabel>().text;
	}

	static void WaitUntil(Func<bool> done, int frames = 300)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Player.Run(1);
		}
		Assert.True(done());
	}
}

/// <summary>
/// A socket that keeps the frames the game sends, for tests that read a request without a server.
/// </summary>
public class SentFrames : ISocket
{
	public readonly List<byte[]> frames = new List<byte[]>();
	public string ip { get; set; }
	public int port { get; set; }
	public void connect(string ip, int port) { }
	public void retryConnect() { }
	public void send(MemoryStream msdata) { frames.Add(msdata.ToArray()); }
	public void setTryableNum(int num) { }
	public int getTryableNum() { return 0; }
	public void statusListener(NetStatusCallback listener) { }
	public void msgListenner(NetMsgCallback callback) { }
	public bool connected() { return true; }
	public void close() { }
	public void Update() { }
	public float GetLastReceiveDataTime() { return 0f; }
	public void ResetLastReceiveDataTime() { }
}
