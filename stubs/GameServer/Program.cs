// Stand-in for the game server: a plain TCP server on 127.0.0.1 that prints each request and
// answers from a reply file. It knows no message classes and no game rules.
//
// Command line: dotnet run --project stubs/GameServer -- <reply file> [port]   (port 9001 by default)
// In-process (tests): var s = new GameServer.Server(); s.Start(replyText, 0); connect to s.Port;
// s.Log lists the requests received (Cmd "module_sub", Payload bytes); s.Stop().
//
// Frames both ways are len:2 | checksum:4 | seq:2 | module:1 | sub:1 | body (big-endian, len = the
// bytes after itself), as com/net/NetData.Encode writes them. Each request prints as
//   <- module_sub hex-of-body
// and each frame sent back as
//   -> module_sub hex-of-body
//
// Reply file: lines; '#' starts a comment (outside quotes). A line "[...]" opens a section:
//   [connect]     frames pushed when the client connects
//   [after 2000]  frames pushed 2000 ms after the client connects
//   [3_1]         frames sent back each time a 3_1 (module 3, sub 1) request arrives
// Inside a section, a line starting in column 0 with module_sub starts a frame; the fields follow
// as type value pairs, in the order that message's read() takes them; an indented line goes on
// with the frame above. Types:
//   u8 i8 u16 i16 u32 i32 u64 i64   integers (decimal, or 0x hex)
//   bool                            true/false or 1/0 (one byte)
//   str                             "quoted text" (\" and \\ escapes) or one bare word; u16 length + UTF-8
//   list:N                          a loop's count (u16 N); the N items' fields follow it
// Example:
//   [connect]
//   1_9 u32 7
//   [1_1]
//   1_1 u16 0 str "hero" list:2 u32 11 u32 12
//   1_2 bool true
//       u64 1001
using System;
using System.IO;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: GameServer <reply file> [port]");
				return 2;
			}
			int port = args.Length > 1 ? int.Parse(args[1]) : 9001;
			Server server = new Server(Console.Out);
			server.Start(File.ReadAllText(args[0]), port);
			Console.WriteLine("listening on 127.0.0.1:" + server.Port);
			Console.CancelKeyPress += delegate { server.Stop(); };
			server.Wait();
			return 0;
		}
	}
}
