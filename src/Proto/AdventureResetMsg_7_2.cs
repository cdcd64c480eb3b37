/*
 * Reads the server's one-field reply for module 7, action 2, which is a ushort result code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//重置
public class AdventureResetMsg_7_2 : BaseProto
{
	public ushort code;

	public AdventureResetMsg_7_2() {
	}

	/// <summary>
	/// 7*256+2 = 1794.
	/// </summary>
	public static int getCode() {
		return 1794;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
