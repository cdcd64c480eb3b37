/*
 * Decodes the recent contacts into the list made by the constructor, using the same PRelationInfo
 * entry type as the friend list.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//最近联系人
public class RelationRecentListMsg_2_2 : BaseProto
{
	public List<PCustomDataType.PRelationInfo> list;

	public RelationRecentListMsg_2_2() {
		this.list = new List<PCustomDataType.PRelationInfo>();
	}

	/// <summary>
	/// 2*256+2 = 514.
	/// </summary>
	public static int getCode() {
		return 514;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationInfo.readLoop(msdata, this.list);
	}
}


}
