/*
 * Decodes the reply to blacklisting someone: a result code followed by the blacklisted entry.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//加入黑名单
public class RelationBlackAddMsg_2_12 : BaseProto
{
	public ushort code;
	public PCustomDataType.PRelationBlack black;

	public RelationBlackAddMsg_2_12() {
		this.black = new PCustomDataType.PRelationBlack();
	}

	/// <summary>
	/// 2*256+12 = 524.
	/// </summary>
	public static int getCode() {
		return 524;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
		// black is created by the constructor and filled in place here, so setting it to null
		// before read would throw.
		black.read(msdata);
	}
}


}
