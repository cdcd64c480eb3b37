/*
 * Decodes role search results into the list allocated by the constructor. They share the
 * PRelationNear entry type with the nearby list.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//搜索角色
public class RelationSearchMsg_2_5 : BaseProto
{
	public List<PCustomDataType.PRelationNear> list;

	public RelationSearchMsg_2_5() {
		this.list = new List<PCustomDataType.PRelationNear>();
	}

	/// <summary>
	/// 2*256+5 = 517.
	/// </summary>
	public static int getCode() {
		return 517;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationNear.readLoop(msdata, this.list);
	}
}


}
