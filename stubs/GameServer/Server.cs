// Stand-in for the game server: the listener, the frame codec and the reply file (syntax in Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// One request the client sent: its module_sub and the body bytes after the two cmd bytes.
	/// </summary>
	public class Request
	{
		public string Cmd;
		public byte[] Payload;
	}

	/// <summary>
	/// Listens on 127.0.0.1, answers each request from the reply file and logs it. Tests run it
	/// in-process: Start(replyText, 0) picks a free port (see Port), Log holds what arrived.
	/// </summary>
	public class Server
	{
		private readonly TextWriter output;
		private readonly List<Request> log = new List<Request>();
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private readonly ManualResetEvent stopped = new ManualResetEvent(false);
		private TcpListener listener;
		private ReplyFile replies;

		public int Port { get; private set; }

		public Server(TextWriter output = null)
		{
			this.output = output ?? TextWriter.Null;
		}

		/// <summary>
		/// The requests received so far, oldest first.
		/// </summary>
		public List<Request> Log
		{
			get
			{
				lock (log)
				{
					return new List<Request>(log);
				}
			}
		}

		public void Start(string replyText, int port)
		{
			replies = ReplyFile.Parse(replyText);
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread thread = new Thread(AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
			lock (clients)
			{
				foreach (TcpClient client in clients)
					client.Close();
				clients.Clear();
			}
			stopped.Set();
		}

		/// <summary>
		/// Blocks until Stop.
		/// </summary>
		public void Wait()
		{
			stopped.WaitOne();
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					client.NoDelay = true;
					lock (clients)
					{
						clients.Add(client);
					}
					Thread thread = new Thread(() => Serve(client));
					thread.IsBackground = true;
					thread.Start();
				}
			}
			catch (SocketException)
			{
				// Stop closed the listener.
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private void Serve(TcpClient client)
		{
			Print("client connected");
			Connection connection = new Connection(client.GetStream(), this);
			foreach (byte[] frame in replies.OnConnect)
				connection.Send(frame);
			foreach (KeyValuePair<int, List<byte[]>> pair in replies.After)
			{
				List<byte[]> frames = pair.Value;
				Task.Delay(pair.Key).ContinueWith(delegate
				{
					foreach (byte[] frame in frames)
						connection.Send(frame);
				});
			}
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] lenBytes = new byte[2];
				while (true)
				{
					ReadFully(stream, lenBytes);
					byte[] frame = new byte[(lenBytes[0] << 8) + lenBytes[1]];
					ReadFully(stream, frame);
					// checksum:4 and seq:2 come first; then module, sub and the body.
					Request request = new Request();
					request.Cmd = frame[6] + "_" + frame[7];
					request.Payload = new byte[frame.Length - 8];
					Array.Copy(frame, 8, request.Payload, 0, request.Payload.Length);
					lock (log)
					{
						log.Add(request);
					}
					Print("<- " + request.Cmd + " " + Convert.ToHexString(request.Payload));
					List<byte[]> answer;
					if (replies.OnRequest.TryGetValue(request.Cmd, out answer))
					{
						foreach (byte[] reply in answer)
							connection.Send(reply);
					}
				}
			}
			catch (Exception)
			{
				Print("client gone");
			}
			finally
			{
				lock (clients)
				{
					clients.Remove(client);
				}
				client.Close();
			}
		}

		private void Print(string line)
		{
			lock (output)
			{
				output.WriteLine(line);
				output.Flush();
			}
		}

		private static void ReadFully(NetworkStream stream, byte[] buffer)
		{
			int offset = 0;
			while (offset < buffer.Length)
			{
				int n = stream.Read(buffer, offset, buffer.Length - offset);
				if (n <= 0)
					throw new EndOfStreamException();
				offset += n;
			}
		}

		/// <summary>
		/// Writes frames to one client: len:2 | checksum:4 (0) | seq:2 | module | sub | body.
		/// </summary>
		private class Connection
		{
			private readonly NetworkStream stream;
			private readonly Server server;
			private int seq;

			public Connection(NetworkStream stream, Server server)
			{
				this.stream = stream;
				this.server = server;
			}

			public void Send(byte[] cmdAndBody)
			{
				lock (this)
				{
					seq = (seq + 1) & 0xFFFF;
					int len = 6 + cmdAndBody.Length;
					byte[] bytes = new byte[2 + len];
					bytes[0] = (byte)(len >> 8);
					bytes[1] = (byte)len;
					bytes[6] = (byte)(seq >> 8);
					bytes[7] = (byte)seq;
					Array.Copy(cmdAndBody, 0, bytes, 8, cmdAndBody.Length);
					try
					{
						stream.Write(bytes, 0, bytes.Length);
					}
					catch (Exception)
					{
						return;
					}
				}
				server.Print("-> " + cmdAndBody[0] + "_" + cmdAndBody[1] + " " + Convert.ToHexString(cmdAndBody, 2, cmdAndBody.Length - 2));
			}
		}
	}

	/// <summary>
	/// The parsed reply file; each frame is [module, sub, body…].
	/// </summary>
	public class ReplyFile
	{
		public readonly List<byte[]> OnConnect = new List<byte[]>();
		public readonly SortedDictionary<int, List<byte[]>> After = new SortedDictionary<int, List<byte[]>>();
		public readonly Dictionary<string, List<byte[]>> OnRequest = new Dictionary<string, List<byte[]>>();

		public static ReplyFile Parse(string text)
		{
			ReplyFile file = new ReplyFile();
			List<byte[]> section = null;
			List<string> frame = null;
			int frameLine = 0;
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				List<string> tokens = Tokenize(line, i + 1);
				if (tokens.Count == 0)
					continue;
				bool continues = char.IsWhiteSpace(line[0]) && !tokens[0].StartsWith("[");
				if (continues)
				{
					if (frame == null)
						throw new FormatException("line " + (i + 1) + ": an indented line follows no frame");
					frame.AddRange(tokens);
					continue;
				}
				if (frame != null)
				{
					section.Add(Encode(frame, frameLine));
					frame = null;
				}
				if (tokens[0].StartsWith("["))
				{
					string name = string.Join(" ", tokens).Trim('[', ']').Trim();
					if (name == "connect")
						section = file.OnConnect;
					else if (name.StartsWith("after "))
					{
						int ms = int.Parse(name.Substring(6).Trim(), CultureInfo.InvariantCulture);
						if (!file.After.TryGetValue(ms, out section))
							file.After[ms] = section = new List<byte[]>();
					}
					else
					{
						ParseCmd(name, i + 1);
						if (!file.OnRequest.TryGetValue(name, out section))
							file.OnRequest[name] = section = new List<byte[]>();
					}
					continue;
				}
				if (section == null)
					throw new FormatException("line " + (i + 1) + ": a frame before any [section]");
				frame = tokens;
				frameLine = i + 1;
			}
			if (frame != null)
				section.Add(Encode(frame, frameLine));
			return file;
		}

		private static byte[] ParseCmd(string cmd, int line)
		{
			string[] parts = cmd.Split('_');
			byte module, sub;
			if (parts.Length != 2 || !byte.TryParse(parts[0], out module) || !byte.TryParse(parts[1], out sub))
				throw new FormatException("line " + line + ": '" + cmd + "' is not module_sub");
			return new byte[] { module, sub };
		}

		private static byte[] Encode(List<string> tokens, int line)
		{
			MemoryStream stream = new MemoryStream();
			stream.Write(ParseCmd(tokens[0], line), 0, 2);
			for (int i = 1; i < tokens.Count; i++)
			{
				string type = tokens[i];
				if (type.StartsWith("list:"))
				{
					WriteNumber(stream, ParseUnsigned(type.Substring(5), ushort.MaxValue, line), 2);
					continue;
				}
				if (i + 1 >= tokens.Count)
					throw new FormatException("line " + line + ": '" + type + "' has no value");
				string value = tokens[++i];
				switch (type)
				{
					case "u8": WriteNumber(stream, ParseUnsigned(value, byte.MaxValue, line), 1); break;
					case "u16": WriteNumber(stream, ParseUnsigned(value, ushort.MaxValue, line), 2); break;
					case "u32": WriteNumber(stream, ParseUnsigned(value, uint.MaxValue, line), 4); break;
					case "u64": WriteNumber(stream, ParseUnsigned(value, ulong.MaxValue, line), 8); break;
					case "i8": WriteNumber(stream, (ulong)ParseSigned(value, sbyte.MinValue, sbyte.MaxValue, line), 1); break;
					case "i16": WriteNumber(stream, (ulong)ParseSigned(value, short.MinValue, short.MaxValue, line), 2); break;
					case "i32": WriteNumber(stream, (ulong)ParseSigned(value, int.MinValue, int.MaxValue, line), 4); break;
					case "i64": WriteNumber(stream, (ulong)ParseSigned(value, long.MinValue, long.MaxValue, line), 8); break;
					case "bool":
						if (value != "true" && value != "false" && value != "1" && value != "0")
							throw new FormatException("line " + line + ": bool '" + value + "'");
						stream.WriteByte((byte)(value == "true" || value == "1" ? 1 : 0));
						break;
					case "str":
						byte[] bytes = Encoding.UTF8.GetBytes(Unquote(value));
						WriteNumber(stream, (ulong)bytes.Length, 2);
						stream.Write(bytes, 0, bytes.Length);
						break;
					default:
						throw new FormatException("line " + line + ": unknown type '" + type + "'");
				}
			}
			return stream.ToArray();
		}

		private static void WriteNumber(MemoryStream stream, ulong value, int len)
		{
			for (int i = len - 1; i >= 0; i--)
				stream.WriteByte((byte)(value >> (i * 8)));
		}

		private static ulong ParseUnsigned(string value, ulong max, int line)
		{
			ulong result;
			bool ok = value.StartsWith("0x")
				? ulong.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)
				: ulong.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out result);
			if (!ok || result > max)
				throw new FormatException("line " + line + ": '" + value + "' is out of range");
			return result;
		}

		private static long ParseSigned(string value, long min, long max, int line)
		{
			long result;
			bool ok = value.StartsWith("0x")
				? long.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)
				: long.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result);
			if (!ok || result < min || result > max)
				throw new FormatException("line " + line + ": '" + value + "' is out of range");
			return result;
		}

		/// <summary>
		/// Splits a line at white space; a "quoted string" stays one token (quotes kept), '#' outside
		/// quotes ends the line.
		/// </summary>
		private static List<string> Tokenize(string line, int lineNo)
		{
			List<string> tokens = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				char c = line[i];
				if (char.IsWhiteSpace(c))
				{
					i++;
					continue;
				}
				if (c == '#')
					break;
				int start = i;
				if (c == '"')
				{
					i++;
					while (i < line.Length && line[i] != '"')
						i += line[i] == '\\' ? 2 : 1;
					if (i >= line.Length)
						throw new FormatException("line " + lineNo + ": unclosed quote");
					i++;
				}
				else
				{
					while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != '#')
						i++;
				}
				tokens.Add(line.Substring(start, i - start));
			}
			return tokens;
		}

		private static string Unquote(string token)
		{
			if (!token.StartsWith("\""))
				return token;
			StringBuilder text = new StringBuilder();
			for (int i = 1; i < token.Length - 1; i++)
			{
				if (token[i] == '\\')
					i++;
				text.Append(token[i]);
			}
			return text.ToString();
		}
	}
}
