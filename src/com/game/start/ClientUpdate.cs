using System;
using UnityEngine;

namespace com.game.start
{
	/// <summary>
	/// Where the client's web resources live (server list, reports) and the local resource version.
	/// domain comes from the setting GAME_DOMAIN (for example http://127.0.0.1:8080); with no
	/// setting it is the shipped Resources folder, whose server list names this machine.
	/// </summary>
	public class ClientUpdate
	{
		public static string domain = Environment.GetEnvironmentVariable("GAME_DOMAIN") ?? new Uri(Application.streamingAssetsPath).AbsoluteUri;

		public static string localVersionStr = "1.0.0";
	}
}
