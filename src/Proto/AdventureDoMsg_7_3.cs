/*
 * Reads the server's one-field reply for module 7, action 3, which is a ushort result code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//挑战关卡
public class AdventureDoMsg_7_3 : BaseProto
{
	public ushort code;

	public AdventureDoMsg_7_3() {
	}

	/// <summary>
	/// 7*256+3 = 1795.
	/// </summary>
	public static int getCode() {
		return 1795;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
