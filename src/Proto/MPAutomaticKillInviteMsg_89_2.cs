/*
 * Reads one string naming the inviter. name starts empty rather than null.
 */
namespace Proto
{
using System.IO;

//自动击杀活动邀请: who invites
public class MPAutomaticKillInviteMsg_89_2 : BaseProto
{
	public string name;

	public MPAutomaticKillInviteMsg_89_2() {
		name = string.Empty;
	}

	/// <summary>
	/// 89*256+2 = 22786.
	/// </summary>
	public static int getCode() {
		return 22786;
	}
	public void read(MemoryStream msdata)
	{
		name = proto_util.readString(msdata);
	}
}
}
