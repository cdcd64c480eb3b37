using System;

namespace com.game.start
{
	/// <summary>
	/// Where the client's web resources live (server list, reports) and the local resource version.
	/// domain comes from the setting GAME_DOMAIN (for example http://127.0.0.1:8080); with no
	/// setting it is empty and nothing is requested from the network.
	/// </summary>
	public class ClientUpdate
	{
		public static string domain = Environment.GetEnvironmentVariable("GAME_DOMAIN") ?? string.Empty;

		public static string localVersionStr = "1.0.0";
	}
}
