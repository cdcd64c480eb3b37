/*
 * Decodes the nearby roles. read passes the constructor's list to PRelationNear.readLoop, which
 * fills it from the stream's current position.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using Proto;

//附近的人
public class RelationNearListMsg_2_4 : BaseProto
{
	public List<PCustomDataType.PRelationNear> list;

	public RelationNearListMsg_2_4() {
		this.list = new List<PCustomDataType.PRelationNear>();
	}

	/// <summary>
	/// 2*256+4 = 516.
	/// </summary>
	public static int getCode() {
		return 516;
	}
	public void read(MemoryStream msdata)
	{
		PCustomDataType.PRelationNear.readLoop(msdata, this.list);
	}
}


}
