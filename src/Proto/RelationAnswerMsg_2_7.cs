/*
 * Decodes the reply to answering a friend application into one result code. The empty constructor
 * leaves code at zero until read runs.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//回复申请
public class RelationAnswerMsg_2_7 : BaseProto
{
	public ushort code;

	public RelationAnswerMsg_2_7() {
	}

	/// <summary>
	/// 2*256+7 = 519.
	/// </summary>
	public static int getCode() {
		return 519;
	}
	public void read(MemoryStream msdata)
	{
		code = proto_util.readUShort(msdata);
	}
}


}
