/*
 * Decodes a single unsigned byte into length, so the value it holds ranges from 0 to 255.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//量喇叭次数
public class ChatHornLengthMsg_10_5 : BaseProto
{
	public byte length;

	public ChatHornLengthMsg_10_5() {
	}

	public static int getCode() {
		return 2565;
	}
	public void read(MemoryStream msdata)
	{
		length = proto_util.readUByte(msdata);
	}



}


}
