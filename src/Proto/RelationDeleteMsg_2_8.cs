/*
 * Decodes the reply to deleting a friend: a result code followed by the role id, read in that
 * order.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//删除好友
public class RelationDeleteMsg_2_8 : BaseProto
{
	public ushort code;
	public ulong roleId;

	public RelationDeleteMsg_2_8() {
	}

	/// <summary>
	/// 2*256+8 = 520.
	/// </summary>
	public static int getCode() {
		return 520;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
	}
}


}
