using System.Net.Sockets;
using Aliyun.OSS.Util;
using LitJson;
using UnityEngine;
using XLua;

namespace com.game.vo
{
	/// <summary>
	/// 数据监听处理枚举
	/// </summary>
	public delegate void MeDataUpateHandler(object sender, int code);

	/// <summary>
	/// Shares its name and signature with the delegate in com.game.module.test, but they are
	/// different types. Passing one where the other is expected needs a wrapper.
	/// </summary>
	public delegate void DataUpateHandlerWithParam(object sender, int code, object param);
	
}
