/*
 * Decodes the reply to removing an enemy from the revenge list: a result code followed by the role
 * id, read in that order.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//删除仇人
public class RelationRevengeDeleteMsg_2_11 : BaseProto
{
	public ushort code;
	public ulong roleId;

	public RelationRevengeDeleteMsg_2_11() {
	}

	/// <summary>
	/// 2*256+11 = 523.
	/// </summary>
	public static int getCode() {
		return 523;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		roleId = proto_util.readULong(msdata);
	}
}


}
