/*
 * Decodes one blacklist page: the page number, a flag, then the page's entries. The entries go
 * into the list made by the constructor.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//黑名单(分页)
public class RelationBlackListMsg_2_9 : BaseProto
{
	public ushort page;
	public bool isMax;
	public List<PCustomDataType.PRelationBlack> list;

	public RelationBlackListMsg_2_9() {
		this.list = new List<PCustomDataType.PRelationBlack>();
	}

	/// <summary>
	/// 2*256+9 = 521.
	/// </summary>
	public static int getCode() {
		return 521;
	}
	public void read(MemoryStream msdata)
	{
		page = proto_util.readUShort(msdata);
		// isMax sits between page and the entries, so it must be read here for the entry loop to
		// start on the right byte.
		isMax = proto_util.readBool(msdata);
		PCustomDataType.PRelationBlack.readLoop(msdata, this.list);
	}
}


}
