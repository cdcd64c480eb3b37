/*
 * Reads the server's one-field reply for module 7, action 6, which is a ushort result code.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//扫荡
public class AdventureSweepMsg_7_6 : BaseProto
{
	public ushort code;

	public AdventureSweepMsg_7_6() {
	}

	/// <summary>
	/// 7*256+6 = 1798.
	/// </summary>
	public static int getCode() {
		return 1798;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
