/*
 * Static holder for connection settings and the shared Main and game socket that other code reads
 * and writes.
 */
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Com.Game.Module.Role;


namespace com.game
{
	public class AppNet
	{
		public static string ip;
		public static int port;
		public static int bitLen;

		public static Main main;

		public static ISocket gameNet;

		public static int uniq = 99;

    }
}
