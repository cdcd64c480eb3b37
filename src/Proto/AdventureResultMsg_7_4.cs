/*
 * Reads the server's one-field reply for module 7, action 4, which is a ushort result code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//挑战结果
public class AdventureResultMsg_7_4 : BaseProto
{
	public ushort code;

	public AdventureResultMsg_7_4() {
	}

	/// <summary>
	/// 7*256+4 = 1796.
	/// </summary>
	public static int getCode() {
		return 1796;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
