/*
 * Creates sockets for the network layer, each call returning a new NetSocket.
 */
using com.net.interfaces;


namespace com.net
{
	public class NetFactory
	{
		public static ISocket newSocket()
		{
			return new NetSocket();
		}
	}
}
