/*
 * Decodes the pending friend applications. The constructor creates the list so read can hand it
 * straight to PRelationApply.readLoop, which fills it from the stream.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//申请列表
public class RelationApplyListMsg_2_3 : BaseProto
{
	public List<PCustomDataType.PRelationApply> list;

	public RelationApplyListMsg_2_3() {
		this.list = new List<PCustomDataType.PRelationApply>();
	}

	/// <summary>
	/// 2*256+3 = 515.
	/// </summary>
	public static int getCode() {
		return 515;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationApply.readLoop(msdata, this.list);
	}
}


}
