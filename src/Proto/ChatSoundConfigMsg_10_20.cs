/*
 * Decodes a voice download configuration as two strings read in order: a sound key, then a sound
 * URL. Both stay empty until read runs.
 */
namespace Proto
{
using System.Net.Sockets;
using System.IO;
using Proto;

//下载语音
public class ChatSoundConfigMsg_10_20 : BaseProto
{
	public string soundKey;
	public string soundUrl;

	public ChatSoundConfigMsg_10_20() {
		this.soundKey = string.Empty;
		this.soundUrl = string.Empty;
	}

	public static int getCode() {
		return 2580;
	}
	public void read(MemoryStream msdata)
	{
		soundKey = proto_util.readString(msdata);
		soundUrl = proto_util.readString(msdata);
	}



}


}
