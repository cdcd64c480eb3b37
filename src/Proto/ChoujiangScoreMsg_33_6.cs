/*
 * Decodes message 8454, whose body is one uint stored in score.
 */
namespace Proto
{
	using System.IO;

public class ChoujiangScoreMsg_33_6 : BaseProto
{
	public uint score;

	public static int getCode()
	{
		return 8454;
	}

	public void read(MemoryStream msdata)
	{
		score = proto_util.readUInt(msdata);
	}
}



}
