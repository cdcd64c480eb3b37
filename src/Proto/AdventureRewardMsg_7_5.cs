/*
 * Reads the server's one-field reply for module 7, action 5, which is a ushort result code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//领取宝箱
public class AdventureRewardMsg_7_5 : BaseProto
{
	public ushort code;

	public AdventureRewardMsg_7_5() {
	}

	/// <summary>
	/// 7*256+5 = 1797.
	/// </summary>
	public static int getCode() {
		return 1797;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
