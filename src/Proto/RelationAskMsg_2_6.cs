/*
 * Decodes the reply to a friend request into one result code, read from the stream's current
 * position.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//申请加好友
public class RelationAskMsg_2_6 : BaseProto
{
	public ushort code;

	public RelationAskMsg_2_6() {
	}

	/// <summary>
	/// 2*256+6 = 518.
	/// </summary>
	public static int getCode() {
		return 518;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
