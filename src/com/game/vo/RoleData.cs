using System.Net.Sockets;
using LitJson;
using UnityEngine;
using XLua;

namespace com.game.vo
{
	/// <summary>
	/// 数据监听处理枚举
	/// </summary>
	public delegate void MeDataUpateHandler(object sender, int code);

	
}
