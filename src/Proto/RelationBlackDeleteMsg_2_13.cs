/*
 * Decodes the reply to removing someone from the blacklist: a result code, then the role id it
 * concerns, read in that order.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//移出黑名单
public class RelationBlackDeleteMsg_2_13 : BaseProto
{
	public ushort code;
	public ulong roleId;

	public RelationBlackDeleteMsg_2_13() {
	}

	/// <summary>
	/// 2*256+13 = 525.
	/// </summary>
	public static int getCode() {
		return 525;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
	}
}


}
