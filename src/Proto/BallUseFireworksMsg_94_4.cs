/*
 * Decodes a reply that carries only one unsigned short result code into code.
 */
namespace Proto {
public class BallUseFireworksMsg_94_4 : BaseProto {public ushort code;
public BallUseFireworksMsg_94_4(){}
public static int getCode(){return 24068;}
	public void read(System.IO.MemoryStream msdata)
	{
	code = proto_util.readUShort(msdata);
	}
} 
} // end of namespace Proto
