/*
 * Decodes the friend list as two consecutive runs. Full entries are parsed by
 * PRelationInfo.readLoop into list, then bare ulong role ids go into twoWayList.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//好友列表(双向)
public class RelationFriendListMsg_2_1 : BaseProto
{
	public List<PCustomDataType.PRelationInfo> list;
	public List<ulong> twoWayList;

	public RelationFriendListMsg_2_1() {
		this.list = new List<PCustomDataType.PRelationInfo>();
		this.twoWayList = new List<ulong>();
	}

	/// <summary>
	/// 2*256+1 = 513.
	/// </summary>
	public static int getCode() {
		return 513;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationInfo.readLoop(msdata, this.list);
		// The id run follows the entry run directly, so the two loops must keep this order.
		proto_util.readLoopULong(msdata, this.twoWayList);
	}
}


}
