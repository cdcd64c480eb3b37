using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using com.net.interfaces;
using UnityEngine;

namespace com.net
{
	/// <summary>
	/// The game server connection. A frame each way is len:2 | checksum:4 | seq:2 | module:1 | sub:1 |
	/// body, big-endian, len counting every byte after itself. A background thread reads frames and
	/// queues them; Update, on the main thread, hands each to the message listener as
	/// [module, sub, body…] and reports status changes to the status listener.
	/// </summary>
	public class NetSocket : ISocket
	{
		private const string STATUS_CONNECTED = "connected";
		private const string STATUS_CONNECT_FAILED = "connect failed";
		private const string STATUS_CLOSED = "closed";

		/// <summary>
		/// Seed of the frame checksum; 0 sends no checksum.
		/// </summary>
		public static uint crypto;

		public string ip { get; set; }
		public int port { get; set; }

		private TcpClient client;
		private NetworkStream stream;
		private Thread receiveThread;
		private volatile bool isConnected;
		private int tryableNum;
		private float lastReceiveDataTime;
		private NetMsgCallback msgCallback;
		private NetStatusCallback statusCallback;
		private readonly Queue<NetData> receiveQueue = new Queue<NetData>();
		private readonly Queue<string> statusQueue = new Queue<string>();

		public void connect(string ip, int port)
		{
			close();
			this.ip = ip;
			this.port = port;
			try
			{
				client = new TcpClient();
				client.NoDelay = true;
				client.Connect(ip, port);
				stream = client.GetStream();
			}
			catch (SocketException e)
			{
				Debug.LogWarning("connect " + ip + ":" + port + " failed: " + e.Message);
				client.Close();
				client = null;
				pushStatus(STATUS_CONNECT_FAILED);
				return;
			}
			isConnected = true;
			ResetLastReceiveDataTime();
			receiveThread = new Thread(receiveLoop);
			receiveThread.IsBackground = true;
			receiveThread.Start(stream);
			pushStatus(STATUS_CONNECTED);
		}

		/// <summary>
		/// Connects again to the last address while tries are left, using one of them.
		/// </summary>
		public void retryConnect()
		{
			if (tryableNum <= 0)
				return;
			tryableNum--;
			connect(ip, port);
		}

		public void send(MemoryStream msdata)
		{
			if (!isConnected)
				return;
			byte[] bytes = NetData.Encode(msdata);
			try
			{
				lock (this)
				{
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("send failed: " + e.Message);
				lostConnection(stream);
			}
		}

		public void setTryableNum(int num)
		{
			tryableNum = num;
		}

		public int getTryableNum()
		{
			return tryableNum;
		}

		public void statusListener(NetStatusCallback listener)
		{
			statusCallback = listener;
		}

		public void msgListenner(NetMsgCallback callback)
		{
			msgCallback = callback;
		}

		public bool connected()
		{
			return isConnected;
		}

		public void close()
		{
			lock (this)
			{
				if (client == null)
					return;
				bool wasConnected = isConnected;
				isConnected = false;
				stream = null;
				client.Close();
				client = null;
				if (wasConnected)
					pushStatus(STATUS_CLOSED);
			}
		}

		public void Update()
		{
			while (true)
			{
				NetData data;
				lock (receiveQueue)
				{
					if (receiveQueue.Count == 0)
						break;
					data = receiveQueue.Dequeue();
				}
				lastReceiveDataTime = Time.realtimeSinceStartup;
				if (msgCallback != null)
					msgCallback(data);
			}
			while (true)
			{
				string status;
				lock (statusQueue)
				{
					if (statusQueue.Count == 0)
						break;
					status = statusQueue.Dequeue();
				}
				if (statusCallback != null)
					statusCallback(status);
			}
		}

		public float GetLastReceiveDataTime()
		{
			return lastReceiveDataTime;
		}

		public void ResetLastReceiveDataTime()
		{
			lastReceiveDataTime = Time.realtimeSinceStartup;
		}

		private void pushStatus(string status)
		{
			lock (statusQueue)
			{
				statusQueue.Enqueue(status);
			}
		}

		/// <summary>
		/// A read or write on the current stream failed: the server is gone.
		/// </summary>
		private void lostConnection(NetworkStream from)
		{
			lock (this)
			{
				if (from != stream || stream == null)
					return;
				close();
			}
		}

		private void receiveLoop(object state)
		{
			NetworkStream from = (NetworkStream)state;
			byte[] lenBytes = new byte[2];
			try
			{
				while (true)
				{
					readFully(from, lenBytes, 2);
					int len = (lenBytes[0] << 8) + lenBytes[1];
					byte[] frame = new byte[len];
					readFully(from, frame, len);
					// Skip checksum and sequence; the rest is [module, sub, body…].
					NetData data = new NetData(len - 6);
					Array.Copy(frame, 6, data.GetBuffer(), 0, len - 6);
					lock (receiveQueue)
					{
						receiveQueue.Enqueue(data);
					}
				}
			}
			catch (Exception)
			{
				lostConnection(from);
			}
		}

		private static void readFully(NetworkStream from, byte[] buffer, int len)
		{
			int offset = 0;
			while (offset < len)
			{
				int n = from.Read(buffer, offset, len - offset);
				if (n <= 0)
					throw new EndOfStreamException();
				offset += n;
			}
		}
	}
}
