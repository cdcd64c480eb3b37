/*
 * Decodes the revenge list. The body is only PRelationRevenge entries, which readLoop adds to the
 * list the constructor allocates.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//仇人列表
public class RelationRevengeListMsg_2_10 : BaseProto
{
	public List<PCustomDataType.PRelationRevenge> list;

	public RelationRevengeListMsg_2_10() {
		this.list = new List<PCustomDataType.PRelationRevenge>();
	}

	/// <summary>
	/// 2*256+10 = 522.
	/// </summary>
	public static int getCode() {
		return 522;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationRevenge.readLoop(msdata, this.list);
	}
}


}
